/*
 * Adds a fixed integer Alteration to the intensity of each ray it receives and re-emits the ray
 * from its first emitter, with a GUIPower label showing the value. Awake creates the label if none
 * is assigned, and Start pushes Alteration into the label and places it next to the element. The
 * XML parse, XML format and clone overrides carry Alteration alongside the base element settings.
 */
using UnityEngine;

public class ElemAlterator : ElemBasics
{
    public int Alteration { get; set; }
    public GUIPower TexPower { get; set; }

    public override void initialize()
    {
        base.initialize();
        Alteration = 0;
    }

    public override void Start()
    {
        base.Start();
        // Start runs after oParseXml has called parseAttributes, so the label shows the loaded
        // Alteration rather than the 0 set by initialize.
        TexPower.Power = Alteration;
        TexPower.positionNear(transform.position);
        TexPower.Elem = this;
    }

    public override void Awake()
    {
        base.Awake();
        //chargement du fichier prefab si il n'est pas instancié
        if (TexPower == null)
        {
            TexPower = Instantiate(Resources.Load("Prefabs/GUITextureRayMultiplier", typeof(GUIPower))) as GUIPower;
        }

    }

    public override void ReactToRay(Emitter _oSourceEmitter)
    {
        base.ReactToRay(_oSourceEmitter);
        // Example: intensity 3 with Alteration -2 gives 1, and the ray is relaunched; Alteration
        // -3 gives 0, and nothing is emitted, so a negative value can stop the ray.
        int newIntensity = _oSourceEmitter.AssociatedRay.Intensity + Alteration;
        if (newIntensity > 0)
            EmittersList[0].launchRay(newIntensity, _oSourceEmitter.AssociatedRay.RayColor, _oSourceEmitter);
        AudioManager audioManager = GlobalVariables.audioManager;
        // If the looping alterator source is idle, the loop sound is started as a coroutine;
        // otherwise a single hit sound plays on the linked square's audio source.
        if (!audioManager.AlteratorSource.isPlaying)
            StartCoroutine(audioManager.playSound(eSoundsType.HitAlteratorLoop, audioManager.AlteratorSource, 1.5f, 0.5f));
        else
            audioManager.playSound(eSoundsType.HitAlterator, LinkedSquare.audio);
    }

    /// <summary>
    /// Fonction de parsing des attributs supplémentaires pour l'Alterateur
    /// </summary>
    /// <param name="_oXmlElement">élément XML</param>
    public override void parseAttributes(XMLElement _oXmlElement)
    {
        foreach (XMLAttribute Attribute in _oXmlElement.Attributes)
        {
            switch (Attribute.name)
            {
                case "alteration":
                    Alteration = int.Parse(Attribute.value);
                    break;
            }
        }
    }

    /// <summary>
    /// Représentation XML de l'Alterateur
    /// </summary>
    /// <returns>flux XML résultant</returns>
    public override XMLElement oFormatToXml()
    {
        XMLElement Elmt = base.oFormatToXml();
        Elmt.Attributes.Add(new XMLAttribute("alteration", Alteration.ToString()));			 //Altération de l'élément (BONUS ou MALUS)

        return Elmt;
    }

    public override ElemBasics cloneToGridPoint(int _x, int _z, out ElemBasics _elem)
    {
        ElemAlterator oElemAlterator = (ElemAlterator) base.cloneToGridPoint(_x, _z, out _elem);
        // Awake resets the copy, so its own settings are copied by hand.
        oElemAlterator.Alteration = Alteration;
        return oElemAlterator;
    }

    public override void tryDestroyGUI()
    {
        if (TexPower)
        {
            // The label is cast to GUIPowerUp to reach its extra m_goPlus object, which is
            // destroyed before the label itself.
            Destroy(((GUIPowerUp)TexPower).m_goPlus);
            Destroy(TexPower.gameObject);
        }
    }

    public override void setPowerVisibility(bool _bVisible)
    {
        if (TexPower)
            TexPower.enableRenderer(_bVisible);
    }
}
