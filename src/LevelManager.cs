/*
 * Runs the current level: loads it, recasts the light rays its emitters launch, keeps the score
 * conditions and ends the level with victory or failure. Ray work is deferred: other code sets
 * NeedToRecomputeRays, together with RaySourceForRecompute, GroupToRecompute or DraggedElem, and
 * Update then recasts everything, recasts from one ray, or relaunches only the rays reaching each
 * moved element, clearing the flag and DraggedElem afterwards. Recasting a ray destroys it with
 * all its descendants, then relaunches it from its parent's emitter or from its own. firstRay
 * builds the score event whose conditions feed Score, which doVictory and failure save through the
 * save manager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
  /// <summary>
  /// Static switch read by the full ComputeRays; Start turns it on.
  /// </summary>
  public static bool m_bDrawRays = false;

  /// <summary>
  /// The wall, multi-crossing and list fields are filled by firstRay; Start resets them, so every
  /// score part reads 0 until firstRay runs.
  /// </summary>
  public Condition wall;

  public Condition multiCross;

  public List<Condition> colors;

  public List<Condition> objects;

  public List<Condition> crossings;
  // =========================================================================
  // PROPERTIES
  // =========================================================================
  public Dictionary<int, Group> Groups { get; set; }
  /// <summary>
  /// Set by other code to request a recompute on the next Update, which clears it.
  /// </summary>
  public bool NeedToRecomputeRays { get; set; }
  public Group GroupToRecompute { get; set; }
  public static Level CurrentLevel { get; set; }
  /// <summary>
  /// Element whose incoming rays are being relaunched; ComputeRays(ElemBasics) recasts only emitter
  /// rays this element receives.
  /// </summary>
  public static ElemBasics DraggedElem { get; set; }
  public static LightSignal RaySourceForRecompute { get; set; }

  /// <summary>
  /// return the current score associated with objects
  /// </summary>
  public int ScoreObject
  {
    get
    {
      if(objects == null)
      { 
        Debug.Log("Shit does happen");
        return 0;
      }

      Dictionary<int,int> dictScoreObjs = GlobalVariables.ScoreElemValues;
      int iScore = 0;

      // Each condition's first parameter is an element type whose value multiplies its
      // CurrentScore; types with no value add nothing, and CurrentScore 3 at value 50 adds 150.
      foreach (Condition iter in objects)
        if (dictScoreObjs.ContainsKey(iter.ParameterList[0]))
          iScore += iter.CurrentScore * dictScoreObjs[iter.ParameterList[0]];
      
      return iScore;
    }
  }

  /// <summary>
  /// return the current score associated with colors
  /// </summary>
  public int ScoreColor
  {
    get
    {
      if(colors == null)
      { 
        Debug.Log("Shit does happen");
        return 0;
      }      
      
      Dictionary<int,int> dictScoreColors = GlobalVariables.ScoreColorValues;
      int iScore = 0;
      
      // Same as the object score, keyed by colour.
      foreach (Condition iter in colors)
        if (dictScoreColors.ContainsKey(iter.ParameterList[0]))
          iScore += iter.CurrentScore * dictScoreColors[iter.ParameterList[0]];
      
      return iScore;
    }
  }

  /// <summary>
  /// Return the current score associated with crossing
  /// </summary>
  public int ScoreCross
  {
    get
    {
      if(crossings == null)
      { 
        Debug.Log("Shit does happen");
        return 0;
      }
      
      int iScore = 0;
      
      // Every crossing condition uses the one shared per-crossing value.
      foreach (Condition iter in crossings)
        iScore += iter.CurrentScore * GlobalVariables.ScoreCrossValue;
      
      return iScore;
    }
  }

  /// <summary>
  /// Return the current score associated with not hiting the wall
  /// </summary>
  public int ScoreWall
  {
    get
    {
      if(wall == null)
        return 0;

      return wall.CurrentScore * GlobalVariables.ScoreWallValue;
    }
  }

  /// <summary>
  /// Return the current score associated with multi crossing
  /// </summary>
  public int ScoreMulti
  {
    get
    {
      if(multiCross == null)
        return 0;

      return multiCross.CurrentScore * GlobalVariables.ScoreMultiCrossValue;
    }
  }
  
  /// <summary>
  /// Join all value in a global score value
  /// </summary>
  public int Score
  {
    get
    {
      return ScoreObject + ScoreColor + ScoreCross + ScoreWall + ScoreMulti;
    }
  }

  // Use this for initialization
  void Start ()
  {
    m_bDrawRays = true;
    NeedToRecomputeRays = false;
    // GroupToRecompute is non-null from here, so Update's first branch is reached only if other
    // code sets it to null.
    GroupToRecompute = new Group();
    Groups = new Dictionary<int, Group>();

    wall = null;
    multiCross = null;
    colors = new List<Condition>();
    objects = new List<Condition>();
    crossings = new List<Condition>();
    GlobalVariables.levelManager = this;

    // Outside the editor the static CurrentLevel is loaded and the camera reset, so CurrentLevel
    // must already be set when this scene starts.
    if(!GlobalVariables.bGlobalEditor)
    {
      CurrentLevel.Load();
      GlobalVariables.cameraManager.resetPosition();
    }


  }


  // Update is called once per frame
  void Update ()
  {
    if(NeedToRecomputeRays)
    {
      // With no dragged element, ray source or group, every ray in the level is recast.
      if(GlobalVariables.inputManager.DraggedElement == null && RaySourceForRecompute == null && GroupToRecompute == null )
      {
        Debug.LogError("Recompute without dragging nor activation!!!!");
        ComputeRays();
      }
      else if(RaySourceForRecompute)
      {
        ComputeRays(RaySourceForRecompute);
      }
      else
      {
        // An empty group falls back to DraggedElem or, failing that, the element being dragged by
        // input, so one moved or rotated element is handled as a group of one.
        if(GroupToRecompute.Elements.Count == 0)
        {
          DraggedElem = DraggedElem ? DraggedElem : GlobalVariables.inputManager.DraggedElement;
          GroupToRecompute.Elements.Add(DraggedElem);
        }
        if(GroupToRecompute.Elements.Count > 0)
        {
          foreach(ElemBasics iter in GroupToRecompute.Elements)
          {
            // Each moved element in turn selects the rays to relaunch.
            DraggedElem = iter;
            // Copied so manageRaysPriority can remove entries without altering the element's own
            // list.
            List<LightSignal> aoRayPriority = new List<LightSignal>(iter.IncomingRays);
            manageRaysPriority(ref aoRayPriority);

            foreach(LightSignal oLightIter in aoRayPriority)
            {
              // Entries that test false as Unity objects are skipped; each other ray's emitter
              // owner is recast against DraggedElem, set just above to this element.
              if(oLightIter)
                ComputeRays(oLightIter.ParentEmitter.Father);
            }

          }
          GroupToRecompute.Elements.Clear();
        }
      }

      // Cleared on every path so each request runs once.
      NeedToRecomputeRays = false;
      DraggedElem = null;
    }
  }

  public static void cleanLevelFromRay(LightSignal _oRay)
  {
    // Children are destroyed before the ray itself; iterating a copy keeps the loop unaffected if
    // destroying a child edits ChildsRays.
    List<LightSignal> arrayRay = new List<LightSignal>(_oRay.ChildsRays);

    foreach(LightSignal iter in arrayRay)
      cleanLevelFromRay(iter);

    _oRay.DestroyRay();
  }

  public static void manageRaysPriority(ref List<LightSignal> _aoRays)
  {
    // Removes every ray that descends from another ray in the list, destroying its chain, so
    // relaunching the ancestors rebuilds it once. For [child, parent]: at i=0 child is a child of
    // parent, so it is cleaned, removed and i drops to -1; at i=0 again parent meets only itself
    // and stays.
    if(_aoRays.Count > 1)
    {

      for(int i = 0; i < _aoRays.Count; ++i)
      {

        LightSignal oCurrentRay = _aoRays[i];

        if(oCurrentRay)
        {
          for(int j = 0; j < _aoRays.Count; ++j)
          {
            LightSignal oOtherRay = _aoRays[j];

            if(oOtherRay && i != j)
            {

              if(oCurrentRay.IsParentOf(oOtherRay))
              {
                cleanLevelFromRay(oOtherRay);
                _aoRays.RemoveAt(j);
                // The entries after j move down one place, the current ray too when it came after.
                if(j < i)
                  --i;
                --j;
              }
              else if(oCurrentRay.IsChildrenOf(oOtherRay))
              {
                cleanLevelFromRay(oCurrentRay);
                _aoRays.RemoveAt(i);
                // The current ray is gone: the next one has moved into its place.
                --i;
                break;
              }
                
            }
              
          }
        }

      }
    }
  }

  /*
   * Data : level id and level number
   * Result : closes the current level and loads the requested one
   * */
  public void LoadLevel (string _sId, int _iLevelNumber)
  {
    // The old level is closed first, and the new one becomes current only after it has loaded.
    Level nextLevel = new Level (_sId, _iLevelNumber, null);
    if(CurrentLevel != null)
      CurrentLevel.closeLevel();
    nextLevel.Load();
    CurrentLevel = nextLevel;

  }
  /*
   * Data : void 
   * Resultat : Lance un rayon depuis les emetteurs de lumiere
   * */
  public static void ComputeRays()
  {
    // When drawing is on, all rays are wiped and relaunched from every active emitter of each
    // active non-mirror element; sources also get their particle effect set.
    if(m_bDrawRays)
    {
      CurrentLevel.cleanLevel();
      foreach(ElemBasics iter in CurrentLevel.LevelMap.ElementList)
      {
        if(iter.IsActive && !iter.IsMirror)
        {
          foreach(Emitter loopE in iter.EmittersList)
          {
            if(loopE.Active > 0)
            {
              if(iter.Type == eElemType.Source)
              {
                (iter as ElemSource).setParticleFX();
              }
              loopE.launchRay();
            }
          }
        }
      }
    }

  }

  public static void ComputeRays(ElemBasics _oSourceElem)
  {
    foreach(Emitter loopE in _oSourceElem.EmittersList) 
    {
      LightSignal oCurrentLaunchedRay = loopE.AssociatedRay;
      // Only the emitter whose current ray reaches DraggedElem is recast; with DraggedElem null
      // nothing happens.
      if(oCurrentLaunchedRay && DraggedElem && DraggedElem.IncomingRays.Contains(oCurrentLaunchedRay))
      {
        LightSignal oParentRay = oCurrentLaunchedRay.ParentRay;
        cleanLevelFromRay(oCurrentLaunchedRay);
        
        // A ray with a parent is rebuilt from it: splitters relaunch with the parent's intensity
        // and colour, other elements react again to the parent's emitter. A ray without a parent
        // is launched afresh.
        if(oParentRay != null)
        {
          if(_oSourceElem.IsSplitter)
            loopE.launchRay(oParentRay.Intensity, oParentRay.RayColor, oParentRay.ParentEmitter);
          else
            _oSourceElem.ReactToRay(oParentRay.ParentEmitter);
        }
        else
        {
          loopE.launchRay();
        }
        //Why break here ? Answer : because only one element can be dragged
        break;

      }
        
    }
  }

  public static void ComputeRays(LightSignal _oRay)
  {
    // Parent and emitter are read before cleanLevelFromRay destroys the ray.
    LightSignal oParentRay = _oRay.ParentRay;
    Emitter oParentEmitter = _oRay.ParentEmitter;
    cleanLevelFromRay(_oRay);
    
    if(oParentRay != null)
    {
      if(oParentEmitter.Father.IsSplitter)
        oParentEmitter.launchRay(oParentRay.Intensity, oParentRay.RayColor, oParentRay.ParentEmitter);
      else
        oParentEmitter.Father.ReactToRay(oParentRay.ParentEmitter);
    }
    else
    {
      oParentEmitter.launchRay();
    }
  }


  public void victory()
  {
    // Started by name, so the coroutine must stay an IEnumerator called doVictory.
    StartCoroutine("doVictory");
  }

  public IEnumerator doVictory()
  {	
		// Input is blocked during the finish zoom and the 1.25 s wait, then re-enabled once the
		// end HUD is shown.
		GlobalVariables.inputManager.InputEnabled = false;
		GlobalVariables.feedbackManager.prepareFinishZoom();
		
		yield return new WaitForSeconds(1.25f);

    HUDManager oHudManager = GlobalVariables.HUDManager;
    oHudManager.CurrentHUDDisplayed = eHUDType.LevelEnd;
    ((HUDLevelEnd)GlobalVariables.HUDManager.HUDS[eHUDType.LevelEnd]).initDetails();
		GlobalVariables.inputManager.InputEnabled = true;
    HUDLevelEnd oLevelEnd = (HUDLevelEnd)oHudManager.HUDS[eHUDType.LevelEnd];

    oLevelEnd.IsVictory = true;

    int iScore = Score;
    if(iScore > CurrentLevel.BestScore)
    {
      CurrentLevel.BestScore = iScore;
      oLevelEnd.IsHighScore = true;
    }
    else
    {
       oLevelEnd.IsHighScore = false;
    }

    // Victory always sets the first star; the second needs the score to reach BonusScore, so with
    // BonusScore 500 a score of 520 sets it.
    CurrentLevel.Stars[0] = 1;

    if(iScore >= CurrentLevel.BonusScore)
      CurrentLevel.Stars[1] = 1;

    // Saved with a flush, so the result reaches storage at once.
    GlobalVariables.saveManager.saveLevel(CurrentLevel, true);

  }

  public void failure()
  {
    HUDManager oHudManager = GlobalVariables.HUDManager;
    
    // Failures reported while the pack selection screen is shown are ignored.
    if(oHudManager.CurrentHUDDisplayed == eHUDType.SelectPack)
      return;

    Debug.Log("Failure...");
    oHudManager.CurrentHUDDisplayed = eHUDType.LevelEnd;
    ((HUDLevelEnd)oHudManager.HUDS[eHUDType.LevelEnd]).initDetails();
    
    int iScore = Score;
    // A better score is kept even on failure, but no star or high-score flag is set.
    if(iScore > CurrentLevel.BestScore)
    {
      CurrentLevel.BestScore = iScore;
    }

    GlobalVariables.saveManager.saveLevel(CurrentLevel, true);

    HUDLevelEnd oLevelEnd = (HUDLevelEnd)oHudManager.HUDS[eHUDType.LevelEnd];
    oLevelEnd.IsVictory = false;
  }

  public void firstRay()
  {
    // One event requiring all conditions: a None condition, one object condition per element type
    // except Dampener, Hole and SplitMirror, one colour and one crossing condition per colour
    // except white, and a wall condition. The same Condition objects are kept in the score fields,
    // so their CurrentScore feeds Score.
    GameEvent oScoreEvent = new GameEvent();
    oScoreEvent.RequireAll = true;
    oScoreEvent.ConditionList.Add(new Condition(eEventConditionType.None, 0, 0, new List<int>()));

    foreach (eElemType iterType in Enum.GetValues(typeof(eElemType)))
    {
      if (iterType != eElemType.Dampener && iterType != eElemType.Hole && iterType != eElemType.SplitMirror)
      {
        Condition condition = new Condition(eEventConditionType.ScoreObject, 0, 0, new List<int>() { (int)iterType });
        oScoreEvent.ConditionList.Add(condition);
        objects.Add(condition);
      }
    }

    foreach (eColor iterColor in Enum.GetValues(typeof(eColor)))
    {
      if (iterColor != eColor.white)
      {
        Condition condition = new Condition(eEventConditionType.ScoreColor, 0, 0, new List<int>() { (int)iterColor });
        oScoreEvent.ConditionList.Add(condition);
        colors.Add(condition);
      }
    }

    foreach (eColor iterColor in Enum.GetValues(typeof(eColor)))
    {
      if (iterColor != eColor.white)
      {
        Condition condition = new Condition(eEventConditionType.ScoreCrossing, 0, 0, new List<int>() { (int)iterColor });
        oScoreEvent.ConditionList.Add(condition);
        // The multicolour count scores as multi-crossing. Other colours score as single
        // crossings.
        if (iterColor != eColor.multicolor)
        {
          crossings.Add(condition);
        }
        else
        {
          multiCross = condition;
        }
      }
    }

    Condition oWallCondition = new Condition(eEventConditionType.ScoreWall, 0, 0, new List<int>());
    oScoreEvent.ConditionList.Add(oWallCondition);
    wall = oWallCondition;

    GlobalVariables.eventManager.addEvent(oScoreEvent);
    // The full cast runs only after the score event is registered.
    LevelManager.ComputeRays();
  }
}
