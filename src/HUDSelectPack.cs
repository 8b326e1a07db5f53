/*
 * Draws a rotating wheel of pack icons with lock marks, a total badge count and a back button, and
 * lets the player turn it to choose a pack. RotatingAngle is set from outside this class; while it
 * is non-zero, each doWindow call turns m_fWheelAngle by that amount. OnReleaseWheel then moves
 * the selection one slot forward or back and sets the angle the wheel settles to. Pack i's slot
 * angle is i*fPackageAnglePart + fHalfPart, and when m_fWheelAngle equals that angle the pack's
 * icon is drawn unrotated at the label position.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDSelectPack : HUDBase {
	Rect m_rWheelBase;
	Rect[] m_arWheelLabels;
	Rect m_rLock;
	Rect m_rBackButton;
	Rect m_rScoreGroup;
	Rect m_rScoreLabel;
	Rect m_rBadge;

	GUIStyle m_EmptyStyle;
	GUIStyle m_BackButtonStyle;
	
	Texture2D m_tWheelAlphaCover;
	Texture2D m_tWheelCover;
	Texture2D m_tWheel;
	Texture2D m_tBadge;
	Texture2D m_tLock;
	Texture2D[] m_tPackagesTextures;
	
	int m_iBadgesNumber;
	
	float  m_fWheelAngle;
	float m_fWantedAngle;
	Vector2 m_vWheelPivot;
	float m_fWheelSize;
	
	float m_Scale;
	Matrix4x4 m_mWheelOffsetMatrix;
	
	/// <summary>
	/// Index of the pack whose slot the wheel settles on; only OnReleaseWheel changes it, by one
	/// step with wrap-around.
	/// </summary>
	int iSelectedPackageIndex;
	int iTmpSelectedPackageIndex;
	int iPackageNumber;
	float fPackageAnglePart;
	float fHalfPart;
	
	/// <summary>
	/// Cleared once a turn exceeds 0.2 degrees in one call, so a spin does not also count as a
	/// click; OnReleaseWheel sets it again.
	/// </summary>
	bool m_bCanSelect;
	
	/// <summary>
	/// Angle the wheel eases toward when no rotation is pending; it is always a slot centre.
	/// </summary>
	float fTargetAngleAfterRelease;
	/// <summary>
	/// Sign of the last non-zero rotation, +1 or -1, which sets the direction OnReleaseWheel steps
	/// in.
	/// </summary>
	float m_fLastRotateSign;
	
	float m_fRotatingAngle;
	public float RotatingAngle {
		get { return m_fRotatingAngle; }
		set { m_fRotatingAngle = value; }
	}
	
	public HUDSelectPack() {
		m_eType = eHUDType.SelectPack;
		m_fRotatingAngle = 0f;
		m_Scale = 2.2f;
		m_vWheelPivot = new Vector2(Screen.width * .05f, Screen.height * .2f);
		m_fWheelSize = Screen.height * .6f;
		
		// initStyles sizes its texture array from this count, so this assignment must come before
		// that call.
		iPackageNumber = GlobalVariables.gameManager.Packages.Count;
		
		initStyles ();
		// The offset below reads m_rWheelBase, which initRectangles sets, so this call must come
		// first.
		initRectangles ();
		
		// The translation puts the scaled wheel centre on the pivot: m_Scale*(m_fWheelSize/2) +
		// fOffsetX = m_vWheelPivot.x when m_rWheelBase.x is 0.
		float fOffsetX = -m_Scale*(m_rWheelBase.x + m_fWheelSize/2) + m_vWheelPivot.x;
		float fOffsetY = -m_Scale*(m_rWheelBase.y + m_fWheelSize/2) + m_vWheelPivot.y;
		m_mWheelOffsetMatrix = Matrix4x4.TRS(new Vector3(fOffsetX, fOffsetY, 1),
											Quaternion.identity,
											new Vector3(m_Scale, m_Scale, 1));
		
		// With 7 packs the slot is 51.43 degrees.
		fPackageAnglePart = 360f/iPackageNumber;
		fTargetAngleAfterRelease = fHalfPart = fPackageAnglePart/2;
		// The wheel starts a quarter slot in (12.86 degrees for 7 packs) while the target is half
		// a slot (25.71), so it eases onto pack 0 once the player is not interacting.
		m_fWheelAngle = fHalfPart/2;
		m_fRotatingAngle = 0f;
		m_fLastRotateSign = 1f;
		
		m_bCanSelect = true;
		
		// The badge total is summed only once, here, and is not refreshed anywhere in this class.
		for (int i=0; i<GlobalVariables.gameManager.Packages.Count; ++i)
		{
			Package p = GlobalVariables.gameManager.Packages[i];
			m_iBadgesNumber += p.getBadgesNumber();
		}
	}
	
	public override void initStyles() {
		base.initStyles();
		IDictionary<string, Texture2D> dic = GlobalVariables.resourcesLoader.m_dicTextures;
		
		m_BackButtonStyle = new GUIStyle();
		m_BackButtonStyle.normal.background = dic["UI_btn_previous"];
		m_BackButtonStyle.active.background = dic["UI_btn_previous_on"];
		
		m_tWheel = dic["UI_wheel_mobile"];
		m_tWheelCover = dic["UI_wheel_fixed"];
		m_tWheelAlphaCover = dic["UI_wheel_fixed_alpha"];
		m_tLock = dic["UI_cadenas"];
		
		m_EmptyStyle = new GUIStyle();
		
		m_tPackagesTextures = new Texture2D[iPackageNumber];
		for (int i=0; i<iPackageNumber; ++i) {
			// Texture keys are numbered from 1, so pack 0 uses UI_pack01; the indexer throws
			// KeyNotFoundException when a key is absent.
			m_tPackagesTextures[i] = dic["UI_pack0" + (i+1)];
		}
		
		m_tBadge = dic["UI_badge_on"];
	}
	
	void initRectangles() {
		float screen_width = fNativeScreenWidth;
		float screen_height = fNativeScreenHeight;
		float ratio = fRealRatio / fNativeRatio;
		
		m_rWheelBase = new Rect(0.0f, 0.0f, m_fWheelSize, m_fWheelSize);
		m_arWheelLabels = new Rect[GlobalVariables.gameManager.Packages.Count];
		
		// Only entry 0 is filled. Every pack icon is drawn in this one rectangle and moved to its
		// place by rotation.
		m_arWheelLabels[0] = new Rect(m_rWheelBase.x + .55f*m_fWheelSize, 
		                              m_rWheelBase.y + .55f*m_fWheelSize,
		                              m_fWheelSize/5f, m_fWheelSize/5f);
		
		m_rLock = new Rect(m_rWheelBase.x + .6f*m_fWheelSize, 
		                   m_rWheelBase.y + .58f*m_fWheelSize,
		                   m_fWheelSize/5f, m_fWheelSize/5f);
		
		// l'endroit où on affiche le score
		m_rScoreGroup = new Rect(0.0f, screen_height - screen_height/7f, screen_width, screen_height/7f);
		
		// bouton retour
		float retour_width = (fBasicButtonSize)*1.3f;
		float retour_height = retour_width*ratio;
		// The button hangs off the bottom-left corner: a quarter of its width lies left of x=0 and
		// a quarter of its height lies below the screen.
		m_rBackButton = new Rect(-retour_width*0.25f, screen_height-retour_height*0.75f, retour_width, retour_height);
		
		// badge
		float badgeWidth = screen_width*0.28f*0.3f*1.5f;
		float badgeHeight = badgeWidth*ratio;
		// Coordinates are relative to the score group; screen_height/7/2 is the middle of the
		// group's height, so the badge is centred vertically at the group's right edge.
		m_rBadge = new Rect(screen_width - badgeWidth, screen_height/7f/2f - badgeHeight/2, badgeWidth, badgeHeight);
		
		// label
		float labelWidth = screen_width - badgeWidth - retour_width*0.75f;
		float labelHeight = screen_height/7f;
		m_rScoreLabel = new Rect(fBasicButtonSize, 0.0f, labelWidth, labelHeight);
	}
	
	public override void doWindow(int windowID) {
		
		Matrix4x4 matBackup = GUI.matrix;
		// Wheel drawing uses the offset matrix; matBackup is restored before the score and the
		// back button.
		GUI.matrix = m_mWheelOffsetMatrix;
		
		// The wheel is drawn rotated, the rotation is undone to draw the fixed cover, and then it
		// is reapplied so the icons turn with the wheel.
		GUIUtility.RotateAroundPivot(m_fWheelAngle, m_vWheelPivot);
		
		GUI.DrawTexture(m_rWheelBase, m_tWheel);
		
		GUIUtility.RotateAroundPivot(-m_fWheelAngle, m_vWheelPivot);
		GUI.DrawTexture(m_rWheelBase, m_tWheelCover);
		
		GUIUtility.RotateAroundPivot(m_fWheelAngle, m_vWheelPivot);
		
		for (int i=0; i<iPackageNumber; ++i) {
			
			// Pack i's net rotation is m_fWheelAngle minus this angle; with 7 packs and the wheel
			// at 77.14, pack 1 gets 0 and appears at the label position.
			float fPackageCurrentAngle = i * fPackageAnglePart + fHalfPart;
			GUIUtility.RotateAroundPivot(-fPackageCurrentAngle, m_vWheelPivot);

			bool bLocked = GlobalVariables.gameManager.Packages[i].Locked;
			
			// GUI.Button comes first so every icon is drawn. A click on any icon opens the pack at
			// iSelectedPackageIndex, and only if that pack is unlocked and m_bCanSelect is set.
			if (GUI.Button(m_arWheelLabels[0], m_tPackagesTextures[i], m_EmptyStyle)
			    && m_bCanSelect && !GlobalVariables.gameManager.Packages[iSelectedPackageIndex].Locked) {
				
				GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
				
				GameManager gm = GlobalVariables.gameManager;
				Package p = gm.Packages[iSelectedPackageIndex];
				gm.SelectedPackage = p;
				GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.SelectLevel;
			}
			if (bLocked)
				GUI.DrawTexture(m_rLock, m_tLock);
			
			// Undoing the per-pack rotation makes each iteration start again from the wheel
			// rotation alone.
			GUIUtility.RotateAroundPivot(fPackageCurrentAngle, m_vWheelPivot);
		}
		
		// Removing the wheel rotation keeps the alpha cover fixed on top of the icons.
		GUIUtility.RotateAroundPivot(-m_fWheelAngle, m_vWheelPivot);
		GUI.DrawTexture(m_rWheelBase, m_tWheelAlphaCover);
		
		GUI.matrix = matBackup;
		
		
		/* Score display */
		GUI.BeginGroup(m_rScoreGroup);
		{
			drawLabelWithBorder(m_rScoreLabel, "TOTAL : " + m_iBadgesNumber, TextAnchor.MiddleRight);
			
			GUI.DrawTexture(m_rBadge, m_tBadge);
		}
		GUI.EndGroup();

		if (GUI.Button(m_rBackButton, string.Empty, m_BackButtonStyle)) {
			
			GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.MainMenu;
			GlobalVariables.HUDManager.PlayerInteractingWithHUD = false;
			GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
		}
		
		if(m_fRotatingAngle != 0f) {
			m_fWantedAngle = m_fWheelAngle + m_fRotatingAngle;
			
			// LerpAngle clamps its factor to 1, so once deltaTime reaches 0.05 the wheel moves the
			// full m_fRotatingAngle in one call.
			m_fWheelAngle = Mathf.LerpAngle(m_fWheelAngle, m_fWantedAngle, Time.deltaTime*20);
			
			m_fLastRotateSign = Mathf.Sign(m_fRotatingAngle);
			
			if (Mathf.Abs(m_fRotatingAngle) > .2f) {
				m_bCanSelect = false;
			}
		} else if(!m_oHUDManager.PlayerInteractingWithHUD &&
			      (Mathf.Abs(fTargetAngleAfterRelease - m_fWheelAngle) > .1)) {
			// Settling uses the slower factor deltaTime and stops once the wheel is within 0.1
			// degrees of the target.
			m_fWheelAngle = Mathf.LerpAngle(m_fWheelAngle, fTargetAngleAfterRelease, Time.deltaTime);
		}
		
	}
	
	public void OnReleaseWheel() {
		
		// Example with 7 packs and pack 0 selected: the target is 25.71, and a wheel at 50 is
		// 24.29 off, which is more than 15, so the selection steps.
		if(Mathf.Abs(Mathf.Repeat(m_fWheelAngle, 360f) - iSelectedPackageIndex*fPackageAnglePart - fHalfPart) > 15f) {
		
			// The selection moves one slot in the last turn direction however far the wheel went;
			// RoundToInt of ±1 gives ±1.
			iTmpSelectedPackageIndex = iSelectedPackageIndex + Mathf.RoundToInt(m_fLastRotateSign);
			
			// Stepping back from pack 0 wraps to the last pack, and stepping past the last pack
			// wraps to 0.
			if (iTmpSelectedPackageIndex < 0) {
				iTmpSelectedPackageIndex = iPackageNumber - 1;
			} else if (iTmpSelectedPackageIndex >= iPackageNumber) {
				iTmpSelectedPackageIndex = 0;
			}
		} else { 
		
			iTmpSelectedPackageIndex = iSelectedPackageIndex;
		}
			
		fTargetAngleAfterRelease = iTmpSelectedPackageIndex*fPackageAnglePart + fHalfPart;
				
		m_bCanSelect = true;
		// Clearing the rotation passes control in doWindow to the settling branch.
		m_fRotatingAngle = 0f;
		m_fLastRotateSign = 1f;
		iSelectedPackageIndex = iTmpSelectedPackageIndex;
	}
	
}
