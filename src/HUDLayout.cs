/*
 * Stores a layout type, which is Fixed unless another is passed to the constructor; display has an
 * empty body.
 */
using UnityEngine;

public class HUDLayout
{
    private eLayoutType m_eType;

    public HUDLayout()
    {
        Type = eLayoutType.Fixed;
    }

    public HUDLayout(eLayoutType _type)
    {
        Type = _type;
    }

    public eLayoutType Type
    {
        get { return m_eType; }
        set { m_eType = value; }
    }

    public void display()
    {
    }
}
