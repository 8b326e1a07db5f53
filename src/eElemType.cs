/*
 * Kinds of board element. Tool.typeFromString maps only the first twelve, Source through Trigger;
 * the rest have no string mapping.
 */
using UnityEngine;

public enum eElemType
{
	Source, //0
	MirrorSimple, //1
	MirrorDouble, //2
	Target, //3
	WallSimple, //4
	WallCross, //5
	WallTurn, //6
	Prism, //7
	Alterator, //8
	Splitter45, //9
	Splitter90, //10
	Trigger, // 11
	In,
	Refraction,
	Alea,
	MirrorBall,
	MirrorSword,
	Color,
	ElevatorAscend,
	ElevatorDescend,
	Dampener,
	Hole,
	SplitMirror
}
