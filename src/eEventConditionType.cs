/// <summary>
/// Event condition kinds, read from text by Tool.ConditionTypeFromString through Enum.Parse.
/// </summary>
public enum eEventConditionType
{
	None, ////0
	Target, ////1
	Trigger, ////2
	Hit, ////3
	StartLevel, ////4
	ScoreObject, ////5
	ScoreColor, ////6
	ScoreCrossing, ////7
	ScoreWall, ////8
	Victory, ////9
	TriggerOff, ////10
	COLORELEM,
	SPLITTRAY
};
