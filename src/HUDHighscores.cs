/*
 * A placeholder highscores screen that shows a centred "coming soon" image inside a panel, plus a
 * Back button that returns to the main menu. The constructor computes the rectangles and then the
 * styles, and neither step reads anything the other sets. doWindow draws both elements on every
 * GUI pass.
 */
using UnityEngine;
using System.Collections;

public class HUDHighscores : HUDBase {
	
	// GUI Styles
	GUIStyle m_BackgroundBoxStyle;   
	GUIStyle m_BackButtonStyle;
   
	// Rectangles
	Rect m_rPanel ; 
	Rect m_rBackButton ; 
	
	// Labels
	GUIStyle m_ComingSoonStyle;
	Rect m_rComingSoon ;
	
	public HUDHighscores() {
		m_eType = eHUDType.Highscores;
		initRectangles () ; 
		initStyles() ;
	}
	
	public override void initStyles(){	
		
		System.Collections.Generic.IDictionary<string, Texture2D> textures = GlobalVariables.resourcesLoader.m_dicTextures;
		
		m_ComingSoonStyle = new GUIStyle () ; 
		m_ComingSoonStyle.normal.background = textures["UI_comingsoon"];
		
		// Left without a background, so the group around the image draws nothing itself.
		m_BackgroundBoxStyle = new GUIStyle () ;

		
		m_BackButtonStyle = new GUIStyle();
		m_BackButtonStyle.normal.background = textures["UI_btn_previous"] ; 
		m_BackButtonStyle.active.background = textures["UI_btn_previous_on"];
		
	}
	
	public void initRectangles() {
		float width = fNativeScreenWidth;
		float height = fNativeScreenHeight ;
		
		
		
		float panelWidth = width * 0.9f ;
		float panelHeight = height * 0.9f ;
		m_rPanel = new Rect (width / 2.0f - panelWidth / 2.0f, height / 2.0f - panelHeight / 2.0f,
		                     panelWidth, panelHeight) ;
		
		float comingSoonW = panelWidth * 0.8f ;
		float comingSoonH  = comingSoonW / 4.0f ; 
		
		// Coordinates are relative to the panel because the image is drawn inside its group. For
		// example, a 900-wide panel gives a 720×180 image at x = 90.
		m_rComingSoon = new Rect (panelWidth / 2.0f - comingSoonW / 2.0f,
		                          panelHeight / 2.0f  - comingSoonH / 2.0f,
		                          comingSoonW,comingSoonH) ;
		
		// The button is 1.2 basic button sizes wide, and its height is scaled by the
		// real-to-native ratio before it is anchored in the bottom-right corner.
		float btnSize = fBasicButtonSize * 1.2f ;
		float btnHeightSize = btnSize * ( fRealRatio / fNativeRatio );
		
		m_rBackButton = new Rect (width - btnSize, height - btnHeightSize,
		                          btnSize, btnHeightSize) ;
		
	}
	
	public override void doWindow(int windowID) {
		
		GUI.BeginGroup (m_rPanel, string.Empty, m_BackgroundBoxStyle) ;
		GUI.Box (m_rComingSoon, string.Empty, m_ComingSoonStyle) ; 
		GUI.EndGroup () ;
		
		// Back button
		if (GUI.Button (m_rBackButton, string.Empty, m_BackButtonStyle) ) {
			// The screen is switched before the click sound is played.
			GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.MainMenu;
			GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
		}
	}
}
