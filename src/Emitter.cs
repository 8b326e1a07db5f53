using UnityEngine;

/// <summary>
/// Launches the ray of its owner element and links it to the square and to any parent ray.
/// </summary>
public class Emitter : ElementIO {

    #region constructors
    public Emitter()
    {
    }
    #endregion

    #region attributes
    #endregion

    #region properties
    public LightSignal AssociatedRay { get; set; }
	public int Active { get; set; }
    public LightSignal RayPrefab { get; set;}
    #endregion

    #region methods
    public void Awake()
    {
        RayPrefab = GlobalVariables.resourcesLoader.m_oRayPrefab;
    }
    public void Start()
    {
        //s'il s'agit d'un elem SOURCE, on emet tout de suite le rayon au debut du jeu
        if (Father.Type == eElemType.Source) {
            // Sources are marked active at start; other emitters only emit when a receiver passes
            // a ray on.
            Active = 1;
		}
    }

    public void launchRay() {
        //on crée le lightsignal du prefab
        LightSignal oNewLightSignal = (LightSignal)Instantiate(RayPrefab);
        oNewLightSignal.ParentEmitter = this;
        if(Father.Type == eElemType.Source) {
            ElemSource oElemSource = (ElemSource)Father;
            oNewLightSignal.Intensity = oElemSource.RayIntensity;
            oNewLightSignal.RayColor = oElemSource.RayColor;
        } else { //pour le splitter
            // Anything that is not a source emits a white ray of intensity 1.
            oNewLightSignal.Intensity = 1;
            oNewLightSignal.RayColor = Color.white;
        }

        //enreigstre le rayon pour l'element
       if (!Father.IsSplitter)
            Father.LinkedSquare.addRayCrossing(oNewLightSignal);

        AssociatedRay = oNewLightSignal;
        oNewLightSignal.draw();

        // Audio
        Father.StartCoroutine(GlobalVariables.audioManager.CrossfadeWithRandom("Generator_0", 8, 1.0f));
    }

    //call by Receiver when a ray is moving through
    public void launchRay(int _nIntensity, Color _cColor, Emitter _oIncomingRayEmitter)
    {
        //on crée le lightsignal du prefab
        LightSignal oNewLightSignal = (LightSignal)Instantiate(RayPrefab);
        oNewLightSignal.ParentEmitter = this;
        oNewLightSignal.Intensity = _nIntensity;
        oNewLightSignal.RayColor = _cColor;

        oNewLightSignal.ParentRay = _oIncomingRayEmitter.AssociatedRay;
        // Records the parent–child link in both directions so the whole chain can be found from
        // the incoming ray.
        _oIncomingRayEmitter.AssociatedRay.ChildsRays.Add(oNewLightSignal);

        AssociatedRay = oNewLightSignal;

        //slipt check
        if(!Father.IsSplitter)
            Father.LinkedSquare.addRayCrossing(oNewLightSignal);
        else {
            //regarde si deja ajouter (avec le bon pére)
            bool bAdd = true;
            // For a splitter, several child rays share one parent; only the first of them is added
            // to the square, so a split is counted once.
            foreach(var varRay in Father.LinkedSquare.CrossingRays)
                if(varRay.ParentRay == oNewLightSignal.ParentRay){
                    bAdd = false;
                    break;
                }

            if(bAdd)
                Father.LinkedSquare.addRayCrossing(oNewLightSignal);
        }

        oNewLightSignal.draw();

        // Audio
        Father.StartCoroutine(GlobalVariables.audioManager.CrossfadeWithRandom("Generator_0", 8, 1.0f));
    }
    #endregion
}
