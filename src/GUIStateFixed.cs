/*
 * Implements a latching state icon: once On is true, assigning false keeps it true, showing the
 * full icon.
 */
using UnityEngine;

public class GUIStateFixed : GUIState {

    public override bool On {
        get { return m_bOn; }
        set {
            m_bOn = value || m_bOn;
            if(m_bOn)
                renderer.material.mainTexture = GlobalVariables.IcoFull;
            else
                renderer.material.mainTexture = GlobalVariables.IcoEmpty;
        }
    }
}
