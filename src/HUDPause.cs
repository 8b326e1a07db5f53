/*
 * Draws the pause overlay: a dark full-window backdrop, the current score in a framed box, a
 * header, an exit button, a retry and level-select pair in the middle, and a bar of sound, music,
 * glossary and resume buttons at the bottom. Textures and rectangles are prepared once in the
 * constructor, and doWindow redraws them and handles clicks on each GUI pass. Leaving the pause
 * either returns to gameplay, restarts by reloading the puzzle scene, or tears down the current
 * level with cleanLevel then closeLevel before switching HUD. The sound and music toggles update
 * the shared audio manager, swap icons and save settings right away.
 */
using UnityEngine;

public class HUDPause : HUDBase
{
    GUIStyle m_oResumeButtonStyle = null;
    GUIStyle m_oScoreBackgroundStyle = null;
    GUIStyle m_oRetryButtonStyle = null;
    GUIStyle m_oChangeLevelButtonStyle = null;
    GUIStyle m_oExitButtonStyle = null;
    GUIStyle m_oSoundButtonStyle = null;
    GUIStyle m_oMusicButtonStyle = null;
    GUIStyle m_oBackgroundStyle = null;
    GUIStyle m_GlossaryButtonStyle = null;

    Rect m_rScoreGroup = new Rect();
    Rect m_rScoreLabel = new Rect();
    Rect m_rMiddleGroup = new Rect();
    Rect m_rResetButton = new Rect();
    Rect m_rSelectLevel = new Rect();
    Rect m_rBottomGroup = new Rect();
    Rect m_rSoundButton = new Rect();
    Rect m_rMusicButton = new Rect();
    Rect m_rExitButton = new Rect();
    Rect m_rResumeButton = new Rect();
    Rect m_rGlossaryButton = new Rect();

    Texture2D m_tSoundOn;
    Texture2D m_tSound;
    Texture2D m_tNoSound;
    Texture2D m_tNoSoundOn;
    Texture2D m_tMusicOn;
    Texture2D m_tMusic;
    Texture2D m_tNoMusic;
    Texture2D m_tNoMusicOn;
    Texture2D m_tBackgroundShader;
    
    

    public HUDPause ()
	{
        m_eType = eHUDType.Pause;

        initStyles();
        initRectangles();
	}

    public override void initStyles()
    {
        System.Collections.Generic.IDictionary<string, Texture2D> l_dicTextures = GlobalVariables.resourcesLoader.m_dicTextures;

        // The base styles are initialised before this HUD's own. Any texture key missing from the
        // loader's dictionary throws.
        base.initStyles();    

        m_oScoreBackgroundStyle = new GUIStyle();
        m_oScoreBackgroundStyle.normal.background = l_dicTextures["UI_score"];
    
        m_oRetryButtonStyle = new GUIStyle();
        m_oRetryButtonStyle.normal.background = l_dicTextures["UI_btn_retry"];
        m_oRetryButtonStyle.active.background = l_dicTextures["UI_btn_retry_on"];

        m_oChangeLevelButtonStyle = new GUIStyle();
        m_oChangeLevelButtonStyle.normal.background = l_dicTextures["UI_btn_level"];
        m_oChangeLevelButtonStyle.active.background = l_dicTextures["UI_btn_level_on"];

        m_oExitButtonStyle = new GUIStyle();
        m_oExitButtonStyle.normal.background = l_dicTextures["UI_btn_quit"];
        m_oExitButtonStyle.active.background = l_dicTextures["UI_btn_quit_on"];

        m_tMusic = l_dicTextures["UI_btn2_music"];
        m_tMusicOn = l_dicTextures["UI_btn2_music_on"];
        m_tNoMusic = l_dicTextures["UI_btn2_nomusic"];
        m_tNoMusicOn = l_dicTextures["UI_btn2_nomusic_on"];

        m_tSound = l_dicTextures["UI_btn2_sound"];
        m_tSoundOn = l_dicTextures["UI_btn2_sound_on"];
        m_tNoSound = l_dicTextures["UI_btn2_nosound"];
        m_tNoSoundOn = l_dicTextures["UI_btn2_nosound_on"];

        // The icons start in the state that matches the audio manager's current flags.
        bool l_bSoundChoice = GlobalVariables.audioManager.SoundEnabled;

        m_oSoundButtonStyle = new GUIStyle();
        m_oSoundButtonStyle.normal.background = l_bSoundChoice ? m_tSound : m_tNoSound;
        m_oSoundButtonStyle.active.background = l_bSoundChoice ? m_tSoundOn : m_tNoSoundOn;

        bool l_bMusicChoice = GlobalVariables.audioManager.MusicEnabled;

        m_oMusicButtonStyle = new GUIStyle();
        m_oMusicButtonStyle.normal.background = l_bMusicChoice ? m_tMusic : m_tNoMusic;
        m_oMusicButtonStyle.active.background = l_bMusicChoice ? m_tMusicOn : m_tNoMusicOn;

        m_GlossaryButtonStyle = new GUIStyle();
        m_GlossaryButtonStyle.normal.background = l_dicTextures["UI_btn_help"];
        m_GlossaryButtonStyle.active.background = l_dicTextures["UI_btn_help_on"];

        m_oResumeButtonStyle = new GUIStyle();
        m_oResumeButtonStyle.normal.background = l_dicTextures["UI_btn_next"];
        m_oResumeButtonStyle.active.background = l_dicTextures["UI_btn_next_on"];

        // A single texture that doWindow stretches over the whole window as a backdrop.
        m_tBackgroundShader = l_dicTextures["pixel_darkblue"];
    }

    public void initRectangles()
    {
        float l_fScreenWidth = fNativeScreenWidth;
        float l_fScreenHeight = fNativeScreenHeight;

        // As in the other menus, every height is a width times the real-to-native aspect ratio.
        float l_fRatio = fRealRatio / fNativeRatio;

        float l_fSmallSize = fBasicButtonSize;
        float l_fSmallHeight = l_fSmallSize * l_fRatio;

        float l_fRealWidth = l_fScreenWidth * 0.8f;
        // The score box is 80% of the screen wide and half as tall before the ratio is applied,
        // centred horizontally at 30% of the height.
        float l_fRealHeight = l_fRealWidth * l_fRatio / 2;

        m_rScoreGroup = new Rect(l_fScreenWidth / 2 - l_fRealWidth / 2, l_fScreenHeight * 0.3f, l_fRealWidth, l_fRealHeight);
        // Relative to m_rScoreGroup, the label fills the right half of the box, starting 42.5% of
        // the way down. For example, a 480×240 box gives a 240×120 label at (240, 102).
        m_rScoreLabel = new Rect(l_fRealWidth * 1f / 2f, l_fRealHeight * 0.425f, l_fRealWidth / 2f, l_fRealHeight / 2f);

        float l_fMiddleGroupWidth   = l_fScreenWidth * 0.6f;
        float l_fMiddleGroupHeight  = l_fSmallHeight * 1.2f;
        // The middle group is 60% of the screen wide and sits at 60% of the height. Retry is at
        // its left end and level select at its right end, each as wide as the group is tall.
        m_rMiddleGroup = new Rect(l_fScreenWidth / 2 - l_fMiddleGroupWidth / 2, l_fScreenHeight * 0.6f, l_fMiddleGroupWidth, l_fMiddleGroupHeight);
        m_rResetButton = new Rect(0, 0, l_fMiddleGroupHeight, l_fMiddleGroupHeight * l_fRatio);
        m_rSelectLevel = new Rect(l_fMiddleGroupWidth - l_fMiddleGroupHeight, 0, l_fMiddleGroupHeight, l_fMiddleGroupHeight * l_fRatio);

        float l_fBottomGroupWidth   = l_fScreenWidth;
        float l_fBottomGroupHeight  = l_fSmallHeight;
        m_rBottomGroup = new Rect(0, l_fScreenHeight - l_fBottomGroupHeight, l_fBottomGroupWidth, l_fBottomGroupHeight);
        // In group-local coordinates, sound, music and glossary fill the first three slots from
        // the left, one button width apart, and resume sits at the right end.
        m_rSoundButton = new Rect(0, 0, l_fSmallSize, l_fSmallHeight);
        m_rMusicButton = new Rect(l_fSmallSize, 0, l_fSmallSize, l_fSmallHeight);
        m_rGlossaryButton = new Rect(2*l_fSmallSize, 0, l_fSmallSize, l_fSmallHeight);
        m_rResumeButton = new Rect(l_fBottomGroupWidth - l_fSmallSize, 0, l_fSmallSize, l_fSmallHeight);

        // This rectangle is drawn outside any group, in window coordinates. Its x leaves a quarter
        // of the button past the right edge, and its negative y lifts it 15% of its height above
        // the top. For example, with a size of 100 it starts 75 from the right edge, so 25 lies
        // off screen.
        m_rExitButton = new Rect(l_fScreenWidth - l_fSmallSize*0.75f, -l_fSmallHeight * 0.15f, l_fSmallSize, l_fSmallHeight);
    }

    public override void doWindow(int windowID)
    {       
        // The inherited rect covers the window; the backdrop is drawn first so everything else
        // sits on top of it.
        GUI.DrawTexture(rect, m_tBackgroundShader);

        GUI.BeginGroup(m_rScoreGroup, string.Empty, m_oScoreBackgroundStyle);
        // The score is turned into text by concatenating it with an empty string, and it is drawn
        // in the score group's coordinates.
        drawLabelWithBorder(m_rScoreLabel, string.Empty+GlobalVariables.levelManager.Score, TextAnchor.UpperLeft);
        GUI.EndGroup();

        drawHeader();

        if (GUI.Button(m_rExitButton, string.Empty, m_oExitButtonStyle))
        {
            // Exit switches to the main menu, then runs cleanLevel and closeLevel on the current
            // level, in that order.
            GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.MainMenu;
            GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            LevelManager.CurrentLevel.cleanLevel();
            LevelManager.CurrentLevel.closeLevel();
        }

        GUI.BeginGroup(m_rMiddleGroup);
        if (GUI.Button(m_rResetButton, string.Empty, m_oRetryButtonStyle))
        {
            AudioManager l_AudioManager = GlobalVariables.audioManager;
            l_AudioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            // In-game audio is stopped before the level is cleaned and closed and the puzzle scene
            // is reloaded; LevelManager.CurrentLevel itself is not changed here.
            l_AudioManager.StopAllInGameSources();

            LevelManager.CurrentLevel.cleanLevel();
            LevelManager.CurrentLevel.closeLevel();
            Application.LoadLevel("puzzleScene");
        }
        if (GUI.Button(m_rSelectLevel, string.Empty, m_oChangeLevelButtonStyle))
        {
            // This uses the same teardown as retry, but the HUD switches to level selection first
            // and no scene is loaded.
            GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.SelectLevel;
            AudioManager l_AudioManager = GlobalVariables.audioManager;
            l_AudioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            l_AudioManager.StopAllInGameSources();

            LevelManager.CurrentLevel.cleanLevel();
            LevelManager.CurrentLevel.closeLevel();
        }
        GUI.EndGroup();

        GUI.BeginGroup(m_rBottomGroup);

        if (GUI.Button(m_rSoundButton, string.Empty, m_oSoundButtonStyle))
        {
            // Both toggles play the click sound first and then the matching on or off sound.
            GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            // When switching off, the off sound plays before sound is disabled; when switching on,
            // the on sound plays after sound is enabled.
            if (GlobalVariables.audioManager.SoundEnabled)
            {
                GlobalVariables.audioManager.playSound(eSoundsType.HUDToggleButtonOff, m_oHUDManager.audio);
                GlobalVariables.audioManager.SoundEnabled = false;

                m_oSoundButtonStyle.normal.background = m_tNoSound;
                m_oSoundButtonStyle.active.background = m_tNoSoundOn;
            }
            else
            {
                GlobalVariables.audioManager.SoundEnabled = true;

                m_oSoundButtonStyle.normal.background = m_tSound;
                m_oSoundButtonStyle.active.background = m_tSoundOn;

                GlobalVariables.audioManager.playSound(eSoundsType.HUDToggleButtonOn, m_oHUDManager.audio);
            }
            GlobalVariables.saveManager.saveSettings(true);
        }
        if (GUI.Button(m_rMusicButton, string.Empty, m_oMusicButtonStyle))
        {
            GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            if (GlobalVariables.audioManager.MusicEnabled)
            {
                GlobalVariables.audioManager.playSound(eSoundsType.HUDToggleButtonOff, m_oHUDManager.audio);
                // Only the flag and icons change here. Unlike the main menu, this code neither
                // stops nor starts the music.
                GlobalVariables.audioManager.MusicEnabled = false;

                m_oMusicButtonStyle.normal.background = m_tNoMusic;
                m_oMusicButtonStyle.active.background = m_tNoMusicOn;
            }
            else
            {
                GlobalVariables.audioManager.MusicEnabled = true;

                m_oMusicButtonStyle.normal.background = m_tMusic;
                m_oMusicButtonStyle.active.background = m_tMusicOn;

                GlobalVariables.audioManager.playSound(eSoundsType.HUDToggleButtonOn, m_oHUDManager.audio);
            }
            GlobalVariables.saveManager.saveSettings(true);
        }
        if(GUI.Button(m_rGlossaryButton, string.Empty, m_GlossaryButtonStyle))
        {
            m_oHUDManager.CurrentHUDDisplayed = eHUDType.Glossary;
            // Pause is recorded in HUDGlossary's static field along with the switch to the
            // glossary, and this button plays no click sound.
            HUDGlossary.m_eHUDToReload = m_eType;
        }

        if (GUI.Button(m_rResumeButton, string.Empty, m_oResumeButtonStyle))
        {
            GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.InGame;
            AudioManager l_audioManager = GlobalVariables.audioManager;
            l_audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            // On resume, the in-game sources play again only if sound is enabled and are stopped
            // otherwise, so a sound toggle made during the pause applies to them.
            if (l_audioManager.SoundEnabled)
            {
                l_audioManager.PlayAllInGameSources();
            }
            else
            {
                l_audioManager.StopAllInGameSources();
            }
        }
        GUI.EndGroup();
    }
}
