/// <summary>
/// Interface screens; the default value is LevelEnd, not None.
/// </summary>
public enum eHUDType
{
	LevelEnd,
	LevelStart,
	Element,
	InGame,
	Highscores,
	MainMenu,
	Pause,
	SelectPack,
	SelectLevel,
	Tutorial,
	Glossary,
	Credits,
	None,
	DemoWeb
}
