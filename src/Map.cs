/*
 * Keeps a game map as a Width by Length array of square components indexed [x, z], a list of
 * elements standing on squares, and the wall objects drawn around the border. oFormatToXml writes
 * a map node holding a grid node of squares, an events node taken from the global event manager,
 * and one node per element. oParseXml reads that layout back and consumes the grid and events
 * nodes, so every remaining child is parsed as an element. linkElemsToSquares joins squares and
 * elements through their X and Z, and reset tears down elements, squares and walls before
 * restoring the 10 by 10 default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/********************************************************
*	Game Element that represents a whole map of squares and elements
********************************************************/
public class Map
{
    /// <summary>
    /// Changing Width or Length does not resize Grid; the new size takes effect only when initGrid
    /// or oParseXml allocates the array, or when drawContour runs.
    /// </summary>
    private int m_iWidth;
    public int Width
	{
		get { return this.m_iWidth; }
        set { this.m_iWidth = value; }
	}
	
    private int m_iLength;
	public int Length
	{
		get { return this.m_iLength; }
        set { this.m_iLength = value; }
	}
	
	private List<ElemBasics> m_aoElementList;
	public List<ElemBasics> ElementList
	{
		get { return this.m_aoElementList; }
        set { this.m_aoElementList = value; }
	}
	
    /// <summary>
    /// Collects the eight wall objects each drawContour call creates, so reset can destroy them.
    /// </summary>
    private IList<GameObject> m_aoContourWalls;
	public IList<GameObject> ContourWalls
    {
        get { return m_aoContourWalls; }
        set { m_aoContourWalls = value; }
    }

    /// <summary>
    /// A square instantiated at world position (x, 0, z) is stored at [x, z], so its own X and Z
    /// equal its indices.
    /// </summary>
    private SqNeutral[,] m_aoGrid; //Map is stored as a 2 dimension tab of squares
    public SqNeutral[,] Grid
    {
        get { return m_aoGrid; }
        set { m_aoGrid = value; }
    }

	
	/********************************************************
	*	Constructor
	********************************************************/
	public Map ()
	{
		// Leaves Grid null and draws nothing; oParseXml allocates the grid itself once the real
		// size has been read.
		this.Width = 10;
		this.Length = 10;
		this.ElementList = new List<ElemBasics>();
        ContourWalls = new List<GameObject>();
	}
	
    public Map(int _w, int _l)
	{
        this.Width = _w;
        this.Length = _l;
		this.ElementList = new List<ElemBasics>();
        ContourWalls = new List<GameObject>();
        initGrid();
	}

	public XMLElement oFormatToXml()
	{
        XMLElement root = new XMLElement("map");  
        root.Attributes.Add(new XMLAttribute("width", Width.ToString()));
        root.Attributes.Add(new XMLAttribute("length", Length.ToString()));

        XMLElement gridNode = new XMLElement("grid");

        // Squares are written column by column, with x outer and z inner; order does not matter on
        // reading, because each square is placed by its own coordinates.
        for (int cpt_i = 0; cpt_i < this.Width; cpt_i++)
        {
            for (int cpt_j = 0; cpt_j < this.Length; cpt_j++)
            {
                gridNode.Children.Add(Grid[cpt_i, cpt_j].oFormatToXml());
            }
        }

        root.Children.Add(gridNode);

        XMLElement eventsNode = new XMLElement("events");

        foreach (GameEvent _event in GlobalVariables.eventManager.EventList)
        {
            eventsNode.Children.Add(_event.oFormatToXml());
        }

        root.Children.Add(eventsNode);

        // Elements go directly under the map node, after grid and events, which is where oParseXml
        // expects them.
        foreach(ElemBasics element in this.ElementList)
        {
            root.Children.Add(element.oFormatToXml());
        }

        return root;
	}
	

	
	public static Map oParseXml(XMLElement _oXmlMap) //_oXmlMap there must be the whole map node. (from <map to </map> 
	{
        Map oMap = new Map();
        //set attribute of the map node
        foreach(XMLAttribute oMapAttribute in _oXmlMap.Attributes)
        {
            if (String.Equals(oMapAttribute.name, "width"))
            {
                oMap.Width = int.Parse(oMapAttribute.value);
            }
            else if (String.Equals(oMapAttribute.name, "length"))
            {
                oMap.Length = int.Parse(oMapAttribute.value);
            }
            else
            {
                //non managed attribute
            }
        }

        oMap.drawContour();
        
        //parsing square grid
        XMLElement oGridNode = (XMLElement)_oXmlMap.Children.Find(att => String.Compare(att.value,"grid") == 0);

		// 2 first "for" to load the grid
		oMap.Grid = new SqNeutral[oMap.Width, oMap.Length]; // construction du tableau
		
	    // Each parsed square lands at the cell given by its X and Z. A coordinate outside Width or
	    // Length throws, and a cell no square names stays null, which eraseGrid tolerates.
	    foreach(XMLElement oSquareNode in oGridNode.Children )
		{
			SqNeutral oParsedSquare = SqNeutral.oParseXml(oSquareNode);
            
            int x = oParsedSquare.X;
            int y = oParsedSquare.Z;

            oMap.Grid[x, y] = oParsedSquare;
		}
        // Removing the grid node from the caller's XML, like the events node below, leaves only
        // element nodes for the final loop; the input tree is changed in place.
        _oXmlMap.Children.Remove(oGridNode);
        GlobalVariables.cameraManager.centerOnMap(oMap.Width, oMap.Length);

        //Create events
        GlobalVariables.eventManager.clear();

        XMLElement oEventsNode = (XMLElement)_oXmlMap.Children.Find(att => String.Compare(att.value, "events") == 0);
        // The events node is optional; without it the event manager stays empty after the clear.
        if (oEventsNode != null)
        {
            foreach (XMLElement oEventNode in oEventsNode.Children)
            {
                GlobalVariables.eventManager.addEvent(GameEvent.oParseXml(oEventNode));
            }

            _oXmlMap.Children.Remove(oEventsNode);
        }

		// Parsing all elements in the xml file
        foreach (XMLElement oElementNode in _oXmlMap.Children)
        {
            // Elements are added unlinked; linkElemsToSquares must run afterwards to place them on
            // their squares.
            ElemBasics newElement = ElemBasics.oParseXml(oElementNode);
            oMap.ElementList.Add(newElement);
        }
        return oMap;	
	}	

    /********************************************************
    *	Inter Map Methods
    ********************************************************/
    public void linkElemsToSquares()
    {
        // Assigning Elem on a square also moves the element onto that square's position. An
        // element whose X or Z falls outside the grid makes the index throw, and two elements on
        // one square leave it pointing at the later one.
        foreach(ElemBasics _oElem in ElementList)
        {
            _oElem.LinkedSquare = Grid[_oElem.X, _oElem.Z];
            Grid[_oElem.X, _oElem.Z].Elem = _oElem;
        }
    }

    /// <summary>
    /// Elements are reset before the grid is erased. The contour wall objects are destroyed and
    /// ContourWalls emptied, so a later drawContour starts a fresh list.
    /// </summary>
    public void reset()
    {
        foreach (ElemBasics _elem in ElementList)
        {
            _elem.reset();
        }
        ElementList.Clear();
        eraseGrid();
        foreach (GameObject _go in ContourWalls)
        {
            UnityEngine.Object.Destroy(_go);
        }
        ContourWalls.Clear();
        Width = 10;
        Length = 10;
    }

    public void initGrid()
    {
        this.Grid = new SqNeutral[Width, Length];
        for (int x = 0; x < Width; x++)
        {
            for (int y = 0; y < Length; y++)
            {
                string path = "Prefabs/SquareNeutral";
                GameObject neutralSquare = (GameObject)
                    GameObject.Instantiate(Resources.Load(path, typeof(GameObject)),
                         new Vector3(x, 0, y), Quaternion.identity);
                // The square comes from the SquareNeutral prefab at (x, 0, y), so its X and Z read
                // back as x and y.
                Grid[x, y] = neutralSquare.GetComponent<SqNeutral>();
                Grid[x, y].name = "square_" + x + "_" + y;
            }
        }
        drawContour();
        linkElemsToSquares();
        GlobalVariables.cameraManager.centerOnMap(Width, Length);
    }

    public void eraseGrid()
    {
        if (Grid != null)
        {
            // Bounds come from the array itself, not Width and Length, so the loops stay in range
            // even if those properties changed after allocation.
            int iWidth = Grid.GetLength(0);
            int iLength = Grid.GetLength(1);
            for (int x = 0; x < iWidth; x++)
            {
                for (int y = 0; y < iLength; y++)
                {
                    if (Grid[x, y] != null)
                    {
                        ElemBasics _elem = Grid[x, y].Elem;
                        if (_elem != null)
                        {
                            // Elements are moved to (0, 0) before their square is destroyed; the
                            // elements themselves survive.
                            _elem.moveTo(0, 0);
                        }
                        Grid[x, y].reset();
                    }
                }
            }
        }

        Grid = null;
    }

    public void drawContour()
    {
        int iWidth = Width;
        int iLength = Length;

        // This offset centers the side walls on squares placed at 0 to N - 1. With integer
        // division, N = 10 gives 10 / 2 - 0.5 = 4.5, and N = 7 gives 7 / 2 - 0 = 3, both midpoints
        // of the row.
        float fFixX = (iWidth % 2) == 0 ? 0.5f : 0f;
        float fFixZ = (iLength % 2) == 0 ? 0.5f : 0f;
        string path;
        GameObject oContourGo;

        /****** ANGLES ******/
        path = "Prefabs/ContourWallAngle";

        // Corner pieces sit one cell outside each grid corner: (-1, -1), (-1, Length), (Width, -1)
        // and (Width, Length).
        oContourGo = (GameObject)
            GameObject.Instantiate(Resources.Load(path, typeof(GameObject)),
                 new Vector3(-1, 0, -1), Quaternion.identity);
        ContourWalls.Add(oContourGo);

        oContourGo = (GameObject)
            GameObject.Instantiate(Resources.Load(path, typeof(GameObject)),
                 new Vector3(-1, 0, iLength), Quaternion.identity);
        ContourWalls.Add(oContourGo);

        oContourGo = (GameObject)
            GameObject.Instantiate(Resources.Load(path, typeof(GameObject)),
                 new Vector3(iWidth, 0, -1), Quaternion.identity);
        ContourWalls.Add(oContourGo);

        oContourGo = (GameObject)
            GameObject.Instantiate(Resources.Load(path, typeof(GameObject)),
                 new Vector3(iWidth, 0, iLength), Quaternion.identity);
        ContourWalls.Add(oContourGo);

        /***** SIDES ******/
        path = "Prefabs/ContourWallSimple";

        // Each side wall's forward is set along its edge, so scaling local Z by the edge length
        // stretches it over that edge. Width is used for the walls at z = -1 and z = Length, and
        // Length for those at x = -1 and x = Width. The texture tiling is set to the same count.
        Vector3 vecScaleCrossAxis = new Vector3(1f, 1f, iWidth);
        Vector3 vecScaleCrossRayAxis = new Vector3(1f, 1f, iLength);

        Vector2 v2MaterialScaleCrossAxis = new Vector2(iWidth, 1f);
        Vector2 v2MaterialScaleCrossRayAxis = new Vector2(iLength, 1f);


        oContourGo = (GameObject)
            GameObject.Instantiate(Resources.Load(path, typeof(GameObject)),
                 new Vector3(((iWidth / 2) - fFixX), 0, -1), Quaternion.identity);
        oContourGo.transform.forward = new Vector3(1, 0, 0);

        // Each wall gets its own material, so each side keeps its own texture scale.
        oContourGo.renderer.material.mainTextureScale = v2MaterialScaleCrossAxis;
        oContourGo.transform.localScale = vecScaleCrossAxis;
        ContourWalls.Add(oContourGo);

        oContourGo = (GameObject)
            GameObject.Instantiate(Resources.Load(path, typeof(GameObject)),
                 new Vector3(-1, 0, ((iLength / 2) - fFixZ)), Quaternion.identity);
        oContourGo.transform.forward = new Vector3(0, 0, -1);

        oContourGo.renderer.material.mainTextureScale = v2MaterialScaleCrossRayAxis;
        oContourGo.transform.localScale = vecScaleCrossRayAxis;
        ContourWalls.Add(oContourGo);


        oContourGo = (GameObject)
            GameObject.Instantiate(Resources.Load(path, typeof(GameObject)),
                 new Vector3(iWidth, 0, ((iLength / 2) - fFixZ)), Quaternion.identity);
        oContourGo.transform.forward = new Vector3(0, 0, 1);

        oContourGo.renderer.material.mainTextureScale = v2MaterialScaleCrossRayAxis;
        oContourGo.transform.localScale = vecScaleCrossRayAxis;
        ContourWalls.Add(oContourGo);


        oContourGo = (GameObject)
            GameObject.Instantiate(Resources.Load(path, typeof(GameObject)),
                 new Vector3(((iWidth / 2) - fFixX), 0, iLength), Quaternion.identity);
        oContourGo.transform.forward = new Vector3(-1, 0, 0);

        oContourGo.renderer.material.mainTextureScale = v2MaterialScaleCrossAxis;
        oContourGo.transform.localScale = vecScaleCrossAxis;
        ContourWalls.Add(oContourGo);
    }

    public ElemBasics getElementWithId(int _nId)
    {
        foreach(ElemBasics elem in ElementList)
        {
            if (elem.Id == _nId)
            {
                return elem;
            }
        }
        return null;
    }

    public bool removeElementWithId(int _nId)
    {
        for (int index = 0; index < ElementList.Count; index++)
        {
            ElemBasics elem = ElementList[index];
            if (elem.Id == _nId)
            {
                // Only the first element with the id is removed, together with its GUI and
                // GameObject. Returning right after RemoveAt avoids walking a list whose indices
                // have shifted.
                elem.tryDestroyGUI();
                GameObject.Destroy(elem.gameObject);
                ElementList.RemoveAt(index);

                return true;
            }
        }
        return false;
    }

}
