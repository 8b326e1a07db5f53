/*
 * The in-game HUD draws four things. A top strip holds up to three objective counters, an optional
 * secondary objective and a pause button. A score box sits at the bottom right. A zoom wheel sits
 * at the bottom left. The wheel's size and pivot come from the real screen size, while every other
 * rectangle uses the native size. display opens a full-size window that calls doWindow. On each
 * pass, a nonzero RotatingAngle is added to the wheel angle and subtracted from the camera zoom,
 * so the wheel keeps turning until a caller sets it back to zero.
 */
using UnityEngine;

public class HUDInGame : HUDBase {
	
	// GUI Styles
	private GUIStyle m_oBackgroundStyle;
	private GUIStyle m_oScoreStyle;
	private GUIStyle m_oPauseButtonStyle;
	
	// Rectangles
	private Rect m_rTopZone;
	private Rect m_rPauseButton;
	private Rect m_rZoomGroup;
	private Rect m_rWheelZoomMobile;
	private Rect m_rWheelZoomFixed;
	private Rect[] m_GoalsGroups;
	private Rect m_rIcon;
	private Rect m_rDynamicLabel;
	private Rect m_rStaticLabel;
	private Rect m_rSecondaryObjectiveGroup;
	private Rect m_rScoreGroup;	
	private Rect m_rScoreLabel;
	
	// Textures
	private Texture2D m_tWheelMobile ;
	private Texture2D m_tWheelFixed ; 
	private Texture2D m_tValidObjective ;
	
	// Wheel angle
	private float m_fWheelSize;
	private float m_fWheelAngle;
	private float m_fRotatingAngle ;
	private Vector2 m_vWheelPivot ;
	private Matrix4x4 m_mWheelOffsetMatrix ;
	
	/// <summary>
	/// A per-pass increment, not an absolute angle; a nonzero value keeps rotating the wheel and
	/// changing the zoom on every GUI pass.
	/// </summary>
	public float RotatingAngle {
		set { m_fRotatingAngle = value ; }
		get { return m_fRotatingAngle;}
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="HUDInGame"/> class.
	/// </summary>
	public HUDInGame() {
		
		// Style Initialization
		m_GUIStyle = m_oHUDManager.m_InGameStyle;
		m_eType = eHUDType.InGame;
		
		// The wheel starts at the camera's current zoom. In this class, each step adds to the
		// angle what it subtracts from the zoom, so their sum stays fixed.
		m_fWheelAngle = GlobalVariables.cameraManager.CurrentZoom ;
		m_fRotatingAngle = 0.0f ;
		
		m_fWheelSize = Screen.width * 0.5f ;
		
		// Ratio UI / Screen
		m_vWheelPivot = new Vector2(Screen.width * 0.125f, Screen.height * 1.025f) ; 
		
		float x = m_vWheelPivot.x - m_fWheelSize / 2.0f;
		float y = m_vWheelPivot.y - m_fWheelSize / 2.0f ;
		// Translates drawing to the wheel square's top-left corner; with the numbers above, that
		// is (-100, 292).
		m_mWheelOffsetMatrix = Matrix4x4.TRS(new Vector3(x,y,1),Quaternion.identity,Vector3.one);
		
		initStyles();
		initRect();
		rect = m_rZoomGroup;
	}
	
	public override void initStyles() {
		
		// Label Style
		m_LabelStyle = new GUIStyle();
		m_LabelStyle.font = GlobalVariables.resourcesLoader.m_dicFonts["mainLittle"];
		m_LabelStyle.normal.textColor = Color.white ; 
		m_LabelStyle.alignment = TextAnchor.MiddleCenter;
		m_LabelStyle.padding = new RectOffset(1,0,0,0);
		
		m_BackLabelStyle = new GUIStyle();
		m_BackLabelStyle.font = GlobalVariables.resourcesLoader.m_dicFonts["mainLittleBack"];
		m_BackLabelStyle.normal.textColor = Color.black ; 
		m_BackLabelStyle.alignment = TextAnchor.MiddleCenter;
		m_BackLabelStyle.padding = new RectOffset(1,0,0,0);
		
		// Background Style
		m_oScoreStyle = new GUIStyle();
		m_oScoreStyle.normal.background = GlobalVariables.resourcesLoader.m_dicTextures["UI_score"];
		m_oScoreStyle.alignment = TextAnchor.MiddleLeft;
		
		// Background Style
		m_oBackgroundStyle = new GUIStyle();
		m_oBackgroundStyle.normal.background = GlobalVariables.resourcesLoader.m_dicTextures["UI_game"];
		
		// Pause Button Style
		m_oPauseButtonStyle = new GUIStyle();
		m_oPauseButtonStyle.normal.background = GlobalVariables.resourcesLoader.m_dicTextures["UI_btn2_pause"];
		m_oPauseButtonStyle.active.background = GlobalVariables.resourcesLoader.m_dicTextures["UI_btn2_pause_on"];
		
		// Wheel Background
		m_tWheelFixed = GlobalVariables.resourcesLoader.m_dicTextures["UI_zoom_fixed"];
		m_tWheelMobile = GlobalVariables.resourcesLoader.m_dicTextures["UI_zoom_mobile"];
		
		m_tValidObjective = GlobalVariables.resourcesLoader.m_dicTextures["UI_gfx_valid"];
	}
	
	public void initRect() {
		float width = fNativeScreenWidth;
		float height = fNativeScreenHeight;
		
		float fScaleRatio = fRealRatio / fNativeRatio;
		
		// The top strip's height is 18.75% of the native width, stretched by the scale ratio.
		float fTopCalqueHeight = width * 0.1875f * fScaleRatio ; 
		float fTopCalqueWidth = width;
		m_rZoomGroup = new Rect (m_vWheelPivot.x - m_fWheelSize / 2.0f, m_vWheelPivot.y - m_fWheelSize / 2.0f,
		                         m_fWheelSize,m_fWheelSize);
		
		m_rWheelZoomMobile = new Rect(0.0f, 0.0f, m_fWheelSize, m_fWheelSize);
		
		float fWheelFixedW = m_fWheelSize * 0.55f ;
		// The fixed wheel piece keeps a height-to-width ratio of about 0.587 before scaling. Its
		// rectangle below is relative to the translated wheel square.
		float fWheelFixedH = fWheelFixedW * 0.58709675f * fScaleRatio;
		
		m_rWheelZoomFixed = new Rect (fWheelFixedW * 0.5f, fWheelFixedH * 0.3f, fWheelFixedW, fWheelFixedH) ;
		
		m_rTopZone = new Rect (0.0f, 0.0f, fTopCalqueWidth, fTopCalqueHeight);
		
		float btnWidth = fTopCalqueHeight;
		float btnHeight = btnWidth * fScaleRatio ;
		// The button is as wide as the top zone is high, and the scale ratio stretches it
		// vertically; the negative y lets it spill above the top edge.
		m_rPauseButton = new Rect (width - btnWidth * 0.65f, -btnHeight * 0.3f, btnWidth, btnHeight) ; 
		
		
		// Group 3
		float fLabelWidth = width / 5.0f ;
		// Three goal slots sit side by side, each a fifth of the width, and the secondary slot
		// starts at 3.5 widths. With a width of 640 the slots are at 0, 128 and 256, and the
		// secondary one is at 448.
		float fLabelHeight = fScaleRatio * fLabelWidth / 2.0f;
		m_GoalsGroups = new Rect[3];
		for (int i = 0;i < 3; ++i)
		{
			m_GoalsGroups[i] = new Rect (i * fLabelWidth, 0.0f, fLabelWidth, fLabelHeight);
		}
		m_rSecondaryObjectiveGroup = new Rect (3.5f * fLabelWidth, 0.0f, fLabelWidth, fLabelHeight);
		// Within each slot the icon takes the left half. The current count goes at the top of the
		// right half and the "/target" label 40% lower.
		m_rIcon = new Rect (.0f,0.0f, fLabelWidth / 2.0f, fLabelHeight);
		m_rDynamicLabel = new Rect (fLabelWidth / 2.0f, 0,fLabelWidth / 2.0f, fLabelHeight);
		m_rStaticLabel = new Rect (fLabelWidth / 2.0f, fLabelHeight * 0.4f, fLabelWidth / 2.0f, fLabelHeight);
		
		
		
		// Group 4
		float fScoreWidth = width / 2.0f;
		float fScoreHeight = fScaleRatio * fScoreWidth / 2.0f ;
		// The score box is anchored bottom-right, with only 80% of its height above the screen
		// edge.
		m_rScoreGroup = new Rect (width - fScoreWidth, height - fScoreHeight * 0.8f, fScoreWidth, fScoreHeight);
		float fScoreLabelHeight = fScoreHeight * 0.3f ;
		m_rScoreLabel = new Rect (fScoreWidth * 0.5f, fScoreHeight * 0.38f, fScoreWidth * 0.5f, fScoreLabelHeight);
		
	}
	
	public override void display() {
		GUI.Window (WindowId, new Rect (0.0f,0.0f, m_fWidth, m_fHeight), doWindow, string.Empty, m_GUIStyle);
	}
	
	public override void doWindow(int windowID) {
		GUI.BeginGroup(m_rTopZone, string.Empty, m_oBackgroundStyle);
		Level l = LevelManager.CurrentLevel;
		// One goal slot is used per objective index; m_GoalsGroups provides three, and
		// ObjectivesTexture is read at the same index.
		int nCount = l.Objectives.Count;		
		for (int i = 0;i < nCount ; ++ i)
		{
			GUI.BeginGroup(m_GoalsGroups[i]);
			GUI.DrawTexture(m_rIcon, l.ObjectivesTexture[i]);
			Condition objective =LevelManager.CurrentLevel.Objectives[i];
			int nCurrentObjScore = objective.CurrentScore;
			int nTargetScore = objective.TargetScore; 
			drawLabelWithBorder(m_rDynamicLabel, nCurrentObjScore.ToString(), TextAnchor.UpperLeft);
			drawLabelWithBorder(m_rStaticLabel,"/"+ nTargetScore, TextAnchor.UpperLeft);
			// Once the count reaches the target, the check mark is drawn over the icon.
			if (nCurrentObjScore >= nTargetScore)
				GUI.DrawTexture(m_rIcon, m_tValidObjective);
			GUI.EndGroup();
		}
		// The secondary slot is drawn only when the level has a texture for it, and its counts
		// come from ObjectiveBadge.
		if (l.SecondaryObj != null)
		{
			Condition objective =LevelManager.CurrentLevel.ObjectiveBadge;
			GUI.BeginGroup(m_rSecondaryObjectiveGroup);
			GUI.DrawTexture(m_rIcon, l.SecondaryObj);
			int nCurrentObjScore = objective.CurrentScore;
			int nTargetScore = objective.TargetScore; 
			drawLabelWithBorder(m_rDynamicLabel, nCurrentObjScore.ToString(), TextAnchor.UpperLeft);
			drawLabelWithBorder(m_rStaticLabel,"/"+ nTargetScore, TextAnchor.UpperLeft);
			if (nCurrentObjScore >= nTargetScore)
				GUI.DrawTexture(m_rIcon, m_tValidObjective);
			GUI.EndGroup();
		}
		
		// The pause button lies inside the top strip group, so its rectangle is relative to that
		// strip. In-game sources are paused before the click plays on the HUD manager's audio.
		if (GUI.Button(m_rPauseButton, string.Empty, m_oPauseButtonStyle)) {
			GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.Pause;
			AudioManager am = GlobalVariables.audioManager;
			am.PauseAllInGameSources();
			am.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
		}
		GUI.EndGroup();
		
		GUI.BeginGroup(m_rScoreGroup, m_oScoreStyle);
		drawLabelWithBorder(m_rScoreLabel , GlobalVariables.levelManager.Score + string.Empty, TextAnchor.MiddleLeft);
		GUI.EndGroup();
			
		// Saved so that the wheel transforms do not affect later GUI drawing.
		Matrix4x4 matBackup = GUI.matrix ;
		
		GUI.matrix = m_mWheelOffsetMatrix;
		GUIUtility.RotateAroundPivot(m_fWheelAngle, m_vWheelPivot);
		GUI.DrawTexture(m_rWheelZoomMobile, m_tWheelMobile);
		
		// Rotating back by the same angle leaves the fixed piece unrotated on top of the turning
		// wheel.
		GUIUtility.RotateAroundPivot(-m_fWheelAngle, m_vWheelPivot);
		GUI.DrawTexture(m_rWheelZoomFixed, m_tWheelFixed);
		
		GUI.matrix = matBackup ;
		
		
		// Applied after drawing, so this pass's change shows up on the next pass.
		if (m_fRotatingAngle != 0.0f)
		{
			m_fWheelAngle += m_fRotatingAngle ; 
			GlobalVariables.cameraManager.CurrentZoom -= m_fRotatingAngle ; 
		}
	}
}
