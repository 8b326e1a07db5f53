/*
 * Models a grid target that switches its state icon on when a ray of the required colour, at or
 * above the required intensity, reaches it. Awake creates two floating icons: a power icon showing
 * IntensityNeeded and a state icon that starts off. Start picks the target texture from
 * ColorNeeded. Each incoming ray is then either added to or removed from the linked square's
 * crossing rays. parseAttributes and oFormatToXml round-trip the same two attributes, and
 * cloneToGridPoint carries them onto copies.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;


public class ElemTarget : ElemBasics {

    #region attributes
    //EditorProperties
    private int m_nIntensityNeeded;
    //properties

    public GUIPower TexPower { get; set; }
    public GUIState TexState { get; set; }

    public Color ColorNeeded { get; set; }
    
    /// <summary>
    /// The setter also pushes the value to the power icon when one exists. A value set before Awake
    /// only reaches the field, and Awake passes it on to the icon later.
    /// </summary>
    public int IntensityNeeded {
        get { return m_nIntensityNeeded;}
        set {
            m_nIntensityNeeded = value;
            if(TexPower)
                TexPower.Power = value;
        }
    }
    
    #endregion
    

    #region methods

    public override void initialize() {
        base.initialize();

        // Valeurs par défaut
        ColorNeeded = Color.white;
        IntensityNeeded = 1;
    }

    public override void Start()
    {
        base.Start();

        // The texture path is "Textures/Target_", then the colour name from Tool.stringFromColor,
        // then "_128". If no texture matches, the as-cast yields null and the material loses its
        // texture.
        Texture2D oTex = Resources.Load("Textures/Target_"+Tool.stringFromColor(ColorNeeded)+"_128") as Texture2D;
        renderer.material.mainTexture = oTex;
    }
    
    
    //init AFTER the editor
    public override void Awake()
    {
        base.Awake();

        //gui
        if(!TexPower)
            TexPower = (GUIPower) Instantiate(Resources.Load("Prefabs/GUITextureRayPower", typeof(GUIPower)));
        // Icons are created only when none is assigned yet, so an icon set earlier is kept and
        // repositioned.
        if(!TexState)
            TexState = (GUIState) Instantiate(Resources.Load("Prefabs/GUITextureState", typeof(GUIState)));

        TexPower.Power = IntensityNeeded;
        TexPower.positionNear(transform.position);
        TexPower.Elem = this;
        TexState.positionNear(transform.position);
        TexState.Elem = this;
        // The state icon starts off. Only ReactToRay turns it on, and nothing in this class turns
        // it off again.
        TexState.On = false;
    }
    
    //quand un rayon arrive dessus
    //utilised by called classes (elementIO)
    public override void ReactToRay(Emitter _oSourceEmitter) {
        base.ReactToRay(_oSourceEmitter);

        LightSignal oRay = _oSourceEmitter.AssociatedRay;

        //if with ray color and power
        if(oRay.RayColor == ColorNeeded && oRay.Intensity >= IntensityNeeded) {
            TexState.On = true;
            LinkedSquare.addRayCrossing(_oSourceEmitter.AssociatedRay);

            GlobalVariables.audioManager.playRandomSound("Target_0", 6, LinkedSquare.audio);
        }
        else
        {
            LinkedSquare.removeRayCrossing(_oSourceEmitter.AssociatedRay);
        }
    }

    public override void parseAttributes(XMLElement _oXmlElement){
        foreach(XMLAttribute oXMLAttr in _oXmlElement.Attributes) {
            switch(oXMLAttr.name) {
                case "colorNeeded":
                    ColorNeeded = Tool.colorFromString(oXMLAttr.value);
                    break;
                case "intensityNeeded":
                    // int.Parse throws on a non-numeric value. Attributes with other names are
                    // ignored.
                    IntensityNeeded = int.Parse(oXMLAttr.value);
                    break;
                default:break;
            }
        }
    }

    public override XMLElement oFormatToXml(){
        //recupére la partie commune
        XMLElement oXmlElement = base.oFormatToXml();

        //rajoute les attributs spécifiques
        oXmlElement.Attributes.Add(new XMLAttribute("intensityNeeded" , "" + IntensityNeeded));
        // These names match the cases in parseAttributes, so a saved target reloads with the same
        // settings.
        oXmlElement.Attributes.Add(new XMLAttribute("colorNeeded" , "" + Tool.stringFromColor(ColorNeeded)));

        return oXmlElement;
    }

    public override ElemBasics cloneToGridPoint(int _x, int _z, out ElemBasics _elem) {
        ElemTarget oElemTarget = (ElemTarget) base.cloneToGridPoint(_x, _z, out _elem);
        // Awake resets the copy, so its own settings are copied by hand.
        oElemTarget.ColorNeeded = ColorNeeded;
        // Going through the setter also updates the clone's own power icon.
        oElemTarget.IntensityNeeded = IntensityNeeded;
        return oElemTarget;
    }

    /// <summary>
    /// Unity's bool test on a component is false once it has been destroyed, so calling this twice
    /// does not destroy anything twice.
    /// </summary>
    public override void tryDestroyGUI() {
        if(TexPower)
            Destroy(TexPower.gameObject);
        if(TexState)
            Destroy(TexState.gameObject);
    }

    /// <summary>
    /// Both icons are shown or hidden together.
    /// </summary>
    public override void setPowerVisibility(bool _bVisible) {
        if(TexPower)
            TexPower.enableRenderer(_bVisible);
        if(TexState)
            TexState.renderer.enabled = _bVisible;
    }

    #endregion
}
