using UnityEngine;

/// <summary>
/// Classe modélisant l'élément Sun
/// instanciable : true
/// </summary>
public class ElemSource : ElemBasics
{
    private GameObject m_oParticleFX;
    private int m_nRayIntensity;
    public GUIPower TexPower { get; set; }

    /// <summary>
    /// Couleur du rayon émis de la sortie du soleil
    /// </summary>
    public Color RayColor { get; set; }

    /// <summary>
    /// Intensité du rayon émis de la sortie du soleil
    /// </summary>
    public int RayIntensity
    {
        get
        {
            return m_nRayIntensity;
        }
        set
        {
            m_nRayIntensity = value;
            // TexPower is created in Awake after initialize sets this, so the label is also set by
            // hand there.
            if (TexPower)
                TexPower.Power = value;
        }
    }

    public override void initialize()
    {
        base.initialize();
        // Defaults to strength 1 and white when the level gives no "rayIntensity" or "rayColor".
        RayIntensity = 1;
        RayColor = Color.white;
    }

    public override void Start()
    {
        base.Start();
        Texture2D tex = Resources.Load("Textures/Canon_" + Tool.stringFromColor(RayColor) + "_128") as Texture2D;
        renderer.material.mainTexture = tex;

        m_oParticleFX = null;
    }

    public override void Awake()
    {
        base.Awake();
        //chargement du fichier prefab si il n'est pas instancié
        if (TexPower == null)
        {
            TexPower = Instantiate(Resources.Load("Prefabs/GUITextureRayPower", typeof(GUIPower))) as GUIPower;
        }

        TexPower.Power = RayIntensity;
        TexPower.positionNear(transform.position);
        TexPower.Elem = this;
    }

    /// <summary>
    /// Activation du particle system pour la production d'un rayon
    /// </summary>
    /// <param name="_bDo">VRAI pour allumer le ParticleSystem, FAUX sinon</param>
    public override void activate(bool _bDo)
    {
        base.activate(_bDo);
        if (IsActive)
        {
            // Only starts a beam and effect when none is running, so switching on twice makes one
            // beam.
            if (EmittersList[0].AssociatedRay == null)
            {
                EmittersList[0].launchRay();
                setParticleFX();
            }
        }
        else
        {
            if (EmittersList[0].AssociatedRay != null)
            {
                // Assumes the particle effect exists whenever a beam does; the beam is cleared
                // from the whole level, not only destroyed.
                Destroy(m_oParticleFX.gameObject);

                LevelManager.cleanLevelFromRay(EmittersList[0].AssociatedRay);
            }
        }
    }

    public override void takeElement()
    {
        base.takeElement();
        LightSignal rs = EmittersList[0].AssociatedRay;
        if (rs)
        {
            // Picking up a source removes its effect and its beam across the level until it is
            // released.
            if (m_oParticleFX) Destroy(m_oParticleFX);
            LevelManager.cleanLevelFromRay(rs);
        }
    }

    public override void releaseElement()
    {
        base.releaseElement();
        Emitter emitter = EmittersList[0];
        // Relaunches only if the emitter is active; reset sets -1 so a reset source stays dark.
        if (emitter.Active > 0)
        {
            emitter.launchRay();
            setParticleFX();
        }
    }

    /// <summary>
    /// Fonction d'affectation du ParticleSystem
    /// </summary>
    public void setParticleFX()
    {
        // Needs a particle entry named after the beam colour, for example "canon_out_" plus that
        // colour name.
        m_oParticleFX = Instantiate(GlobalVariables.resourcesLoader.m_dicParticles["canon_out_" + Tool.stringFromColor(RayColor)], EmittersList[0].transform.position, Quaternion.identity) as GameObject;
        // The effect faces opposite the emitter.
        m_oParticleFX.transform.forward = -EmittersList[0].transform.forward;
        m_oParticleFX.transform.parent = transform;
    }

    /// <summary>
    /// Fonction de parsing des attributs supplémentaires pour le soleil (Sun)
    /// </summary>
    /// <param name="_oXmlElement">élément XML</param>
    public override void parseAttributes(XMLElement _oXmlElement)
    {
        foreach (XMLAttribute Attribute in _oXmlElement.Attributes)
        {
            switch (Attribute.name)
            {
                case "rayIntensity":
                    RayIntensity = int.Parse(Attribute.value);
                    break;
                case "rayColor":
                    RayColor = Tool.colorFromString(Attribute.value);
                    break;
            }
        }
    }

    /// <summary>
    /// Représentation XML du soleil
    /// </summary>
    /// <returns>flux XML résultant</returns>
    public override XMLElement oFormatToXml()
    {
        XMLElement Elmt = base.oFormatToXml();
        Elmt.Attributes.Add(new XMLAttribute("rayIntensity", RayIntensity.ToString()));			 //Intensité du rayon produit par le soleil
        Elmt.Attributes.Add(new XMLAttribute("rayColor", Tool.stringFromColor(RayColor)));				 //Couleur du rayon produit par le soleil

        return Elmt;
    }

    public override ElemBasics cloneToGridPoint(int _x, int _z, out ElemBasics _elem)
    {
        ElemSource oElemSource = (ElemSource) base.cloneToGridPoint(_x, _z, out _elem);
        // Awake resets the copy, so its own settings are copied by hand.
        oElemSource.RayColor = RayColor;
        oElemSource.RayIntensity = RayIntensity;
        return oElemSource;
    }

    public override void tryDestroyGUI()
    {
        if (TexPower)
            Destroy(TexPower.gameObject);
    }

    public override void setPowerVisibility(bool _bVisible)
    {
        if (TexPower)
            TexPower.enableRenderer(_bVisible);
    }
}
