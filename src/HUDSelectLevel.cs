/*
 * Shows the twelve levels of the selected package as a 3×4 grid of image tiles. Each tile carries
 * three badge icons for its stars, or a lock overlay when the level is locked. Clicking an
 * unlocked tile makes that level current and loads the puzzle scene, while the back button returns
 * to pack selection. A bottom strip shows the pack name and the badge count read when the HUD was
 * constructed.
 */
using UnityEngine;
using System.Collections;

public class HUDSelectLevel : HUDBase {
    /// <summary>
    /// Tile images, one per level, loaded under keys numbered 1 to 12.
    /// </summary>
    Texture2D[] m_atTextures;

    GUIStyle m_BackButtonStyle = null;
    GUIStyle m_oLevelButtonStyle = null;
    GUIStyle m_oLockButtonStyle = null;
    GUIStyle m_oLevelGroupStyle = null;
    GUIStyle m_oBadgeStyle = null;
    GUIStyle m_BottomBadgeStyle = null;

    Texture2D m_BadgeOn = null;
    Texture2D m_BadgeOff = null;

    Rect[] m_arLevelGroups = null;
    Rect m_rBadge1 = new Rect();
    Rect m_rBadge2 = new Rect();
    Rect m_rBadge3 = new Rect();
    Rect m_rLevelButton = new Rect();
    Rect m_rBottomZone = new Rect();
    Rect m_rBackButton = new Rect();
    Rect m_rPackLabel = new Rect();
    Rect m_rBadgeBox = new Rect();

    public LevelTable m_oLvlTable = null;
    /// <summary>
    /// Read once in the constructor, so it is not refreshed while this instance exists.
    /// </summary>
    public int iNumberOfBadges = 0;

    public HUDSelectLevel () {
        m_eType = eHUDType.SelectLevel;

        // initTextures must run before initStyles, because m_BottomBadgeStyle takes m_BadgeOn,
        // which would otherwise still be null.
        initTextures();
        initRectangles();
        initStyles();
        iNumberOfBadges = GlobalVariables.gameManager.SelectedPackage.getBadgesNumber();

        AudioManager l_oAudioManager = GlobalVariables.audioManager;
        if (!l_oAudioManager.audio.isPlaying)
        {
            l_oAudioManager.playMusic(eSoundsType.MenuMusic);
        }
	}

    public override void initStyles()
    {
        base.initStyles();

        System.Collections.Generic.IDictionary<string, Texture2D> l_dicTextures = GlobalVariables.resourcesLoader.m_dicTextures;

        m_BottomBadgeStyle = new GUIStyle();
        m_BottomBadgeStyle.normal.background = m_BadgeOn;
        m_BottomBadgeStyle.alignment = TextAnchor.MiddleCenter;

        m_BackButtonStyle = new GUIStyle();
        m_BackButtonStyle.normal.background = l_dicTextures["UI_btn_previous"];
        m_BackButtonStyle.active.background = l_dicTextures["UI_btn_previous_on"];

        m_oBadgeStyle = new GUIStyle();
        m_oBadgeStyle.alignment = TextAnchor.MiddleCenter;

        m_oLevelGroupStyle = new GUIStyle();
        m_oLevelGroupStyle.alignment = TextAnchor.MiddleCenter;

        m_oLevelButtonStyle = new GUIStyle();
        // Level buttons have only an active background, so they are invisible over the tile image
        // except while pressed.
        m_oLevelButtonStyle.active.background = l_dicTextures["UI_level_fbk"];
        m_oLevelButtonStyle.alignment = TextAnchor.MiddleCenter;

        m_oLockButtonStyle = new GUIStyle();
        m_oLockButtonStyle.normal.background = l_dicTextures["UI_level_lock"];
        m_oLockButtonStyle.alignment = TextAnchor.MiddleCenter;
    }

    public void initRectangles()
    {
        float    l_fScreenWidth             = fNativeScreenWidth;
        float    l_fScreenHeight            = fNativeScreenHeight;

        float    l_fRatio                   = fRealRatio/fNativeRatio;

        float    l_fLevelGroupWidth         = l_fScreenWidth * 0.28f;
        float    l_fLevelGroupHeight        = l_fLevelGroupWidth * l_fRatio;
        // The bottom zone takes a seventh of the screen height, and the grid is centred in the
        // space above it.
        float    l_fBottomZoneHeight        = l_fScreenHeight / 7;

        m_arLevelGroups = new Rect[12];

        // These are the leftover width and height around the grid, and half of each becomes the
        // grid's left and top margin. For example, a native width of 600 gives tiles 168 wide,
        // leaving 96 and a margin of 48.
        float    l_fMaxWidth                = l_fScreenWidth - 3 * l_fLevelGroupWidth;
        float    l_fMaxHeight               = l_fScreenHeight - l_fBottomZoneHeight - 4 * l_fLevelGroupHeight;

        int      l_iLevelIndex              = 0 ;

        // The grid fills row by row, with index = row * 3 + column, so index 4 is row 1, column 1.
        for (int j = 0; j < 4; j++)
        {
            for (int i = 0; i < 3; i++)
            {
                m_arLevelGroups[l_iLevelIndex++] = new Rect(l_fMaxWidth / 2 + i * l_fLevelGroupWidth , l_fMaxHeight / 2 + j * l_fLevelGroupHeight, l_fLevelGroupWidth, l_fLevelGroupHeight);
            }
        }

        // In group-local coordinates, the tile button fills its whole group.
        m_rLevelButton = new Rect(0, 0, l_fLevelGroupWidth, l_fLevelGroupHeight);

        float    l_fBadgeSize               = l_fLevelGroupWidth * 0.3f;
        float    l_fBadgeSizeHeight         = l_fBadgeSize * l_fRatio;
        // Badges are 30% of a tile wide and stacked down its left edge in steps of 0.75 badge
        // widths.
        m_rBadge1 = new Rect(0, 0, l_fBadgeSize, l_fBadgeSizeHeight);
        m_rBadge2 = new Rect(0, l_fBadgeSize * 0.75f, l_fBadgeSize, l_fBadgeSizeHeight);
        m_rBadge3 = new Rect(0, 2 * l_fBadgeSize * 0.75f, l_fBadgeSize, l_fBadgeSizeHeight);

        float l_fButtonSize = fBasicButtonSize*1.3f;
        float l_fButtonHeight = l_fButtonSize * l_fRatio;
        // The back button is shifted a quarter of its width off the left edge, with a quarter of
        // its height below the bottom.
        m_rBackButton = new Rect(-l_fButtonSize * 0.25f, l_fScreenHeight - l_fButtonHeight * 0.75f, l_fButtonSize, l_fButtonHeight);
        m_rBottomZone = new Rect(0, l_fScreenHeight - l_fBottomZoneHeight, l_fScreenWidth, l_fBottomZoneHeight);

        float l_fRealBadgeSize = l_fBadgeSize*1.5f;
        float l_fRealBadgeSizeHeight = l_fRealBadgeSize*l_fRatio;
        // Relative to m_rBottomZone, the badge box is 1.5 badges wide at the right end and centred
        // vertically in the zone; the pack label fills the width to its left.
        m_rBadgeBox = new Rect(l_fScreenWidth - l_fRealBadgeSize, l_fBottomZoneHeight/2 - l_fRealBadgeSizeHeight/2, l_fRealBadgeSize, l_fRealBadgeSizeHeight);

        float l_fWidth = l_fScreenWidth - l_fRealBadgeSize;
        float l_fHeight = l_fBottomZoneHeight;
        m_rPackLabel = new Rect(0, 0, l_fWidth, l_fHeight);
    }

    private void initTextures()
    {
        System.Collections.Generic.IDictionary<string, Texture2D> l_dicTextures = GlobalVariables.resourcesLoader.m_dicTextures;
        m_atTextures = new Texture2D[12];

        for (int i = 0; i < 12; ++i)
        {
            // Keys are built as "UI_level" plus i + 1, and all twelve must exist.
            m_atTextures[i] = l_dicTextures["UI_level" + (i + 1)];
        }

        m_BadgeOn = l_dicTextures["UI_badge_on"];
        m_BadgeOff = l_dicTextures["UI_badge_off"];
    }

    public override void doWindow(int windowID)
    {
        Package l_oPackage = GlobalVariables.gameManager.SelectedPackage;

        // The package's Levels must hold at least as many entries as there are tile groups
        // (twelve); tile i shows level i.
        for (int i = 0; i < m_arLevelGroups.Length; ++i)
        {
            Level l_oLevel = l_oPackage.Levels.GetAt(i);
            GUI.BeginGroup(m_arLevelGroups[i]);
            // The single group style is reassigned before every Box call, so each tile draws its
            // own image.
            m_oLevelGroupStyle.normal.background = m_atTextures[i];

            GUI.Box(m_rLevelButton, string.Empty, m_oLevelGroupStyle);
            if (!l_oLevel.Locked)
            {
                if (GUI.Button(m_rLevelButton, string.Empty, m_oLevelButtonStyle))
                {
                    GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
                    // The chosen level is stored in LevelManager before the puzzle scene loads.
                    LevelManager.CurrentLevel = l_oLevel;
                    Application.LoadLevel("puzzleScene");
                }
                // A star value of 0 shows the off badge and any other value shows the on badge;
                // the shared badge style is reassigned before each of the three boxes.
                m_oBadgeStyle.normal.background = l_oLevel.Stars[0] == 0 ? m_BadgeOff : m_BadgeOn;
                GUI.Box(m_rBadge1, string.Empty, m_oBadgeStyle);
                m_oBadgeStyle.normal.background = l_oLevel.Stars[1] == 0 ? m_BadgeOff : m_BadgeOn;
                GUI.Box(m_rBadge2, string.Empty, m_oBadgeStyle);
                m_oBadgeStyle.normal.background = l_oLevel.Stars[2] == 0 ? m_BadgeOff : m_BadgeOn;
                GUI.Box(m_rBadge3, string.Empty, m_oBadgeStyle);
            }
            else
            {
                // Locked levels get no button, only the lock image drawn over the tile.
                GUI.Box(m_rLevelButton, string.Empty, m_oLockButtonStyle);
            }
            GUI.EndGroup();
        }

        if (GUI.Button(m_rBackButton, string.Empty, m_BackButtonStyle))
        {
            GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.SelectPack;
            // Going back also clears PlayerInteractingWithHUD.
            GlobalVariables.HUDManager.PlayerInteractingWithHUD = false;
            GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
        }

        GUI.BeginGroup(m_rBottomZone);
        // The label shows the package name and the badge count, right-aligned so it ends next to
        // the badge box.
        drawLabelWithBorder(m_rPackLabel, l_oPackage.Name + " : " + iNumberOfBadges, TextAnchor.MiddleRight);
        GUI.Box(m_rBadgeBox, string.Empty, m_BottomBadgeStyle);
        GUI.EndGroup();
    }
}
