/*
 * Kinds of token an XML reader can classify, with None as the default.
 */
using UnityEngine;

public enum XMLTokenType
{
	None,
	Declaration,
	EntityElement,
	StartElement,
	EndElement,
	Attribute,
	Text,
	Entity,
}
