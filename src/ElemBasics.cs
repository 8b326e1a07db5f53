using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Classe de base pour tous les éléments du jeu
/// instanciable : true
/// </summary>
public class ElemBasics : MonoBehaviour
{
    private bool m_bMobile;
    private bool m_bActive;
    private bool m_bCanRotate;
    private bool m_bCurrentlyHit;
    private eDirection m_eDirection;
    private bool m_bVisible;
    private GameObject m_oBase;

    /// <summary>
    /// Identifiant de l'élément
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Type de l'élément
    /// </summary>
    public eElemType Type { get; set; }

    /// <summary>
    /// Angle de débattement maximum d'une direction
    /// </summary>
    public float AngleMaxTravel { get; set; }

    /// <summary>
    /// Liste des points d'impact sur l'élément
    /// </summary>
    public List<Vector3> HitPoints { get; set; }

    /// <summary>
    /// Liste des rayons lumineux entrant dans l'élément
    /// </summary>
    public List<LightSignal> IncomingRays { get; set; }

    /// <summary>
    /// Liste des Emitters permettant la propagation interne du rayon
    /// </summary>
    public List<Emitter> EmittersList { get; set; }

    /// <summary>
    /// Liste des capteurs permettant la récupération d'un rayon
    /// </summary>
    public List<Receiver> ReceiversList { get; set; }

    /// <summary>
    /// Liste des groupes de l'élément. vide s'il n'en appartient à aucun
    /// </summary>
    public List<Group> Groups { get; set; }

    /// <summary>
    /// Carré associé. Automatiquement mis à jour
    /// </summary>
    public SqNeutral LinkedSquare { get; set; }

    /// <summary>
    /// Cage ajoutée par anti-grod sur l'élément
    /// </summary>
    public ReceiverCage Cage { get; set; }

    /// <summary>
    /// Si l'élément est actif/allumé ou pas
    /// </summary>
    public bool bActive
    {
        // Raw flag only; unlike IsActive it ignores visibility and the square's Allowed state,
        // which is why saving and cloning read it.
        get
        {
            return m_bActive;
        }
    }

    /// <summary>
    /// Si l'élément est déplaçable ou pas
    /// </summary>
    public bool bMobile
    {
        // Raw flag only; IsMobile also requires the piece to be active.
        get
        {
            return m_bMobile;
        }
    }

    /// <summary>
    /// Si l'élément est tournable ou pas
    /// </summary>
    public bool bRotate
    {
        get
        {
            return m_bCanRotate;
        }
    }

    /// <summary>
    /// Dit si l'élément est un miroir
    /// </summary>
    public bool IsMirror
    {
        get
        {
            return Type == eElemType.MirrorDouble || Type == eElemType.MirrorSimple;
        }
    }

    /// <summary>
    /// Dit si l'élément est un séparateur
    /// </summary>
    public bool IsSplitter
    {
        get
        {
            return Type == eElemType.Splitter45 || Type == eElemType.Splitter90;
        }
    }

    /// <summary>
    /// Dit si l'élément est un mur
    /// </summary>
    public bool IsWall
    {
        get
        {
            return Type == eElemType.WallCross || Type == eElemType.WallSimple || Type == eElemType.WallTurn;
        }
    }

    /// <summary>
    /// Coordonnée X dans la grille
    /// </summary>
    public int X
    {
        get
        {
            // Truncates the world position, so a piece raised by takeElement (y + 1) reports Y one
            // higher until it is set back.
            return (int)transform.position.x;
        }
        set
        {
            // Each setter rebuilds the position from the other truncated getters, so fractional
            // offsets on the other axes are lost.
            transform.position = new Vector3(value, Y, Z);
        }
    }

    /// <summary>
    /// Coordonnée Y dans la grille
    /// </summary>
    public int Y
    {
        get
        {
            return (int)transform.position.y;
        }
        set
        {
            transform.position = new Vector3(X, value, Z);
        }
    }

    /// <summary>
    /// Coordonnée Z dans la grille
    /// </summary>
    public int Z
    {
        get
        {
            return (int)transform.position.z;
        }
        set
        {
            transform.position = new Vector3(X, Y, value);
        }
    }

    /// <summary>
    /// Vero si l'élément touche un rayon, Faux sinon
    /// </summary>
    public bool Hit
    {
        get
        {
            return m_bCurrentlyHit;
        }
        set
        {
            // Only a real change reaches the event manager, so repeated hits on the same frame do
            // not count the TOUCHE condition twice.
            if (m_bCurrentlyHit != value)
            { //Si changement d'état
                m_bCurrentlyHit = value;
                GlobalVariables.eventManager.setConditionScore(eEventConditionType.Hit, Tool.boolToInt(value), new List<int> { Id });
            }
        }
    }

    /// <summary>
    /// Si l'élément est considéré comme mobile/déplaçable par le joueur ou pas
    /// </summary>
    public bool IsMobile
    {
        get
        {
            return m_bMobile && IsActive;
        }
        set
        {
            m_bMobile = value;
        }
    }

    /// <summary>
    /// Si l'élément a le droit de se tourner selon ses quatre positions cardinales
    /// </summary>
    public bool CanRotate
    {
        get
        {
            return m_bCanRotate && IsActive;
        }
        set
        {
            m_bCanRotate = value;
        }
    }

    /// <summary>
    /// Propriété calculée qui témoigne si l'élément peut affecter les rayons
    /// Vraie si l'utilisateur l'a activé(true) et si il est visible(true)
    /// </summary>
    public bool IsActive
    {
        get
        {
            // Active needs the player switch, visibility and, when the piece sits on a square,
            // that square's permission; a piece on no square skips the last test.
            bool conditions = m_bActive && Visible;
            if (LinkedSquare != null)
            {
                return conditions && LinkedSquare.Allowed;
            }
            else
            {
                return conditions;
            }
        }
        set
        {
            m_bActive = value;
            // Repeats the IsActive rule inline so receivers and the strength label follow the same
            // three conditions.
            activateReceivers(m_bActive && Visible && (LinkedSquare == null || LinkedSquare.Allowed));
            setPowerVisibility(IsActive);
        }
    }

    /// <summary>
    /// Référence vers l'élément de fond de l'élément. Il fait donc partie de l'élément
    /// </summary>
    public GameObject Base
    {
        get
        {
            return m_oBase;
        }
        set
        {
            // Replacing the base removes the old one with its strength label; Start sets the base
            // once, so the label goes only when a base is swapped or cleared.
            if (m_oBase)
            {
                tryDestroyGUI();

                Destroy(m_oBase.gameObject);
            }
            m_oBase = value;

            if (m_oBase != null)
            {
                // When colours match the base keeps the shared material, avoiding a per-object
                // material copy; otherwise it gets its own copy tinted to the piece's colour.
                if (renderer.sharedMaterial.color == m_oBase.renderer.sharedMaterial.color)
                {
                    m_oBase.renderer.material = m_oBase.renderer.sharedMaterial;
                }
                else
                {
                    m_oBase.renderer.material.color = renderer.sharedMaterial.color;
                }
                m_oBase.renderer.enabled = renderer.enabled;
            }
        }
    }

    /// <summary>
    /// Direction dans laquelle pointe l'élément (NSEO)
    /// </summary>
    public eDirection Direction
    {
        get
        {
            return m_eDirection;
        }
        set
        {
            m_eDirection = value;
            faceDirection(m_eDirection);
        }
    }

    /// <summary>
    /// Visibilité de l'élément
    /// </summary>
    public bool Visible
    {
        get
        {
            return m_bVisible;
        }
        set
        {
            m_bVisible = value;
            // Hiding also disables the collider so a hidden piece cannot be picked or hit.
            renderer.enabled = value;
            collider.enabled = value;
            if (Base != null)
            {
                Base.renderer.enabled = value;
            }

            // The cage is shown exactly when the piece is not active, so a hidden or disallowed
            // piece also shows no cage.
            bool act = IsActive;
            if (Cage != null)
            {
                Cage.collider.enabled = !act;
                Cage.renderer.enabled = !act;
            }

            setPowerVisibility(act);

        }
    }

    /// <summary>
    /// Cale l'élément à une position dans l'espace
    /// </summary>
    /// <param name="_x">Coordonnée X</param>
    /// <param name="_y">Coordonnée Y</param>
    /// <param name="_z">Coordonnée Z</param>
    public void moveTo(int _x, int _y, int _z)
    {
        transform.position = new Vector3(_x, _y, _z);
    }

    /// <summary>
    /// Calle l'élément à une position de la grille
    /// </summary>
    /// <param name="_x">Coordonnée X dans la grille</param>
    /// <param name="_z">Coordonnée Z dans la grille</param>
    public void moveTo(int _x, int _z)
    {
        transform.position = new Vector3(_x, Y, _z);
    }

    /// <summary>
    /// Calle l'élément à une position de la grille en respectant les contraintes
    /// </summary>
    /// <param name="_x">Coordonnée X dans la grille</param>
    /// <param name="_z">Coordonnée Z dans la grille</param>
    public void moveToGridPoint(int _x, int _z)
    {
        Map m = LevelManager.CurrentLevel.LevelMap;
        int newX = X;
        int newZ = Z;
        // Each axis is clamped separately: an out-of-range X keeps the current X but a valid Z
        // still moves.
        if (_x >= 0 && _x < m.Width)
        {
            newX = _x;
        }
        if (_z >= 0 && _z < m.Length)
        {
            newZ = _z;
        }
        SqNeutral s = m.Grid[newX, newZ];
        // Moves only onto an empty square or the piece's own square; otherwise nothing changes and
        // the call fails silently.
        if (s.Empty || s == LinkedSquare)
        {
            // The old square is cleared before the new one is filled so that moving onto the same
            // square leaves it holding the piece.
            LinkedSquare.Elem = null;
            X = newX;
            Z = newZ;
            s.Elem = this;
            LinkedSquare = s;
        }
    }

    /// <summary>
    /// Clone l'élément à une position de la grille en retournant le clone
    /// </summary>
    /// <param name="_x">Coordonnée X dans la grille</param>
    /// <param name="_z">Coordonnée Z dans la grille</param>
    /// <param name="_elem">Le nouvel élément</param>
    /// <returns>Le nouvel élément</returns>
    public virtual ElemBasics cloneToGridPoint(int _x, int _z, out ElemBasics _elem)
    {
        Map m = LevelManager.CurrentLevel.LevelMap;
        int newX = X;
        int newZ = Z;
        _elem = null;
        // Unlike moveToGridPoint both axes must be in range; otherwise the clone targets the
        // current square, which is occupied, so no clone is made.
        if (_x >= 0 && _x < m.Width && _z >= 0 && _z < m.Length)
        {
            newX = _x;
            newZ = _z;
        }
        SqNeutral s = m.Grid[newX, newZ];
        if (s.Empty)
        {
            // Instantiate runs Awake on the copy, which reinitialises its fields, so every setting
            // is copied again afterwards. The base and cage are held out of the copy: Start gives
            // the clone its own base.
            if (Base) Base.transform.parent = null;
            if (Cage) Cage.transform.parent = null;
            _elem = (ElemBasics)Instantiate(this);
            if (Base) Base.transform.parent = transform;
            if (Cage) Cage.transform.parent = transform;
            _elem.Type = Type;
            _elem.Visible = Visible;
            _elem.IsMobile = bMobile;
            _elem.CanRotate = bRotate;
            _elem.Direction = Direction;
            _elem.AngleMaxTravel = AngleMaxTravel;
            // Set after Visible and Direction because the IsActive setter reads Visible to switch
            // receivers.
            _elem.IsActive = bActive;
            _elem.Id = 0;
            // New Id is one past the highest on the map: ids 2, 7 and 4 give 8.
            foreach (ElemBasics elem in m.ElementList)
            {
                if (_elem.Id <= elem.Id)
                    _elem.Id = elem.Id + 1;
            }
            m.ElementList.Add(_elem);
            _elem.X = newX;
            _elem.Z = newZ;
            _elem.LinkedSquare = s;
            s.Elem = _elem;
        }
        return _elem;
    }

    /// <summary>
    /// Initialise les variables de l'élément
    /// </summary>
    public virtual void initialize()
    {
        Id = -1;
        X = 0;
        Y = 0;
        Z = 0;
        IsMobile = true;
        // IsActive is set before Visible, so receivers are first switched with the visibility
        // still false; the Visible setter then refreshes the cage and label.
        IsActive = true;
        CanRotate = false;
        Visible = true;
        Hit = false;
        IncomingRays = new List<LightSignal>();
        HitPoints = new List<Vector3>();
        Direction = eDirection.North;
        Groups = new List<Group>();
        m_oBase = null;
        initIOList();

        AngleMaxTravel = 360f;
    }

    /// <summary>
    /// Appelée après l'assignation de la position de l'élément
    /// </summary>
    public virtual void Awake()
    {
        initialize();
    }

    /// <summary>
    /// Appelée dans la frame qui suit l'apparition de l'élément
    /// </summary>
    public virtual void Start()
    {
        // A movable piece gets a square base; a fixed piece that can only turn gets a round one; a
        // piece with neither gets none.
        if (bMobile)
        {
            GameObject oBase = Instantiate(Resources.Load("Prefabs/BaseSquare", typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
            oBase.transform.parent = transform;
            Base = oBase;
        }
        else if (bRotate)
        {
            GameObject oBase = Instantiate(Resources.Load("Prefabs/BaseCircle", typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
            oBase.transform.parent = transform;
            Base = oBase;
        }
    }

    /// <summary>
    /// Vérifie la présence des sorties et entrées
    /// </summary>
    private void initIOList()
    {
        EmittersList = new List<Emitter>();
        ReceiversList = new List<Receiver>();
        // Only direct children are scanned, and a child with both an Emitter and a Receiver counts
        // only as an emitter.
        foreach (Transform c in gameObject.transform)
        {
            Emitter emitter = c.gameObject.GetComponent<Emitter>();
            if (emitter != null)
            {
                emitter.initialize();
                EmittersList.Add(emitter);
            }
            else
            {
                Receiver receiver = c.gameObject.GetComponent<Receiver>();
                if (receiver != null)
                {
                    receiver.initialize();
                    ReceiversList.Add(receiver);
                }
            }
        }
    }

    /// <summary>
    /// Fonction appelée lors de la réception d'un rayon
    /// </summary>
    /// <param name="_oSourceEmitter">Sortie envoyant le rayon</param>
    public virtual void ReactToRay(Emitter _oSourceEmitter)
    {

    }

    /// <summary>
    /// Change la direction de l'élément 
    /// </summary>
    /// <param name="_dir">Direction de l'élément</param>
    public void faceDirection(eDirection _dir)
    {
        // Diagonals give (1,0,1) before Normalize, so all eight directions point with unit length.
        Vector3 v = new Vector3(0, 0, 0);
        switch (_dir)
        {
            case eDirection.North:
                v.z = 1f;
                break;
            case eDirection.NorthEast:
                v.z = 1f;
                v.x = 1f;
                break;
            case eDirection.East:
                v.x = 1f;
                break;
            case eDirection.SouthEast:
                v.z = -1f;
                v.x = 1f;
                break;
            case eDirection.South:
                v.z = -1f;
                break;
            case eDirection.SouthWest:
                v.z = -1f;
                v.x = -1f;
                break;
            case eDirection.West:
                v.x = -1f;
                break;
            case eDirection.NorthWest:
                v.z = 1f;
                v.x = -1f;
                break;
        }
        v.Normalize();

        transform.forward = v;
    }

    /// <summary>
    /// Retire l'élément de la grille (suites logiques comprises)
    /// </summary>
    public virtual void takeElement()
    {
        // Requires LinkedSquare to be set; a piece picked up off the grid would fail here.
        eColor color = LinkedSquare.m_oColor;

        if (color != eColor.grey)
        { //S'il était sur un carré coloré
            GlobalVariables.eventManager.addConditionScore(eEventConditionType.COLORELEM, -1, new List<int> { (int)Type });

            // Picking up a trigger or target from a coloured square turns its state display off.
            if (Type == eElemType.Trigger)
            {
                ((ElemTrigger)this).TexState.On = false;
            }

            if (Type == eElemType.Target)
            {
                ((ElemTarget)this).TexState.On = false;
            }

            // More than one beam crossing the square counts as a split beam for that colour's
            // score; releaseElement subtracts it back.
            if (LinkedSquare.CrossingRays.Count > 1)
            {
                GlobalVariables.eventManager.addConditionScore(eEventConditionType.SPLITTRAY, 1, new List<int> { (int)color });
            }

        }

        // Lifts the piece one unit; moveToGridPoint in releaseElement keeps the raised Y, so Y is
        // restored elsewhere.
        transform.position += Vector3.up;//monter légèrement l'élément pour montrer qu'il est déplacé

        GlobalVariables.audioManager.playSound(eSoundsType.GetElement, GlobalVariables.inputManager.audio);

        // Beams are recomputed only if the piece was lit, since an unlit piece changed no beam
        // path.
        if (Hit)
            GlobalVariables.levelManager.NeedToRecomputeRays = true;
        LinkedSquare.Elem = null;
    }

    /// <summary>
    /// Relâche l'élément sur la grille (suites logiques comprises)
    /// </summary>
    public virtual void releaseElement()
    {
        SqNeutral s = GlobalVariables.inputManager.TargetSquare;
        eColor color = s.m_oColor;
        // Moving first matters: beams crossing the target square are recomputed with the piece
        // already there.
        moveToGridPoint(s.X, s.Z);

        if (s.CrossingRays.Count > 1)
        {
            GlobalVariables.eventManager.addConditionScore(eEventConditionType.SPLITTRAY, -1, new List<int> { (int)s.m_oColor });
        }

        List<LightSignal> incomingRays = new List<LightSignal>(s.CrossingRays);
        // Beams are reordered before recomputing, and copied first because ComputeRays can change
        // CrossingRays during the loop.
        LevelManager.manageRaysPriority(ref incomingRays);
        foreach (LightSignal r in incomingRays)
            if (r)
                LevelManager.ComputeRays(r);

        GlobalVariables.audioManager.playSound(eSoundsType.ReleaseElement, GlobalVariables.inputManager.audio);
        if (color != eColor.grey)
        { //S'il est sur un carré colore
            GlobalVariables.eventManager.addConditionScore(eEventConditionType.COLORELEM, 1, new List<int> { (int)Type });

        }
    }

    /// <summary>
    /// Affiche le panel de choix des élements disponibles
    /// </summary>
    /// <param name="_bShow">VRAI pour afficher, FAUX sinon</param>
    public void showElementHUD(bool _bShow)
    {
        HUDManager h = GlobalVariables.HUDManager;
        if (_bShow)
            h.HUDNeedingElement = this;
        else
            h.HUDNeedingElement = null;
    }

    /// <summary>
    /// Change l'activité des capteurs de l'élément
    /// </summary>
    /// <param name="_bActivate">Si il faut activer les capteurs</param>
    public void activateReceivers(bool _bActivate)
    {
        foreach (Transform child in gameObject.transform)
        {
            Receiver receiver = child.gameObject.GetComponent<Receiver>();
            if (receiver)
            {
                // Enables the child's collider rather than the component, so a disabled receiver
                // simply cannot be struck.
                child.collider.enabled = _bActivate;
            }
        }
    }

    /// <summary>
    /// Fonctionn de restitution de l'élément au format XML
    /// </summary>
    /// <returns>element XML généré à partir de cet élément</returns>
    public virtual XMLElement oFormatToXml()
    {
        XMLElement Elmt = new XMLElement("element", null);

        Elmt.Attributes.Add(new XMLAttribute("id", Id.ToString()));						 //Identifiant unique de l'élément
        Elmt.Attributes.Add(new XMLAttribute("type", Type.ToString()));					 //Type de l'élément
        Elmt.Attributes.Add(new XMLAttribute("x", X.ToString()));						 //Coordonnée X
        Elmt.Attributes.Add(new XMLAttribute("y", Y.ToString()));						 //Coordonnée Y
        Elmt.Attributes.Add(new XMLAttribute("z", Z.ToString()));						 //Coordonnée Z
        Elmt.Attributes.Add(new XMLAttribute("direction", Direction.ToString()));		 //Direction de l'élément
        string s;
        if (bMobile)
            s = "1";
        else
            s = "0";
        Elmt.Attributes.Add(new XMLAttribute("mobility", s));				 //Elément déplaçable ou non
        if (bActive)
            s = "1";
        else
            s = "0";
        Elmt.Attributes.Add(new XMLAttribute("activity", s));				 //Elément activé ou non
        if (bRotate)
            s = "1";
        else
            s = "0";
        Elmt.Attributes.Add(new XMLAttribute("canRotate", s));				 //Elément tournable ou non
        // Saves the raw visibility field; the activity saved above is also the raw flag, so load
        // restores player settings, not derived state.
        if (m_bVisible)
            s = "1";
        else
            s = "0";
        Elmt.Attributes.Add(new XMLAttribute("visibility", s));				 //Elément visible ou non
        Elmt.Attributes.Add(new XMLAttribute("travel", AngleMaxTravel.ToString()));		 //Angle d'inclinaison maximale de l'élément

        foreach (Group g in Groups)
        {
            Elmt.Children.Add(g.oFormatToXml());
        }

        return Elmt;
    }

    /// <summary>
    /// Fonction de parsing XML générique des élements du jeu
    /// </summary>
    /// <param name="_oXmlElement">élément XML</param>
    /// <returns>élément créé à partir du XML</returns>
    public static ElemBasics oParseXml(XMLElement _oXmlElement)
    {
        // Without a "type" attribute the value is null and the element is read as a Source.
        XMLAttribute oTypeAttr = _oXmlElement.Attributes.Find(delegate (XMLAttribute att) { return att.name == "type"; });
        eElemType eType = Tool.typeFromString(oTypeAttr.value);

        string path = "Prefabs/Elem" + eType;

        // The prefab name is built from the enum name, so every element type needs a prefab called
        // "Elem" plus that name.
        ElemBasics Elmt = Instantiate(Resources.Load(path, typeof(ElemBasics))) as ElemBasics;
        Elmt.Type = eType;

        foreach (XMLAttribute Attribute in _oXmlElement.Attributes)
        {
            switch (Attribute.name)
            {
                case "id":
                    Elmt.Id = int.Parse(Attribute.value);
                    break;
                case "x":
                    Elmt.X = int.Parse(Attribute.value);
                    break;
                case "y":
                    Elmt.Y = int.Parse(Attribute.value);
                    break;
                case "z":
                    Elmt.Z = int.Parse(Attribute.value);
                    break;
                case "direction":
                    Elmt.Direction = Tool.directionFromString(Attribute.value);
                    break;
                case "mobility":
                    Elmt.IsMobile = string.Compare(Attribute.value, "1") == 0;
                    break;
                case "activity":
                    Elmt.IsActive = string.Compare(Attribute.value, "1") == 0;
                    break;
                case "canRotate":
                    Elmt.CanRotate = string.Compare(Attribute.value, "1") == 0;
                    break;
                case "visibility":
                    Elmt.Visible = string.Compare(Attribute.value, "1") == 0;
                    break;
                case "travel":
                    Elmt.AngleMaxTravel = int.Parse(Attribute.value);
                    break;
                default:
                    break;
            }
        }

        // An inactive piece loaded from XML gets its off feedback and closed receivers here, since
        // the IsActive setter ran before visibility was parsed.
        if (!Elmt.IsActive)
        {
            GlobalVariables.feedbackManager.activation(Elmt, false);
            Elmt.activateReceivers(false);
        }

        foreach (XMLElement child in _oXmlElement.Children)
        {
            // Groups are shared by id across the level: the first element naming an id creates the
            // group, later ones join it.
            if (string.Compare(child.value, "group") == 0)
            {
                foreach (XMLAttribute att in child.Attributes)
                {
                    switch (att.name)
                    {
                        case "id":
                            int id = int.Parse(att.value);
                            if (!GlobalVariables.levelManager.Groups.ContainsKey(id))
                            {
                                Group g = new Group();
                                g.Id = id;
                                g.Elements.Add(Elmt);
                                GlobalVariables.levelManager.Groups.Add(id, g);
                            }
                            else
                            {
                                GlobalVariables.levelManager.Groups[id].Elements.Add(Elmt);
                            }
                            Elmt.Groups.Add(GlobalVariables.levelManager.Groups[id]);
                            break;
                        default:
                            break;
                    }
                }
            }

        }

        // Facing is set again from the direction, after every attribute has been read.
        Elmt.transform.forward = Tool.vectorFromDirection(Elmt.Direction);

        // Type-specific attributes are read last, once the common fields are set.
        Elmt.parseAttributes(_oXmlElement);

        return Elmt;
    }

    /// <summary>
    /// Fonction de parsing des attributs supplémentaires pour chaque type d'élément
    /// </summary>
    /// <param name="_oXmlElement"> élément XML à assimiler</param>
    public virtual void parseAttributes(XMLElement _oXmlElement)
    {

    }

    /// <summary>
    /// Réinitialise l'élément et le supprime de la grille
    /// </summary>
    public void reset()
    {
        Id = -1;
        X = 0;
        Y = 0;
        Z = 0;
        IsMobile = true;
        IsActive = true;
        CanRotate = false;
        Direction = eDirection.North;

        if (LinkedSquare != null)
        {
            LinkedSquare.Elem = null;
            LinkedSquare = null;
        }

        // Emitters are deactivated with -1 before destruction; ElemSource.releaseElement
        // relaunches only when Active is positive.
        foreach (Emitter emitter in EmittersList)
        {
            if (emitter.AssociatedRay)
                emitter.AssociatedRay.DestroyRay();
            emitter.Active = -1;
        }
        tryDestroyGUI();
        // Destroy is deferred to the end of the frame, so the lists are still usable just below
        // it.
        Destroy(gameObject);
        EmittersList.Clear();
        ReceiversList.Clear();
    }

    /// <summary>
    /// Nettoie l'élément des éléments d'affichage
    /// </summary>
    public virtual void clean()
    {
        foreach (Emitter emitter in EmittersList)
        {
            LightSignal rs = emitter.AssociatedRay;
            if (rs)
            {
                rs.DestroyRay();
            }
        }
        Hit = false;
    }

    /// <summary>
    /// Permet de debugger l'élément
    /// </summary>
    /// <returns>Description de l'élément debuggé</returns>
    public override string ToString()
    {
        return "Elmt " + Id + " of type " + Type;
    }

    /// <summary>
    /// Fonction d'activation et d'allumage d'un élément
    /// </summary>
    /// <param name="_bDo">Si l'élément doit etre activé et allumé(true) ou le contraire(false)</param>
    public virtual void activate(bool _bDo)
    {
        bool bWasActive = IsActive;
        IsActive = _bDo;
        // Re-checks the derived state, so a hidden or disallowed piece adds no colour score even
        // when asked to switch on; an active piece switched off takes its colour score back.
        if (IsActive || bWasActive)
        {
            eColor color = LinkedSquare.m_oColor;

            if (color != eColor.grey)
            {
                GlobalVariables.eventManager.addConditionScore(eEventConditionType.COLORELEM, IsActive ? 1 : -1, new List<int> { (int)Type });
            }
        }
        // Switching off always puts a fresh cage on; switching on does not take it away.
        if (!_bDo)
        {
            setCage(true);
        }
    }

    /// <summary>
    /// Fonction de création et de désctruction de l'élément. Cette fonction fait apparaître l'élément sur la grille
    /// </summary>
    /// <param name="_bDo">Si l'élément doit etre créer(true) ou détruit(false)</param>
    public void create(bool _bDo)
    {
        // Nothing happens if the piece is already in the requested state, so beams and scores are
        // not recomputed twice.
        if (Visible == _bDo)
            return;

        Visible = _bDo;
        // Reapplies the square's stored permission now that the piece appears or disappears on it.
        LinkedSquare.Allowed = LinkedSquare.bAllowed;

        if (Visible) //Pour recalculer les rayons passant par l'emplacement
        {
            List<LightSignal> incomingRays = new List<LightSignal>(LinkedSquare.CrossingRays);
            LevelManager.manageRaysPriority(ref incomingRays);
            foreach (LightSignal r in incomingRays)
                if (r)
                    LevelManager.ComputeRays(r);
        }
        activate(bActive);
    }

    /// <summary>
    /// Recouvre les entréess d'une cage éléctrifiée meurtrière
    /// </summary>
    /// <param name="_On">Vrai si on le licône est allumé (entrées licônées), Faux si il est éteint (entrées accessibles)</param>
    public void setCage(bool _On)
    {
        if (_On)
        {
            // Any old cage is removed first so a piece never carries two.
            if (Cage) Destroy(Cage.gameObject);
            Cage = Instantiate(Resources.Load("Prefabs/Cage", typeof(ReceiverCage))) as ReceiverCage;
            Cage.transform.parent = transform;
            Cage.transform.position = transform.position;
            Cage.Father = this;
            if (!Visible)
            {
                Cage.collider.enabled = false;
                Cage.renderer.enabled = false;
            }
        }
        else
        {
            // Removed immediately so the beam recompute below no longer sees the cage collider
            // this frame.
            if (Cage) DestroyImmediate(Cage.gameObject);
        }
        // Copied because recomputing a beam can change IncomingRays.
        List<LightSignal> incomingRays = new List<LightSignal>(IncomingRays);
        foreach (LightSignal r in incomingRays)
            LevelManager.ComputeRays(r);
    }

    /// <summary>
    /// Active ou désactive la visibilité de l'éventuel arbre de puissance de l'élément
    /// </summary>
    /// <param name="_bVisible">VRAI pour rendre visible l'arbre, FAUX pour le cacher</param>
    public virtual void setPowerVisibility(bool _bVisible)
    {

    }

    /// <summary>
    /// Retire l'arbre de puissance de l'élément
    /// </summary>
    public virtual void tryDestroyGUI()
    {

    }
}
