using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// La classe qui gère les rayons lumineux
// Le rayon est en fait représenter par le MeshRenderer qui lui est attaché
// Cette classe gère le raycast, l'animation pour augmenter la taille du rayon ...
public class LightSignal : MonoBehaviour
{
    /// <summary>
    /// Distance from Origin to the last raycast hit, used by Update to stop growth exactly at the
    /// target.
    /// </summary>
    private float m_fTargetDistance;    // Distance du point ciblé par le rayon

    private GameObject m_oTouchObjectFx;

    private Emitter m_oParentEmitter;

    private LayerMask m_LayerMask;

    public bool Growing { get; set; }

    // On ne récupère qu'une fois le LineRenderer
    public LineRenderer oLineRenderer { get; set; }
    
    private Vector3 CurrentPoint { get; set; }  // Point actuellement atteint par le rayon

    public Vector3 Target { get; set; }         // Point ciblé par le rayon
    public float TargetDistance
    {
        get
        {
            return m_fTargetDistance;
        }
        set
        {
            m_fTargetDistance = value;
        }
    }
    private Vector3 Origin { get; set; }     // Points d'origine du rayon
    private Vector3 Direction { get; set; }  // Direction du rayon

    // La couleur du rayon
    public Color RayColor { get; set; }
    // L'intensité du rayon
    public int Intensity { get; set; }
    
    // L'élément touché par le rayon
    public ElemBasics HitElement { get; set; }

    // Le rayon parent qui émet le rayon en reçu
    public LightSignal ParentRay { get; set; }

    // Les rayons générés par la réception de ce rayon
    public IList<LightSignal> ChildsRays { get; set; }

    // Les cases traversées par le rayon (dans le cas de la téléportation)
    public IList<SqNeutral> CrossedSquares { get; set; }

    // L'émetteur responsable
    public Emitter ParentEmitter
    {
        get
        {
            return m_oParentEmitter;
        }

        set
        {
            m_oParentEmitter = value;

            if (value != null)
            {
                this.Origin = value.transform.position;
                this.Direction = value.transform.forward;
            }
        }
    }

    // ATTENTION : Dans le cas des miroirs, l'émetteur qui a généré le rayon est détruit pour laisser
    // sa place au rayon. Il ne faut pas oublier de tout mettre à jour et donc de modifier l'émetteur.
    // ******************************************************************************/
    // **** Méthodes Unity
    // ******************************************************************************/
    private void Awake()
    {
        ParentEmitter = null;
        ParentRay = null;
        ChildsRays = new List<LightSignal>();
        CrossedSquares = new List<SqNeutral>();
        RayColor = Color.green;
        Intensity = 1;
        Target = Vector3.zero;
        oLineRenderer = this.GetComponent<LineRenderer>();
        // The mask excludes layer 8 so the ray's own emitter does not stop its raycast.
        m_LayerMask = 1 << 8;   // Les Emitter ont le layer 8
        m_LayerMask = ~m_LayerMask;
        m_oTouchObjectFx = null;
    }

	// ******************************************************************************/
    // **** Methodes du composant
    // ******************************************************************************/
	// Méthode pour détruire notre rayon et nettoyer tout ce qu'il avait généré
	public void DestroyRay()
    {
        // IncomingRays and HitPoints are parallel lists, so the same index must be removed from
        // both to keep them aligned.
        if (HitElement)
        {
            // On retire des listes de l'élément touché le rayon et le point de contact lui correspondant
            int iRayIndex = HitElement.IncomingRays.IndexOf(this);
            if (iRayIndex > -1)
            {
                HitElement.HitPoints.RemoveAt(iRayIndex);
                HitElement.IncomingRays.RemoveAt(iRayIndex);
            }

            HitElement.Hit = (HitElement.IncomingRays.Count > 0);
        }
        
        // Si l'élément qui a émis le rayon est un mirroir : on le tue
        ElemBasics oEmisElem = ParentEmitter.Father;
        // ParentEmitter and its Father are read without a null check, so a ray must have an
        // emitter before it is destroyed.
        if (oEmisElem.IsMirror)
        {
            GameObject.Destroy(ParentEmitter.gameObject);
        }
        // Sinon on modifie la variable
        else
        {
            ParentEmitter.AssociatedRay = null;
        }

        // On retire le rayon de la liste des rayons dans les cases
        foreach (SqNeutral oSq in CrossedSquares)
        {
            oSq.removeRayCrossing(this);
        }

        // Si c'est un rayon généré à partir d'un autre rayon sans miroir
        // on retire le rayon de la liste du rayon parent
        if (ParentRay)
        {
            ParentRay.ChildsRays.Remove(this);
        }

        // On doit arrêter les sources audio correspondant si l'élément émetteur était un altérateur
        if (oEmisElem.Type == eElemType.Alterator)
        {
            // On doit attendre un petit moment pour que le rayon se soit bien détruit, sinon l'audio ne 
            // prend pas en compte sa disparition
            oEmisElem.StartCoroutine(GlobalVariables.audioManager.checkAlteratorSourceNeed());
        }

        // Il ne faut pas oublier de mettre le dernier à null sinon il reste une référence dessus !
        IList<LightSignal> oChilds = ChildsRays;

        // Il faut détruire également le collider pour éviter de bloquer les ray casts suivants
        GameObject.Destroy(this.gameObject);

        // On met à null le parent des rayons enfants sinon il reste des références dessus
        foreach (LightSignal oRay in oChilds)
        {
            oRay.ParentRay = null;
        }
    }

	// ******************************************************************************/
    // **** Methodes du composant
    // ******************************************************************************/
    public void Update()
    {
        if (Growing && GlobalVariables.HUDManager.CurrentHUDDisplayed != eHUDType.Pause)
        {
            // The tip advances at iRayVelocity units per second along the emitter's facing and is
            // frozen while the pause HUD is displayed.
            CurrentPoint += Time.deltaTime * GlobalVariables.iRayVelocity * ParentEmitter.transform.forward;

	        // Dans le cas où l'on dépasse le point ciblé, on arrête net l'avance du rayon
	        if(Vector3.Distance(Origin, CurrentPoint) > TargetDistance)
                CurrentPoint = Target + 0.001f * (ParentEmitter.transform.forward);

	        oLineRenderer.SetPosition(1, CurrentPoint);
	
	        Vector3 oDirection = CurrentPoint - Origin;

            // On met le rayon au centre des deux points
            this.transform.position = Origin + oDirection / 2;

	        // On ne veut que l'axe x et z
	        Vector3 vPos = this.transform.position;
	        // The ray is pinned at height 0.42 whatever the emitter height, keeping it in the
	        // board plane.
	        this.transform.position = new Vector3(vPos.x, 0.42f, vPos.z);

	        // Taille du rayon
	        this.transform.localScale = new Vector3(0.001f, 0.001f, Vector3.Magnitude(oDirection));
        }
    }

	// Arrête la croissance du rayon
	// Prend en entrée la position du collider contre lequel il vient de s'écraser
	public IEnumerator stopRay(Vector3 _vStopVector)
    {
		CurrentPoint = _vStopVector;

		Vector3 oDirection = CurrentPoint - Origin;

		// On met le rayon au centre des deux points
		this.transform.position = Origin + oDirection / 2;
			
		// On ne veut que l'axe x et z
		Vector3 vPos = this.transform.position;
		this.transform.position = new Vector3(vPos.x, 0.42f, vPos.z);
	
		// On effectue une mise à l'échelle
		this.transform.localScale = new Vector3(0.001f, 0.001f, Vector3.Magnitude(oDirection));
		Growing = false;
		
		oLineRenderer.SetPosition(1, CurrentPoint);
	    // Waiting one frame lets child rays created by the hit register before deciding whether to
	    // show the impact effect.
	    yield return 0;
        
        // Si le rayon n'a pas d'enfant on s'arrête à l'impact
        // Sinon, on ne met pas l'effet
        if (ChildsRays.Count == 0)
        {
            // On ajoute les particules sur les impacts de rayon
            DestroyImmediate(m_oTouchObjectFx);
    	    // The particle key is built from the ray colour, so each colour used needs a matching
    	    // "ray_collision_" entry.
    	    m_oTouchObjectFx = (GameObject)Object.Instantiate(GlobalVariables.resourcesLoader.m_dicParticles["ray_collision_" + Tool.stringFromColor(RayColor)], _vStopVector, Quaternion.identity);
    	    m_oTouchObjectFx.transform.forward = ParentEmitter.transform.forward;
    	    m_oTouchObjectFx.transform.parent = transform;
        }
    }

    public void draw()
    {
        // Le LineRenderer joue le rôle de ces deux points
        LineRenderer oLR = oLineRenderer;
        oLR.SetPosition(0,Origin);
        oLR.SetPosition(1, Origin);
        // Width scales with intensity: an intensity of 5 gives a width of 0.5.
        oLR.SetWidth(Intensity*0.1f,Intensity*0.1f);

		// Couleur
        oLR.SetColors(RayColor, RayColor);

        // Prochain point pointé par le rayon
        RaycastHit oHit;

        // On ne prend en compte que le premier élément touché
        if (Physics.Raycast(Origin, Direction, out oHit, Mathf.Infinity, m_LayerMask))
        {
            CurrentPoint = Origin;
            Target = oHit.point;
            TargetDistance = oHit.distance;
            Growing = true;
            transform.position = Origin;
            transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            transform.rotation = ParentEmitter.transform.rotation;
        }
    }

    // Méthode pour obtenir le point d'impact du rayon sur le prochain élément sans toucher 
    // aux variables d'états du rayon
	public Vector3 getContactPoint()
    {
        RaycastHit oHit;

        if (Physics.Raycast(Origin, Direction, out oHit, Mathf.Infinity, m_LayerMask))
        {
            // Despite the description, Target and TargetDistance are overwritten. With no hit they
            // become zero.
            Target = oHit.point;
            TargetDistance = oHit.distance;
            return oHit.point;
        }
        else
        {
            Target = Vector3.zero;
            TargetDistance = 0;

            return Vector3.zero;
        }
    }

    // Teste si le rayon est enfant du rayon passé en paramètre
    public bool IsChildrenOf(LightSignal _oRay)
    {
        // Cas d'arrêt
        if (ParentRay == null) { return false; }
        // Walks up the parent chain recursively; a cycle in ParentRay would never end.
        if (ParentRay == _oRay) {return true;}

        // On va remonter la liste des rayons parents
        return ParentRay.IsChildrenOf(_oRay);
    }

    // Teste la relation Parent du rayon passé en paramètre
    public bool IsParentOf(LightSignal _oRay)
    {
        // A depth-first search through the whole subtree, stopping at the first match.
        if(ChildsRays.Contains(_oRay))
        {
            return true;
        }
        else
        {
            // Le rayon est au moins le fils d'un des mes enfants
            // On s'arrête dès que c'est vrai
            foreach (LightSignal oChild in ChildsRays)
            {
                if (oChild.IsParentOf(_oRay))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void OnTriggerEnter(Collider other)
    {
        // Si ce n'est pas un trigger classique
        if (other.GetComponent<SqNeutral>() != null ||
           (other.GetComponent<Receiver>() != null) ||
           (other.GetComponent<LightSignal>() != null))
        {
            return;
        }

        // On détermine le point d'impact du rayon
        Vector3 vHitPoint = getContactPoint();
       
        // Si c'est un élément de jeu et qu'il n'a pas déjà été touché on informe l'élément de sa collision
        // et le rayon de l'élément, le rayon du point de contact et le point de contact du rayon.
        // Cela permet également de gérer les cas où il y a plusieurs rayons en contact avec l'élément
        ElemBasics oElement = other.GetComponent<ElemBasics>();
        // A ray registers only once per element and never on an element that owns its emitter, so
        // a piece is not hit by its own beam.
        if (oElement && (!oElement.IncomingRays.Contains(this)) && (!oElement.EmittersList.Contains(ParentEmitter)))
        {
            oElement.Hit = true;
            oElement.HitPoints.Add(vHitPoint);
            oElement.IncomingRays.Add(this);
        }

        // On arrête complètement le rayon
        StartCoroutine(stopRay(vHitPoint));
    }
}
