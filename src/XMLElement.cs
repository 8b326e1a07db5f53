using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class XMLElement : IXMLNode
{
	protected string				valueString;
	protected IXMLNode				parentNode;
	protected List<IXMLNode>		childNodes = new List<IXMLNode>();
	protected List<XMLAttribute>	attributeList = new List<XMLAttribute>();
	
	public XMLElement(string name) : this(name, null)
	{
	}
	
	/// <summary>
	/// A non-null parent gets this node added to its Children list.
	/// </summary>
	public XMLElement(string name, IXMLNode parent)
	{
		valueString = name;
		parentNode = parent;
		if (parent != null)
		{
			parent.Children.Add(this);
		}
	}
	
	/// <summary>
	/// The tag name.
	/// </summary>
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
			return XMLNodeType.Element;
		}
	}
	
	/// <summary>
	/// Only set when the node was built with a parent (as the parser does); Children.Add leaves it null.
	/// </summary>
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
			return childNodes;
		}
		set
		{
			childNodes = value;
		}
	}
	
	/// <summary>
	/// Kept in the order they were read or added.
	/// </summary>
	public List<XMLAttribute> Attributes
	{
		get
		{
			return attributeList;
		}
		set
		{
			attributeList = value;
		}
	}
	
	/// <summary>
	/// One line per tag, each indented by _iIndentation tabs plus one per depth, ending with a new line;
	/// an element without children is written as &lt;name .../&gt;. XMLParser reads it back.
	/// </summary>
	public string writeXMLstring(int _iIndentation)
	{
		string indent = new string('\t', _iIndentation);
		StringBuilder xml = new StringBuilder(indent + "<" + valueString);
		foreach (XMLAttribute att in attributeList)
		{
			xml.Append(" " + att.name + "=\"" + escape(att.value) + "\"");
		}
		if (childNodes.Count == 0)
		{
			return xml.Append("/>\n").ToString();
		}
		xml.Append(">\n");
		foreach (IXMLNode child in childNodes)
		{
			if (child.type == XMLNodeType.Text)
			{
				xml.Append(indent + "\t" + escape(child.value) + "\n");
			}
			else
			{
				xml.Append(child.writeXMLstring(_iIndentation + 1));
			}
		}
		return xml.Append(indent + "</" + valueString + ">\n").ToString();
	}
	
	public static string escape(string text)
	{
		return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
	}
}
