/*
 * Draws the level-start screen for LevelManager.CurrentLevel. A panel holds three badge rows, each
 * lit from the level's Stars, listing the per-type objective targets, the bonus point goal and an
 * optional secondary objective. initStyles and initRectangles run once in the constructor, while
 * doWindow redraws from the current level on every call. The start button hands control to the
 * in-game HUD, fades the music, raises the StartLevel event and calls firstRay. The back button
 * returns to level selection after cleaning and closing the level, and the help button opens the
 * glossary.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDLevelStart : HUDBase {
    private GUIStyle m_BackButtonStyle;
    private GUIStyle m_StartButtonStyle;
	private GUIStyle m_GlossaryButtonStyle;
    private GUIStyle m_PanelStyle;
    private GUIStyle m_StarBoxStyle;
    private GUIStyle m_StarLabelStyle;		
    private Texture2D m_StarBlueOn;
    private Texture2D m_StarBlueOff;
    private Texture2D m_StarGreenOn;
    private Texture2D m_StarGreenOff;
	private Texture2D m_StarYellowOn;
    private Texture2D m_StarYellowOff;
    private Texture2D m_IcoBackTex;
	private Rect m_rMiddleGroup;
	private Rect m_rMiddleGroup1;
	private Rect m_rMiddleGroup2;
	private Rect m_rMiddleGroup3;
    private Rect m_rBadgeBox;
	private Rect m_rBoxLabel;
	private Rect m_rGlossaryButton;
	private Rect[] m_rObjectives; 
	private Rect m_rLabelObj;	 
	private Rect m_rIcoObj;
	private Rect m_rBackIcoObj;
    private Rect m_rBottomGroup;
    private Rect m_rBackButton;
    private Rect m_rStartButton;


    public HUDLevelStart() {
        m_eType = eHUDType.LevelStart;

        initStyles();
        initRectangles();
    }

    public override void initStyles() {
        // Texture keys are looked up directly, so a missing key throws while the HUD is being
        // built. The icon backing comes from GlobalVariables instead.
        IDictionary<string, Texture2D> dicTextures = GlobalVariables.resourcesLoader.m_dicTextures;
		base.initStyles();
        m_StartButtonStyle = new GUIStyle();
        m_StartButtonStyle.normal.background = dicTextures["UI_btn_next"];
        m_StartButtonStyle.active.background = dicTextures["UI_btn_next_on"];  
        m_BackButtonStyle = new GUIStyle();
        m_BackButtonStyle.normal.background = dicTextures["UI_btn_previous"];
        m_BackButtonStyle.active.background = dicTextures["UI_btn_previous_on"];
		m_GlossaryButtonStyle = new GUIStyle();
		m_GlossaryButtonStyle.normal.background = dicTextures["UI_btn_help"];
		m_GlossaryButtonStyle.active.background = dicTextures["UI_btn_help_on"];
		m_PanelStyle = new GUIStyle();
        m_PanelStyle.normal.background = dicTextures["UI_mirror1"];		
		m_StarBoxStyle = new GUIStyle();
		m_StarBoxStyle.alignment = TextAnchor.MiddleCenter;
		m_StarLabelStyle = new GUIStyle();
		m_StarLabelStyle.font = GlobalVariables.resourcesLoader.m_dicFonts["mainBig"];
		m_StarLabelStyle.alignment = TextAnchor.MiddleLeft;
		m_StarBlueOn = dicTextures["UI_badgeblue_on"];
        m_StarBlueOff = dicTextures["UI_badgeblue_off"];
        m_StarGreenOn = dicTextures["UI_badgegreen_on"];
        m_StarGreenOff = dicTextures["UI_badgegreen_off"];
		m_StarYellowOn = dicTextures["UI_badgeyellow_on"];
        m_StarYellowOff = dicTextures["UI_badgeyellow_off"];
		m_IcoBackTex = GlobalVariables.IcoBackTex;
    }

    public void initRectangles() {

        float iScreenSizeW = fNativeScreenWidth;
        float iScreenSizeH = fNativeScreenHeight;
		// Image heights are multiplied by fRealRatio / fNativeRatio. The rows and their contents
		// use coordinates relative to the middle group.
		float fNativeRatioCurrent = fRealRatio / fNativeRatio;
		 
		float iWidth =  iScreenSizeW;
		float iHeight = iScreenSizeH/2;
        // The middle group is half the screen tall and vertically centered.
        m_rMiddleGroup = new Rect(0, iScreenSizeH/2 - iHeight/2, iWidth, iHeight);

		float iBoxHight =  iHeight/3;
		float iBoxWidthOffset =  iWidth/6;
		float iBoxHeightOffset = iHeight/10;
		float iobjWidth =  iScreenSizeW * 0.18f;
		float iobjHeight = iobjWidth * fNativeRatioCurrent;

        // Each row starts 150 units in and is a third of the group tall. The rows are stacked with
        // small offsets.
        m_rMiddleGroup1 = new Rect(150, iBoxHeightOffset-10, iWidth, iBoxHight);
        m_rMiddleGroup2 = new Rect(150, iBoxHight-10, iWidth, iBoxHight);
		m_rMiddleGroup3 = new Rect(150, 2*iBoxHight-iBoxHeightOffset-10, iWidth, iBoxHight);	

		float iBadgeWidth =  iBoxHight*0.9f;
		float iBadgeHeight = iBadgeWidth * fNativeRatioCurrent;
        m_rBadgeBox = new Rect(iBoxHight*0.15f, iBoxHight/2-iBadgeHeight/2, iBadgeWidth, iBadgeHeight);
        m_rBoxLabel = new Rect(iBoxWidthOffset + iobjWidth*2/9, 0, iWidth-iBoxWidthOffset, iBoxHight);
		
		float MiniButtonSize = fBasicButtonSize*0.6f;
		float MiniButtonSizeHeight = MiniButtonSize*fNativeRatioCurrent;

        // Puts the help button in the bottom-right corner of the middle group, since it is drawn
        // inside that group.
        m_rGlossaryButton = new Rect(iWidth-MiniButtonSize, iHeight-MiniButtonSizeHeight, MiniButtonSize, MiniButtonSizeHeight);

		// Four objective slots, each 1.5 icon widths wide, placed side by side after the badge.
		m_rObjectives = new Rect[4];
		float iboxWidth = iobjWidth*1.5f;
		for(int i =0; i<4;i++){
			m_rObjectives[i] = new Rect(iBoxWidthOffset + iobjWidth*2/9 + iboxWidth*i, 0, iboxWidth, iBoxHight);
		}		
	 
		m_rLabelObj = new Rect(0,0, iobjWidth, iBoxHight);
		m_rBackIcoObj = new Rect(iobjWidth*2/9, iBoxHight/2-iobjHeight/2, iobjWidth, iobjHeight);
		// The icon is centered in its backing at half size. With an icon width of 180, the backing
		// sits at x 40 and the icon, 90 wide, at x 85.
		m_rIcoObj = new Rect(m_rBackIcoObj.x + iobjWidth/4, iBoxHight/2-iobjHeight/2+iobjHeight/4, iobjWidth/2, iobjHeight/2);
		 
        //INFERIORE
        float iButtonWidth = fBasicButtonSize * 1.3f;
        float iButtonHeight = iButtonWidth * fNativeRatioCurrent;
        // The back button is pushed a quarter of its width off the left edge and a quarter of its
        // height below the bottom.
        m_rBackButton = new Rect(-iButtonWidth*0.25f, iScreenSizeH - iButtonHeight*3/4, iButtonWidth, iButtonHeight);
        
        float iBottomButtonWidth = fBasicButtonSize;
        float iBottomButtonHeight = fBasicButtonSize * fNativeRatioCurrent;
        m_rBottomGroup = new Rect(0f, iScreenSizeH - iBottomButtonWidth, iScreenSizeW, iBottomButtonWidth);
        // The start button sits at the right end of the bottom strip.
        m_rStartButton = new Rect(iScreenSizeW - iBottomButtonWidth, 0f, iBottomButtonWidth, iBottomButtonHeight);


    }

    public override void doWindow(int windowID) {
	
        Level oCurrLevel = LevelManager.CurrentLevel;
        drawHeader();
		
        // Middle
		GUI.BeginGroup(m_rMiddleGroup, string.Empty, m_PanelStyle);

		//level start box
        GUI.BeginGroup(m_rMiddleGroup1);
        // The first row's badge is lit when Stars[0] is nonzero. The rows below follow the same
        // rule with Stars[1] and Stars[2].
        GUI.DrawTexture(m_rBadgeBox, oCurrLevel.Stars[0]==0?m_StarBlueOff : m_StarBlueOn);

		//tutti i tipi di oggetti
		int iIndex = 0;
		// The counter picks both the slot rectangle and the matching entry of Objectives.
		// ObjectivesTexture must therefore line up with Objectives and hold at most four entries.
		foreach(Texture2D kCurrentObject in  oCurrLevel.ObjectivesTexture) {
			GUI.BeginGroup( m_rObjectives[iIndex]);
			GUI.DrawTexture(m_rBackIcoObj, m_IcoBackTex);
			GUI.DrawTexture(m_rIcoObj, kCurrentObject);

			//numero obiettivi
			Condition OneCondition = LevelManager.CurrentLevel.Objectives[iIndex];
			// The number shown is the objective's TargetScore.
			drawLabelWithBorder(m_rLabelObj, OneCondition.TargetScore.ToString(), m_StarLabelStyle);
			GUI.EndGroup();
			iIndex++;
        }
		GUI.EndGroup();	

		
        GUI.BeginGroup(m_rMiddleGroup2);
		GUI.DrawTexture(m_rBadgeBox, oCurrLevel.Stars[1]==0? m_StarGreenOff : m_StarGreenOn);
		drawLabelWithBorder(m_rBoxLabel, oCurrLevel.BonusScore + " points", m_StarLabelStyle);
		GUI.EndGroup();	
	 
        GUI.BeginGroup(m_rMiddleGroup3);
		GUI.DrawTexture(m_rBadgeBox, oCurrLevel.Stars[2]==0?m_StarYellowOff : m_StarYellowOn);
		// The third row shows an objective only when the level has a secondary objective texture.
		// It reuses the first slot and shows ObjectiveBadge's target.
		if(oCurrLevel.SecondaryObj != null)	{
			GUI.BeginGroup( m_rObjectives[0]);
			Condition OneBadge = LevelManager.CurrentLevel.ObjectiveBadge;
			GUI.DrawTexture(m_rBackIcoObj, m_IcoBackTex);
			GUI.DrawTexture(m_rIcoObj, oCurrLevel.SecondaryObj);

		    //numero obiettivi
			drawLabelWithBorder(m_rLabelObj, OneBadge.TargetScore.ToString(), m_StarLabelStyle);
			GUI.EndGroup();
		}
		GUI.EndGroup();	

		if(GUI.Button(m_rGlossaryButton, string.Empty, m_GlossaryButtonStyle)) {
            //Dialog di aiuto.
            m_oHUDManager.CurrentHUDDisplayed = eHUDType.Glossary;
            // Stores this HUD's type in HUDGlossary.m_eHUDToReload when the glossary opens.
            HUDGlossary.m_eHUDToReload = m_eType;
		}	  
        
		//FINE
		GUI.EndGroup(); 
		

        // Bottom
        GUI.BeginGroup(m_rBottomGroup);
		
		// Starting plays the click and stops the music over one second through a coroutine on the
		// audio manager. It then reports StartLevel with score 1 and an empty parameter list, and
		// finally calls firstRay.
		if(GUI.Button(m_rStartButton, string.Empty, m_StartButtonStyle)) {
            GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.InGame;
            AudioManager oAudioManager = GlobalVariables.audioManager;
			oAudioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            oAudioManager.StartCoroutine(oAudioManager.stopMusic(1f));
			GlobalVariables.eventManager.setConditionScore(eEventConditionType.StartLevel, 1, new List<int>());
            GlobalVariables.levelManager.firstRay();
		}
        
        GUI.EndGroup(); 
        
		// Drawn outside the bottom group, so its screen coordinates apply directly. Besides
		// switching to level selection, it cleans and then closes the level.
		if(GUI.Button(m_rBackButton, string.Empty, m_BackButtonStyle)) {
            GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.SelectLevel;
            GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
			oCurrLevel.cleanLevel();
            oCurrLevel.closeLevel();
		}
    }
}
