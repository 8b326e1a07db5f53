/*
 * Holds a tree of immediate-mode GUI elements. Each element has a rect in its own units and a
 * DisplayRect derived from its parent's DisplayRect. Setting Parent, AbsoluteRect, Proportional or
 * Relative recomputes DisplayRect through changeDisplayRect. Display draws an element through the
 * overridable renderSelf, then draws its children by ascending Zbuffer. Rendered and Enabled
 * combine each element's own flag with the flags of all its ancestors.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDComponent
{
    private string m_sText;
    private Texture2D m_oTexture;
    private Rect m_oDefaultRect;
    private Rect m_oDisplayRect;
    private bool m_bRendered;
    private bool m_bEnabled;
    private bool m_bProportional;
    private bool m_bRelative;
    private int m_iZbuffer;
    private HUDComponent m_oParent;
    private IList<HUDComponent> m_aoChildren;

    /// <summary>
    /// Children is assigned first. The AbsoluteRect setter then runs changeDisplayRect with no
    /// parent, so DisplayRect starts equal to the 0,0,100,100 rect.
    /// </summary>
    public HUDComponent()
    {
        Children = new List<HUDComponent>();
        Text = string.Empty;
        Image = null;
        AbsoluteRect = new Rect(0, 0, 100, 100);
        Zbuffer = 0;
        Rendered = true;
        Enabled = true;
        m_bProportional = true;
        m_bRelative = true;
    }

    public HUDComponent(Rect _rect)
    {
        Children = new List<HUDComponent>();
        Text = string.Empty;
        Image = null;
        AbsoluteRect = _rect;
        Zbuffer = 0;
        Rendered = true;
        Enabled = true;
        m_bProportional = true;
        m_bRelative = true;
    }

    public IList<HUDComponent> Children
    {
        get { return m_aoChildren; }
        set { m_aoChildren = value; }
    }

    public HUDComponent Parent
    {
        get { return m_oParent; }
        set
        {
            m_oParent = value;
            changeDisplayRect();
        }
    }

    /// <summary>
    /// Returns 0 when there are no children, and also when every child's Zbuffer is negative,
    /// because the search starts at 0.
    /// </summary>
    public int MaxChildZBuffer
    {
        get
        {
            int iMaxZ = 0;
            if (Children.Count == 0) { return iMaxZ; }
            foreach (HUDComponent oComp in Children)
            {
                if (oComp.Zbuffer > iMaxZ)
                {
                    iMaxZ = oComp.Zbuffer;
                }
            }
            return iMaxZ;
        }
    }

    public bool Rendered
    {
        // An element counts as shown only if it and every ancestor have the flag set. The check
        // walks up the Parent chain on each read.
        get { return m_bRendered && (Parent == null || Parent.Rendered); }
        set { m_bRendered = value; }
    }

    public bool Enabled
    {
        get { return m_bEnabled && (Parent == null || Parent.Enabled); }
        set { m_bEnabled = value; }
    }

    public bool Proportional
    {
        get { return m_bProportional; }
        set
        {
            m_bProportional = value;
            changeDisplayRect();
        }
    }

    public bool Relative
    {
        get { return m_bRelative; }
        set
        {
            m_bRelative = value;
            changeDisplayRect();
        }
    }

    public int Zbuffer
    {
        get { return m_iZbuffer; }
        set { m_iZbuffer = value; }
    }

    public Rect AbsoluteRect
    {
        get { return m_oDefaultRect; }
        set
        {
            m_oDefaultRect = value;
            changeDisplayRect();
        }
    }

    public Rect DisplayRect
    {
        get { return m_oDisplayRect; }
        set { m_oDisplayRect = value; }
    }

    public string Text
    {
        get { return m_sText; }
        set { m_sText = value; }
    }

    public Texture2D Image
    {
        get { return m_oTexture; }
        set { m_oTexture = value; }
    }

    public void Add(HUDComponent _comp)
    {
        // Parent is set before the child joins the list, so the child's DisplayRect is computed
        // from this element's current DisplayRect.
        _comp.Parent = this;
        Children.Add(_comp);
    }

    public virtual void Display()
    {
        if (!Rendered)
        {
            return;
        }

        if (!Enabled)
        {
            // GUI.enabled is global GUI state, so it stays false while renderSelf and all the
            // children draw, and is set back to true at the end.
            GUI.enabled = false;
        }

        renderSelf();

        // On affiche les enfants par ordre de Zbuffer pour ne pas dépendre de l'ordre
        // arbitraire des enfants dans la liste.

        int iMaxZ = MaxChildZBuffer;
        // Children whose Zbuffer is outside 0..iMaxZ are never reached. Children sharing a Zbuffer
        // draw in list order.
        for (int z = 0; z <= iMaxZ; z++)
        {
            foreach (HUDComponent oComp in Children)
            {
                if (z == oComp.Zbuffer)
                {
                    oComp.Display();
                }
            }
        }

        if (!Enabled)
        {
            GUI.enabled = true;
        }
    }

    protected virtual void renderSelf()
    {

    }

    public void changeDisplayRect()
    {
        DisplayRect = AbsoluteRect;

        if (Parent == null)
        {
            return;
        }

        float fX = AbsoluteRect.x;
        float fY = AbsoluteRect.y;
        float fWidth = AbsoluteRect.width;
        float fHeight = AbsoluteRect.height;

        if (Relative)
        {
            // Example: a parent DisplayRect of 800x600 and an AbsoluteRect of (10,20,50,25) give X
            // 80, Y 120, width 400 and height 150. The parent's own x and y are not added.
            fX = AbsoluteRect.x * Parent.DisplayRect.width / 100;
            fY = AbsoluteRect.y * Parent.DisplayRect.height / 100;
        }

        if (Proportional)
        {
            fWidth = AbsoluteRect.width * Parent.DisplayRect.width / 100;
            fHeight = AbsoluteRect.height * Parent.DisplayRect.height / 100;
        }

        DisplayRect = new Rect(fX, fY, fWidth, fHeight);
    }
}
