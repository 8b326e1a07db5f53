using UnityEngine;

// Classe pour l'écran d'affichage au début du jeu
public class Loader : MonoBehaviour
{
    // ******************************************************************************/
    // **** Membres de la classe
    // ******************************************************************************/
    private GUITexture m_tSplashTexture;  // Texture de l'écran de démarrage

    private float m_fCurrentAlpha;       // Intensité du Letterbox
    private bool m_bFadeIn = true;      // Si le Letterbox est en cours d'apparition

    // ******************************************************************************/
    // **** Méthodes Unity
    // ******************************************************************************/
    // A l'initialisation du menu
    public void Start () 
    {
        m_tSplashTexture = GetComponent<GUITexture>();

        // On indique que l'écran ne doit pas disparaître sur inactivité
        Screen.sleepTimeout = 0;
    }
	
	// Affichage du menu
	public void Update () 
	{
	    if (m_bFadeIn)
		{
			// Lerp by deltaTime approaches 1 asymptotically, so the 0.98 threshold is what ends
			// the fade-in.
			m_fCurrentAlpha = Mathf.Lerp(m_fCurrentAlpha, 1.0f, Time.deltaTime);
            m_tSplashTexture.color = new Color(0.5f,0.5f,0.5f,m_fCurrentAlpha);

			if(m_fCurrentAlpha > 0.98f) 
			{
				m_bFadeIn = false;

                // On lance le jeu
            	Application.LoadLevel ("defaultScene");
			}
		}
		else
		{
            Debug.Log("Scene loading");
		    // Fades out twice as fast as the fade-in, on this object if it survives the scene
		    // load.
		    m_fCurrentAlpha = Mathf.Lerp(m_fCurrentAlpha, 0.0f, 2.0f * Time.deltaTime 
				                                                        );
            m_tSplashTexture.color = new Color(0.5f,0.5f,0.5f,m_fCurrentAlpha);
		}
	}
}
