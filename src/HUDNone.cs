/*
 * Empty HUD of type None whose window draws nothing.
 */
using UnityEngine;

public class HUDNone : HUDBase
{       
    public HUDNone ()
	{
        m_eType = eHUDType.None;
	}

    public override void doWindow(int windowID) { }
}
