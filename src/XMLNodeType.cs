/*
 * Tells text nodes apart from element nodes; XMLText always reports Text.
 */
using UnityEngine;

public enum XMLNodeType
{
	Text,
	Element,
}
