/*
 * Sound cues for element handling, laser hits, level results and HUD input, plus menu and game
 * music; the default value is GetElement.
 */
using UnityEngine;

public enum eSoundsType
{
	GetElement,
	ReleaseElement,
	HitMirrorPrismSplitter, 
	HitAlterator, 
	HitAlteratorLoop, 
	HitTarget, 
	HitTrigger,
	DestructibleWallTouched, 
	WallBroken, 
	Victory, 
	Defeat, 
	LaserCross, 
	HUDEnterButton, 
	HUDExitButton, 
	HUDClickButton, 
	HUDToggleButtonOff, 
	HUDToggleButtonOn, 
	HUDTurnWheel, 
	ScoreIncrement, 
	MenuMusic,
	GameMusic
}
