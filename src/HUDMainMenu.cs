/*
 * Draws the title screen with Unity's immediate-mode GUI: a title image, a large play button, and
 * a bottom bar with settings, highscores and exit buttons. Styles and rectangles are built once in
 * the constructor, in native-resolution units with heights scaled by the real-to-native aspect
 * ratio; doWindow then redraws everything and reacts to clicks on each GUI pass. The settings
 * button opens or closes a drawer of music, sound and credits buttons that slide up from the bar.
 * showOptions only sets a direction and speed, and doWindow moves the buttons and ends the slide.
 * The audio toggles update the shared audio manager, swap the button textures and save the
 * settings at once.
 */
using UnityEngine;

public class HUDMainMenu : HUDBase
{
    GUIStyle m_PlayButtonStyle = null;
    GUIStyle m_HighscoresButtonStyle = null;
    GUIStyle m_SettingsButtonStyle = null;
    GUIStyle m_CreditsButtonStyle = null;
    GUIStyle m_SoundButtonStyle = null;
    GUIStyle m_MusicButtonStyle = null;
    GUIStyle m_ExitButtonStyle = null;

    Rect m_rBottomGroup = new Rect();
    Rect m_rSettingsButton = new Rect();
    Rect m_rHighScoresButton = new Rect();
    Rect m_rExitButton = new Rect();
    Rect m_rPlayButton = new Rect();
    Rect m_rTitle = new Rect();
    Rect m_rCredits = new Rect();
    Rect m_rSound = new Rect();
    Rect m_rMusic = new Rect();

    /// <summary>
    /// Vertical slide speed of the settings drawer in units per second: negative opens (moves up),
    /// positive closes, and zero means the drawer is at rest.
    /// </summary>
    int m_iSettingsSpeed;
    /// <summary>
    /// True while the drawer is drawn, including the whole closing slide; it is cleared only when
    /// closing finishes in doWindow.
    /// </summary>
    bool m_bSettingsOut;
    /// <summary>
    /// Height the music button stops at when opening, which is 40% of the native screen height.
    /// </summary>
    float m_fMaxSettingsY;

    Texture2D m_tSoundOn;
    Texture2D m_tSound;
    Texture2D m_tNoSound;
    Texture2D m_tNoSoundOn;
    Texture2D m_tMusicOn;
    Texture2D m_tMusic;
    Texture2D m_tNoMusic;
    Texture2D m_tNoMusicOn;
    Texture2D m_tTitle;

    public HUDMainMenu()
    {
        m_eType = eHUDType.MainMenu;

        m_iSettingsSpeed = 0;
        m_bSettingsOut = false;
        m_fMaxSettingsY = fNativeScreenHeight * 0.4f;

        initStyles();
        initRectangles();

        AudioManager l_oAudioManager = GlobalVariables.audioManager;
        // playMusic is called only when the manager's audio source is idle, so coming back to this
        // menu does not call it again while a track is playing.
        if (!l_oAudioManager.audio.isPlaying)
        {
            l_oAudioManager.playMusic(eSoundsType.MenuMusic);
        }
    }

    
    public override void initStyles()
    {
        // Every key used below must be present in the loader's texture dictionary, because the
        // indexer throws KeyNotFoundException for a missing key.
        System.Collections.Generic.IDictionary<string, Texture2D> l_dicTextures = GlobalVariables.resourcesLoader.m_dicTextures;

        m_PlayButtonStyle = new GUIStyle();
        m_PlayButtonStyle.normal.background = l_dicTextures["UI_btn_play"];
        m_PlayButtonStyle.active.background = l_dicTextures["UI_btn_play_on"];

        m_HighscoresButtonStyle = new GUIStyle();
        m_HighscoresButtonStyle.normal.background = l_dicTextures["UI_btn_classement"];
        m_HighscoresButtonStyle.active.background = l_dicTextures["UI_btn_classement_on"];

        m_SettingsButtonStyle = new GUIStyle();
        m_SettingsButtonStyle.normal.background = l_dicTextures["UI_btn_setting"];
        m_SettingsButtonStyle.active.background = l_dicTextures["UI_btn_setting_on"];

        m_tMusic = l_dicTextures["UI_btn3_music"];
        m_tMusicOn = l_dicTextures["UI_btn3_music_on"];
        m_tNoMusic = l_dicTextures["UI_btn3_nomusic"];
        m_tNoMusicOn = l_dicTextures["UI_btn3_nomusic_on"];

        m_tSound = l_dicTextures["UI_btn3_sound"];
        m_tSoundOn = l_dicTextures["UI_btn3_sound_on"];
        m_tNoSound = l_dicTextures["UI_btn3_nosound"];
        m_tNoSoundOn = l_dicTextures["UI_btn3_nosound_on"];
        // The sound and music buttons start with the textures that match the audio manager's
        // current flags, so their icons are right on the first draw.
        bool l_bSoundChoice = GlobalVariables.audioManager.SoundEnabled;

        m_SoundButtonStyle = new GUIStyle();
        m_SoundButtonStyle.normal.background = l_bSoundChoice ? m_tSound : m_tNoSound;
        m_SoundButtonStyle.active.background = l_bSoundChoice ? m_tSoundOn : m_tNoSoundOn;

        bool l_bMusicChoice = GlobalVariables.audioManager.MusicEnabled;

        m_MusicButtonStyle = new GUIStyle();
        m_MusicButtonStyle.normal.background = l_bMusicChoice ? m_tMusic : m_tNoMusic;
        m_MusicButtonStyle.active.background = l_bMusicChoice ? m_tMusicOn : m_tNoMusicOn;
        m_CreditsButtonStyle = new GUIStyle();
        m_CreditsButtonStyle.normal.background = l_dicTextures["UI_btn3_credits"];
        m_CreditsButtonStyle.active.background = l_dicTextures["UI_btn3_credits_on"];

        m_ExitButtonStyle = new GUIStyle();
        m_ExitButtonStyle.normal.background = l_dicTextures["UI_btn_quit"];
        m_ExitButtonStyle.active.background = l_dicTextures["UI_btn_quit_on"];

        m_tTitle = l_dicTextures["UI_title"];
    }

    public void initRectangles()
    {
        float l_fScreenWidth = fNativeScreenWidth;
        float l_fScreenHeight = fNativeScreenHeight;
        // Each height below is its width times this ratio, correcting for screens whose aspect
        // differs from the native one; when the two ratios are equal the factor is 1.
        float l_fRatio = fRealRatio / fNativeRatio;

        // The play button is two thirds of the screen wide and right-aligned. For example, a
        // native width of 600 gives a button 400 wide starting at x = 200, centred vertically.
        float l_fButtonSize = l_fScreenWidth / 1.5f;
        float l_fHeight = l_fButtonSize * l_fRatio;

        m_rPlayButton = new Rect(
            l_fScreenWidth - l_fButtonSize,
            l_fScreenHeight / 2 - l_fHeight / 2,
            l_fButtonSize,
            l_fHeight
            );

        float l_fBarSize = fBasicButtonSize * 1.2f;
        float l_fBarHeight = l_fBarSize * l_fRatio;

        m_rBottomGroup = new Rect(0, l_fScreenHeight - l_fBarHeight, l_fScreenWidth, l_fBarHeight);

        // These three rectangles are relative to m_rBottomGroup because doWindow draws them inside
        // GUI.BeginGroup: settings sits at the left, highscores in the centre and exit flush
        // right.
        m_rSettingsButton   = new Rect(0,                           0, l_fBarSize, l_fBarHeight);
        m_rHighScoresButton = new Rect(l_fScreenWidth/2 - l_fBarSize/2, 0, l_fBarSize, l_fBarHeight);
        m_rExitButton       = new Rect(l_fScreenWidth - l_fBarSize, 0, l_fBarSize, l_fBarHeight);


        float l_fSmallButtonSize = fBasicButtonSize;
        float l_fSmallButtonHeitgh = l_fSmallButtonSize * l_fRatio;

        // Rect is a struct, so the chained assignment gives each drawer button its own copy. All
        // three start at the top edge of the bottom bar, and doWindow moves their y values
        // independently.
        m_rCredits = m_rSound = m_rMusic = new Rect(
            (l_fBarHeight - l_fSmallButtonSize) / 2, 
            l_fScreenHeight - l_fBarHeight, 
            l_fSmallButtonSize, 
            l_fSmallButtonHeitgh);

        // The title spans the full width, 5% down from the top, with a height of one third of the
        // width times the ratio.
        m_rTitle = new Rect(0, l_fScreenHeight * 0.05f, l_fScreenWidth, l_fScreenWidth * (1f / 3f) * l_fRatio);
    }

    public override void doWindow(int windowID)
    {
        // The flag is read once per pass. The play and bottom-bar buttons are still drawn when
        // input is disabled, but their clicks are ignored because GUI.Button is evaluated before
        // the flag.
        bool l_bInputManagerEnabled = GlobalVariables.inputManager.InputEnabled;

        GUI.DrawTexture(m_rTitle, m_tTitle);
        if (GUI.Button(m_rPlayButton, string.Empty, m_PlayButtonStyle) && l_bInputManagerEnabled)
        {
            GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.SelectPack;
            GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
        }

        // The drawer buttons are drawn only while m_bSettingsOut is set, and they do not check the
        // input flag.
        if (m_bSettingsOut)
        {
            if (GUI.Button(m_rMusic, string.Empty, m_MusicButtonStyle))
            {
                AudioManager l_audioManager = GlobalVariables.audioManager;
                // Switching off plays the off sound and stops the music through a coroutine with
                // no delay, then clears the flag. Switching on sets the flag before starting the
                // menu music.
                if (l_audioManager.MusicEnabled)
                {
                    l_audioManager.playSound(eSoundsType.HUDToggleButtonOff, m_oHUDManager.audio);
                    l_audioManager.StartCoroutine(l_audioManager.stopMusic(0.0f));
                    l_audioManager.MusicEnabled = false;

                    m_MusicButtonStyle.normal.background = m_tNoMusic;
                    m_MusicButtonStyle.active.background = m_tNoMusicOn;
                }
                else
                {
                    l_audioManager.MusicEnabled = true;
                    l_audioManager.playMusic(eSoundsType.MenuMusic);
                    l_audioManager.playSound(eSoundsType.HUDToggleButtonOn, m_oHUDManager.audio);


                    m_MusicButtonStyle.normal.background = m_tMusic;
                    m_MusicButtonStyle.active.background = m_tMusicOn;
                }
                // Each toggle saves the settings immediately.
                GlobalVariables.saveManager.saveSettings(true);
            }

            if (GUI.Button(m_rSound, string.Empty, m_SoundButtonStyle))
            {
                AudioManager l_audioManager = GlobalVariables.audioManager;
                // When switching off, the toggle sound plays before sound is disabled; when
                // switching on, it plays after sound is enabled.
                if (GlobalVariables.audioManager.SoundEnabled)
                {
                    l_audioManager.playSound(eSoundsType.HUDToggleButtonOff, m_oHUDManager.audio);
                    l_audioManager.SoundEnabled = false;
                    
                    m_SoundButtonStyle.normal.background = m_tNoSound;
                    m_SoundButtonStyle.active.background = m_tNoSoundOn;
                }
                else
                {
                    l_audioManager.SoundEnabled = true;
                    m_SoundButtonStyle.normal.background = m_tSound;
                    m_SoundButtonStyle.active.background = m_tSoundOn;
                    l_audioManager.playSound(eSoundsType.HUDToggleButtonOn, m_oHUDManager.audio);
                }
                GlobalVariables.saveManager.saveSettings(true);
            }
            if (GUI.Button(m_rCredits, string.Empty, m_CreditsButtonStyle))
            {
                GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
                GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.Credits;
            }


            // Each pass moves the three buttons by the same signed step at speeds of 3:2:1, so
            // they fan out upward with music highest. For example, at speed -250 and a deltaTime
            // of 0.02 the step is -5, which moves music by -15, sound by -10 and credits by -5.
            float l_fY = Time.deltaTime * m_iSettingsSpeed;
            m_rMusic.y += l_fY * 3.0f;
            m_rSound.y += l_fY * 2.0f;
            m_rCredits.y += l_fY;
            // Closing, with a positive speed, finishes when the slowest button, credits, is back
            // at the bar. Only then is the drawer hidden and no longer drawn.
            if (m_iSettingsSpeed > 0 && m_rCredits.y >= m_rBottomGroup.y)
            {
                m_bSettingsOut = false; 
                m_iSettingsSpeed = 0;
            }
            else if (m_iSettingsSpeed < 0 && m_rMusic.y <= m_fMaxSettingsY)
            {
                // Opening stops once the music button reaches m_fMaxSettingsY. Positions are not
                // clamped, so the last step can pass the limit slightly, and the drawer then stays
                // open at rest.
                m_iSettingsSpeed = 0;
            }
        }

        // The bar's button rectangles are offsets from this group's top-left corner until
        // EndGroup.
        GUI.BeginGroup(m_rBottomGroup);

        if (GUI.Button(m_rSettingsButton, string.Empty, m_SettingsButtonStyle)  && l_bInputManagerEnabled)
        {
            GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            // showOptions only picks the slide direction; the movement itself happens in the
            // drawer block above on later passes.
            showOptions();

        }
        if (GUI.Button(m_rHighScoresButton, string.Empty, m_HighscoresButtonStyle) && l_bInputManagerEnabled)
        {
            GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.Highscores;
            GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
        }
        if (GUI.Button(m_rExitButton, string.Empty, m_ExitButtonStyle) && l_bInputManagerEnabled)
        {
            GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            // Application.Quit ends a player build and has no effect in the editor.
            Application.Quit();
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// When the drawer is hidden, this shows it and gives it an upward speed, since y grows
    /// downward in GUI coordinates. When it is shown, even partway through opening, this switches
    /// to a downward speed and leaves m_bSettingsOut set, so doWindow keeps drawing the drawer
    /// until credits is back at the bar.
    /// </summary>
    public void showOptions()
    {
        if (!m_bSettingsOut)
        {
            m_bSettingsOut = true;
            m_iSettingsSpeed = -250;
        }
        else
        {
            m_iSettingsSpeed = 250;
        }


    }
}
