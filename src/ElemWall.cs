/*
 * Models a wall that absorbs rays and becomes destructible when MaxRayIntensitySupported is 3 or
 * less. Awake creates a power icon for every wall. Start then shows the cracked texture and keeps
 * the icon for destructible walls, or destroys the icon for the rest, including the default of
 * 100. On a destructible wall, each hit plays a sound, and a hit with intensity at or above the
 * limit calls Break. Break removes the wall from the level, spawns a broken model and particles,
 * adds score, and flags the level for ray recomputation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

public class ElemWall : ElemBasics
{

	#region attributes
	//EditorProperties
	private int m_nMaxRayIntensitySupported;
	//properties

    public GUIPower TexPower { get; set; }

    /// <summary>
    /// The icon only receives values up to 3, so the default of 100 never reaches the power texture
    /// lookup.
    /// </summary>
    public int MaxRayIntensitySupported {
        get { return m_nMaxRayIntensitySupported;}
        set{
            m_nMaxRayIntensitySupported = value;
            if(TexPower && value <= 3)
                TexPower.Power = value;
        }
    }
	#endregion
	
	#region methods
	public override void initialize() {
		base.initialize();
		
		// Valeurs par défaut
		MaxRayIntensitySupported = 100;
	}

    public override void Start()
    {
        base.Start();

        // With a limit of 2, the wall gets the cracked texture and its icon shows 2. With 100, the
        // icon object is destroyed.
        if(MaxRayIntensitySupported <= 3) {
            Texture2D oTex = Resources.Load("Textures/Texture_Mur_fissure") as Texture2D;
            renderer.material.mainTexture = oTex;

            TexPower.Power = MaxRayIntensitySupported;
        } 
        else
            Destroy(TexPower.gameObject);
    }
    
    //init AFTER the editor
    public override void Awake()
    {
        base.Awake();
        
        //gui
        if(!TexPower) {
            // The icon is made even for walls that are not destructible, and Start removes it for
            // those.
            TexPower = (GUIPower) Instantiate(Resources.Load("Prefabs/GUITextureRayPower", typeof(GUIPower)));
            TexPower.positionNear(transform.position);
            TexPower.Elem = this;
        }
    }
	
    public override void ReactToRay(Emitter _oSourceEmitter) {
        base.ReactToRay(_oSourceEmitter);
        
        LightSignal oRay = _oSourceEmitter.AssociatedRay;

        // Walls with a limit above 3 ignore rays here. With a limit of 2, a ray of intensity 1
        // only plays the touch sound, and intensity 2 or more breaks the wall.
        if(MaxRayIntensitySupported <= 3){
            GlobalVariables.audioManager.playSound(eSoundsType.DestructibleWallTouched, LinkedSquare.audio);

            //need to break
            if(oRay.Intensity >= MaxRayIntensitySupported){
                Break();

                // This sets the recompute flag and records the ray that broke the wall, which the
                // level manager reads later.
                GlobalVariables.levelManager.NeedToRecomputeRays = true;
                LevelManager.RaySourceForRecompute = oRay;
            }

        }
    }

	public override void parseAttributes(XMLElement _oXmlElement) {
		foreach(XMLAttribute oXMLAttr in _oXmlElement.Attributes) {
			switch(oXMLAttr.name) {
			    case "maxRayIntensitySupported":
                    // There is no default case, so other attributes are skipped. int.Parse throws
                    // on non-numeric text.
                    MaxRayIntensitySupported = int.Parse(oXMLAttr.value);
                    break;
			}
		}
	}
	
	public override XMLElement oFormatToXml() {
		//recupére la partie commune
		XMLElement oXmlElement = base.oFormatToXml();
		
		//rajoute les attributs spécifiques
		oXmlElement.Attributes.Add(new XMLAttribute("maxRayIntensitySupported" , "" + MaxRayIntensitySupported));
		
		return oXmlElement;
	}

    /*
	 *	comportement du mur qui se casse
	 */
    void Break() {

        // The linked square's Allowed flag is cleared before the wall's own object is destroyed.
        LinkedSquare.Allowed = false;

        // The broken-wall model is placed at the wall's grid X and Z on the ground and turned to
        // face the wall's Direction.
        GameObject oSkull = (GameObject) Instantiate(Resources.Load("Prefabs/ElemWallBroken", typeof(GameObject)), new Vector3(X, 0, Z), Quaternion.identity);
        oSkull.transform.forward = Tool.vectorFromDirection(Direction);
        
        if(TexPower)
            Destroy(TexPower.gameObject);

        // Unity destroys objects at the end of the frame, so transform.position below is still
        // readable. Removing the wall from ElementList drops it from the level map.
        Destroy(gameObject);
        LevelManager.CurrentLevel.LevelMap.ElementList.Remove(this);
        
        //audio
        LinkedSquare.StartCoroutine(GlobalVariables.audioManager.playSoundWithDelay(eSoundsType.WallBroken, GlobalVariables.levelManager.audio, 0.3f) );

        //score
        // Event manager
        GlobalVariables.eventManager.addConditionScore(eEventConditionType.ScoreWall , 1, new List<int>());
        // The score popup appears at the wall's position and shows GlobalVariables.ScoreWallValue.
        GlobalVariables.feedbackManager.setScoreFeedback(transform.position, "" + GlobalVariables.ScoreWallValue);

        // Feedback
        Vector3 vWallPos = new Vector3(X, 0.5f, Z);
        // The particles spawn at half height on the wall's grid cell.
        Instantiate(Resources.Load("Prefabs/Particles/particule_mur_casse", typeof(GameObject)), vWallPos, Quaternion.identity);
    }

    /*
     *  clone method for level editor (copy/paste)
     */
    public override ElemBasics cloneToGridPoint(int _x, int _z, out ElemBasics _elem) {
        ElemWall oElemWall = (ElemWall) base.cloneToGridPoint(_x, _z, out _elem);
        // The limit is copied through the setter, which also updates the clone's icon when the
        // limit is 3 or less.
        oElemWall.MaxRayIntensitySupported = MaxRayIntensitySupported;
        
        return oElemWall;
    }

    /// <summary>
    /// The icon may already be gone after Start or Break, so it is tested first.
    /// </summary>
    public override void tryDestroyGUI() {
        if(TexPower)
            Destroy(TexPower.gameObject);
    }

    public override void setPowerVisibility(bool _bVisible) {
        if(TexPower)
            TexPower.enableRenderer(_bVisible);
    }


    #endregion
    }
