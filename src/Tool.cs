/*
 * Static helpers that convert level-data strings to game enums, compass directions to and from
 * unit vectors on the horizontal XZ plane, and color names to and from Unity colors. The
 * hand-written parsers fall back to a default on unknown input, while the two Enum.Parse wrappers
 * throw instead. The methods keep no state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Thrash can of static methods.
/// </summary>
public class Tool
{
	static Dictionary<string, int> m_dicContextDepObj = null;
	static Dictionary<string, int> m_dicPlatformSwitchButton = null;
	static Dictionary<string, int> m_dicPlatformSwitchImage = null;
	
	/// <summary>
	/// Matches exact, case-sensitive enum names; any other string, including null or "north",
	/// yields North.
	/// </summary>
	public static eDirection directionFromString(string _str)
	{
		eDirection direction = eDirection.North;
		switch (_str)
		{
			case "North": direction = eDirection.North; break;
			case "NorthEast": direction = eDirection.NorthEast; break;
			case "East": direction = eDirection.East; break;
			case "SouthEast": direction = eDirection.SouthEast; break;
			case "South": direction = eDirection.South; break;
			case "SouthWest": direction = eDirection.SouthWest; break;
			case "West": direction = eDirection.West; break;
			case "NorthWest": direction = eDirection.NorthWest; break;
		}
		return direction;
	}
	
	/// <summary>
	/// Recognises only the first twelve element names, Source through Trigger; any other name, such
	/// as "Hole", falls back to Source.
	/// </summary>
	public static eElemType typeFromString(string _str)
	{
		eElemType type = eElemType.Source;
		switch (_str)
		{
		case "Source": type = eElemType.Source;break;
		case "MirrorSimple": type = eElemType.MirrorSimple;break;
		case "MirrorDouble": type = eElemType.MirrorDouble;break;
		case "Target": type = eElemType.Target;break;
			case "Prism": type = eElemType.Prism;break;
			case "Alterator": type = eElemType.Alterator;break;
		case "WallSimple": type = eElemType.WallSimple;break;
		case "WallCross": type = eElemType.WallCross;break;
		case "WallTurn": type = eElemType.WallTurn;break;
			case "Splitter45": type = eElemType.Splitter45; break;
			case "Splitter90": type = eElemType.Splitter90; break;
			case "Trigger": type = eElemType.Trigger; break;
		}
		return type;
	}
	
	/// <summary>
	/// North is +Z (Vector3.forward) and East is +X, so each diagonal is the normalized sum of two
	/// axes, e.g. NorthEast = (0.707, 0, 0.707). A value outside the enum returns the zero vector.
	/// </summary>
	public static Vector3 vectorFromDirection(eDirection _dir)
	{
		if (_dir == eDirection.North) 
		{
			return Vector3.forward;
		} 
		else if(_dir == eDirection.East)
		{
			return Vector3.right;
		}
		else if(_dir == eDirection.South)
		{
			return Vector3.back;
		}
		else if(_dir == eDirection.West)
		{
			return Vector3.left;
		}
		else if(_dir == eDirection.NorthEast)
		{
			return Vector3.Normalize(Vector3.forward + Vector3.right);
		}
		else if(_dir == eDirection.NorthWest)
		{
			return Vector3.Normalize(Vector3.forward + Vector3.left);
		}
		else if(_dir == eDirection.SouthEast)
		{
			return Vector3.Normalize(Vector3.back + Vector3.right);
		}
		else if(_dir == eDirection.SouthWest)
		{
			return Vector3.Normalize(Vector3.back + Vector3.left);
		}
		return Vector3.zero;
	}
	
	/// <summary>
	/// Normalizing first makes length irrelevant: (3, 0, 3) becomes (0.707, 0, 0.707) and matches
	/// NorthEast. A vector not close to one of the eight headings, including the zero vector, falls
	/// through to North.
	/// </summary>
	public static eDirection directionFromVector(Vector3 _vect)
	{
		_vect = Vector3.Normalize(_vect);
		if (_vect == Vector3.forward )
		{
			return eDirection.North;
		}
		else if (_vect == Vector3.right )
		{
			return eDirection.East;
		}
		else if (_vect == Vector3.back )
		{
			return eDirection.South;
		}
		else if (_vect == Vector3.left )
		{
			return eDirection.West;
		}
		else if(_vect == Vector3.Normalize(Vector3.forward + Vector3.right))
		{
			return eDirection.NorthEast;
		}
		else if(_vect == Vector3.Normalize(Vector3.back + Vector3.right))
		{
			return eDirection.SouthEast;
		}
		else if(_vect == Vector3.Normalize(Vector3.back + Vector3.left))
		{
			return eDirection.SouthWest;
		}
		else if(_vect == Vector3.Normalize(Vector3.forward + Vector3.left))
		{
			return eDirection.NorthWest;
		}
		return eDirection.North;
	}
	
	/// <summary>
	/// Accepts lowercase names only. "blue" is the custom color (0, 0.68, 1), and "multicolor" is
	/// stored as magenta. Unknown names give grey, not the first option as in the other parsers.
	/// </summary>
	public static Color colorFromString(string _sColor)
	{
		Color color = Color.white;
		switch (_sColor)
		{
		case "green": color = Color.green;break;
		case "red": color = Color.red;break;
		case "yellow": color = Color.yellow;break;
			case "blue": color = new Color(0f, 0.68f, 1f); break;
		case "white": color = Color.white;break;
			case "multicolor": color = Color.magenta; break;
			default: color = Color.grey;break;
		}
		return color;
	}
	
	/// <summary>
	/// Reverses colorFromString for its six named colors, so stored names round-trip. Any other
	/// color gives "grey", which colorFromString maps back to grey.
	/// </summary>
	public static string stringFromColor(Color _cColor)
	{
		string sColor = "grey";
		
		if (_cColor==Color.green)sColor = "green";
		else if (_cColor==Color.red)sColor = "red";
		else if (_cColor==Color.yellow)sColor = "yellow";
		else if (_cColor==new Color(0f, 0.68f, 1f))sColor = "blue";
		else if (_cColor==Color.white)sColor = "white";
		else if (_cColor==Color.magenta)sColor = "multicolor";
		
		return sColor;
	}
	/// <summary>
	/// Enum.Parse is case-sensitive here and throws on null or an unknown name. A numeric string
	/// such as "3" also parses, giving Hit.
	/// </summary>
	public static eEventConditionType ConditionTypeFromString(string _str)
	{
		return (eEventConditionType) Enum.Parse(typeof(eEventConditionType), _str);
	}
	/// <summary>
	/// Follows the same Enum.Parse rules, so "1" gives Victory.
	/// </summary>
	public static eEffectType EffectTypeFromString(string _str)
	{
		return (eEffectType) Enum.Parse(typeof(eEffectType), _str);
	}
	
	public static int boolToInt(bool _bool)
	{
		return ((_bool)?1:0);
	}

}
