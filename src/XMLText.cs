/*
 * Leaf text node of the XML tree. The constructor adds the node to a non-null parent's Children,
 * so building the node also links it into the tree. Children and Attributes return a fresh empty
 * list on every get, and their setters discard input, so items added through them are lost.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class XMLText : IXMLNode
{
	protected string			valueString;
	protected IXMLNode			parentNode;
	public XMLText(string text, IXMLNode parent)
	{
		valueString = text;
		parentNode = parent;
		if (parent != null)
		{
			parent.Children.Add(this);
		}
	}
	
	public string value
	{
		get
		{
			return valueString;
		}
		set
		{
			valueString = value;
		}
	}
	
	public XMLNodeType type
	{
		get
		{
			return XMLNodeType.Text;
		}
	}
	
	public IXMLNode Parent
	{
		get
		{
			return parentNode;
		}
	}
	
	public List<IXMLNode> Children
	{
		get
		{
			return new List<IXMLNode>();
		}
		set
		{
		}
	}
	
	public List<XMLAttribute> Attributes
	{
		get
		{
			return new List<XMLAttribute>();
		}
		set
		{
		}
	}
	
	public override string ToString()
	{
		return valueString;
	}
	
	/// <summary>
	/// Ignores the indentation and returns the raw text, without escaping.
	/// </summary>
	public string writeXMLstring(int _iIndentation)
	{
		return valueString;
	}
}
