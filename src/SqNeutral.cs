/*
 * Drives one grid square: its visibility, an allowed flag, the single element standing on it, its
 * groups and the light rays passing through it. Rays arrive through trigger collisions or
 * addRayCrossing. ColorSquareWithCrossingRays blends their colors and handles crossing scores and
 * effects. changeColor then reports score changes for the old and new color to the global event
 * manager, and shows the color by pointing the mesh UVs at a region of a shared texture atlas.
 * InitAtlasUV must fill AtlasUVs before any square's Start or color change, since both index it by
 * color. oParseXml and oFormatToXml read and write one square node, group links included.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/********************************************************
*	Game element that represents a neutral square
********************************************************/
public class SqNeutral : MonoBehaviour
{
    //Static attributes
    public static int m_iSize = 1;

    /// <summary>
    /// Maps each eColor value, as an int from 0 to 6, to the prefab's UVs remapped into that
    /// color's atlas rectangle.
    /// </summary>
    public static Dictionary<int, Vector2[]> AtlasUVs = new Dictionary<int, Vector2[]>();

    public static Material m_matShared;

    //Particles
    private GameObject m_oCrossingFX;

    //Group, whenever the square belongs to one
    private IList<Group> m_aoGroups;
    public IList<Group> Groups
    {
        get { return m_aoGroups; }
        set { m_aoGroups = value; }
    }

    //To know whenever the square can be represented graphically
    private bool m_bVisible;

    //To know whenever the square can be lit by rays
    private bool m_bAllowed;

    //There can be 0 to 1 Elem per square;
    private ElemBasics m_oElem;

    //Rays crossing the element, used for color algorithm
    private IList<LightSignal> m_aoCrossingRays;
    public IList<LightSignal> CrossingRays
    {
        get { return m_aoCrossingRays; }
        set { m_aoCrossingRays = value; }
    }

    /// <summary>
    /// Starts grey in Awake; changeColor compares against it, so score events fire only on an
    /// actual change.
    /// </summary>
    public eColor m_oColor;

    /********************************************************
    *	Monobehaviour methods
    ********************************************************/
    void Awake()
    {
        m_bVisible = true;
        m_bAllowed = true;
        m_oElem = null;
        this.Groups = new List<Group>();
        this.CrossingRays = new List<LightSignal>();
        m_oCrossingFX = null;
        m_oColor = eColor.grey;
    }

    public void Start()
    {
        // The texture is set on sharedMaterial, so it applies to every renderer using that
        // material. Reading mesh.uv gives this object its own mesh instance, so each square can
        // show a different atlas region.
        renderer.sharedMaterial.mainTexture = GlobalVariables.SquareAtlas;
        if (Allowed)
        {
            GetComponent<MeshFilter>().mesh.uv = AtlasUVs[(int)m_oColor];
        }
        else
        {
            GetComponent<MeshFilter>().mesh.uv = AtlasUVs[(int)eColor.neutral];
        }
    }

    public static void InitAtlasUV()
    {
        Rect[] atlasRects = GlobalVariables.SquareTexRects;
        UnityEngine.Object prefab = Resources.Load("Prefabs/SquareNeutral");
        Vector2[] uv = ((GameObject)prefab).GetComponent<MeshFilter>().sharedMesh.uv;
        // Builds one UV set per atlas entry with u' = u * width + x and v' = v * height + y;
        // SquareTexRects needs at least seven rectangles. For a rectangle at x = 0.5 with width
        // 0.25, prefab u = 0 becomes 0.5 and u = 1 becomes 0.75.
        for (int i = 0; i < 7; i++)
        {
            Vector2[] newUV = new Vector2[uv.Length];
            for (int j = 0; j < uv.Length; j++)
            {
                newUV[j] = new Vector2(uv[j].x * atlasRects[i].width + atlasRects[i].x, uv[j].y * atlasRects[i].height + atlasRects[i].y);
            }
            AtlasUVs[i] = newUV;
        }
        m_matShared = ((GameObject)prefab).renderer.sharedMaterial;
    }

    public void reset()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    /********************************************************
    *   Game Methods
    ********************************************************/
    public bool Visible
    {
        get { return this.m_bVisible; }
        set 
        { 
            this.m_bVisible = value; 
            // Hiding turns the renderer off, and the recolor below then sees Allowed as false and
            // turns the square grey.
            renderer.enabled = value;

            ColorSquareWithCrossingRays();
        }
    }

    public bool Allowed
    {
        get 
        {
            // The square counts as allowed only when it is visible, its own flag is set, and any
            // element on it is visible; bAllowed reads the stored flag alone.
            return (Visible && m_bAllowed && (Elem == null || Elem.Visible)); 
        }
        set 
        { 
            m_bAllowed = value;
            // The feedback manager receives the combined state, not just the new flag.
            GlobalVariables.feedbackManager.activation(this, Visible && value && (Elem == null || Elem.Visible));
            ColorSquareWithCrossingRays();
        }
    }

    /// <summary>
    /// oFormatToXml saves this raw flag, so a hidden square keeps its own setting.
    /// </summary>
    public bool bAllowed
    {
        get { return m_bAllowed; }
    }

    public int X
    {
        // The cast truncates toward zero, so 2.9 reads as 2 and -0.5 as 0. Each setter rebuilds
        // the position from the other two getters, so setting one axis also truncates the others.
        get { return (int)(this.transform.position.x); }
        set { this.transform.position = new Vector3(value, Y,  Z); }
    }

    public int Y
    {
        get { return (int)(this.transform.position.y); }
        set { this.transform.position = new Vector3(X, value, Z); }
    }

    public int Z
    {
        get { return (int)(this.transform.position.z); }
        set { this.transform.position = new Vector3(X, Y, value); }
    }

    public void moveTo(int _x, int _y, int _z)
    {
        transform.position = new Vector3(_x, _y, _z);
    }

    //move on X and Z, not Y
    public void moveTo(int _x, int _z)
    {
        transform.position = new Vector3(_x, Y, _z);
    }

    public ElemBasics Elem
    {
        get { return m_oElem; }
        set 
        {
            m_oElem = value;

            if (m_oElem != null)
            {
                // Attaching an element moves it onto the square's position; assigning null only
                // clears the reference.
                m_oElem.moveTo(this.X, this.Y, this.Z);
            }
        }
    }

    public bool Empty
    {
        get { return Allowed && m_oElem == null; }
    }

    /********************************************************
    *	Methods
    ********************************************************/
    //Parse an XML node into a Square object. Don't do anything with linking. (Map takes child to create a square but leaves the square
    //unlinked to a Map)
    public static SqNeutral oParseXml(XMLElement _oXmlSquare)
    {
        string path = "Prefabs/SquareNeutral";
        // Awake runs inside Instantiate, so the lists exist before the attributes below trigger
        // recoloring. Attributes apply in document order, and int.Parse throws on non-numeric
        // text.
        SqNeutral oNeutralSquare = (SqNeutral)
            GameObject.Instantiate(Resources.Load(path, typeof(SqNeutral)));
        //Parse attribute of squareNode
        foreach (XMLAttribute attribute in _oXmlSquare.Attributes)
        {
            switch (attribute.name)
            {
            case "x":
                oNeutralSquare.X = int.Parse(attribute.value);
                break;
            case "y":
                oNeutralSquare.Y = int.Parse(attribute.value);
                break;
            case "z":
                oNeutralSquare.Z = int.Parse(attribute.value);
                break;
            case "visibility":
                if (int.Parse(attribute.value) == 0)
                {
                    oNeutralSquare.Visible = false;
                }
                else
                {
                    oNeutralSquare.Visible = true;
                }
                break;
            case "allowed":
                if (int.Parse(attribute.value) == 0)
                {
                    oNeutralSquare.Allowed = false;
                }
                else
                {
                    oNeutralSquare.Allowed = true;
                }
                break;
            default:
                //non managed attribute
                break;
            }
        }

        // Sends deactivation feedback for any square not allowed after parsing. This also covers a
        // square hidden by visibility when no allowed attribute ever called the setter.
        if (!oNeutralSquare.Allowed)
        {
            GlobalVariables.feedbackManager.activation(oNeutralSquare, false);
        }

        foreach (XMLElement child in _oXmlSquare.Children)
        {
            foreach (XMLAttribute attribute in child.Attributes)
            {
                switch (attribute.name)
                {
                    case "id"://have some group, parse the id
                        // Groups are shared through the level manager by id: the first square
                        // naming an id creates the group and later ones join it. The square also
                        // records the group, so the link runs both ways.
                        int iGroupId = int.Parse(attribute.value);
                        //The group doesn't exist, create and set it.
                        if (!GlobalVariables.levelManager.Groups.ContainsKey(iGroupId))
                        {
                            Group group = new Group();
                            group.Id = iGroupId;
                            group.Squares.Add(oNeutralSquare);

                            GlobalVariables.levelManager.Groups.Add(iGroupId, group);
                        }
                        else//Just add to existing group
                        {
                            GlobalVariables.levelManager.Groups[iGroupId].Squares.Add(oNeutralSquare);
                        }
                        oNeutralSquare.Groups.Add(GlobalVariables.levelManager.Groups[iGroupId]);
                        break;
                    default:
                        break;
                }
            }
        }

        return oNeutralSquare;
    }

    public XMLElement oFormatToXml()
    {
        XMLElement root = new XMLElement("square");
        root.Attributes.Add(new XMLAttribute("x", X.ToString()));
        root.Attributes.Add(new XMLAttribute("y", Y.ToString()));
        root.Attributes.Add(new XMLAttribute("z", Z.ToString()));

        // Visibility and the raw allowed flag are written as 1 or 0; oParseXml treats any number
        // other than 0 as true.
        string strTmp = (Visible) ? "1" : "0";
        root.Attributes.Add(new XMLAttribute("visibility", strTmp));

        strTmp = (bAllowed) ? "1" : "0";
        root.Attributes.Add(new XMLAttribute("allowed", strTmp));

        foreach (Group group in Groups)
        {
            root.Children.Add(group.oFormatToXml());
        }

        return root;
    }

    //Checks if is contains a Light ray within its collision box. if so, then it checks multicolor etc etc.
    public void OnTriggerEnter(Collider c)
    {
        LightSignal ray = c.GetComponent<LightSignal>();
        if (ray)
        {
            //The square has no Elem on it, so we shall process the square color.
            //Alternately if the square has an Elem on it, but the elem is invisible, then too.
            if ((Elem == null) || (!Elem.Visible))
            {
                ray.getContactPoint();
                addRayCrossing(ray);
            }
        }
    }

    public void addRayCrossing(LightSignal ray)
    {
        // Both sides of the link are kept without duplicates: the ray in this square's list, and
        // this square in the ray's CrossedSquares.
        if (!CrossingRays.Contains(ray))
        {
            CrossingRays.Add(ray);
        }

        if (!ray.CrossedSquares.Contains(this))
        {
            ray.CrossedSquares.Add(this);
        }

        ColorSquareWithCrossingRays();
    }

    public void removeRayCrossing(LightSignal ray)
    {
        if (!CrossingRays.Remove(ray))
        {
            return;//Nothing remove so we return
        }

        if (!Allowed)
        {
            return;//Square is not allowed to be colored then we return
        }

        // When rays remain on an empty square, the crossing score for the current color is
        // withdrawn before recoloring, and ColorSquareWithCrossingRays adds one back if two or
        // more rays still cross. Example: red and blue crossing counted one crossing; removing
        // blue withdraws it, and the single ray left adds none.
        if (CrossingRays.Count > 0)
        {
            if (Elem == null)
            {
                GlobalVariables.eventManager.addConditionScore(eEventConditionType.ScoreCrossing, -1, new List<int> { (int)m_oColor });
            }
            ColorSquareWithCrossingRays();
        }
        else
        {
            //reset to grey
            changeColor(Color.grey);
        }
    }

    private void ColorSquareWithCrossingRays()
    {
        //If the color is changing, back up the last color and do the score calculation on (LastColor -1), (CurentColor +1)
        Color col = Color.clear;

        // A square that is not allowed shows grey whatever rays cross it.
        if (!Allowed)
        {
            changeColor(Color.grey);
            return;
        }

        // The first ray's color is kept while every other ray matches it, and any mismatch gives
        // magenta. Red + red stays red; red + blue, or red + blue + red, gives magenta.
        foreach (LightSignal oLightRay in CrossingRays)
        {

            if (col == Color.clear)
            {
                col = oLightRay.RayColor;
            }
            else if (oLightRay.RayColor != col)
            {
                col = Color.magenta;
            }
        }

        // The previous crossing effect is removed on each recolor, so at most one exists per
        // square.
        if (m_oCrossingFX)
        {
            GameObject.Destroy(m_oCrossingFX);
        }

        // Crossing scores and effects apply only with two or more rays and no element. Exactly two
        // rays add one crossing for the blended color. With three or more, the crossing count
        // moves from the old color to the new one, and only when the color changed.
        if (CrossingRays.Count > 1 && Elem == null)
        {
            eColor _col = (eColor)System.Enum.Parse(typeof(eColor), Tool.stringFromColor(col));
            if(CrossingRays.Count > 2)
            {
                if (_col != m_oColor)
                {
                    GlobalVariables.eventManager.addConditionScore(eEventConditionType.ScoreCrossing, -1, new List<int> { (int)m_oColor });
                    GlobalVariables.eventManager.addConditionScore(eEventConditionType.ScoreCrossing, 1, new List<int> { (int)_col });
                    GlobalVariables.feedbackManager.setScoreFeedback(transform.position, "" + GlobalVariables.ScoreMultiCrossValue);
                }
            }
            else
            {
                GlobalVariables.eventManager.addConditionScore(eEventConditionType.ScoreCrossing, 1, new List<int> { (int)_col });
                if (_col == eColor.multicolor)
                {
                    GlobalVariables.feedbackManager.setScoreFeedback(transform.position, "" + GlobalVariables.ScoreMultiCrossValue);
                }
                else
                    GlobalVariables.feedbackManager.setScoreFeedback(transform.position, "" + GlobalVariables.ScoreCrossValue);
            }

            Vector3 _position = new Vector3(X, 0.5f, Z);
            // The particle prefab is looked up by the color's enum name appended to the prefix.
            m_oCrossingFX = (GameObject)Instantiate(GlobalVariables.resourcesLoader.m_dicParticles["croisement_" + _col], _position, Quaternion.identity);
            GlobalVariables.audioManager.playRandomSound("Cross_0", 5, audio);
        }

        changeColor(col);
    }

    public void activate(bool _bDo)
    {
        if (Elem != null)
        {
            // Re-applies the element's own active state, then re-runs the Allowed setter with the
            // unchanged flag to refresh feedback and color.
            Elem.activate(Elem.bActive);
        }

        Allowed = m_bAllowed;
    }

    public void create(bool _bDo)
    {
        Visible = _bDo;
        Debug.Log("Create sqneutral");
        if (Elem != null)
        {
            // The element is shown only when the square is shown and the element itself is
            // visible; hiding the square hides the element too.
            bool _bShow = _bDo ? Elem.Visible : _bDo;
            Elem.create(_bShow);
        }
    }

    public void changeColor(Color c)
    {
        eColor _lastColor = m_oColor;

        eColor _color = (eColor)System.Enum.Parse(typeof(eColor), Tool.stringFromColor(c));
        // Returning on an unchanged color keeps score events from being counted twice.
        if (_lastColor == _color) return;
        // Color scores move from the old color to the new one only on allowed squares, and grey is
        // never counted on either side.
        if (Allowed)
        {
            if (_lastColor != eColor.grey)
            {
                GlobalVariables.eventManager.addConditionScore(eEventConditionType.ScoreColor, -1, new List<int> { (int)_lastColor });
            }

            if (_color != eColor.grey)
            {
                GlobalVariables.eventManager.addConditionScore(eEventConditionType.ScoreColor, 1, new List<int> { (int)_color });
            }
        }
        if (Elem != null)
        {
            // Leaving grey means the element has just been lit: its type gains a ScoreObject
            // count, targets and triggers also gain a count by id, and feedback shows when the
            // color has a score value. Example: a target going from grey to red adds ScoreObject
            // and Target counts, while red to blue adds neither.
            if (_lastColor == eColor.grey)
            {
                GlobalVariables.eventManager.addConditionScore(eEventConditionType.ScoreObject, 1, new List<int> { (int)Elem.Type });
                if (Elem.Type == eElemType.Target)
                {
                    GlobalVariables.eventManager.addConditionScore(eEventConditionType.Target, 1, new List<int> { Elem.Id });
                    if (GlobalVariables.ScoreColorValues.ContainsKey((int)_color))
                    {
                        GlobalVariables.feedbackManager.setScoreFeedback(Elem.transform.position, "" + GlobalVariables.ScoreColorValues[(int)_color], 0.15f);
                    }
                }//Add condition count for the colored trigger
                else if (Elem.Type == eElemType.Trigger)
                {
                    GlobalVariables.eventManager.addConditionScore(eEventConditionType.Trigger, 1, new List<int> { Elem.Id });
                    if (GlobalVariables.ScoreColorValues.ContainsKey((int)_color))
                    {
                        GlobalVariables.feedbackManager.setScoreFeedback(Elem.transform.position, "" + (GlobalVariables.ScoreElemValues[((int)Elem.Type)] + GlobalVariables.ScoreColorValues[(int)_color]));
                    }
                }
                else
                {
                    if (GlobalVariables.ScoreElemValues.ContainsKey((int)Elem.Type) && GlobalVariables.ScoreColorValues.ContainsKey((int)_color))
                    {
                        GlobalVariables.feedbackManager.setScoreFeedback(Elem.transform.position, "" + (GlobalVariables.ScoreElemValues[((int)Elem.Type)] + GlobalVariables.ScoreColorValues[(int)_color]));
                    }
                }
            }
            // Returning to grey undoes the type count and switches the target or trigger texture
            // off; a trigger gains a TriggerOff count instead of losing its Trigger count.
            if (_color == eColor.grey)
            {
                GlobalVariables.eventManager.addConditionScore(eEventConditionType.ScoreObject, -1, new List<int> { (int)Elem.Type });
                if (Elem.Type == eElemType.Target)
                {
                    GlobalVariables.eventManager.addConditionScore(eEventConditionType.Target, -1, new List<int> { Elem.Id });
                    ((ElemTarget)Elem).TexState.On = false;
                }
                else if (Elem.Type == eElemType.Trigger)
                {
                    GlobalVariables.eventManager.addConditionScore(eEventConditionType.TriggerOff, 1, new List<int> { Elem.Id });
                    ((ElemTrigger)Elem).TexState.On = false;
                }
            }
        }
        else
        {
            if (GlobalVariables.ScoreColorValues.ContainsKey((int)_color))
            {
                GlobalVariables.feedbackManager.setScoreFeedback(this.transform.position, "" + GlobalVariables.ScoreColorValues[(int)_color], 0.15f);
            }
        }

        m_oColor = _color;
        GetComponent<MeshFilter>().mesh.uv = AtlasUVs[(int)_color];
    }
}
