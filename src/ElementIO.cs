/*
 * Provides the base component for ray inputs and outputs, attached to a child object and linked to
 * the element found on its parent.
 */
using UnityEngine;

public class ElementIO : MonoBehaviour {

    #region attributes
    ElemBasics m_oFather;
    #endregion

    #region properties
    public ElemBasics Father { get; set; }
    #endregion

    #region methods
    #region Virtual
    //call instead of awake, after ElemManager.initManually
    public virtual void initialize()
    {
        Father = transform.parent.gameObject.GetComponent<ElemBasics>();
    }
    #endregion
    #endregion
}
