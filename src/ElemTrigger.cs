/*
 * Models a grid trigger that lights its state icon when a ray of the needed colour reaches it with
 * enough intensity. A ColorNeeded of black accepts any colour. EffectCount selects the kind of
 * state icon: a plain GUIState that can toggle, or a GUIStateFixed that stays on once lit.
 * setStateFeedback swaps between the two while keeping the current on value. Trigged, ColorNeeded
 * and IntensityNeeded are read from and written to XML and copied by cloneToGridPoint. Start gives
 * the trigger an empty Group when none was assigned.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

public class ElemTrigger : ElemBasics {

    #region attributes
    //EditorProperties
    private int m_nIntensityNeeded;
    //properties

    public Color ColorNeeded { get; set; }
    
    /// <summary>
    /// In the code shown, Trigged is only set, saved and copied, never tested.
    /// </summary>
    public bool Trigged { get; set; }
    public Group GroupReference { get; set; }
    /// <summary>
    /// More than one effect gives a toggling GUIState. Zero or one gives the latching
    /// GUIStateFixed.
    /// </summary>
    public int EffectCount { get; set; }

    public GUIPower TexPower { get; set; }
    public GUIState TexState { get; set; }

    /// <summary>
    /// Like the target's setter, this only reaches the power icon after Awake has created it.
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

    
    //init AFTER the editor
    public override void Awake()
    {
        base.Awake();

        //gui
        if(!TexPower)
            TexPower = (GUIPower) Instantiate(Resources.Load("Prefabs/GUITextureRayPower", typeof(GUIPower)));
        // Here setStateFeedback builds the state icon from the current EffectCount, before it is
        // positioned below.
        if(!TexState)
            setStateFeedback();

        TexPower.Power = IntensityNeeded;
        TexPower.positionNear(transform.position);
        TexState.positionNear(transform.position);
        TexPower.Elem = this;
        TexState.Elem = this;
        // This resets the state to off after setStateFeedback has copied any earlier value.
        TexState.On = false;
    }

    /// <summary>
    /// Rebuilds the state icon to match EffectCount and keeps the old icon's on value. For example,
    /// if EffectCount goes from 1 to 3 while lit, the fixed icon is destroyed and a toggling
    /// GUIState is created already on. Callers can run it again whenever EffectCount changes.
    /// </summary>
    public void setStateFeedback() {
        bool bState = false;
        if(TexState) {
            bState = TexState.On;
            Destroy(TexState.gameObject);
        }
        // EffectCount 2 gives GUIState, while 1 or 0 gives GUIStateFixed.
        if(EffectCount > 1)
            TexState = (GUIState) Instantiate(Resources.Load("Prefabs/GUITextureState", typeof(GUIState)));
        else
            TexState = (GUIStateFixed) Instantiate(Resources.Load("Prefabs/GUITextureStateFixed", typeof(GUIStateFixed)));

        // On a GUIStateFixed, assigning true latches it, so a restored on value stays on.
        TexState.On = bState;
        TexState.Elem = this;
        TexState.positionNear(transform.position);
    }

    public override void initialize() {
        base.initialize();

        // Valeurs par défaut
        Trigged = false;
        ColorNeeded = Color.white;
        IntensityNeeded = 1;
    }

    public override void Start() {
        base.Start();

        Texture2D oTex = Resources.Load("Textures/Trigger_"+Tool.stringFromColor(ColorNeeded)+"_128") as Texture2D;
        renderer.material.mainTexture = oTex;

        // An existing GroupReference is kept, and a new empty one is made only when none is set.
        if(GroupReference == null)
            GroupReference = new Group();
    }
    
    //quand un rayon arrive dessus
    //utilised by called classes (elementIO)
    public override void ReactToRay(Emitter _oSourceEmitter) {
        base.ReactToRay(_oSourceEmitter);

        LightSignal oRay = _oSourceEmitter.AssociatedRay;

        //if with ray color and power
        if(ColorNeeded == Color.black || oRay.RayColor == ColorNeeded) {
            if(oRay.Intensity >= IntensityNeeded)
            {
                LinkedSquare.addRayCrossing(oRay );
                TexState.On = true;

                GlobalVariables.audioManager.playSound(eSoundsType.HitTrigger, LinkedSquare.audio);
            }
            else
            {
                // The colour is right but the intensity is too low, so the ray is taken off the
                // square just as for a wrong colour.
                LinkedSquare.removeRayCrossing(oRay );
            }
        }
        else
        {
            LinkedSquare.removeRayCrossing(oRay );
        }
    }
    
    public override void parseAttributes(XMLElement _oXmlElement){
        foreach(XMLAttribute oXMLAttr in _oXmlElement.Attributes) {
            switch(oXMLAttr.name) {
                case "trigged":
                    // Only the value 1 means true, and any other number means false. int.Parse
                    // throws on non-numeric text.
                    Trigged = (int.Parse(oXMLAttr.value)==1) ? true : false;
                    break;
                case "colorNeeded":
                    ColorNeeded = Tool.colorFromString(oXMLAttr.value);
                    break;
                case "intensityNeeded":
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
        string sTrigged = (Trigged) ? "1" : "0";
        // Trigged is written as "1" or "0", which parseAttributes reads back.
        oXmlElement.Attributes.Add(new XMLAttribute("trigged" , "" + sTrigged));
        oXmlElement.Attributes.Add(new XMLAttribute("intensityNeeded" , "" + IntensityNeeded));
        oXmlElement.Attributes.Add(new XMLAttribute("colorNeeded" , "" + Tool.stringFromColor(ColorNeeded)));
            
        return oXmlElement;
    }

    public override ElemBasics cloneToGridPoint(int _x, int _z, out ElemBasics _elem) {
        ElemTrigger oElemTrigger = (ElemTrigger) base.cloneToGridPoint(_x, _z, out _elem);
        // Awake resets the copy, so its own settings are copied by hand.
        oElemTrigger.ColorNeeded = ColorNeeded;
        oElemTrigger.IntensityNeeded = IntensityNeeded;
        // Trigged is copied along with the colour and intensity.
        oElemTrigger.Trigged = Trigged;
        return oElemTrigger;
    }

    public override void tryDestroyGUI() {
        if(TexPower)
            Destroy(TexPower.gameObject);
        if(TexState)
            Destroy(TexState.gameObject);
    }

    /// <summary>
    /// Hides or shows both icons together.
    /// </summary>
    public override void setPowerVisibility(bool _bVisible) {
        if(TexPower)
            TexPower.enableRenderer(_bVisible);
        if(TexState)
            TexState.renderer.enabled = _bVisible;
    }


    #endregion
}
