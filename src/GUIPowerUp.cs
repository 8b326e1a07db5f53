using UnityEngine;

public class GUIPowerUp : GUIPower {
    public GameObject m_goPlus;

    public override void enableRenderer(bool _bValid) {
        renderer.enabled = _bValid;
        m_goPlus.renderer.enabled = _bValid;
    }

    public void Awake() {
        // Keeps the last child, so the plus sign must be the only or the last child.
        foreach(Transform oTr in transform)
            m_goPlus = oTr.gameObject;
    }

    public override void positionNear(Vector3 _pos) {
        // Moved further right than the base icon to leave room for the plus sign.
        _pos.x += 0.4f;
        _pos.z += 0.2f;
        
        //chercher le point le plus proche en x,z, qui annule le y
        Vector3 vPoint = new Vector3(_pos.x, 0, _pos.z);
        Vector3 vVec = GlobalVariables.cameraManager.transform.position - vPoint;
        vVec /= GlobalVariables.cameraManager.transform.position.y;
        vVec += vPoint;
        
        //on descend le y vers la position de l'objet a suivre
        vVec.y += _pos.y;
        
        transform.position = vVec;
    }
}
