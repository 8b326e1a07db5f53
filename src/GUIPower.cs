using UnityEngine;

public class GUIPower : MonoBehaviour
{

    #region attributes
    protected int m_iPower;
    protected ElemBasics m_oElem;
    #endregion

    #region properties
    public int Power
    {
        get { return m_iPower; }
        set {
            m_iPower = value;
            // Power is used as the index into IcoPowerTex, so it must stay within that array's
            // range.
            renderer.material.mainTexture = GlobalVariables.IcoPowerTex[value];
            // 0 hides the icon, but no other value shows it again; enableRenderer must be called
            // to show it.
            if(value == 0) // masqué
                enableRenderer (false);
        }
    }

    public virtual void enableRenderer(bool _bValid) {
        renderer.enabled = _bValid;
    }

    //pour le deplacement lors du update
    public ElemBasics Elem{
        get { return m_oElem; }
        set { m_oElem = value; }
    }
    #endregion

    #region methods
    void Update() {
        //lock sur l'element
        if(m_oElem && m_oElem.renderer.enabled)
        {
            positionNear(m_oElem.transform.position);
        }
    }


    /// <summary>
    /// Offsets the icon beside the element, then shifts it toward the camera by a fraction equal to
    /// one over the camera height, keeping it clear of the board when seen from above.
    /// </summary>
    public virtual void positionNear(Vector3 _pos) {
        _pos.x += 0.3f;
        _pos.z += 0.2f;
        
        //chercher le point le plus proche en x,z, qui annule le y
        Vector3 vPoint = new Vector3(_pos.x, 0, _pos.z);
        Vector3 vVec = GlobalVariables.cameraManager.transform.position - vPoint;
        // Dividing by the camera height assumes it is not zero.
        vVec /= GlobalVariables.cameraManager.transform.position.y;
        vVec += vPoint;
        
        //on descend le y vers la position de l'objet a suivre
        vVec.y += _pos.y;
        
        transform.position = vVec;
    }
    #endregion
}
