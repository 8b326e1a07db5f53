using UnityEngine;

/// <summary>
/// Classe modélisant l'élément Prisme
/// instanciable : true
/// </summary>
public class ElemPrism : ElemBasics
{
    public Color OutColor { get; set; }

    public override void initialize()
    {
        base.initialize();
        // White is kept unless "outColor" is parsed; Start then loads the texture named after this
        // colour.
        OutColor = Color.white;
    }

    public override void Start()
    {
        base.Start();
        Texture2D tex = Resources.Load("Textures/Prisme_" + Tool.stringFromColor(OutColor) + "_128") as Texture2D;
        renderer.material.mainTexture = tex;
    }

    public override void ReactToRay(Emitter _oSourceEmitter)
    {
        base.ReactToRay(_oSourceEmitter);
        Emitter emitter = EmittersList[0];
        // Only one beam leaves a prism: any earlier outgoing beam is removed before the new one
        // starts.
        if (emitter.AssociatedRay != null) emitter.AssociatedRay.DestroyRay();

        // Keeps the incoming strength and replaces the colour with OutColor.
        emitter.launchRay(_oSourceEmitter.AssociatedRay.Intensity, OutColor, _oSourceEmitter);
    }

    /// <summary>
    /// Fonction de parsing des attributs supplémentaires pour le Prisme
    /// </summary>
    /// <param name="_oXmlElement">élément XML</param>
    public override void parseAttributes(XMLElement _oXmlElement)
    {
        foreach (XMLAttribute Attribute in _oXmlElement.Attributes)
        {
            switch (Attribute.name)
            {
                case "outColor":
                    OutColor = Tool.colorFromString(Attribute.value);
                    break;
            }
        }
    }

    /// <summary>
    /// Représentation XML du prisme
    /// </summary>
    /// <returns>flux XML résultant</returns>
    public override XMLElement oFormatToXml()
    {
        XMLElement Elmt = base.oFormatToXml();
        Elmt.Attributes.Add(new XMLAttribute("outColor", Tool.stringFromColor(OutColor)));				 //Couleur de sortie du rayon

        return Elmt;
    }

    public override ElemBasics cloneToGridPoint(int _x, int _z, out ElemBasics _elem)
    {
        ElemPrism oElemPrism = (ElemPrism) base.cloneToGridPoint(_x, _z, out _elem);
        // Awake resets the copy, so its own settings are copied by hand.
        oElemPrism.OutColor = OutColor;
        return oElemPrism;
    }
}
