/// <summary>
/// Attribute-reading states, declared in the order name, assignment, value.
/// </summary>
public enum XMLParserAttrbuteMode
{
	Name,
	Assignment,
	Value
}
