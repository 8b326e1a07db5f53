/*
 * Shows the current level's tutorial frames as a slideshow in a centred panel. The next button
 * moves to the level-start screen and frees the tutorial textures. The slideshow is built on the
 * first doWindow call from LevelManager.CurrentLevel.TutoTexNames, so that level must be set
 * before this screen draws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUDTutorial : HUDBase {

	public SlideShow m_oSlide;

	private GUIStyle m_BackgroundBoxStyle;
	private GUIStyle m_StartButtonStyle;
	private GUIStyle m_TutoStyle;
	
	Rect m_rPanel;
	Rect m_rStartButton;
	Rect m_rTuto;
	
	public HUDTutorial() {
		m_eType = eHUDType.Tutorial;

		initStyles ();
		initRectangles();
	}
	
	public override void initStyles() {
		IDictionary<string, Texture2D> dic = GlobalVariables.resourcesLoader.m_dicTextures;

		m_TutoStyle = new GUIStyle();
		
		m_BackgroundBoxStyle = new GUIStyle();
		m_BackgroundBoxStyle.normal.background = dic["UI_mirror2"];
		
		m_StartButtonStyle = new GUIStyle();
		m_StartButtonStyle.normal.background = dic["UI_btn_next"];
		m_StartButtonStyle.active.background = dic["UI_btn_next_on"];
	}
	
	public void initRectangles() {
		float screen_width = fNativeScreenWidth;
		float screen_height = fNativeScreenHeight;
		float ratio = fRealRatio / fNativeRatio;
		
		float rect_width = screen_width*.90f;
		// Height is 1.5 times the width, corrected by the ratio of real to native aspect.
		float rect_height = rect_width*1.5f*ratio;
		m_rPanel = new Rect (screen_width/2f - rect_width/2f, screen_height/2 - rect_height/2,
		                     rect_width, rect_height);
		
		float rect_tuto_width = screen_width*.7f;
		float rect_tuto_height = rect_tuto_width * 1.3333334f * ratio;
		// Coordinates are relative to the panel group, which centres the frame inside the panel;
		// its height is 4/3 of its width times the aspect ratio.
		m_rTuto = new Rect
		(
			rect_width/2 - rect_tuto_width/2, rect_height/2 - rect_tuto_height/2,
			rect_tuto_width, rect_tuto_height
		);
		
		float buttonWidth = screen_width/4;
		float buttonHeight = buttonWidth*ratio;
		// The button fills the bottom-right corner at a quarter of the screen width.
		m_rStartButton = new Rect (screen_width - buttonWidth, screen_height - buttonHeight, buttonWidth, buttonHeight);
	}
	
	public override void doWindow(int windowID) {
		if(m_oSlide == null) {
			// The prefab is loaded and the textures are built only when no slideshow exists yet.
			m_oSlide = (SlideShow) Object.Instantiate(Resources.Load("Prefabs/SlideShow", typeof(SlideShow)));
			List<Texture2D> listeTex = new List<Texture2D>();
			for(int i=0; i<LevelManager.CurrentLevel.TutoTexNames.Count; ++i) {
				listeTex.Add(GlobalVariables.resourcesLoader.loadTuto(LevelManager.CurrentLevel.TutoTexNames[i]));
			}
			m_oSlide.setSlideShow(listeTex, 1.25f);
		}
		
		GUI.BeginGroup(m_rPanel, string.Empty, m_BackgroundBoxStyle);
		{
			// The background is reassigned on every call so the box always shows the slideshow's
			// current frame.
			m_TutoStyle.normal.background = m_oSlide.CurrentTexture;
			GUI.Box(m_rTuto, string.Empty, m_TutoStyle);
		}
		GUI.EndGroup();
		
		if(GUI.Button(m_rStartButton, string.Empty, m_StartButtonStyle)) {
			GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
			
			GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.LevelStart;
			
			// The test uses Unity's implicit Object-to-bool conversion, which is false once the
			// object is destroyed.
			if (m_oSlide) {
				// After destruction m_oSlide compares equal to null under Unity's equality, so a
				// later doWindow builds the slideshow again.
				Object.Destroy(m_oSlide.gameObject);
				for(int i=0; i<LevelManager.CurrentLevel.TutoTexNames.Count; ++i) {
					GlobalVariables.resourcesLoader.unloadTuto(LevelManager.CurrentLevel.TutoTexNames[i]);
				}
				// Frees the unloaded tutorial textures once nothing references them.
				Resources.UnloadUnusedAssets();
			}
		}
	}
}
