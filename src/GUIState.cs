using UnityEngine;

public class GUIState : MonoBehaviour
{

    #region attributes
    protected bool m_bOn;
    protected ElemBasics m_oElem;
    #endregion

    #region properties
    public virtual bool On
        {
            get { return m_bOn; }
            set {
            m_bOn = value;
            if(m_bOn)
                renderer.material.mainTexture = GlobalVariables.IcoOn;
            else
                renderer.material.mainTexture = GlobalVariables.IcoOff;
        }
        }

    //pour le deplacement lors du update
    public ElemBasics Elem{
        get { return m_oElem; }
        set {
            m_oElem = value;
            // Elem must not be null when assigned, since its Visible flag is read straight away.
            renderer.enabled = Elem.Visible;
        }
    }
    #endregion

    #region methods
    void Update()
    {
        //lock sur l'element
        if(m_oElem && m_oElem.renderer.enabled)
        {
            positionNear(m_oElem.transform.position);
        }
    }

    public void positionNear(Vector3 _pos)
        {
        _pos.x += 0.3f;
        // Opposite z offset from the power icon so the two icons do not overlap.
        _pos.z -= 0.2f;
        
        //chercher le point le plus proche en x,z, qui annule le y
        Vector3 vPoint = new Vector3(_pos.x, 0, _pos.z);
        Vector3 vVec = GlobalVariables.cameraManager.transform.position - vPoint;
        vVec /= GlobalVariables.cameraManager.transform.position.y;
        vVec += vPoint;
        
        //on descend le y vers la position de l'objet a suivre
        vVec.y += _pos.y;
        
        transform.position = vVec;
    }
    #endregion
}
