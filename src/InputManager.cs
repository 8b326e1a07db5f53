/*
 * Turns mouse or touch input into game actions each frame. A press on the board picks up a movable
 * element, starts rotating a rotatable one, or enters scroll mode; holding the button then drags,
 * rotates or pans the camera, and releasing ends whichever action was active. While the in-game
 * HUD is under the pointer or already in use, or the pack selection screen is shown, input goes to
 * the HUD handler instead, which turns the selection wheel or the camera zoom. State carried
 * between frames lives in the mode flags, DraggedElement, RotatedElement, ScrollStartPoint, and
 * the screen depth and offset captured when a touch begins.
 */
using UnityEngine;

public class InputManager : Persistant
{
  // ===========================================================
  // ATTRIBUTES
  // ===========================================================
  private Vector3 m_vScreenPoint;
  /// <summary>
  /// World offset between the element and the point where it was grabbed, added while dragging so
  /// the element does not jump to sit under the cursor.
  /// </summary>
  private Vector3 m_vOffset;
  private SqNeutral m_oTargetSquare;
  // ===========================================================
  // PROPERTIES
  // =========================================================
  public GameObject SelectedElement { get; set; }
  public bool InputEnabled { get; set; }
  public bool IsOverHUD { get; set; }
  public bool ScrollMode { get; set; }
  public bool AnalogRotation { get; set; }
  public ElemBasics DraggedElement { get; set; }
  public ElemBasics RotatedElement { get; set; }
  public Vector3 ScrollStartPoint { get; set; }
  public HUDManager HudManager { get { return GlobalVariables.HUDManager; } }
  /// <summary>
  /// Setting a different square puts the shared material back on the old one and tints the new one
  /// light grey; setting the same square again does nothing.
  /// </summary>
  public SqNeutral TargetSquare
  {
    get
    {
      return m_oTargetSquare;
    }
    set
    {
      if (m_oTargetSquare != value)
      {
        if(m_oTargetSquare != null)
          m_oTargetSquare.renderer.material = SqNeutral.m_matShared;
        
        m_oTargetSquare = value;

        if (value != null)
          value.renderer.material.color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
      }

    }
  }

  // ===========================================================
  // CLASS FUNCTIONS
  // ===========================================================
  // Use this for initialization
  void Start ()
  {
    TargetSquare = null;
    SelectedElement = null;
    InputEnabled = true;
    IsOverHUD = false;
    DraggedElement = null;
    m_vScreenPoint = Vector3.zero;
    m_vOffset = Vector3.zero;
    GlobalVariables.audioManager.playSound(eSoundsType.Victory, audio);
    // Any previously registered input manager is destroyed, so this instance alone is reached
    // through GlobalVariables.
    if (GlobalVariables.inputManager != null)
      Destroy(GlobalVariables.inputManager.gameObject);

    GlobalVariables.inputManager = this;
  }

  // Update is called once per frame
  void Update ()
  {
    // With input disabled, as doVictory does during the finish zoom, nothing is read, keyboard
    // included.
    if (!InputEnabled)
      return;

    if(Input.anyKeyDown)
      onKeyboardInput();

    // HUD routing is checked only when no scroll or drag is under way, so a board gesture that
    // passes over the HUD keeps going to the board.
    if (!ScrollMode && !DraggedElement)
    {
      eHUDType eCurrentHud = HudManager.CurrentHUDDisplayed;


      if (eCurrentHud == eHUDType.InGame)
      {
        // In game the HUD takes the input if it is already being used or the pointer is over it;
        // otherwise control falls through to board input.
        if (HudManager.PlayerInteractingWithHUD || HudManager.IsScreenPointOverGUI(Input.mousePosition.x, Input.mousePosition.y))
        {
          onMenuMouseInput();
          return;
        }
      }
      else if (eCurrentHud == eHUDType.SelectPack)
      {
        onMenuMouseInput();
        return;
      }
      else if (eCurrentHud != eHUDType.InGame)
      {
        return;
      }
    }

    // On mobile, board input is read only while a finger is down; it relies on Unity reporting the
    // touch as the mouse position and mouse button 0.
    if (GameManager.Platform == ePlatformCategoryType.Mobile)
    {
      if(Input.touchCount > 0)
        onMouseInput();

    }
    else
    {
      onMouseInput();
    }
  }
  /*
   * Données : Vector3 screenPoint
   * Resultat : Met a jour la position de l'élément selectionné
   * effectue l'ombraged de l'élément
   * */
  private void dragElement(ElemBasics _eb, float _x, float _y)
  {
    // The cursor is unprojected at the depth captured on touch, so the world point lies at the
    // element's distance from the camera; adding the grab offset keeps the element where it was
    // grabbed.
    Vector3 cursorPoint = new Vector3 (_x, _y, m_vScreenPoint.z);
    Vector3 cursorPos = Camera.main.ScreenToWorldPoint (cursorPoint) + m_vOffset;
    Map oMap = LevelManager.CurrentLevel.LevelMap;
    // Clamping keeps the rounded indices below inside the grid: with Width 8, x stays within 0..7
    // and 6.6 rounds to square 7.
    cursorPos.x = Mathf.Clamp(cursorPos.x, 0, oMap.Width - 1);
    cursorPos.z = Mathf.Clamp (cursorPos.z, 0, oMap.Length - 1);

    // Height is kept from the element's own Y, so only x and z follow the cursor.
    _eb.transform.position = new Vector3(cursorPos.x, _eb.Y, cursorPos.z);


    int iNewSqX = Mathf.RoundToInt (cursorPos.x);
    int iNewSqZ = Mathf.RoundToInt (cursorPos.z);
    SqNeutral sqTarget = oMap.Grid[iNewSqX,iNewSqZ];

    // Only empty squares become the target; over an occupied square the last empty square reached
    // stays the target.
    if (sqTarget.Empty)
      TargetSquare = sqTarget;

  }

  private void rotateElement(ElemBasics _eb, float _x, float _y)
  {
    Vector3 cursorPoint = new Vector3(_x, _y, m_vScreenPoint.z);
    Vector3 cursorPos = Camera.main.ScreenToWorldPoint(cursorPoint);

    float fDistanceFromElem = Vector3.Distance(cursorPos, _eb.transform.position);
    // More than 1.5 world units from the element the rotation follows the cursor freely; closer
    // in, it turns in 45-degree steps.
    AnalogRotation = (fDistanceFromElem > 1.5) ? true : false;
    Vector3 normalized = Vector3.Normalize( cursorPos - _eb.transform.position);
		
    // Signed angle in radians between the cursor direction and the element's current facing, both
    // taken in the x-z plane.
    float angle = Mathf.Atan2(normalized.z,normalized.x) -
      Mathf.Atan2(_eb.transform.forward.z, _eb.transform.forward.x);
    int iAngle = Mathf.RoundToInt(angle * Mathf.Rad2Deg);

    if(AnalogRotation)
    {
      _eb.transform.forward = normalized;

    }
    else if(Mathf.Abs(iAngle) >= 45)
    {

      // Once the cursor is at least 45 degrees off the facing, the element faces it and the yaw
      // snaps to a multiple of 45: yaw 100 gives fRest 10 and fToAdd 35, not under 22.5, so the
      // target is 90; yaw 130 gives fRest 40 and fToAdd 5, so the target is 135.
      _eb.transform.forward = normalized;
      float fRest = _eb.transform.eulerAngles.y % 45;
      float fToAdd = 45 - fRest;
      int iAngleTarget;
      if(fToAdd < 22.5f)
        iAngleTarget = Mathf.RoundToInt(_eb.transform.eulerAngles.y + fToAdd);
      else
        iAngleTarget = Mathf.RoundToInt(_eb.transform.eulerAngles.y - fRest);


      // Pitch and roll are reset to zero along with the snapped yaw.
      _eb.transform.eulerAngles = new Vector3(0, iAngleTarget, 0);
    }

	}
  /*
   * Releases the selected element if a target square is set
   * */
  private void releaseElement()
  {
    // Without a target square the element's release call is skipped; the highlight is cleared
    // either way. SelectedElement is the element that beginElementTouch resolved.
    if(TargetSquare)
    {
      ElemBasics oElem = SelectedElement.GetComponent<ElemBasics>();
      oElem.releaseElement();
    }

    TargetSquare = null;
  }

  private void beginElementTouch(float _x, float _y)
  {   
    // The raycast can hit a square, a receiver or an element; squares and receivers are resolved
    // to their element before deciding what the touch does.
    SqNeutral oTouchedBasicSquare = SelectedElement.GetComponent<SqNeutral>();

    if(oTouchedBasicSquare)
    {
      if(oTouchedBasicSquare.Elem)
      {
        SelectedElement = oTouchedBasicSquare.Elem.gameObject;
      }
      else
      {
        // Touching an empty square starts a scroll and clears temporary feedback, leaving the
        // selection null.
        setScrollMode();
        GlobalVariables.feedbackManager.stopAnyTempFeedback();

        return;
      }
    }
    else
    {
     Receiver oReceiver = SelectedElement.GetComponent<Receiver>();

      if(oReceiver)
      {
        SelectedElement = oReceiver.Father.gameObject;
      }
    }


    ElemBasics oTouchedTransparentElem = SelectedElement.GetComponent<ElemBasics>();

    if(oTouchedTransparentElem)
    {
      GlobalVariables.feedbackManager.selectedElemToFeedback(oTouchedTransparentElem);

      // Mobility is tested first, so an element that is both movable and rotatable is dragged, not
      // rotated.
      if(oTouchedTransparentElem.IsMobile)
      {


        // Depth and grab offset are captured for dragElement, and the element's current square
        // starts as the target, so a release without movement still has one.
        m_vScreenPoint = Camera.main.WorldToScreenPoint(SelectedElement.transform.position);
        m_vOffset = SelectedElement.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(_x, _y, m_vScreenPoint.z));

        TargetSquare = oTouchedTransparentElem.LinkedSquare;
        oTouchedTransparentElem.takeElement();
        DraggedElement = oTouchedTransparentElem;

      }
      else if(oTouchedTransparentElem.CanRotate)
      {
        // Rotation needs only the depth; the element's HUD stays shown until the button is
        // released.
        m_vScreenPoint = Camera.main.WorldToScreenPoint(SelectedElement.transform.position);
        RotatedElement = oTouchedTransparentElem;
        oTouchedTransparentElem.showElementHUD(true);
      }
      else
      {
        setScrollMode();
      }
    }
    else
    {
      setScrollMode();
    }
  }
  

  private void setScrollMode()
  {
    ScrollMode = true;
    // Panning is measured from this pointer position, and the selection is dropped.
    ScrollStartPoint = Input.mousePosition;
    SelectedElement = null;
  }

  private void onKeyboardInput()
  {
    // Escape quits the application; this is checked only on frames where some key went down.
    if(Input.GetKey(KeyCode.Escape))
      Application.Quit();

  }

  private void onMouseInput()
  {
    float fX = Input.mousePosition.x;
    float fY = Input.mousePosition.y;

    if(Input.GetMouseButtonDown(0))
    {
      HUDManager oHudManager = HudManager;
      // A press over the HUD is recorded in IsOverHUD and otherwise ignored by the board.
      IsOverHUD = (oHudManager != null) ? oHudManager.IsScreenPointOverGUI(fX, fY) : false;

      if(IsOverHUD)
        return;

      GameObject refElement = getElementOnPoint(fX, fY);
      
      if(refElement)
      {
        SelectedElement = refElement;
        beginElementTouch(fX, fY);
      }
      else
      {
        setScrollMode();
      }
    }
    else if(Input.GetMouseButton(0))
    {

      //move map
      if (ScrollMode)
      {
        
        CameraManager oCamManager = GlobalVariables.cameraManager;
        // Pointer motion since the last frame, divided by the scroll factor, moves the camera
        // opposite to the drag, with screen y mapped to world z; resetting the start point each
        // frame keeps the motion incremental.
        Vector3 vToAdd = (ScrollStartPoint - Input.mousePosition) / GlobalVariables.fScrollFactor;
        ScrollStartPoint = Input.mousePosition;

        Map oMap = LevelManager.CurrentLevel.LevelMap;
        Vector3 vCamPos = oCamManager.transform.position;

        // Camera x and z are kept one square inside the map edges: with Width 10, x stays within
        // 1..8.
        oCamManager.transform.position = new Vector3(Mathf.Clamp(vCamPos.x + vToAdd.x, 1, oMap.Width - 2), vCamPos.y, Mathf.Clamp(vCamPos.z + vToAdd.y, 1, oMap.Length - 2));
      }
      else if(DraggedElement)
      {
        dragElement(DraggedElement, fX, fY);
      }
      else if(RotatedElement)
      {
        rotateElement(RotatedElement, fX, fY);
      }
    }
    else if(Input.GetMouseButtonUp(0))
    {
      if(DraggedElement)
      {
        releaseElement();
        DraggedElement = null;
      }
      else if(RotatedElement)
      {
        // After a rotation the element is handed to LevelManager and a recompute is flagged;
        // LevelManager.Update carries it out on its next frame.
        LevelManager.DraggedElem = RotatedElement;
        GlobalVariables.levelManager.NeedToRecomputeRays = true;
        RotatedElement.showElementHUD(false);
        RotatedElement = null;
      }
          
      // Every release ends scroll mode, whatever the press started.
      ScrollStartPoint = Vector3.zero;
      ScrollMode = false;
    }

  }



  private void onMenuMouseInput()
  {
    HUDManager oHuds = HudManager;
    eHUDType eCurrentHud = oHuds.CurrentHUDDisplayed;

    // On the pack selection screen dragging turns the wheel: speed is the pointer travel since the
    // last frame divided by 10, negative when moving up, so 30 pixels upward gives -3.
    if (eCurrentHud == eHUDType.SelectPack)
    {
      float fY = Input.mousePosition.y;
      HUDSelectPack oHud = (HUDSelectPack)oHuds.HUDS[eHUDType.SelectPack];
      if (Input.GetMouseButtonDown(0))
      {
        ScrollStartPoint = Input.mousePosition;
        oHuds.PlayerInteractingWithHUD = true;
      }
      else if (Input.GetMouseButton(0))
      {
        float fRotSpeed = Vector3.Distance(ScrollStartPoint, Input.mousePosition);

        oHud.RotatingAngle = (fY > ScrollStartPoint.y) ? -(fRotSpeed / 10) : fRotSpeed / 10;
        ScrollStartPoint = Input.mousePosition;
      }
      else if (Input.GetMouseButtonUp(0))
      {
        ScrollStartPoint = Vector3.zero;

        // OnReleaseWheel runs only if the press was taken by the HUD.
        if (oHuds.PlayerInteractingWithHUD)
        {
          oHuds.PlayerInteractingWithHUD = false;
          ((HUDSelectPack)oHuds.HUDS[eHUDType.SelectPack]).OnReleaseWheel();
        }
      }
    }
    else
    {

      // In game, a scroll or drag already under way keeps the HUD from reacting.
      if(ScrollMode || DraggedElement)
        return;

      float fX = Input.mousePosition.x;
      HUDInGame oHud = (HUDInGame)oHuds.HUDS[eHUDType.InGame];
      if (Input.GetMouseButtonDown(0))
      {
        ScrollStartPoint = Input.mousePosition;
        oHuds.PlayerInteractingWithHUD = true;
      }
      else if (Input.GetMouseButton(0))
      {
        float fRotSpeed = Vector3.Distance(ScrollStartPoint, Input.mousePosition);
        // The sign follows horizontal direction: 45 pixels of travel to the left gives -3, to the
        // right gives 3.
        fRotSpeed /= (fX > ScrollStartPoint.x) ? 15 : -15;

        CameraManager oCamManager = GlobalVariables.cameraManager;
        // At a zoom limit the rotation is refused before the start point is updated, so the next
        // frame measures from the older position.
        if((fRotSpeed > 0 && oCamManager.MaxZoom == oCamManager.CurrentZoom) || (fRotSpeed < 0 && oCamManager.MinZoom == oCamManager.CurrentZoom))
          return;
        oHud.RotatingAngle = fRotSpeed;

        ScrollStartPoint = Input.mousePosition;
      }
      else if (Input.GetMouseButtonUp(0))
      {
        ScrollStartPoint = Vector3.zero;
        // Release stops the HUD rotation and hands input back to the board.
        oHud.RotatingAngle = 0.0f;
        oHuds.PlayerInteractingWithHUD = false;
      }
    }
  }


  /*
   * Returns the game object hit on the given point, or null
   * Data : 2D point on screen 
   * */
  private GameObject getElementOnPoint(float _x, float _y)
  {
    // Casts up to 1000 units from the camera through the screen point and returns the first object
    // hit; ScreenPointToRay ignores the z of 0.
    Ray ray = Camera.main.ScreenPointToRay(new Vector3(_x,_y,0));
    
    RaycastHit hit = new RaycastHit();

    if (Physics.Raycast(ray, out hit, 1000))
    {
      return hit.collider.gameObject;
    }

    return null;
  }


}
