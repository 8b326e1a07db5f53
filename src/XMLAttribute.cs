/*
 * Name and value pair for an XML attribute. The one-argument constructor leaves the value empty,
 * and ToString returns only the value.
 */
using System;

[Serializable]
public struct XMLAttribute
{
    public string name;
	public string value;
	
	public XMLAttribute(string name, string value)
	{
		this.name = name;
		this.value = value;
	}
	
	public XMLAttribute(string name)
	{
		this.name = name;
		this.value = String.Empty;
	}
	
	public override string ToString()
	{
		return value;
	}
}
