/*
 * Four layout kinds; an unset field of this type reads as Fixed.
 */
using UnityEngine;

public enum eLayoutType
{
	Fixed,
	Area,
	Horizontal,
	Vertical
}
