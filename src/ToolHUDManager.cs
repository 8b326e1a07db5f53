/*
 * Owns a root HUDComponent sized to the screen in Start; Add attaches components beneath it and
 * Display draws the whole tree.
 */
using UnityEngine;

public class ToolHUDManager : MonoBehaviour
{
    private HUDComponent m_oMainHUDComponent;

    private void Start()
    {
        m_oMainHUDComponent = new HUDComponent(new Rect(0, 0, Screen.width, Screen.height));
    }

    public void Add(HUDComponent _comp)
    {
        m_oMainHUDComponent.Add(_comp);
    }

    public void Display()
    {
        m_oMainHUDComponent.Display();
    }
}
