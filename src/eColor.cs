/*
 * Named colors; all but neutral match strings that Tool.colorFromString accepts.
 */
using UnityEngine;

public enum eColor
{
	grey,
	white,
	red,
	yellow,
	blue,
	multicolor,
	neutral
}
