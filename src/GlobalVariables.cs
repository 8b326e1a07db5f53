/*
 * Holds game-wide static state: manager references, camera and ray tuning numbers, score tables
 * and shared textures loaded from Resources. Start fills everything in a fixed order: the square
 * atlas, the icon sets, the power and state icons, then the score values. Until Start runs, the
 * texture fields and score dictionaries are null. Nothing here assigns the manager references,
 * which start null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GlobalVariables : Persistant
{
	public static bool bGlobalEditor = false;  // convenient test for the test scene
	
	public static GameManager gameManager = null;
	public static AudioManager audioManager = null;
	public static InputManager inputManager = null;
	public static LevelManager levelManager = null;
	public static HUDManager HUDManager = null;
	public static CameraManager cameraManager = null;
	public static EventManager eventManager = null;
	public static EventGlobalManager eventGlobalManager = null;
	public static SaveManager saveManager = null;
	public static FeedbackManager feedbackManager = null;
	public static ResourcesLoader resourcesLoader = null;

	public static float fScrollFactor = 800f;
	public static int iMaxZoom = 40;
	public static int iMinZoom = 100;
	
	public static int iRayVelocity = 12;
	
	// SCORE
	public static Dictionary<int, int> ScoreColorValues;
	/// <summary>
	/// Both score tables are keyed by an enum value cast to int. Looking up a color or element type
	/// with no entry through the indexer throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<int, int> ScoreElemValues;
	public static int ScoreCrossValue;
	public static int ScoreMultiCrossValue;
	public static int ScoreWallValue;
	
	/// <summary>
	/// Creates new dictionaries on each call, so a second call replaces the tables instead of
	/// throwing on duplicate Add keys.
	/// </summary>
	public static void initScoreValues()
	{
		ScoreCrossValue		= 1600;
		ScoreMultiCrossValue= 5045;
		ScoreWallValue		= 4005;
		
		ScoreColorValues = new Dictionary<int, int>();
		ScoreColorValues.Add( (int)eColor.blue,			155 );
		ScoreColorValues.Add( (int)eColor.yellow,		255 );
		ScoreColorValues.Add( (int)eColor.red,			305 );
		ScoreColorValues.Add( (int)eColor.multicolor,		415 );		
		
		ScoreElemValues = new Dictionary<int, int>();
		ScoreElemValues.Add( (int)eElemType.In,			100 );
		ScoreElemValues.Add( (int)eElemType.Refraction,	205 );
		ScoreElemValues.Add( (int)eElemType.Trigger,	285 );
		ScoreElemValues.Add( (int)eElemType.Alea,		450 );
		ScoreElemValues.Add( (int)eElemType.MirrorBall,	500 );
		ScoreElemValues.Add( (int)eElemType.MirrorSword,605 );
	}
	
	//Tex     
	public static Rect[]    SquareTexRects; 
	/// <summary>
	/// Packed from seven 128-pixel textures. SquareTexRects holds each one's UV rectangle (0 to 1
	/// units) in the order of the source array below, grey first and the inactive floor last.
	/// </summary>
	public static Texture2D SquareAtlas;
	
	public static void initSquareTex()
	{
		//Init Atlas
		SquareAtlas = new Texture2D( 512, 512 );
		
        Texture2D[] squareTex = new Texture2D[]
        {
            (Texture2D)Resources.Load("Textures/Case_grey_128"),
            (Texture2D)Resources.Load("Textures/Case_white_128"),
            (Texture2D)Resources.Load("Textures/Case_red_128"),
            (Texture2D)Resources.Load("Textures/Case_yellow_128"),
            (Texture2D)Resources.Load("Textures/Case_blue_128"),
            (Texture2D)Resources.Load("Textures/Case_multicolor_128"),
            (Texture2D)Resources.Load("Textures/Sol_inactif_128")
        };
		
		// Zero padding and a 512 limit; seven 128x128 tiles need only 7 of the 16 slots a 512
		// square offers.
		SquareTexRects = SquareAtlas.PackTextures( squareTex, 0, 512 );
		// Placed after the packing, once SquareAtlas and SquareTexRects are both set.
		SqNeutral.InitAtlasUV();
		
        // Clearing the array's references before UnloadUnusedAssets lets the source textures be
        // freed, since the atlas holds its own copy of their pixels.
        squareTex[0] = null;
        squareTex[1] = null;
        squareTex[2] = null;
        squareTex[3] = null;
        squareTex[4] = null;
        squareTex[5] = null;
        squareTex[6] = null;
		
		Resources.UnloadUnusedAssets();
	}
	
	//GUI
	public static List<Texture2D>   IcoPowerTex = null;
	public static Texture2D         IcoOn = null;
	public static Texture2D         IcoOff = null;
    public static Texture2D         IcoFull = null;
    public static Texture2D         IcoEmpty = null;
    public static List<Texture2D>   IcoColorTex = null; 
    public static Texture2D         IcoColorAnyTex = null;
    public static List<Texture2D>   IcoCrossTex = null;
    public static Texture2D         IcoCrossAnyTex = null;
	public static Texture2D         IcoWallTex = null;
	public static Texture2D         IcoBackTex = null;
    public static Dictionary<int, Texture2D> IcoObjectTex = null;
	
	public static void initPowerTex()
	{
		// Order matters: index 0 holds the 'x' texture and indices 1 to 3 the numbered ones, so a
		// list index matches its number.
		IcoPowerTex = new List<Texture2D>();
		
		IcoPowerTex.Add( (Texture2D)Resources.Load( "Textures/GUI/Fx/UI_gfx_x" ) );
		IcoPowerTex.Add( (Texture2D)Resources.Load( "Textures/GUI/Fx/UI_gfx_1" ) );
		IcoPowerTex.Add( (Texture2D)Resources.Load( "Textures/GUI/Fx/UI_gfx_2" ) );
        IcoPowerTex.Add((Texture2D)Resources.Load("Textures/GUI/Fx/UI_gfx_3"));
	}
	
	public static void initStateTex()
	{
		IcoOn = (Texture2D)Resources.Load( "Textures/GUI/Fx/UI_gfx_active_on" );
		IcoOff = (Texture2D)Resources.Load( "Textures/GUI/Fx/UI_gfx_active_off" );
        IcoFull = (Texture2D)Resources.Load("Textures/GUI/Fx/UI_gfx_gauge_on");
        IcoEmpty = (Texture2D)Resources.Load("Textures/GUI/Fx/UI_gfx_gauge_off");
	}
    
    public static void initIcoTex()
    {
        // Resetting every field first makes a repeat call rebuild the sets rather than append to
        // the old lists or hit duplicate dictionary keys.
        IcoColorTex     = new List<Texture2D>();
        IcoColorAnyTex  = null;
        IcoCrossTex     = new List<Texture2D>();
        IcoCrossAnyTex  = null;
        IcoObjectTex    = new Dictionary<int, Texture2D>();
        IcoWallTex      = null;
        
        // Enum.GetNames returns names sorted by underlying value, so both lists follow eColor's
        // value order. A texture that fails to load is stored as null and still takes its slot,
        // which keeps the indices aligned.
        foreach( string sName in System.Enum.GetNames( typeof( eColor ) ) ) 
        {
            IcoColorTex.Add( (Texture2D)Resources.Load( "Textures/GUI/Icon/UI_icon_Square_" + sName, typeof( Texture2D ) ) );
            IcoCrossTex.Add( (Texture2D)Resources.Load( "Textures/GUI/Icon/UI_icon_Crossing_" + sName, typeof( Texture2D ) ) );
        }
        
        IcoColorAnyTex  = (Texture2D)Resources.Load( "Textures/GUI/Icon/UI_icon_Square", typeof( Texture2D ) );
        IcoCrossAnyTex  = (Texture2D)Resources.Load( "Textures/GUI/Icon/UI_icon_Crossing", typeof( Texture2D ) );
        IcoWallTex      = (Texture2D)Resources.Load( "Textures/GUI/Icon/UI_icon_WallBroken", typeof( Texture2D ) );
        
        // Every other element type gets an icon whose path ends with its enum name, keyed by the
        // type as int. The three skipped types have no key.
        foreach( int iElementType in Enum.GetValues( typeof( eElemType ) ) )
        {
			if( iElementType != (int)eElemType.Color && iElementType != (int)eElemType.ElevatorAscend && iElementType != (int)eElemType.ElevatorDescend )
				IcoObjectTex.Add( iElementType, (Texture2D)Resources.Load( "Textures/GUI/Icon/UI_icon_" + (eElemType)iElementType, typeof( Texture2D ) ) );
        }

		IcoBackTex		= (Texture2D)Resources.Load( "Textures/GUI/Icon/UI_icon_score", typeof( Texture2D ) );
    }
	
	public void Start()
	{
		initSquareTex();
        initIcoTex();
		initPowerTex();
		initStateTex();
		initScoreValues();
	}
}
