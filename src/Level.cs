/*
 * Holds one level's identity, saved progress, map and objectives, and moves it between XML
 * resources and the running game. The full constructor reads save data, then the level's name and
 * bonus from Resources. Load parses the map, links trigger elements to what their events act on,
 * collects the victory objectives and a badge condition, picks the tutorial or start HUD, and
 * resolves objective icons. SaveLevel writes the map back into the project's Resources folder, and
 * closeLevel resets event, feedback and map state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Level
{
	private Texture2D m_tSecondaryObj;
	private Texture2D[] m_aoObjectivesTexture;
	
	public Level()
	{
		Locked = false ;
		// Collections are allocated here so a level built without XML still has empty lists and a
		// three-slot Stars array.
		Objectives = new List<Condition>();
		ObjectiveBadge = null;
		TutoTexNames = new List<string>();
		Stars = new int[3];
	}
	public Level( string _sId, int _iLevelNumber, Package _oParentPackage)
	{
		ID = _sId ;
		LevelNumber = _iLevelNumber ;
		ParentPackage = _oParentPackage ;
		Objectives = new List<Condition>();
		ObjectiveBadge = null;
		TutoTexNames = new List<string>();
		Stars = new int[3];
		// Recupere les donnees de sauvegarde si existantes
		if (!GlobalVariables.bGlobalEditor)
		{
			// Lists and Stars are allocated above, so loadLevel receives an initialised object.
			GlobalVariables.saveManager.loadLevel(this) ;
		}
		// If the resource is missing, Resources.Load returns null and reading file.text throws.
		TextAsset file = (TextAsset)Resources.Load("XML/Levels/Level" + ID, typeof(TextAsset));
		string xmlText = file.text;
		
		XMLParser xmlParser = new XMLParser(xmlText);
		IXMLNode root = xmlParser.Parse();
		
		foreach(XMLAttribute att in root.Attributes)
		{
			if(string.Equals(att.name, "name"))
			{
				Name = att.value;
			}
			else if(string.Equals(att.name, "bonus"))
			{
				// int.Parse throws FormatException when bonus is not an integer.
				BonusScore = int.Parse(att.value);
			}
		}
	}
	
	// Accesseurs sur la sauvegarde
    public int LevelNumber { get; set; }
	public int BestScore { get; set; }
    public int BonusScore { get; set; }
	public string ID { get; set; }
	public string Name { get; set; }
	public Package ParentPackage { get; set; }
	public Map LevelMap { get; set; }
	public List<Condition> Objectives { get; set; }
	public Condition ObjectiveBadge { get; set; }
	public bool Locked { get; set; }
	public int[] Stars { get; set; }
	public List<string> TutoTexNames { get; set; }
	public Texture2D SecondaryObj
	{
		get { return m_tSecondaryObj; }
	}
	public Texture2D[] ObjectivesTexture
	{
		get { return m_aoObjectivesTexture; }
	}
	
	/// <summary>
	/// Enregistre le niveau
	/// </summary>
	public void SaveLevel() {
		IXMLNode map = LevelMap.oFormatToXml() ;
		
		// The name is escaped, so quotes, ampersands or angle brackets in it stay valid XML.
		string xmlText = "<level id=\"" + ID + "\" name=\"" + XMLElement.escape(Name) + "\" bonus=\"" + BonusScore + "\" >\n";
		xmlText += map.writeXMLstring(1);
		xmlText += "</level>";
		
        Debug.Log(xmlText);
		
		// The path is relative to the working directory, and StreamWriter overwrites any existing
		// file.
		using (StreamWriter fFlux = new StreamWriter("./Assets/Resources/XML/Levels/Level" + ID + ".xml"))
        {
            fFlux.Write(xmlText);
        }
	}
	
	/// <summary>
	/// Cette fonction clean le niveau actuel
	/// </summary>
	public void closeLevel()
	{
		GlobalVariables.eventManager.clear() ;
		GlobalVariables.feedbackManager.stopAnyTempFeedback();
		if(LevelMap != null)
		{
			// The map is reset only when one exists, so closing before any map is loaded is
			// allowed.
			LevelMap.reset() ;
		}
	}
	
	/// <summary>
	/// Crée un niveau de 0, en mode debug
	/// </summary>
	/// <param name='_width'>
	/// Longueur de la map.
	/// </param>
	/// <param name='_length'>
	/// Largeur de la map.
	/// </param>
	public void createLevel(int _width, int _length)
	{
		closeLevel() ;
		LevelMap = new Map(_width, _length) ;
	}
	
	public void cleanLevel()
	{
		// LevelMap must already be set, or this loop throws.
		foreach(ElemBasics el in LevelMap.ElementList)
		{
			el.clean() ;
		}
	}
	
	/// <summary>
	/// Charge un niveau depuis un fichier
	/// </summary>
	public void Load()
	{
		TextAsset file = (TextAsset)Resources.Load("XML/Levels/Level" + ID, typeof(TextAsset));
		string xmlText = file.text;
		
		XMLParser xmlParser = new XMLParser(xmlText);
		IXMLNode root = xmlParser.Parse();
		
		foreach (IXMLNode child in root.Children)
		{
			// If several children match, the last map parsed wins.
			if(String.Equals(child.value, "map"))
			{
				LevelMap = Map.oParseXml((XMLElement)child);
				LevelMap.linkElemsToSquares() ;
			}
		}
		
		if (!GlobalVariables.bGlobalEditor)
		{
			foreach (GameEvent gevt in GlobalVariables.eventManager.EventList)
			{
				if(gevt.ConditionList.Exists(c => c.Type == eEventConditionType.Trigger
				                              	 || c.Type == eEventConditionType.TriggerOff))
				{

				    List<Condition> condListe = gevt.ConditionList.FindAll(c => c.Type == eEventConditionType.Trigger
				                                                              || c.Type == eEventConditionType.TriggerOff);
					GameEffect eff = null;
					// One group gathers the targets of every Activate or Show effect in this event
					// and is shared by all of its trigger conditions.
					Group grp = new Group();
					
					foreach(GameEffect effAcc in gevt.EffectList)
					{
						if(effAcc.Type == eEffectType.Activate || effAcc.Type == eEffectType.Show)
						{
							eff = effAcc;
							
							// When parameter 0 is -1 the target is not a group: parameter 1 of -1
							// means the square at (parameter 2, parameter 3), otherwise the
							// element whose Id is parameter 1.
							if(eff.ParameterList[0] == -1)
							{
								if(eff.ParameterList[1] == -1)
								{
									// Squares and elements come from LevelManager.CurrentLevel's
									// map, which is LevelMap only when this level is the current
									// one.
									grp.Squares.Add(LevelManager.CurrentLevel.LevelMap.Grid[eff.ParameterList[2],eff.ParameterList[3]]);
								}
								else
								{
									grp.Elements.Add(LevelManager.CurrentLevel.LevelMap.ElementList.Find(ef => ef.Id == eff.ParameterList[1]));
								}
							}
							else
							{
								Group aff;
								// When the group id is unknown, aff stays null and the loops below
								// throw.
								GlobalVariables.levelManager.Groups.TryGetValue(eff.ParameterList[0], out aff);
								foreach(ElemBasics ele in aff.Elements)
								{
									grp.Elements.Add(ele);
								}
								foreach(SqNeutral sq in aff.Squares)
								{
									grp.Squares.Add(sq);
								}
							}
						}
					}
					
					foreach(Condition cond in condListe)
					{
						// The condition's parameter 0 must be the Id of an ElemTrigger; otherwise
						// the cast fails.
						ElemTrigger eleTrig = (ElemTrigger)LevelManager.CurrentLevel.LevelMap.ElementList.Find(ef => ef.Id == cond.ParameterList[0]);
								    	
						eleTrig.EffectCount++;
						eleTrig.setStateFeedback();
						// A trigger used by several events counts each one in EffectCount but
						// keeps only the group of the last event processed.
						eleTrig.GroupReference = grp;
					}
				    
				}
				
				foreach(GameEffect eff in gevt.EffectList)
				{
					if(eff.Type == eEffectType.Victory)
					{
						List<Condition> conds = new List<Condition>() ;
						foreach(Condition cnd in gevt.ConditionList)
						{
							if(cnd.Type == eEventConditionType.ScoreColor
								|| cnd.Type == eEventConditionType.ScoreCrossing
								|| cnd.Type == eEventConditionType.ScoreObject
								|| cnd.Type == eEventConditionType.ScoreWall)
							{
								conds.Add(cnd) ;
							}
						}
						// Only score-type conditions become objectives, and a later event with a
						// Victory effect replaces them.
						Objectives = conds ;
						break ;
					}

					if(eff.Type == eEffectType.SpecialBadge)
					{
                        for (int i = 0; i < gevt.ConditionList.Count; i++)
                        {
                            if (gevt.ConditionList[i].Type != eEventConditionType.Victory)
                            {
                                ObjectiveBadge = gevt.ConditionList[i];
                                // Setting i to Count exits the loop after the first non-Victory
                                // condition.
                                i = gevt.ConditionList.Count;
                            }
                        }
						break ;
					}

				}
			}

			// An empty TutoTexNames skips the tutorial screen.
			if(TutoTexNames.Count == 0)
				GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.LevelStart;
			else 
				GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.Tutorial;
		}
		// Icons are resolved in editor mode as well.
		initObjectivesTextures();
	}
	
	public void initObjectivesTextures() {
		// Logos des objectifs
		int nb_objectifs = Objectives.Count;
		m_aoObjectivesTexture = new Texture2D[nb_objectifs];
		for(int i=0; i<nb_objectifs; ++i) {
			Condition c = Objectives[i];
			Texture2D t = null;
			switch(c.Type) {
			case eEventConditionType.ScoreColor:
				// A negative parameter selects the any-colour icon; otherwise it indexes
				// IcoColorTex.
				if(c.ParameterList[0] < 0) {
					t = GlobalVariables.IcoColorAnyTex;
				} else {
					t = GlobalVariables.IcoColorTex[c.ParameterList[0]];
				}
				break;
			case eEventConditionType.ScoreCrossing:
				if(c.ParameterList[0] < 0) {
					t = GlobalVariables.IcoCrossAnyTex;
				} else {
					t = GlobalVariables.IcoCrossTex[c.ParameterList[0]];
				}
				break;
			case eEventConditionType.ScoreObject:
				// TryGetValue leaves the icon null when the object id has no entry.
				GlobalVariables.IcoObjectTex.TryGetValue(c.ParameterList[0], out t);
				break;
			// Any other type, which in Load's output can only be ScoreWall, gets the wall icon.
			default:
				t = GlobalVariables.IcoWallTex;
				break;
			}
			m_aoObjectivesTexture[i] = t;
		}
		
		Condition badge = ObjectiveBadge;
		Texture2D tb = null;
		if(badge != null) {
			switch(badge.Type) {
			case eEventConditionType.ScoreColor:
				if(badge.ParameterList[0] < 0) {
					tb = GlobalVariables.IcoColorAnyTex;
				} else {
					tb = GlobalVariables.IcoColorTex[badge.ParameterList[0]];
				}
				break;
			case eEventConditionType.ScoreCrossing:
				if(badge.ParameterList[0] < 0) {
					tb = GlobalVariables.IcoCrossAnyTex;
				} else {
					tb = GlobalVariables.IcoCrossTex[badge.ParameterList[0]];
				}
				break;
			case eEventConditionType.ScoreObject:
				GlobalVariables.IcoObjectTex.TryGetValue(badge.ParameterList[0], out tb);
				break;
			default:
				tb = GlobalVariables.IcoWallTex;
				break;
			}
			m_tSecondaryObj = tb;
		} else {
			// With no badge condition, SecondaryObj is null.
			m_tSecondaryObj = null;
		}
	}
	
	public void setTuto(string sName, int nFrameNumber) {
		// Appends names sName_1 to sName_nFrameNumber, so ("a", 3) gives a_1, a_2, a_3; a count of
		// 0 or less adds none, and repeated calls accumulate.
		for(int i=1; i<=nFrameNumber; ++i) {
			TutoTexNames.Add(sName + "_" + i);
		}
	}
}
