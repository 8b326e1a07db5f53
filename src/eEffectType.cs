using UnityEngine;

/// <summary>
/// Tool.EffectTypeFromString parses these names, so renaming one breaks stored strings.
/// </summary>
public enum eEffectType // NE PAS CHANGER CETTE ENUM SANS CHANGER TOOL
{
	None, //0
	Victory, //1
	Failure, //2
	Activate, //3
	Show, //4
	Launch, //5
	SpecialBadge, //6
	UnlockLevel, //7
	RenewEvent //8
}
