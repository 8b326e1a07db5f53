/*
 * Holds one HUD object per HUD type in a dictionary and draws them each GUI pass. The element HUD
 * is created once in Start, while the screen HUD is rebuilt whenever CurrentHUDDisplayed is
 * assigned. OnGUI scales all drawing from the native layout size to the real screen, lets the
 * feedback manager set the fade alpha, draws the current HUD, and overlays the element HUD while
 * an element is set. IsScreenPointOverGUI lets input code test whether a touch or click landed on
 * the in-game or pause panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HUDManager : Persistant
{
    #region class members
    #region parameters
    private ElemBasics m_oHUDNeedingElement;
    private eHUDType m_eCurrentHudDisplayed;
    #endregion

    public GUIStyle m_GlobalStyle;
    public GUIStyle m_InGameStyle;
    public Dictionary<eHUDType, HUDBase> HUDS { get; set; }
    public bool PlayerInteractingWithHUD { get; set; }
    public eHUDType CurrentHUDDisplayed { 
        get { return m_eCurrentHudDisplayed; }
        // Order matters: switchHUD gets the old type while the field still holds it, and the field
        // changes last. Assigning the same type again still builds a fresh HUD.
        set {
            // Remove old HUD
            HUDS.Remove(m_eCurrentHudDisplayed);
            // Load New Style
            GlobalVariables.resourcesLoader.switchHUD(m_eCurrentHudDisplayed, value);
            // Build new HUD
            updateHuds(value);
            // set New HUD displayed
            m_eCurrentHudDisplayed = value; 
        } 
    }
    public ElemBasics HUDNeedingElement
    {
        get { return m_oHUDNeedingElement; } 
        // Forwards the element to the element HUD, so the dictionary entry made in Start must
        // already exist when this is set.
        set { m_oHUDNeedingElement = value;
        ((HUDElement)HUDS[eHUDType.Element]).Element = value; }
    }
    #endregion
    #region monoBehaviourMethods
	// Use this for initialization
	void Start () {
        HUDS = new Dictionary<eHUDType, HUDBase>();
        PlayerInteractingWithHUD = false;
        if (GlobalVariables.HUDManager != null)
        {
            Destroy(GlobalVariables.HUDManager.gameObject);
        }
        GlobalVariables.HUDManager = this;
        HUDElement oElementHUD = new HUDElement();
        oElementHUD.initTextures();
        HUDS[eHUDType.Element] = oElementHUD;
        
        // This first assignment goes through the setter, which removes the entry for the field's
        // default value and builds the main menu.
        CurrentHUDDisplayed = eHUDType.MainMenu;
    }
    public void updateHuds(eHUDType _Type)
    {
        HUDBase HUD = null;
        switch (_Type)
        {
            case eHUDType.MainMenu: HUD = new HUDMainMenu(); break;
            case eHUDType.SelectPack: HUD = new HUDSelectPack(); break;
            case eHUDType.Highscores : HUD = new HUDHighscores(); break;
            case eHUDType.SelectLevel :HUD = new HUDSelectLevel(); break;
            case eHUDType.None: HUD = new HUDNone(); break;
            case eHUDType.Pause: HUD = new HUDPause(); break;
            case eHUDType.InGame: HUD = new HUDInGame(); break;
            case eHUDType.LevelStart: HUD = new HUDLevelStart(); break;
            case eHUDType.LevelEnd: HUD = new HUDLevelEnd(); break;
            case eHUDType.Tutorial: HUD = new HUDTutorial(); break;
            case eHUDType.Glossary: HUD = new HUDGlossary(); break;
            case eHUDType.Credits: HUD = new HUDCredits(); break;
            case eHUDType.DemoWeb: HUD = new HUDDemoWeb(); break;
        }
        // A type with no case stores null here.
        HUDS[_Type] = HUD;
    }
    void OnGUI()
    {
        // Resized Stuff
        GUI.matrix = Matrix4x4.TRS(
            new Vector3(0, 0, 0),
            Quaternion.identity,
            new Vector3(
                Screen.width / HUDBase.fNativeScreenWidth,
                Screen.height / HUDBase.fNativeScreenHeight,
                1)
            );
        if (GlobalVariables.feedbackManager)
        {
            // Called before any HUD draws, so the fade alpha it may set applies to everything
            // drawn this pass.
            GlobalVariables.feedbackManager.transition();
        }
        // Generic Stuff
        HUDS[CurrentHUDDisplayed].display();
        if (HUDNeedingElement)
            HUDS[eHUDType.Element].display();
    }
    public bool IsScreenPointOverGUI(float _x, float _y)
    {
        // Screen input counts y from the bottom, but GUI rectangles count from the top; with a
        // height of 600, y = 100 becomes 500.
        Vector2 pos = new Vector2(_x, Screen.height - _y);

        bool OverGui = false;
        // Only the in-game and pause HUDs are tested; on every other screen this returns false.
        if (CurrentHUDDisplayed == eHUDType.InGame)
        {
            if (HUDS[eHUDType.InGame].Rectangle.Contains(pos))
            {
                OverGui = true;
            }
        }
        else if (CurrentHUDDisplayed == eHUDType.Pause)
        {
            OverGui = HUDS[eHUDType.Pause].Rectangle.Contains(pos);
        }

        return OverGui;
    }
    #endregion
}
