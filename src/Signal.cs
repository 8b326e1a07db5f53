using UnityEngine;

public class Signal : MonoBehaviour 
{
    // Attributs
    protected int m_iId;                // Identifiant du capteur

    // Accesseurs
    public int Id
    {
	    get { return m_iId; }
	    set { m_iId = value; }
    }

    // Methode unity
    private void Awake () 
    {
        // -1 marks an id not yet assigned.
        Id = -1;
    }
}
