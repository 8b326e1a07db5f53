using UnityEngine;

// Permet de faire persister des objets en passant de map en map
public class Persistant : MonoBehaviour
{
    void Awake() 
    { 
		// Kept across scene loads. Placing it in a scene loaded twice gives duplicates.
		DontDestroyOnLoad(transform.gameObject); 
    }
}
