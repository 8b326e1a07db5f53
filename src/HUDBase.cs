/*
 * Base for the immediate-mode GUI screens, laid out in a fixed 768x1024 native space. The
 * constructor takes a window id from a shared counter, picks up the HUD manager's global style and
 * precomputes the header rectangles. Subclasses set m_eType and then call initStyles, which reads
 * fonts and textures from the resources loader. display opens a GUI.Window whose callback is
 * doWindow; subclasses override it and draw with the label helpers.
 */
using UnityEngine;

public class HUDBase
{
	/// <summary>
	/// Pre-incremented per instance, so the first HUD gets id 0 and each later one a new id for
	/// GUI.Window.
	/// </summary>
	protected static int m_iWindowNumber = -1;
	
	protected HUDManager m_oHUDManager;
	protected int m_iWindowId;
	protected Rect rect;
	
	protected float m_fWidth;
	protected float m_fHeight;
	
	private GUIStyle m_HeaderStyle;
	protected GUIStyle m_LabelStyle;
	protected GUIStyle m_BackLabelStyle;
	
	private Rect m_rLabelsGroupRect;
	
	private Rect m_rPackageLabelRect;
	private Rect m_rLevelLabelRect;

	protected GUIStyle m_GUIStyle;

	public static float fNativeScreenWidth = 768;
	public static float fNativeScreenHeight = 1024;

	public static float fNativeRatio = fNativeScreenWidth / fNativeScreenHeight;
	public static float fRealRatio = (float)Screen.width / (float)Screen.height;

	protected static float fBasicButtonSize = fNativeScreenWidth / 4;

	protected eHUDType m_eType;
	
	public HUDBase()
	{
		m_iWindowId = ++m_iWindowNumber;
		m_oHUDManager = GlobalVariables.HUDManager;
		// GlobalVariables.HUDManager must be set before any HUD is built, or this line throws
		// NullReferenceException.
		m_GUIStyle = m_oHUDManager.m_GlobalStyle;
		
		m_fWidth = HUDBase.fNativeScreenWidth;
		m_fHeight = HUDBase.fNativeScreenHeight;
		
		this.rect = new Rect( 0, 0, HUDBase.fNativeScreenWidth, HUDBase.fNativeScreenHeight );
		
		float fTotalWidth = m_fWidth;
		// Example: a 640x960 screen gives a real ratio of 0.667 against the native 0.75, a factor
		// of 0.889. The header is then 768*0.889/2.5 ≈ 273 tall, with a 27.3 margin and two
		// 68.3-high rows at y 27.3 and 95.6.
		float fTotalHeight = fTotalWidth * ( HUDBase.fRealRatio / HUDBase.fNativeRatio ) / 2.5f;
		
		float fMarginY = fTotalHeight * 0.1f;

		this.m_rLabelsGroupRect = new Rect( 0, 0, fTotalWidth, fTotalHeight );

		float fRectHeight = fTotalHeight / 4;

		this.m_rLevelLabelRect = new Rect( 0, fMarginY + fRectHeight, m_fWidth, fRectHeight );
		this.m_rPackageLabelRect = new Rect( 0, fMarginY, m_fWidth, fRectHeight );
	}

	public virtual void initStyles()
	{
		// Only these two types get a header background, so m_eType must already be set; HUDCredits
		// and HUDDemoWeb set it before calling. A missing key in either dictionary throws.
		if( m_eType == eHUDType.LevelStart || m_eType == eHUDType.Pause )
		{
			this.m_HeaderStyle = new GUIStyle();
			this.m_HeaderStyle.normal.background = GlobalVariables.resourcesLoader.m_dicTextures[ "UI_header" ];
		}

		//Labels
		this.m_LabelStyle = new GUIStyle();
		this.m_LabelStyle.font = GlobalVariables.resourcesLoader.m_dicFonts[ "mainBig" ];
		this.m_LabelStyle.normal.textColor = Color.white;
		this.m_LabelStyle.alignment = TextAnchor.MiddleCenter;
		this.m_LabelStyle.padding = new RectOffset( 1, 0, 0, 0 );
		
		this.m_BackLabelStyle = new GUIStyle();
		this.m_BackLabelStyle.font = GlobalVariables.resourcesLoader.m_dicFonts[ "mainBigBack" ];
		this.m_BackLabelStyle.normal.textColor = Color.black;
		this.m_BackLabelStyle.alignment = TextAnchor.MiddleCenter;
		this.m_BackLabelStyle.padding = new RectOffset( 1, 0, 0, 0 );
	}

	public int WindowId
	{
		get{ return this.m_iWindowId;}
		set{ this.m_iWindowId = value;}
	}

	public Rect Rectangle
	{
		get{ return this.rect;}
	}

	public virtual void display()
	{
		GUI.Window( this.WindowId, rect, doWindow, string.Empty, this.m_GUIStyle );
	}

	protected void drawHeader()
	{
		GUI.BeginGroup( this.m_rLabelsGroupRect, this.m_HeaderStyle );

		this.drawLabelWithBorder( this.m_rPackageLabelRect, GlobalVariables.gameManager.SelectedPackage.Name );
		this.drawLabelWithBorder( this.m_rLevelLabelRect, "Level " + LevelManager.CurrentLevel.LevelNumber );

		GUI.EndGroup();
	}

	protected void drawLabelWithBorder( Rect _rect, string _sLabel, GUIStyle _oStyle )
	{
		// Works on copies, so the caller's style keeps its alignment and other settings; only
		// font, text color and padding come from the shared styles. The black back-font text is
		// drawn first and the white text on top of it in the same rectangle.
		GUIStyle oBackStyle = new GUIStyle( _oStyle );
		GUIStyle oFrontStyle = new GUIStyle( _oStyle );

		oBackStyle.font = this.m_BackLabelStyle.font;
		oBackStyle.normal.textColor = this.m_BackLabelStyle.normal.textColor;
		oBackStyle.padding = m_BackLabelStyle.padding;

		oFrontStyle.font = this.m_LabelStyle.font;
		oFrontStyle.normal.textColor = this.m_LabelStyle.normal.textColor;
		oFrontStyle.padding = this.m_LabelStyle.padding;

		GUI.Box( _rect, _sLabel, oBackStyle );
		GUI.Box( _rect, _sLabel, oFrontStyle );
	}

	protected void drawLabelWithBorder( Rect _rect, string _sLabel, TextAnchor _alignment )
	{
		// Changes the shared styles in place, so the alignment carries into later draws. The
		// two-argument overload resets it to MiddleCenter on every call.
		this.m_BackLabelStyle.alignment = _alignment;
		this.m_LabelStyle.alignment = _alignment;

		GUI.Box( _rect, _sLabel, this.m_BackLabelStyle );
		GUI.Box( _rect, _sLabel, this.m_LabelStyle );
	}

	protected void drawLabelWithBorder( Rect _rect, string _sLabel )
	{
		this.drawLabelWithBorder( _rect, _sLabel, TextAnchor.MiddleCenter );
	}

	public virtual void doWindow( int windowID )
	{
	}
}
