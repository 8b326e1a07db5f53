/*
 * A two-page glossary screen drawn with Unity's immediate-mode GUI. The constructor starts on page
 * 1, takes its textures and button styles from the shared texture dictionary, then computes the
 * layout rectangles. Each GUI pass, doWindow draws the mirror and the current page texture, then
 * handles the buttons. Next moves from page 1 to page 2, and Back on page 2 returns to page 1.
 * Back on page 1 hands the screen to whichever HUD type is stored in the static m_eHUDToReload.
 * The page number and m_tBackgroundTexture are always changed together.
 */
using UnityEngine;
using System.Collections;

public class HUDGlossary : HUDBase {
	
	// GUI Styles
	GUIStyle m_NextButtonStyle;
	GUIStyle m_BackButtonStyle;
	
	Texture2D m_MirrorTexture;
	Texture2D m_tBackgroundTexture;
	
	// Rectangles
	
	Rect m_rPanel ;
	Rect m_rNextButton ;	
	Rect m_rBackButton ;
	Rect m_rTuto;
	Rect m_rMirror ;
	
	/// <summary>
	/// Static, so it is shared by every glossary instance; whoever opens this screen must set it
	/// before Back is pressed on page 1.
	/// </summary>
	public static eHUDType m_eHUDToReload;
	
	/// <summary>
	/// Only ever 1 or 2; it must match the texture in m_tBackgroundTexture.
	/// </summary>
	int iCurrentPage ; 
	
	public HUDGlossary () 
	{
		m_eType = eHUDType.Glossary;
		iCurrentPage = 1 ; 
		
		initStyles ();
		initRectangles () ;
	
	}
	
	
	public override void initStyles(){
		
		System.Collections.Generic.IDictionary<string, Texture2D> textures = GlobalVariables.resourcesLoader.m_dicTextures;
		
		m_tBackgroundTexture = textures ["UI_glossaire1"] ; 
		m_MirrorTexture = textures["UI_mirror2"] ; 
		
		m_NextButtonStyle = new GUIStyle () ;
		m_NextButtonStyle.normal.background = textures["UI_btn_next"];
		m_NextButtonStyle.active.background = textures["UI_btn_next_on"] ;
		
		m_BackButtonStyle = new GUIStyle () ;
		m_BackButtonStyle.normal.background = textures["UI_btn_previous"];
		m_BackButtonStyle.active.background = textures["UI_btn_previous_on"] ;
				
	}
	
	public void initRectangles() {
		float fWidth = fNativeScreenWidth;
		float fHeight = fNativeScreenHeight;
		float fScaleRatio = fRealRatio / fNativeRatio;
		
		float panelWidth = fWidth * 0.9f ;
		// The height comes from the panel width, not the screen height, so a tall ratio can push
		// the centred panel past the top and bottom edges.
		float panelHeight = panelWidth * 1.5f * fScaleRatio ;
		m_rPanel = new Rect (fWidth / 2.0f - panelWidth / 2.0f, fHeight / 2.0f - panelHeight / 2.0f,
		                     panelWidth, panelHeight) ;
		
		// Same rectangle as the panel; the mirror is drawn first, so the page texture covers it.
		float mirrorSize = panelWidth ;
		float mirrorHeight = panelHeight ;
		m_rMirror = new Rect (fWidth / 2.0f - mirrorSize / 2.0f, fHeight / 2.0f - mirrorHeight / 2.0f,
		                     mirrorSize, mirrorHeight) ;
		
		
		float btnSize = fWidth / 4.0f ;
		float btnHeight = btnSize * fScaleRatio ;
		
		// Next sits in the bottom-right corner and Back in the bottom-left, both a quarter of the
		// screen width wide.
		m_rNextButton = new Rect (fWidth - btnSize, fHeight - btnSize, btnSize, btnHeight) ;
		
		m_rBackButton = new Rect (0.0f, fHeight - btnSize, btnSize, btnHeight) ;
	}
	
	public override void doWindow(int windowID) {
		
		// Draw mirror
		GUI.DrawTexture (m_rMirror, m_MirrorTexture) ; 
		
		
		// Background
		GUI.DrawTexture (m_rPanel, m_tBackgroundTexture);
		
		// Back button
		if ( GUI.Button (m_rBackButton, string.Empty, m_BackButtonStyle) ) {
			
			GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
			
				// On page 1 Back leaves the glossary; on page 2 it only swaps back to the first
				// page.
				if(iCurrentPage == 1)
				{
					GlobalVariables.HUDManager.CurrentHUDDisplayed = m_eHUDToReload;
				}
				else
				{
					m_tBackgroundTexture = GlobalVariables.resourcesLoader.m_dicTextures ["UI_glossaire1"] ; 
					iCurrentPage = 1 ; 	
				}
		}
		
		// Next button
		if(iCurrentPage == 1)
		{
			if ( GUI.Button (m_rNextButton, string.Empty, m_NextButtonStyle) ) {
				GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
				m_tBackgroundTexture = GlobalVariables.resourcesLoader.m_dicTextures ["UI_glossaire2"] ; 
				iCurrentPage = 2 ; 	
			}
		}
		
	}
}
