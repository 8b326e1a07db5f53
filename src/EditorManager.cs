using System;
using System.Collections.Generic;
using UnityEngine;

public class EditorManager : MonoBehaviour{
	public static Group			currentGroup=null;

	private int					m_iFocusedWindow;
	private GUIStyle			redText;
	private GUIStyle			plainBackground;
	
	// Main window that contains file menu
	private Rect				m_oMainRec;
	private int					m_iMainSize;
	private bool				m_bMainOpened;
	
	// Window displaying Square's information when selected
	private Rect				m_oSquareRec;
	private int					m_iSquareSize;
	private bool				m_bSquareOpened;
	public static int			m_iSquareTypeListIndex;
	
	// Window displaying Element's information when selected + modifying fields
	private Rect				m_oElemRec;
	private int					m_iElemSize;
	private bool				m_bElemOpened;
	private bool				m_bElemDirListOpened;
	private string[]			m_asDirection;
	public static int			m_iElemDirListIndex;

	// settings depend on element's type
	public static string		m_sAngleMax;
	public static string 		m_sRayIntensity;
	private bool				m_bRayColorListOpened;
	private Color[]				m_aColor;
	private string[]			m_asColor;
	public static int			m_iRayColorListIndex;

	private Rect				m_oGroupRec;
	private int					m_iGroupSize;
	private string				m_sGroupId;
	private int					m_iGroupId;
	private bool				m_bGroupOpened;

//	variables for events 
	
	private Rect				m_oEventRec;
	private int					m_iEventSize;
	private bool				m_bEventOpened;
	private int					m_iEventListIndex;
	private bool				m_bEventListOpened;
	private int					m_iCondListIndex;
	private bool				m_bCondListOpened;
	private int					m_iEffListIndex;
	private bool				m_bEffListOpened;
	
	private int					m_iCondTypeListIndex;
	private bool				m_bCondTypeListOpened;
	
	private string				m_sCondTargetScore;
	private List<string>		m_asCondParam;
	
	
	private int					m_iEffTypeListIndex;
	private bool				m_bEffTypeListOpened;
	private string				m_sEffScore;
	private List<string>		m_asEffParam;

	private bool				m_bMenuEnabled;
	
	private string				m_sPopupErrorMessage;
	// variables for popups
	private string				m_sBonusScore;
//	variables for new Level
	
	private Rect				m_oPopupSize;
	private string				m_sMapWidth;
	private string				m_sMapLength;
	
//	variables for load Level
	private Rect				m_oPopupLoad;
	private string				m_sLevelID;
	private string				m_sLevelName;

//	variables for save Level
	
	private Rect				m_oPopupSave;

//	variables for close Level
	
	private Rect				m_oPopupClose;

//	variables for add Element
	
	private Rect				m_oPopupAdd;
	public static GameObject	goSelect=null;
	
	// Keep a record of GUI for knowing if mouse is hovering GUI
	private static Dictionary<int, Rect> m_dicRectangles;
	
	// Properties
	public static Dictionary<int, Rect> Rectangles
	{
		get { return m_dicRectangles; }
		set { m_dicRectangles = value; }
	}
	public ElemBasics Elem
	{
		get {return(EditorInputManager.m_oSelectedElement);}
		set {EditorInputManager.m_oSelectedElement=value;}
	}
	public SqNeutral Square
	{
		get { 
			if (Elem!=null)
				return(Elem.LinkedSquare);
			else
				return(EditorInputManager.m_oSelectedSquare);
		}
		set { 
			if (Elem!=null)
				Elem.LinkedSquare=value;
			else
				EditorInputManager.m_oSelectedSquare=value;
		}
	}
	
	//Creation and first time init
	void Awake()
	{
		GlobalVariables.bGlobalEditor = true;
		
	}
	// Use this for initialization
	void Start ()
	{	
		LevelManager.m_bDrawRays = false;
		
		m_iFocusedWindow = 0;
		m_sPopupErrorMessage = string.Empty;
		
		redText = new GUIStyle();
		redText.normal.textColor = Color.red;
		
		plainBackground = new GUIStyle();
		plainBackground.normal.background=Resources.Load("Textures/HUDdarkBlue") as Texture2D;
		plainBackground.hover.background=Resources.Load("Textures/HUDdarkRed") as Texture2D;
		plainBackground.onHover.background=Resources.Load("Textures/HUDdarkRed") as Texture2D;

		m_dicRectangles = new Dictionary<int, Rect>();
		
		m_sLevelID = "0001";
		m_sLevelName = string.Empty;
		m_sBonusScore = "0";
		init ();

	}
	/// <summary>
	/// Initializes EditorManager and its contents when needed
	/// </summary>
	void init()
	{
		
		m_iMainSize = 160;
		m_oMainRec = new Rect (20, 20, 200, m_iMainSize);
		m_bMainOpened = true;
		
		m_iSquareSize = 140;
		m_oSquareRec = new Rect (Screen.width - 270, 5, 250, m_iSquareSize);
		m_bSquareOpened = true;

		m_iElemSize = 390;
		m_oElemRec = new Rect (Screen.width - 270, 5+m_iSquareSize, 250, m_iElemSize);
		m_bElemOpened = true;
		m_bElemDirListOpened=false;
		m_iElemDirListIndex=-1;
		m_asDirection = new string[]
		{	"North",
			"NorthEast",
			"East",
			"SouthEast",
			"South",
			"SouthWest",
			"West",
			"NorthWest"
		};
		m_bRayColorListOpened=false;
		m_iRayColorListIndex=-1;
		m_aColor = new Color[]{ Color.white, Color.red, Color.yellow,Tool.colorFromString("blue")};
		m_asColor = new string[] {"white", "red", "yellow", "blue"};
		
		m_iGroupSize = 100;
		m_oGroupRec = new Rect (20, 25+m_iMainSize, 200, m_iGroupSize);
		m_bGroupOpened = true;
		m_sGroupId="0";
		m_iGroupId=0;
		
		GlobalVariables.eventManager.clear();
		
		m_iEventSize = 500;
		m_oEventRec = new Rect (20, 30+m_iMainSize+m_iGroupSize, 200, m_iEventSize);
		m_bEventOpened = true;
		m_iEventListIndex = 0;
		m_bEventListOpened = false;
		m_iCondListIndex=-1;
		m_bCondListOpened=false;
		m_iEffListIndex=-1;
		m_bEffListOpened=false;
		m_bCondTypeListOpened=false;
		m_sCondTargetScore="0";
		m_asCondParam=new List<string>();
		m_bEffTypeListOpened=false;
		m_sEffScore="0";
		m_asEffParam=new List<string>();
		
		m_bMenuEnabled=true;
		
		m_oPopupSize=new Rect((Screen.width-200)/2,(Screen.height-150)/2,200,150);
		m_sMapWidth="10";
		m_sMapLength="15";
		
		m_oPopupLoad=new Rect((Screen.width-200)/2,(Screen.height-150)/2,200,150);
		m_oPopupSave=new Rect((Screen.width-200)/2,(Screen.height-150)/2,200,150);
		m_oPopupClose=new Rect((Screen.width-200)/2,(Screen.height-150)/2,200,150);
		m_oPopupAdd=new Rect((Screen.width-200)/2,(Screen.height-200)/2,200,200);
	}
	// Update is called once per frame
	void Update ()
	{
		// keys typed into a text field are not editing commands
		if (Input.anyKeyDown && GUIUtility.keyboardControl==0)
		{
			onKeyboardInput();
		}
	}
	/// <summary>
	/// Deals with keyboard input when the user holds keys
	/// </summary>
	void onKeyboardInput()
	{
		if (Input.GetKey(KeyCode.C))
		{
			EditorInputManager.m_oCloningElement=Elem;
		}
		else if (Input.GetKey(KeyCode.M))
		{
			EditorInputManager.m_oMovingElement=Elem;
		}
		else if (Input.GetKey(KeyCode.Delete) && Elem != null)
		{
			LevelManager.CurrentLevel.LevelMap.ElementList.Remove(Elem);
			EditorInputManager.m_oSelectedSquare=Elem.LinkedSquare;
			Elem.reset();
			Elem=null;
		}
		
	}
	/// <summary>
	/// creates GUI windows
	/// </summary>
	void OnGUI()
	{
		GUI.enabled=m_bMenuEnabled;
		// always create the menu "file"
		m_oMainRec=GUI.Window(0,m_oMainRec,DoMain,string.Empty);
		// store the window's current area
		if (Rectangles.ContainsKey(0)) 
		{
			Rectangles.Remove(0);
		}
		Rectangles.Add(0,m_oMainRec);
		
		if (Square!=null)
		{
			m_oSquareRec=GUI.Window(11,m_oSquareRec,DoSquare,string.Empty);
			if (Rectangles.ContainsKey(11)) 
			{
				Rectangles.Remove(11);
			}
			Rectangles.Add(11,m_oSquareRec);
		}
		else Rectangles.Remove(11);
		if (Elem != null )
		{
			m_oElemRec=GUI.Window(10,m_oElemRec,DoElement,string.Empty);
			if (Rectangles.ContainsKey(10)) 
			{
				Rectangles.Remove(10);
			}
			Rectangles.Add(10,m_oElemRec);
		}
		else Rectangles.Remove(10);
		if (LevelManager.CurrentLevel!=null&&LevelManager.CurrentLevel.LevelMap!=null)
		{
			m_oGroupRec=GUI.Window(12,m_oGroupRec,DoGroup,string.Empty);
			if (Rectangles.ContainsKey(12)) 
			{
				Rectangles.Remove(12);
			}
			Rectangles.Add(12,m_oGroupRec);
		}
		if (LevelManager.CurrentLevel!=null&&LevelManager.CurrentLevel.LevelMap!=null)
		{
			m_oEventRec=GUI.Window(13,m_oEventRec,DoEvent,string.Empty);
			if (Rectangles.ContainsKey(13)) 
			{
				Rectangles.Remove(13);
			}
			Rectangles.Add(13,m_oEventRec);
		}
		GUI.enabled=true;
		// the open popup, stored under id 1, keeps the clicks on it from the map
		Rectangles.Remove(1);
		switch(m_iFocusedWindow)
		{
			// New Level
			case 1:
				m_oPopupSize=GUI.Window(1,m_oPopupSize,DoNewMap,"Set map size");
				Rectangles[1]=m_oPopupSize;
				break;
			case 2:
				m_oPopupLoad=GUI.Window(2,m_oPopupLoad,DoLoad,"Level to load");
				Rectangles[1]=m_oPopupLoad;
				break;
			case 3:
				m_oPopupSave=GUI.Window(3,m_oPopupSave,DoSave,"Save to level");
				Rectangles[1]=m_oPopupSave;
				break;
			case 4:
				m_oPopupClose=GUI.Window(4,m_oPopupClose,DoClose,"Close level");
				Rectangles[1]=m_oPopupClose;
				break;
			case 5:
				m_oPopupAdd=GUI.Window(5,m_oPopupAdd,DoAdd,"Select element");
				Rectangles[1]=m_oPopupAdd;
				break;
			default:
				break;
		}
	}
	// Contains graphical processing
	/// <summary>
	/// Expands or reduces the size of a window
	/// </summary>
	void ExpandReduceWindow(ref Rect rect, ref bool big, int size)
	{
		// change size of the window
		size-=20;
		
		string s;
		if (big)
		{
			size = -size;
			s = "-";
		}
        else
		{
			s = "+";
		}
		if  (GUI.Button(new Rect(5, 5, 15, 15), s))
		{
			rect.height += size;
			big = !big;
		}
	}
	void DoMain(int windowID)
	{	
		ExpandReduceWindow(ref m_oMainRec, ref m_bMainOpened, m_iMainSize);
		GUI.Label(new Rect(20, 0, 50, 20),"Level ");
		
		if(GUI.Button(new Rect(10, 30, 90, 20),"New"))
		{
			m_iFocusedWindow=1;
		}
		if(GUI.Button(new Rect(100, 30, 90, 20),"Load"))
		{
			m_iFocusedWindow=2;
		}
		if(GUI.Button(new Rect(10, 50,90, 20),"Save"))
		{
			m_iFocusedWindow=3;
		}
		if(GUI.Button(new Rect(100, 50,90, 20),"Close"))
		{
			m_iFocusedWindow=4;
		}
		
		string sTitle="Level "+m_sLevelID+" : "+m_sLevelName;
		GUI.Label(new Rect(20, 80, 180, 20),sTitle);
		GUI.Label(new Rect(20, 100, 180, 20),"Bonus Score : ");
		m_sBonusScore=GUI.TextField(new Rect(110, 100, 80, 20),m_sBonusScore);
		int i=-1;
		int.TryParse(m_sBonusScore,out i);
		if (i>-1 && LevelManager.CurrentLevel!=null)
		{
			LevelManager.CurrentLevel.BonusScore=i;
		}
		if(GUI.Button(new Rect(10, 120, 180, 20),"Quit and go to game mode"))
		{
			GameObject.Destroy(goSelect);
			if (LevelManager.CurrentLevel!=null)
			{
				LevelManager.CurrentLevel.closeLevel();
			}
			
			GlobalVariables.bGlobalEditor=false;
			Application.LoadLevel("loaderScene");
		}
		GUI.DragWindow();
	}
	void DoSquare(int windowID)
	{	
		ExpandReduceWindow(ref m_oSquareRec, ref m_bSquareOpened, m_iSquareSize);
		string sTitle="Square( "+Square.X+" , "+Square.Z+" ) - Groups ";
		foreach (Group gp in Square.Groups)
			sTitle+=gp.Id+" ";
		GUI.Label(new Rect(20, 0, 250, 20),sTitle);
		
		GUI.Label(new Rect(10, 30, 110, 20),"Visibility :");
		Square.Visible=GUI.Toggle(new Rect(80, 30, 20, 20),Square.Visible,string.Empty);
		GUI.enabled=Square.Visible;
		GUI.Label(new Rect(10, 50, 110, 20),"Allowed :");
		Square.Allowed=GUI.Toggle(new Rect(80, 50, 20, 20),Square.bAllowed,string.Empty);
		GUI.enabled=true;
		
		if (Elem==null)
		if (GUI.Button(new Rect(75, 110, 90, 20),"Add element"))
		{
			m_iFocusedWindow=5;
		}

		GUI.DragWindow();
	}
	void DoGroup(int windowID)
	{
		ExpandReduceWindow(ref m_oGroupRec, ref m_bGroupOpened, m_iGroupSize);
		GUI.Label(new Rect(20, 0, 50, 20),"Groups : ");
		GUI.Label(new Rect(70, 0, 50, 20),""+m_iGroupId);
		
		GUI.enabled=m_bMenuEnabled && !EditorInputManager.m_bGroupSelection;
		GUI.Label(new Rect(10, 30, 100, 20),"Group number : ");
		string s=GUI.TextField(new Rect(110, 30, 80, 20),m_sGroupId);
		
		if (string.Compare(s,m_sGroupId)!=0 || currentGroup==null)
		{
			m_sGroupId=s;
			int i=-1;
			int.TryParse(m_sGroupId,out i);
			if (i>-1 || currentGroup==null)
			{
				currentGroup=new Group();
				currentGroup.Id=i;
				m_iGroupId=i;
				if (GlobalVariables.levelManager.Groups.ContainsKey(i))
				{
					// a group with this id exist already : get(affect) it
					currentGroup=GlobalVariables.levelManager.Groups[i];
				}
			}
		}
		
		GUI.enabled=m_bMenuEnabled;
		bool b=GUI.Toggle(new Rect(20, 50, 160, 20),EditorInputManager.m_bGroupSelection,"Group modification");
		if (b && !EditorInputManager.m_bGroupSelection)
		{	
			// affect new modifications to group
			EditorInputManager.m_bGroupSelection=true;
			showGroupObjects(true);
		}else if (!b && EditorInputManager.m_bGroupSelection)
		{	
			// store current modifications to group
			EditorInputManager.m_bGroupSelection=false;
			showGroupObjects(false);
			if (GlobalVariables.levelManager.Groups.ContainsKey(m_iGroupId))
			{
				GlobalVariables.levelManager.Groups[m_iGroupId]=currentGroup;
			}
			else
				GlobalVariables.levelManager.Groups.Add(m_iGroupId,currentGroup);
		}
		
        GUI.DragWindow();
	}
	void DoEvent(int windowID)
	{	
		string[] asEvent=new string[GlobalVariables.eventManager.EventList.Count];
		for(int i=0;i<asEvent.Length;i++)
		{
			asEvent[i]=""+i;
		}
		
		ExpandReduceWindow(ref m_oEventRec, ref m_bEventOpened, m_iEventSize);
		
		GUI.Label(new Rect(20, 0, 50, 20),"Events");
		
		if(GUI.Button(new Rect(10, 25, 90, 20),"Add Event"))
		{
			GlobalVariables.eventManager.addEvent(new GameEvent());
			m_iEventListIndex = asEvent.Length;
			m_iCondListIndex = -1;
			m_iEffListIndex = -1;
			return;
		}else if (asEvent.Length >0)
		{
			if(GUI.Button(new Rect(100, 25, 90, 20),"Delete current"))
			{
				GlobalVariables.eventManager.EventList.RemoveAt(m_iEventListIndex);
				m_iEventListIndex = 0;
				m_iCondListIndex = -1;
				m_iEffListIndex = -1;
				return;
			}else
			{
				DoConditionEffect(windowID);
				GlobalVariables.eventManager.EventList[m_iEventListIndex].RequireAll=GUI.Toggle(new Rect(10,65,180,20),GlobalVariables.eventManager.EventList[m_iEventListIndex].RequireAll,"Require all conditions ");
				
        		GUI.Label(new Rect(10, 45, 90, 20),"Event :");
		        if(Popup.List (new Rect (100, 45, 90, 20), ref m_bEventListOpened ,ref m_iEventListIndex, new GUIContent(m_iEventListIndex.ToString()), asEvent,plainBackground, selectInList)) 
        		{		
        			m_iCondListIndex=-1;
					m_iEffListIndex=-1;
				}
			}
		}
		
        GUI.DragWindow();
	}
	void DoConditionEffect(int windowID)
	{
		int iCurrOffset = 85;
		int iTypeOffset = 0;
		int iRowOffset = 0;
		GameEvent evt=GlobalVariables.eventManager.EventList[m_iEventListIndex];
		
		string[] asCond=new string[evt.ConditionList.Count];
		for(int i=0;i<asCond.Length;i++)
		{
			asCond[i]=""+i;
		}
		
		string[] asEff=new string[evt.EffectList.Count];
		for(int i=0;i<asEff.Length;i++)
		{
			asEff[i]=""+i;
		}
		
		
		//conditions
		GUI.Label(new Rect(10, iCurrOffset, 180, 20),"-- Conditions ------------------------");
		iCurrOffset+=20;
		
		if(GUI.Button(new Rect(10, iCurrOffset, 90, 20),"Add Cond"))
		{
			evt.ConditionList.Add(new Condition());
			m_iCondListIndex = asCond.Length;
			evt.ConditionList[m_iCondListIndex].Type=eEventConditionType.None;
			m_iCondTypeListIndex=0;
			m_sCondTargetScore="0";
			m_asCondParam=new List<string>();
		}else if (asCond.Length > 0)
		{
			if(GUI.Button(new Rect(100, iCurrOffset, 90, 20),"Delete current"))
			{
				evt.ConditionList.RemoveAt(m_iCondListIndex);
				m_iCondListIndex = -1;
				m_iCondTypeListIndex=0;
			}else
			{
				string[] asCondTypes=Enum.GetNames(typeof(eEventConditionType));
				
				iCurrOffset+=20;
				iTypeOffset = iCurrOffset + 25; 
				if (m_iCondListIndex<0)
				{
					m_iCondListIndex=0;
					m_iCondTypeListIndex=(int)evt.ConditionList[m_iCondListIndex].Type;
					m_sCondTargetScore=evt.ConditionList[m_iCondListIndex].TargetScore.ToString();
					m_asCondParam=new List<string>();
					foreach (int param in evt.ConditionList[m_iCondListIndex].ParameterList)
						m_asCondParam.Add(param.ToString());
				}
				
				// score require for this condition
				iRowOffset = iTypeOffset + 20;
				GUI.Label(new Rect(10, iRowOffset, 90, 20),"Score :");
				m_sCondTargetScore=GUI.TextField(new Rect(100, iRowOffset, 90, 20),m_sCondTargetScore);
				int iValue;
				if (Int32.TryParse(m_sCondTargetScore, out iValue))
					evt.ConditionList[m_iCondListIndex].TargetScore=iValue;
				
				// parameters for this condition
				iRowOffset+=20;
				for (int i=0;i<m_asCondParam.Count;i++)
				{
					GUI.Label(new Rect(10, iRowOffset, 90, 20),"Param "+i+" :");
					m_asCondParam[i]=GUI.TextField(new Rect(100, iRowOffset, 90, 20),m_asCondParam[i]);
					
					if (Int32.TryParse(m_asCondParam[i], out iValue))
					{
						evt.ConditionList[m_iCondListIndex].ParameterList[i]=iValue;
					}
					iRowOffset+=20;
				}
				
				// this condition's type
				GUI.Label(new Rect(10, iTypeOffset, 90, 20),"Type :");
        		if(Popup.List (new Rect (100, iTypeOffset, 90, 20), ref m_bCondTypeListOpened ,ref m_iCondTypeListIndex, new GUIContent(asCondTypes[m_iCondTypeListIndex]), asCondTypes,plainBackground, selectInList)) 
        		{		
					evt.ConditionList[m_iCondListIndex].Type=(eEventConditionType)m_iCondTypeListIndex;
					m_asCondParam=new List<string>();
					foreach (int param in evt.ConditionList[m_iCondListIndex].ParameterList)
						m_asCondParam.Add(param.ToString());
				}
				
				
        		GUI.Label(new Rect(10, iCurrOffset, 90, 20),"Condition :");
		        if(Popup.List (new Rect (100, iCurrOffset, 90, 20), ref m_bCondListOpened ,ref m_iCondListIndex, new GUIContent(m_iCondListIndex.ToString()), asCond,plainBackground, selectInList)) 
        		{
					m_iCondTypeListIndex=(int)evt.ConditionList[m_iCondListIndex].Type;
					m_sCondTargetScore=evt.ConditionList[m_iCondListIndex].TargetScore.ToString();
					m_asCondParam=new List<string>();
					foreach (int param in evt.ConditionList[m_iCondListIndex].ParameterList)
						m_asCondParam.Add(param.ToString());
				}
				iCurrOffset = iRowOffset - 20;
			}
		}
		
		//separator
		iCurrOffset+=20;
		GUI.Label(new Rect(10, iCurrOffset, 180, 20),"-- Effects ----------------------------");
		iCurrOffset+=20;
		
		//Effects
		
		if(GUI.Button(new Rect(10, iCurrOffset, 90, 20),"Add Effect"))
		{
			evt.EffectList.Add(new GameEffect());
			m_iEffListIndex = asEff.Length;
			evt.EffectList[m_iEffListIndex].Type=eEffectType.None;
			m_iEffTypeListIndex=0;
			m_sEffScore="0";
			m_asEffParam=new List<string>();
		}else if (asEff.Length > 0)
		{
			if(GUI.Button(new Rect(100, iCurrOffset, 90, 20),"Delete current"))
			{
				evt.EffectList.RemoveAt(m_iEffListIndex);
				m_iEffListIndex = -1;
				m_iEffTypeListIndex=0;
			}else
			{
				string[] asEffTypes=Enum.GetNames(typeof(eEffectType));
				
				iCurrOffset+=20;
				iTypeOffset = iCurrOffset + 25;
				
				if (m_iEffListIndex<0)
				{
					m_iEffListIndex=0;
					m_iEffTypeListIndex=(int)evt.EffectList[m_iEffListIndex].Type;
					m_sEffScore=evt.EffectList[m_iEffListIndex].Score.ToString();
					m_asEffParam=new List<string>();
					foreach (int param in evt.EffectList[m_iEffListIndex].ParameterList)
						m_asEffParam.Add(param.ToString());
				}
				
				// this effect's score
				iRowOffset = iTypeOffset + 20;
				GUI.Label(new Rect(10, iRowOffset, 90, 20),"Score :");
				m_sEffScore=GUI.TextField(new Rect(100, iRowOffset, 90, 20),m_sEffScore);
				int iValue;
				if (Int32.TryParse(m_sEffScore, out iValue))
					evt.EffectList[m_iEffListIndex].Score=iValue;
				
				// parameters for this effect
				iRowOffset+=20;
				for (int i=0;i<m_asEffParam.Count;i++)
				{
					GUI.Label(new Rect(10, iRowOffset, 90, 20),"Param "+i+" :");
					m_asEffParam[i]=GUI.TextField(new Rect(100, iRowOffset, 90, 20),m_asEffParam[i]);
					if (Int32.TryParse(m_asEffParam[i], out iValue))
					{
						evt.EffectList[m_iEffListIndex].ParameterList[i]=iValue;
					}
					iRowOffset+=20;
				}
				
				// this effect's type
				GUI.Label(new Rect(10, iTypeOffset, 90, 20),"Type :");
        		if(Popup.List (new Rect (100, iTypeOffset, 90, 20), ref m_bEffTypeListOpened ,ref m_iEffTypeListIndex, new GUIContent(asEffTypes[m_iEffTypeListIndex]), asEffTypes,plainBackground, selectInList)) 
        		{	
        			evt.EffectList[m_iEffListIndex].Type=(eEffectType)m_iEffTypeListIndex;
					m_asEffParam=new List<string>();
					foreach (int param in evt.EffectList[m_iEffListIndex].ParameterList)
						m_asEffParam.Add(param.ToString());
				}

				GUI.Label(new Rect(10, iCurrOffset, 90, 20),"Effect :");
		        if(Popup.List (new Rect (100, iCurrOffset, 90, 20), ref m_bEffListOpened ,ref m_iEffListIndex, new GUIContent(m_iEffListIndex.ToString()), asEff,plainBackground, selectInList)) 
        		{
        			m_iEffTypeListIndex=(int)evt.EffectList[m_iEffListIndex].Type;
					m_sEffScore=evt.EffectList[m_iEffListIndex].Score.ToString();
					m_asEffParam=new List<string>();
					foreach (int param in evt.EffectList[m_iEffListIndex].ParameterList)
						m_asEffParam.Add(param.ToString());
				}
			}
		}
	}
	void DoElement(int windowID)
	{
		ExpandReduceWindow(ref m_oElemRec, ref m_bElemOpened, m_iElemSize);
		string sTitle="Elem "+Elem.Id+" - Groups ";
		foreach (Group gp in Elem.Groups)
			sTitle+=gp.Id+" ";
		GUI.Label(new Rect(20, 0, 250, 20),sTitle);
		
		if  (GUI.Button(new Rect(10, 30, 110, 20),"Delete"))
		{
			LevelManager.CurrentLevel.LevelMap.ElementList.Remove(Elem);
			EditorInputManager.m_oSelectedSquare=Elem.LinkedSquare;
			Elem.reset();
			Elem=null;
		}else
		{
			if  (GUI.Button(new Rect(10, 50, 110, 20),"Clone"))
				EditorInputManager.m_oCloningElement=Elem;
			if  (GUI.Button(new Rect(130, 30, 110, 20),"Move"))
				EditorInputManager.m_oMovingElement=Elem;
			GUI.Label(new Rect(10, 100, 110, 20),"Amplitude : ");
			m_sAngleMax=GUI.TextField(new Rect(130, 100, 110, 20),m_sAngleMax);
			int iAngle;
			if (Int32.TryParse(m_sAngleMax,out iAngle))
				Elem.AngleMaxTravel=iAngle;
			
			GUI.Label(new Rect(10, 120, 70, 20),"Mobility :");
			Elem.IsMobile=GUI.Toggle(new Rect(80, 120, 20, 20),Elem.bMobile,string.Empty);
			GUI.Label(new Rect(130, 120, 70, 20),"Activity :");
			Elem.IsActive=GUI.Toggle(new Rect(200, 120, 20, 20),Elem.bActive,string.Empty);

			GUI.Label(new Rect(10, 140, 70, 20),"Rotation :");
			Elem.CanRotate=GUI.Toggle(new Rect(80, 140, 20, 20),Elem.bRotate,string.Empty);
			GUI.Label(new Rect(130, 140, 70, 20),"Visibility :");
			Elem.Visible=GUI.Toggle(new Rect(200, 140, 20, 20),Elem.Visible,string.Empty);
			
			GUI.Label(new Rect(10, 170, 230, 20),"--------------Specific-parameters------------");
			
			DoElementSpecifics(180);
			
			GUI.Label(new Rect(10, 80, 110, 20),"Default direction : ");
			if(Popup.List (new Rect (130, 80, 110, 20), ref m_bElemDirListOpened ,ref m_iElemDirListIndex, new GUIContent(m_asDirection[m_iElemDirListIndex]), m_asDirection,plainBackground, selectInList)) 
			{		
				Elem.Direction= Tool.directionFromString(m_asDirection[m_iElemDirListIndex]);
			}
        }
        GUI.DragWindow();
	}
	void DoElementSpecifics(int offset)
	{
		switch (Elem.Type)
		{
			case eElemType.Source:
				DoSource(offset);
				break;
			case eElemType.Target:
				DoTarget(offset);
				break;
			case eElemType.WallSimple:
			case eElemType.WallCross:
			case eElemType.WallTurn:
				DoWall(offset);
				break;
			case eElemType.MirrorSimple:
			case eElemType.MirrorDouble:
				DoMirror(offset);
				break;
			case eElemType.Alterator:
				DoAlterator(offset);
				break;
			case eElemType.Prism:
				DoPrism(offset);
				break;
			case eElemType.Trigger:
				DoTrigger(offset);
				break;
			case eElemType.Splitter45:
			case eElemType.Splitter90:
				DoSplitter(offset);
				break;
		}
	}
	void DoSource(int offset)
	{
		ElemSource e=(ElemSource)Elem;
		//Ray parameters
		GUI.Label(new Rect(10, 20+offset, 110, 20),"Ray intensity :");
		m_sRayIntensity=GUI.TextField(new Rect(130, 20+offset, 110, 20),m_sRayIntensity);

		int i;
		if (Int32.TryParse(m_sRayIntensity,out i))
		{
			e.RayIntensity=i;
		}
		
		GUI.Label(new Rect(10, 40+offset, 110, 20),"Ray color :");
		if(Popup.List (new Rect (130, 40+offset, 110, 20), ref m_bRayColorListOpened ,ref m_iRayColorListIndex, new GUIContent(m_asColor[m_iRayColorListIndex]), m_asColor,plainBackground, selectInList)) 
        {		
			e.RayColor=m_aColor[m_iRayColorListIndex];
			//source texture from color property
			e.renderer.material.mainTexture = Resources.Load("Textures/Canon_"+Tool.stringFromColor(e.RayColor)+"_128") as Texture2D;
		}
	}
	void DoTarget(int offset)
	{
		ElemTarget e=(ElemTarget)Elem;
		//Ray parameters
		GUI.Label(new Rect(10, 20+offset, 110, 20),"Intensity needed :");
		m_sRayIntensity=GUI.TextField(new Rect(130, 20+offset, 110, 20),m_sRayIntensity);

		int i;
		if (Int32.TryParse(m_sRayIntensity,out i))
		{
			e.IntensityNeeded=i;
		}
		
		GUI.Label(new Rect(10, 40+offset, 110, 20),"Color needed :");
		if(Popup.List (new Rect (130, 40+offset, 110, 20), ref m_bRayColorListOpened ,ref m_iRayColorListIndex, new GUIContent(m_asColor[m_iRayColorListIndex]), m_asColor,plainBackground, selectInList)) 
        {		
			e.ColorNeeded=m_aColor[m_iRayColorListIndex];
			//target texture from color property
			e.renderer.material.mainTexture = Resources.Load("Textures/Target_"+Tool.stringFromColor(e.ColorNeeded)+"_128") as Texture2D;
		}
	}
	void DoWall(int offset)
	{
		// intensity supported
		ElemWall e=(ElemWall)Elem;
		//Ray parameters
		GUI.Label(new Rect(10, 20+offset, 110, 20),"Intensity supported :");
		m_sRayIntensity=GUI.TextField(new Rect(130, 20+offset, 110, 20),m_sRayIntensity);

		int i;
		if (Int32.TryParse(m_sRayIntensity,out i))
		{
			e.MaxRayIntensitySupported=i;
		}
	}
	void DoMirror(int offset)
	{	
		//no specific params
		//mirror texture depends on the model instanciated
	}
	void DoAlterator(int offset)
	{	
		//param -intensity alteration
		ElemAlterator e=(ElemAlterator)Elem;
		GUI.Label(new Rect(10, 20+offset, 110, 20),"intensity modifier :");
		m_sRayIntensity=GUI.TextField(new Rect(130, 20+offset, 110, 20),m_sRayIntensity);

		int i;
		if (Int32.TryParse(m_sRayIntensity,out i))
		{
			e.Alteration=i;
		}
	}
	void DoPrism(int offset)
	{	
		//param output color
		//prism texture from output color property
		ElemPrism e=(ElemPrism)Elem;
		GUI.Label(new Rect(10, 40+offset, 110, 20),"Output color");
		if(Popup.List (new Rect (130, 40+offset, 110, 20), ref m_bRayColorListOpened ,ref m_iRayColorListIndex, new GUIContent(m_asColor[m_iRayColorListIndex]), m_asColor,plainBackground, selectInList))
		{		
			e.OutColor=m_aColor[m_iRayColorListIndex];
			e.renderer.material.mainTexture = Resources.Load("Textures/Prisme_"+Tool.stringFromColor(e.OutColor)+"_128") as Texture2D;
		}
	}
	void DoTrigger(int offset)
	{	
		//param trigged state
		//param ray intensity
		//param ray color
		ElemTrigger e=(ElemTrigger)Elem;
		e.Trigged=GUI.Toggle(new Rect(10,20+offset,110,20),e.Trigged,"Trigged");
		GUI.Label(new Rect(10, 40+offset, 110, 20),"Intensity needed :");
		m_sRayIntensity=GUI.TextField(new Rect(130, 40+offset, 110, 20),m_sRayIntensity);

		int i;
		if (Int32.TryParse(m_sRayIntensity,out i))
		{
			e.IntensityNeeded=i;
		}
		
		GUI.Label(new Rect(10, 60+offset, 110, 20),"Color needed :");
		if(Popup.List (new Rect (130, 60+offset, 110, 20), ref m_bRayColorListOpened ,ref m_iRayColorListIndex, new GUIContent(m_asColor[m_iRayColorListIndex]), m_asColor,plainBackground, selectInList))
		{		
			e.ColorNeeded=m_aColor[m_iRayColorListIndex];
			//trigger texture from color needed
			e.renderer.material.mainTexture = Resources.Load("Textures/Trigger_"+Tool.stringFromColor(e.ColorNeeded)+"_128") as Texture2D;
		}
	}
	void DoSplitter(int offset)
	{	
	}
	// Function which deals with events
	/// <summary>
	/// Enables/Disables GUI
	/// </summary>
	/// <param name="_enable">
	/// A <see cref="System.Boolean"/> used to notice if user wants to activate or disactivate GUI
	/// </param>
	void enableGUI(bool _enable)
	{
		if(_enable)
		{
			m_iFocusedWindow=0;
			m_sPopupErrorMessage=String.Empty;
			
		}
		m_bMenuEnabled=_enable;
	}
	/// <summary>
	/// Function DoNewMap - Permits the user to fix parameters of grid for new map
	/// </summary>
	/// <param name="windowID">
	/// A <see cref="System.Int32"/> represents ID of windows
	/// </param>
	void DoNewMap(int windowID)
	{
		enableGUI(false);
		
		GUI.Label(new Rect(10, 20, 90, 20),"Width :");
		m_sMapWidth=GUI.TextField(new Rect(100, 20, 90, 20),m_sMapWidth);
		
		GUI.Label(new Rect(10, 40, 90, 20),"Length :");
		m_sMapLength=GUI.TextField(new Rect(100, 40, 90, 20),m_sMapLength);
		
		GUI.Label(new Rect(10, 70, 180, 20),m_sPopupErrorMessage,redText);
		if(m_sPopupErrorMessage.Length==0)
			GUI.Label(new Rect(10, 70, 180, 40),"You will lose unsaved modifications.");
				
		if(GUI.Button(new Rect(10, 110, 90, 20),"OK"))
		{
			int x;
			int y;
			if(Int32.TryParse(m_sMapWidth,out x) && Int32.TryParse(m_sMapLength,out y))
			{
				init();
				GameObject.Destroy(goSelect);
				
				LevelManager.CurrentLevel=new Level();
				LevelManager.CurrentLevel.createLevel(x,y);
				changeSquareCollidersForEditor();
				GlobalVariables.cameraManager.centerOnEditorMap(LevelManager.CurrentLevel.LevelMap.Width,LevelManager.CurrentLevel.LevelMap.Length);
				enableGUI(true);
			}
			else
			{
				m_sPopupErrorMessage="values must be integer";
			}
		}
		
		if(GUI.Button(new Rect(100, 110, 90, 20),"Cancel"))
		{
			enableGUI(true);
		}
	}

	void DoLoad(int windowID)
	{
		enableGUI(false);
		
		GUI.Label(new Rect(10, 20, 90, 20),"ID :");
		m_sLevelID=GUI.TextField(new Rect(100, 20, 90, 20),m_sLevelID);
		
		GUI.Label(new Rect(10, 50, 180, 20),m_sPopupErrorMessage,redText);
		GUI.Label(new Rect(10, 70, 180, 40),"You will lose unsaved modifications.");
		
		if(GUI.Button(new Rect(10, 110, 90, 20),"Load"))
		{	
			if(m_sLevelID.Length==4)
			{	
				init ();
				//Destroy Element Selection
				GameObject.Destroy(goSelect);
				//Set CurrentLevel to level ID
				GlobalVariables.levelManager.LoadLevel(m_sLevelID, 0);
				
				changeSquareCollidersForEditor();
				GlobalVariables.cameraManager.centerOnEditorMap(LevelManager.CurrentLevel.LevelMap.Width,LevelManager.CurrentLevel.LevelMap.Length);
				m_sLevelName=LevelManager.CurrentLevel.Name;
				m_sBonusScore=LevelManager.CurrentLevel.BonusScore.ToString();
				enableGUI(true);
				
			}
			else
			{
				m_sPopupErrorMessage="the ID must have 4 digits";
			}
		
		}
		
		if(GUI.Button(new Rect(100, 110, 90, 20),"Cancel"))
		{
			enableGUI(true);
		}
	}
	
	void DoSave(int windowID)
	{
		enableGUI(false);
	
		GUI.Label(new Rect(10, 20, 90, 20),"ID :");
		m_sLevelID=GUI.TextField(new Rect(100, 20, 90, 20),m_sLevelID);
		
		GUI.Label(new Rect(10, 40, 90, 20),"Name :");
		m_sLevelName=GUI.TextField(new Rect(100, 40, 90, 20),m_sLevelName);
		
		GUI.Label(new Rect(10, 70, 180, 20),m_sPopupErrorMessage,redText);
		
		if(GUI.Button(new Rect(10, 110, 90, 20),"Save"))
		{	
			if(LevelManager.CurrentLevel==null)
			{
				m_sPopupErrorMessage="No level to save !";
			}
			else if(m_sLevelID.Length==4)
			{
				if(m_sLevelName.Length>0)
				{
					LevelManager.CurrentLevel.ID=m_sLevelID;
					LevelManager.CurrentLevel.Name=m_sLevelName;
					#if !UNITY_WEBPLAYER // desactivated for web player
					LevelManager.CurrentLevel.SaveLevel();
					#endif
					enableGUI(true);
				}
				else
				{
					m_sPopupErrorMessage="The level must have a name !";
				}
			}
			else
			{
				m_sPopupErrorMessage="the ID must have 4 digits";
			}
		}
		
		if(GUI.Button(new Rect(100, 110, 90, 20),"Cancel"))
		{
			enableGUI(true);
		}
	}
	
	void DoClose(int windowID)
	{
		enableGUI(false);
		GUI.Label(new Rect(10, 70, 180, 40),"You will lose unsaved modifications.");
			
		if(GUI.Button(new Rect(10, 110, 90, 20),"Close"))
		{	
			init();
			GameObject.Destroy(goSelect);
			if (LevelManager.CurrentLevel!=null)
			{
				LevelManager.CurrentLevel.closeLevel();
			}
			m_sLevelID="0001";
			m_sLevelName=string.Empty;
			m_sBonusScore="0";
			m_iEventListIndex=0;
			enableGUI(true);
		}
		
		if(GUI.Button(new Rect(100, 110, 90, 20),"Cancel"))
		{
			enableGUI(true);
		}
	}
	
	void DoAdd(int windowID)
	{
		enableGUI(false);
		string sPath=string.Empty;
		eElemType etype=eElemType.WallSimple;
		if(GUI.Button(new Rect(10, 20, 90, 20),"Double Mirror"))
		{
			sPath="Prefabs/ElemMirrorDouble";
			etype=eElemType.MirrorDouble;
		}
		if(GUI.Button(new Rect(100, 20, 90, 20),"Simple Mirror"))
		{
			sPath="Prefabs/ElemMirrorSimple";
			etype=eElemType.MirrorSimple;
		}
		if(GUI.Button(new Rect(10, 40, 90, 20),"Source"))
		{
			sPath="Prefabs/ElemSource";
			etype=eElemType.Source;
		}
		if(GUI.Button(new Rect(100, 40, 90, 20),"Target"))
		{
			sPath="Prefabs/ElemTarget";
			etype=eElemType.Target;
		}
		if(GUI.Button(new Rect(10, 60, 90, 20),"Simple Wall"))
		{
			sPath="Prefabs/ElemWallSimple";
			etype=eElemType.WallSimple;
		}
		if(GUI.Button(new Rect(100, 60, 90, 20),"Turn Wall"))
		{
			sPath="Prefabs/ElemWallTurn";
			etype=eElemType.WallTurn;
		}
		if(GUI.Button(new Rect(10, 80, 90, 20),"Cross Wall"))
		{
			sPath="Prefabs/ElemWallCross";
			etype=eElemType.WallCross;
		}
		if(GUI.Button(new Rect(100, 80, 90, 20),"Trigger"))
		{
			sPath="Prefabs/ElemTrigger";
			etype=eElemType.Trigger;
		}
		if(GUI.Button(new Rect(10, 100, 90, 20),"Splitter 45"))
		{
			sPath="Prefabs/ElemSplitter45";
			etype=eElemType.Splitter45;
		}
		if(GUI.Button(new Rect(100, 120, 90, 20),"Splitter 90"))
		{
			sPath="Prefabs/ElemSplitter90";
			etype=eElemType.Splitter90;
		}
		if(GUI.Button(new Rect(100, 100, 90, 20),"Alterator"))
		{
			sPath="Prefabs/ElemAlterator";
			etype=eElemType.Alterator;
		}
		if(GUI.Button(new Rect(10, 120, 90, 20),"Prism"))
		{
			sPath="Prefabs/ElemPrism";
			etype=eElemType.Prism;
		}
		
		if(sPath.Length>0)
		{
			addElement(sPath, etype);
			enableGUI(true);
		}
		
		if(GUI.Button(new Rect(55, 150, 90, 20),"Cancel"))
		{
			enableGUI(true);
		}
	}
	
	void addElement(string _sPath, eElemType _type)
	{
		ElemBasics e = (ElemBasics)Instantiate(Resources.Load(_sPath,typeof(ElemBasics)));
		e.Type=_type;
		e.Id=0;
		foreach (ElemBasics elem in LevelManager.CurrentLevel.LevelMap.ElementList)
		{
			if(e.Id<=elem.Id)
				e.Id=elem.Id+1;
		}
		
		LevelManager.CurrentLevel.LevelMap.ElementList.Add(e);
		Square.Elem=e;
		e.LinkedSquare=Square;
		EditorInputManager.m_oSelectedElement=e;
		EditorInputManager.m_oSelectedSquare=null;
		initElemParameters(e);
	}
	
	private void selectInList()
	{
	}
	
	public static void setSelection(GameObject _go)
	{
		GameObject.Destroy(goSelect);
		if(_go!=null)
		{
			Vector3 t=_go.transform.position+new Vector3(0,0.6f,0);
			goSelect=(GameObject)GameObject.Instantiate(Resources.Load("Prefabs/SelectionVolume",typeof(GameObject)),t,Quaternion.identity);
		}
	}
	
	public static void initElemParameters(ElemBasics _Elem)
	{	
		m_iElemDirListIndex=(int)_Elem.Direction;
		m_sAngleMax=""+_Elem.AngleMaxTravel;
		switch(_Elem.Type)
		{
			case eElemType.Source:
				ElemSource e=(ElemSource)_Elem;
				m_sRayIntensity=""+e.RayIntensity;
				if(e.RayColor.Equals(Color.red))
				{
					m_iRayColorListIndex=1;				
				}else if(e.RayColor.Equals(Color.yellow))
				{
					m_iRayColorListIndex=2;
				}else if(e.RayColor.Equals(Tool.colorFromString("blue")))
				{
					m_iRayColorListIndex=3;
				}else
				{
					m_iRayColorListIndex=0;
				}
				break;
			case eElemType.Target:
				ElemTarget tg=(ElemTarget)_Elem;
				m_sRayIntensity=""+tg.IntensityNeeded;
				if(tg.ColorNeeded.Equals(Color.red))
				{
					m_iRayColorListIndex=1;				
				}else if(tg.ColorNeeded.Equals(Color.yellow))
				{
					m_iRayColorListIndex=2;
				}else if(tg.ColorNeeded.Equals(Tool.colorFromString("blue")))
				{
					m_iRayColorListIndex=3;
				}else
				{
					m_iRayColorListIndex=0;
				}
				break;
			case eElemType.MirrorSimple:
			case eElemType.MirrorDouble:
				
				break;
			case eElemType.WallSimple:
			case eElemType.WallCross:
			case eElemType.WallTurn:
				ElemWall oWall=(ElemWall)_Elem;
				m_sRayIntensity = "" + oWall.MaxRayIntensitySupported;
				break;
				
			case eElemType.Alterator:
				ElemAlterator oAlterator=(ElemAlterator)_Elem;
				m_sRayIntensity = ""+oAlterator.Alteration;
				break;
			case eElemType.Prism:
				ElemPrism oPrism=(ElemPrism)_Elem;
				if(oPrism.OutColor.Equals(Color.red))
				{
					m_iRayColorListIndex=1;				
				}else if(oPrism.OutColor.Equals(Color.yellow))
				{
					m_iRayColorListIndex=2;
				}else if(oPrism.OutColor.Equals(Tool.colorFromString("blue")))
				{
					m_iRayColorListIndex=3;
				}else
				{
					m_iRayColorListIndex=0;
				}
				break;
			case eElemType.Trigger:
				ElemTrigger oTrigger=(ElemTrigger)_Elem;
				if(oTrigger.ColorNeeded.Equals(Color.red))
				{
					m_iRayColorListIndex=1;				
				}else if(oTrigger.ColorNeeded.Equals(Color.yellow))
				{
					m_iRayColorListIndex=2;
				}else if(oTrigger.ColorNeeded.Equals(Tool.colorFromString("blue")))
				{
					m_iRayColorListIndex=3;
				}else
				{
					m_iRayColorListIndex=0;
				}
				m_sRayIntensity = ""+oTrigger.IntensityNeeded;
				break;
			default:
				break;
		}	
	}
	
	public static void showGroupObjects(bool _bShow)
	{
		// do not continue if group doesn't exist
		if (currentGroup==null)
			return;
		
		SqNeutral sq;
		SqNeutral[,] _map=LevelManager.CurrentLevel.LevelMap.Grid;
		int len=_map.GetLength(1); //Y  axis
		int wid=_map.GetLength(0); //X  axis
	
		// show squares in groups
		for (int i=0;i<wid;i++)
		{
			for (int j=0;j<len;j++)
			{
				sq=_map[i,j];
				if ( _bShow && currentGroup.Squares.Contains(sq))
					sq.renderer.material.color=Color.blue;
				else
					sq.renderer.material.color=Color.grey;
			}
		}
		
		// show elements in the group
		foreach (ElemBasics elem in LevelManager.CurrentLevel.LevelMap.ElementList)
		{
			if ( _bShow && currentGroup.Elements.Contains(elem))
					elem.renderer.material.color=Color.blue;
				else
					elem.renderer.material.color=Color.grey;
		}
	}
	
	public static void handleElementInGroup()
	{
		ElemBasics elem=EditorInputManager.m_oHoveredElement;
			
		// affect / unaffect element to the selected group
		if (currentGroup.Elements.Contains(elem))
		{
			currentGroup.Elements.Remove(elem);
			elem.Groups.Remove(currentGroup);
			elem.renderer.material.color=Color.grey;
		}else
		{	
			Debug.Log ("Add elem");
			currentGroup.Elements.Add(elem);
			elem.Groups.Add(currentGroup);
			elem.renderer.sharedMaterial.color=Color.blue;
		}
	}
	
	public static void handleSquareInGroup()
	{
		SqNeutral sq=EditorInputManager.m_oHoveredSquare;
		// affect / unaffect square to the selected group
		if (currentGroup.Squares.Contains(sq))
		{
			currentGroup.Squares.Remove(sq);
			sq.Groups.Remove(currentGroup);
			sq.renderer.material.color=Color.grey;
		}else
		{			
			currentGroup.Squares.Add(sq);
			sq.Groups.Add(currentGroup);
			sq.renderer.material.color=Color.blue;
		}
	 }
	
	public static bool IsScreenPointOverGUI(float _x,float _y) 
	{
		Vector2 vec = new Vector2(_x, Screen.height - _y);
		
		foreach (KeyValuePair<int, Rect> elem in Rectangles)
		{
			Rect rec = elem.Value;
			if (rec.Contains(vec))
				return true;
		}
		return false;
	}
	
	public void changeSquareCollidersForEditor()
	{
		SqNeutral sq;
		SqNeutral[,] _map=LevelManager.CurrentLevel.LevelMap.Grid;
		int len=_map.GetLength(1); //Y  axis
		int wid=_map.GetLength(0); //X  axis
	
		// flatten the colliders of all squares
		for (int i=0;i<wid;i++)
		{
			for (int j=0;j<len;j++)
			{
				sq=_map[i,j];
				sq.collider.transform.localScale=new Vector3(1f,0.2f,1f);
			}
		} 
	}
}
