/*
 * Draws a small rotation ring that follows one game element on screen, with a cursor that turns to
 * match the element's Y rotation. display needs Element set and builds a 150x150 window centred on
 * the element's projected position. doWindow draws the ring chosen by the input mode, then the
 * rotated cursor.
 */
using UnityEngine;

public class HUDElement : HUDBase
{
    private Rect m_rRotationBackTexture;
    private Rect m_rCursorTexture;

    private Texture2D m_tRotationClamped;
    private Texture2D m_tRotationAnalog;
    private Texture2D m_tCursor;

    private Vector2 m_CursorPivot;
    private ElemBasics m_oElement;

    public HUDElement()
    {
        // Overrides the native size the base constructor set, which puts the pivot at the window
        // centre (75, 75).
        m_fWidth = 150;
        m_fHeight = 150;
        m_eType = eHUDType.Element;
        m_CursorPivot = new Vector2(this.m_fWidth / 2, this.m_fHeight / 2);
    }

    public ElemBasics Element
    {
        get { return m_oElement; }
        set { m_oElement = value; }
    }

    /// <summary>
    /// The constructor doesn't call this, so the textures stay null until it runs.
    /// </summary>
    public void initTextures()
    {
        //BackTexture
        m_tRotationAnalog = GlobalVariables.resourcesLoader.m_dicTextures["UI_rotation_circle2"];
        //BackTexture
        m_tRotationClamped = GlobalVariables.resourcesLoader.m_dicTextures["UI_rotation_circle1"];
        //cursor
        m_tCursor = GlobalVariables.resourcesLoader.m_dicTextures["UI_rotation_cursor"];
    }

    public override void display()
    {
        var wMargin = this.m_fWidth / 2;
        var hMargin = -this.m_fHeight / 2;
        var positionOnScreen = Camera.main.WorldToScreenPoint(Element.transform.position);
        // WorldToScreenPoint measures y from the bottom and GUI measures from the top, hence
        // Screen.height minus y. The margins then centre the window on the point.
        var windowRect = new Rect(positionOnScreen.x - wMargin, Screen.height - positionOnScreen.y + hMargin, m_fWidth, m_fHeight);

        this.rect = new Rect();
        //compute for texture element
        var cursorSize = 40;
        // With 150 and 40, the cursor sits at (55, 0) on the top edge, and the ring is 130 square
        // at (10, 10).
        m_rCursorTexture = new Rect(windowRect.width / 2 - cursorSize / 2, 0, cursorSize, cursorSize);

        var ringSize = windowRect.width - cursorSize / 2;
        m_rRotationBackTexture = new Rect(windowRect.width / 2 - ringSize / 2, windowRect.height / 2 - ringSize / 2, ringSize, ringSize);

        GUI.Window(WindowId, windowRect, doWindow, string.Empty, m_oHUDManager.m_InGameStyle);
    }

    public override void doWindow(int windowID)
    {
		Texture2D tRotation = GlobalVariables.inputManager.AnalogRotation ? m_tRotationAnalog : m_tRotationClamped;
		GUI.DrawTexture( this.m_rRotationBackTexture, tRotation );

        Matrix4x4 matrix = GUI.matrix;
        var angle = Element.transform.eulerAngles.y;
        // Rotating about the window centre swings the cursor around the ring. The saved matrix is
        // restored afterwards so later GUI drawing is not rotated.
        GUIUtility.RotateAroundPivot(angle, m_CursorPivot);
        GUI.DrawTexture(this.m_rCursorTexture, m_tCursor);
        GUIUtility.RotateAroundPivot(-angle, m_CursorPivot);

        GUI.matrix = matrix;
    }

}
