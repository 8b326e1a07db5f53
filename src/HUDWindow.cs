/*
 * HUDComponent subclass whose renderSelf draws nothing, so only its children appear.
 */
using UnityEngine;

public class HUDWindow : HUDComponent
{
    public HUDWindow() : base()
    {

    }

    protected override void renderSelf()
    {

    }
}
