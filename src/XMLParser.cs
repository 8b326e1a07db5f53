using System;

/// <summary>
/// Reads a document into XMLElement and XMLText nodes. Whitespace-only text makes no node, other
/// text is trimmed; the declaration, comments and DOCTYPE are skipped; end tags are not checked
/// against their start tags.
/// </summary>
[Serializable]
public class XMLParser
{
	protected string		xmlText;
	protected int			position;
	
	public XMLParser(string text)
	{
		xmlText = text;
	}
	
	/// <summary>
	/// Returns the first element of the document, or null if there is none.
	/// </summary>
	public XMLElement Parse()
	{
		XMLElement root = null;
		XMLElement current = null;
		position = 0;
		while (position < xmlText.Length)
		{
			int tagStart = xmlText.IndexOf('<', position);
			if (tagStart < 0)
			{
				tagStart = xmlText.Length;
			}
			string text = xmlText.Substring(position, tagStart - position).Trim();
			if (current != null && text.Length > 0)
			{
				new XMLText(decode(text), current);
			}
			position = tagStart;
			if (position >= xmlText.Length)
			{
				break;
			}
			switch (tokenType())
			{
			case XMLTokenType.Declaration:
				skipPast("?>");
				break;
			case XMLTokenType.EntityElement:
				skipPast(string.CompareOrdinal(xmlText, position, "<!--", 0, 4) == 0 ? "-->" : ">");
				break;
			case XMLTokenType.EndElement:
				skipPast(">");
				if (current != null)
				{
					current = current.Parent as XMLElement;
				}
				break;
			default:
				position++;
				XMLElement element = new XMLElement(readName(), current);
				readAttributes(element);
				if (root == null)
				{
					root = element;
				}
				if (position < xmlText.Length && xmlText[position] == '/')
				{
					skipPast(">");
				}
				else
				{
					position++;
					current = element;
				}
				break;
			}
		}
		return root;
	}
	
	private XMLTokenType tokenType()
	{
		char next = position + 1 < xmlText.Length ? xmlText[position + 1] : '\0';
		switch (next)
		{
		case '?':
			return XMLTokenType.Declaration;
		case '!':
			return XMLTokenType.EntityElement;
		case '/':
			return XMLTokenType.EndElement;
		default:
			return XMLTokenType.StartElement;
		}
	}
	
	private void skipPast(string end)
	{
		int index = xmlText.IndexOf(end, position, StringComparison.Ordinal);
		position = index < 0 ? xmlText.Length : index + end.Length;
	}
	
	/// <summary>
	/// A name is any run of characters up to whitespace, '/', '>' or '='.
	/// </summary>
	private string readName()
	{
		int start = position;
		while (position < xmlText.Length && !char.IsWhiteSpace(xmlText[position])
		       && "/>=".IndexOf(xmlText[position]) < 0)
		{
			position++;
		}
		return xmlText.Substring(start, position - start);
	}
	
	/// <summary>
	/// Stops on the '/' or '>' that ends the start tag. An attribute without '=' gets an empty value.
	/// </summary>
	private void readAttributes(XMLElement element)
	{
		XMLParserAttrbuteMode mode = XMLParserAttrbuteMode.Name;
		string name = null;
		while (position < xmlText.Length)
		{
			char c = xmlText[position];
			if (char.IsWhiteSpace(c))
			{
				position++;
			}
			else if (mode == XMLParserAttrbuteMode.Name)
			{
				if (c == '/' || c == '>')
				{
					return;
				}
				name = readName();
				mode = XMLParserAttrbuteMode.Assignment;
			}
			else if (mode == XMLParserAttrbuteMode.Assignment)
			{
				if (c == '=')
				{
					position++;
					mode = XMLParserAttrbuteMode.Value;
				}
				else
				{
					element.Attributes.Add(new XMLAttribute(name));
					mode = XMLParserAttrbuteMode.Name;
				}
			}
			else
			{
				string attValue;
				if (c == '"' || c == '\'')
				{
					int end = xmlText.IndexOf(c, position + 1);
					if (end < 0)
					{
						end = xmlText.Length;
					}
					attValue = xmlText.Substring(position + 1, end - position - 1);
					position = Math.Min(end + 1, xmlText.Length);
				}
				else
				{
					attValue = readName();
				}
				element.Attributes.Add(new XMLAttribute(name, decode(attValue)));
				mode = XMLParserAttrbuteMode.Name;
			}
		}
	}
	
	private static string decode(string text)
	{
		return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'")
			.Replace("&amp;", "&");
	}
}
