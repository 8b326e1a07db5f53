/*
 * Runs the level-end screen: it shows the level number and three badges, then counts the score up
 * one scoring row at a time before enabling the menu, retry and next buttons. initDetails builds
 * the list of rows from the level manager's conditions and the global point tables. updateScoring
 * is called per frame and steps a timer through each row, loading its icon, coefficient and
 * partial score. doWindow draws whatever those flags allow and shows the counted total plus the
 * partial being printed. A negative timer marks the count as finished, and a tap during the count
 * sets EscapeScoring so the next update jumps to the level manager's final score.
 */
using System.Collections.Generic;
using UnityEngine;

public class HUDLevelEnd : HUDBase {
	private bool m_bVictory;
    private bool m_bHighScore;
    private GUIStyle m_PanelGroupStyle;
    private GUIStyle m_LabelBlueStyle;
    private GUIStyle m_oScoreBackgroundStyle;
    private GUIStyle m_oNewBestScoreIcon;
    private GUIStyle m_oRetryButtonStyle;
    private GUIStyle m_oNextButtonStyle;
    private GUIStyle m_oMenuButtonStyle;
    private Rect m_rPanel;
    private Rect m_rBottomGroup;
    private Rect m_rMenuButton;
    private Rect m_rRetryButton;
    private Rect m_rNextButton;
    private Rect m_rTitleBox;    
    private Rect m_rTitleRect;
    private Rect m_rBadge1;
    private Rect m_rBadge2;
    private Rect m_rBadge3;
    private Rect m_rScoreBox;
    private Rect m_rScoreSubBox;
    private Rect m_rNewBestScoreIcon;
    private Rect m_rScoreLabel;
    private Rect m_rScoreNumberLabel;
    private Texture2D m_StarBlueOn;
    private Texture2D m_StarBlueOff;
    private Texture2D m_StarGreenOn;
    private Texture2D m_StarGreenOff;
    private Texture2D m_StarYellowOn;
    private Texture2D m_StarYellowOff;
    private Texture2D m_icoTex;   //icona dell'oggetto da mostrare in classifica (oggetto, colore, +, x)
    private Texture2D m_icoTexBack; //textre che mostra i punteggi
    private Rect m_rScoreDetailBox;
    private Rect m_rScoreBackIco;
    private Rect m_rScoreIco;  
    private Rect m_rCoeffLabel; // +x
    private Rect m_rMultiplierLabel; // x 
    private Rect m_rValueLabel; // v
    

    /// <summary>
    /// Drives the per-row animation: it runs from 0 to 2 seconds within a row, is reset to 0 for
    /// each new row, and is set to -1 once counting is finished or skipped. Every check here uses
    /// -0.5 as the finished threshold.
    /// </summary>
    private float m_fTimer;
    /// <summary>
    /// Candidate rows in display order. Skipped colours and objects are not stored, so unused null
    /// slots can remain at the end of the array.
    /// </summary>
    private Condition[] m_Condition;
    /// <summary>
    /// Point value for each filled slot of m_Condition at the same index. Its length is the number
    /// of slots actually filled.
    /// </summary>
    private int[] m_iPoints;
    /// <summary>
    /// Holds only the rows with nonzero points and a nonzero CurrentScore, kept in m_Condition
    /// order. updateScoring walks it by m_iCondIndex.
    /// </summary>
    private List<KeyValuePair<Condition, int>> m_pairScore;
    private int m_iCondIndex; //indice nella lista di quale condizione si sta mostrando

    private int m_iPartialScore; //parziale da mostrare
    private int m_iPrintedScore; //punteggi stampati
    /// <summary>
    /// Coefficient shown for the current row, taken from the condition's CurrentScore.
    /// </summary>
    private int m_iCoeff;
    /// <summary>
    /// Sum of the rows already fully counted. The row being counted is held in m_iPrintedScore, and
    /// doWindow displays the sum of both.
    /// </summary>
    private int m_iTotalScore;
    private bool m_bShowPartial; //valore parziale da mostrare
    private bool m_bShowValue; //icona da mostrare	
    private bool m_bShowMultiplier;
    private bool m_bValuesSet; //reset


    /// <summary>
    /// Builds styles and rectangles right away, but the scoring state stays empty until initDetails
    /// runs. updateScoring reads m_pairScore, which only initDetails creates.
    /// </summary>
    public HUDLevelEnd() {
        IsVictory = false;
		IsHighScore = false;
	    EscapeScoring = false;
        m_eType = eHUDType.LevelEnd;

        initStyles();
        initRectangles();

        AudioManager oAudioManager = GlobalVariables.audioManager;
		// Starts the menu music only when the audio source is silent, so music that is already
		// playing is not restarted.
		if(!oAudioManager.audio.isPlaying)
            oAudioManager.playMusic(eSoundsType.MenuMusic);
    }


    // Properties
	public bool EscapeScoring { get; set; }
	public bool IsVictory { 
		get { return m_bVictory; }
		set { m_bVictory = value; }
	}

    public bool IsHighScore {
        get { return m_bHighScore; }
        set { m_bHighScore = value; }
    }

    //aggiornamento grafica nel caso levelend -> previous level -> next level (non si resetta mai)
    public void updateScoring() {
		// A timer below -0.5 means counting is over, and later updates change nothing.
		if(m_fTimer < -0.5f)
			return;

		// Skipping drops the partial, takes the final total straight from the level manager and
		// hides every row element. EscapeScoring is cleared so the skip is applied once.
		if(EscapeScoring) {
			m_iPrintedScore = 0;
			m_iTotalScore = GlobalVariables.levelManager.Score;
			m_bShowPartial = m_bShowValue = m_bShowMultiplier = m_bValuesSet = false;
			m_fTimer = -1f;
			EscapeScoring = false;
			return;
		}

		// Only one branch below runs per frame, checked from the latest phase to the earliest.
		// Past 2 s the row ends, past 1.5 s the full partial is printed, and past 1 s it ramps up.
		// Past 0.7 s the coefficient shows, past 0.4 s the X shows, and before that the row's
		// values are loaded once.
		m_fTimer += Time.deltaTime;
		if(m_fTimer > 2f) {
            m_iCondIndex++;
			// Clearing m_bValuesSet and zeroing the timer makes the next frame load the new row.
			// After the last row the timer goes to -1, and the last partial stays in
			// m_iPrintedScore rather than m_iTotalScore.
			if(m_iCondIndex < m_pairScore.Count) {
				m_bShowPartial = m_bShowValue = m_bShowMultiplier = m_bValuesSet = false;
				m_fTimer = 0f;
			} else {
				m_fTimer = -1f;
			}
		} else if(m_fTimer > 1.5) {
			m_iPrintedScore = m_iPartialScore;
		}else if(m_fTimer > 1f) {
			m_bShowPartial = true;
			// Ramps up over half a second: with a partial of 40 at timer 1.25, (1.25 - 1) * 2 =
			// 0.5 gives 20 printed. The score sound is requested on every frame of the ramp.
			m_iPrintedScore = (int)(m_iPartialScore * (m_fTimer-1f) * 2f);
			GlobalVariables.audioManager.playSound(eSoundsType.ScoreIncrement, m_oHUDManager.audio);
		} else if(m_fTimer > 0.7) {
			m_bShowValue = true;
		} else if(m_fTimer > 0.4) {
			m_bShowMultiplier = true;
		} else if(!m_bValuesSet) {
			//setta il valore della riga
			Condition kCurCondition = m_pairScore[m_iCondIndex].Key;

			Texture2D TexAux = null;
			switch(kCurCondition.Type) {
				case eEventConditionType.ScoreColor:
					// A negative first parameter selects the generic colour icon. Otherwise the
					// parameter indexes the per-colour textures.
					if(kCurCondition.ParameterList[0] < 0) {
						TexAux = GlobalVariables.IcoColorAnyTex;
					} else {
						TexAux = GlobalVariables.IcoColorTex[kCurCondition.ParameterList[0]];
					}
					break;
				case eEventConditionType.ScoreCrossing:
					// The combined crossing row built in initDetails has parameter -1, so it takes
					// the generic crossing icon.
					if(kCurCondition.ParameterList[0] < 0) {
						TexAux = GlobalVariables.IcoCrossAnyTex;
					} else {
						TexAux = GlobalVariables.IcoCrossTex[kCurCondition.ParameterList[0]];
					}
					break;
				case eEventConditionType.ScoreObject:
					// TryGetValue leaves TexAux null when no icon is registered for the object
					// parameter.
					GlobalVariables.IcoObjectTex.TryGetValue(kCurCondition.ParameterList[0], out TexAux);
					break;
				default:
					// Every other condition type shows the wall icon.
					TexAux = GlobalVariables.IcoWallTex;
					break;
			}

			m_icoTex = TexAux;
			m_iCoeff = kCurCondition.CurrentScore;
			// The partial is CurrentScore times the row's point value; for example, 4 items worth
			// 10 points give 40.
			m_iPartialScore = m_iCoeff * m_pairScore[m_iCondIndex].Value;

			// Folds the previous row's fully printed partial into the total before this row
			// starts. On the first row m_iPrintedScore is 0, so nothing is added.
			m_iTotalScore += m_iPrintedScore;
			m_iPrintedScore = 0;
	
			m_bValuesSet = true;
		}
	}

	/// <summary>
	/// Textures are looked up directly by key, so a missing key throws KeyNotFoundException while
	/// the HUD is being built.
	/// </summary>
	public override void initStyles() {
        IDictionary<string, Texture2D> dicTextures = GlobalVariables.resourcesLoader.m_dicTextures;
		base.initStyles();
		
		m_PanelGroupStyle = new GUIStyle();
		m_PanelGroupStyle.normal.background = dicTextures["UI_mirror2"];

		m_LabelBlueStyle = new GUIStyle();
		m_LabelBlueStyle.font = GlobalVariables.resourcesLoader.m_dicFonts["mainBig"];
		m_LabelBlueStyle.alignment = TextAnchor.MiddleCenter;
		m_LabelBlueStyle.normal.textColor = new Color(0.09f, 0.23f, 0.23f);
		
        m_oRetryButtonStyle = new GUIStyle();
        m_oRetryButtonStyle.normal.background = dicTextures["UI_btn_retry"];
        m_oRetryButtonStyle.active.background = dicTextures["UI_btn_retry_on"];
        
        m_oNextButtonStyle = new GUIStyle();
        m_oNextButtonStyle.normal.background = dicTextures["UI_btn_next"];
        m_oNextButtonStyle.active.background = dicTextures["UI_btn_next_on"];

        m_oMenuButtonStyle = new GUIStyle();
        m_oMenuButtonStyle.normal.background = dicTextures["UI_btn_quit"];
        m_oMenuButtonStyle.active.background = dicTextures["UI_btn_quit_on"];

        m_StarBlueOn = dicTextures["UI_badgeblue_on"];
		m_StarBlueOff = dicTextures["UI_badgeblue_off"];
		m_StarGreenOn = dicTextures["UI_badgegreen_on"];
		m_StarGreenOff = dicTextures["UI_badgegreen_off"];
		m_StarYellowOn = dicTextures["UI_badgeyellow_on"];
		m_StarYellowOff = dicTextures["UI_badgeyellow_off"];

        m_oScoreBackgroundStyle = new GUIStyle();
        m_oScoreBackgroundStyle.normal.background = dicTextures["UI_score"];

        m_oNewBestScoreIcon = new GUIStyle();
        m_oNewBestScoreIcon.normal.background = dicTextures["UI_bestscore"];
    }

    //inizializza le variabili per il conteggio alla creazione dell'hud
	public void initDetails() {
		// Resets the timer, row index and total so counting starts from the first row.
		m_iTotalScore = 0;
		m_fTimer = 0f;
		m_iCondIndex = 0;
		// The slots line up one-to-one with m_iPoints below; the fill order that follows is colors,
		// objects, all-crossings, multiCross, wall.
		m_Condition = new Condition[GlobalVariables.levelManager.colors.Count + GlobalVariables.levelManager.objects.Count + 3];

		//prende tutte le colonne e mantiene l'ordine (colori(escluso MixColor) | oggetti | cross | multi | wall
		int iIndex = 0;
		foreach(Condition kCondition in GlobalVariables.levelManager.colors) {
			// The multicolor row is skipped, so the color list contributes fewer entries than it holds.
			if(kCondition.ParameterList[0] == (int)eColor.multicolor) //escluso mixcolor
				continue;
			m_Condition[iIndex++] = kCondition;
		}
		foreach(Condition kCondition in GlobalVariables.levelManager.objects) {
			// Object parameters 4, 5 and 6 are skipped.
			if(kCondition.ParameterList[0] == 4 || kCondition.ParameterList[0] == 5 || kCondition.ParameterList[0] == 6) //escluso anticolor e prisma
				continue;
			m_Condition[iIndex++] = kCondition;
		}

		//non si riesce a tenere conto delle crossing singole (coeff sarebbe -1), quindi si aggiungono tutte (sia type 0 che 1) in una sola
		int iParameter1 = 0;
		int iParameter2 = 0;
		List<int> iParameterList = new List<int> { -1 };
		// Its CurrentScore is the sum over all crossing conditions, and its first parameter is -1.
		Condition kAllTypeCrossings = new Condition(eEventConditionType.ScoreCrossing, iParameter1, iParameter2, iParameterList);
		foreach(Condition kCondition in GlobalVariables.levelManager.crossings) {
			kAllTypeCrossings.CurrentScore += kCondition.CurrentScore; //per ottenere il punteggio totale corretto
		}
		m_Condition[iIndex++] = kAllTypeCrossings;

		m_Condition[iIndex++] = GlobalVariables.levelManager.multiCross;
		m_Condition[iIndex++] = GlobalVariables.levelManager.wall;


		//in questa riga dovrebbero stare le stesse condizioni di m_Condition, nella stessa posizione
		Dictionary<int,int> iElemValues = GlobalVariables.ScoreElemValues;
		Dictionary<int,int> iColorValues = GlobalVariables.ScoreColorValues;
		// A colour or object without a value gets zero points, which drops that slot from
		// m_pairScore, so its condition is never shown.
		m_iPoints = new int[iIndex];
		// Only the slots before the three fixed rows come from lookups. Colour rows use the colour
		// table and object rows the element table, both keyed by the first parameter.
		for(int i = 0; i < iIndex - 3; i++)
			(m_Condition[i].Type == eEventConditionType.ScoreColor ? iColorValues : iElemValues).TryGetValue(m_Condition[i].ParameterList[0], out m_iPoints[i]);
		// The last three filled slots are, in order, crossings, multiCross and wall, and each
		// takes its own global point value.
		m_iPoints[iIndex - 3] = GlobalVariables.ScoreCrossValue;
		m_iPoints[iIndex - 2] = GlobalVariables.ScoreMultiCrossValue;
		m_iPoints[iIndex - 1] = GlobalVariables.ScoreWallValue;

		//reset
		m_bShowPartial = m_bShowValue = m_bShowMultiplier = m_bValuesSet = false;
		m_iPartialScore = m_iPrintedScore = m_iCoeff = 0;

		m_pairScore = new List<KeyValuePair<Condition, int>>();
		for(iIndex = 0; iIndex < m_iPoints.Length; iIndex++) {
			// A row needs both a point value and a nonzero count; for example, a colour worth 10
			// with CurrentScore 0 is left out.
			if(m_iPoints[iIndex] != 0 && m_Condition[iIndex].CurrentScore != 0) {
				m_pairScore.Add(new KeyValuePair<Condition, int>(m_Condition[iIndex], m_iPoints[iIndex]));
			}
		}
		m_icoTexBack = GlobalVariables.IcoBackTex;
		// With no row to count, the scoring is over before it starts.
		if(m_pairScore.Count == 0)
			m_fTimer = -1f;
	}

    public void initRectangles() {

		float iScreenSizeW = fNativeScreenWidth;
		float iScreenSizeH = fNativeScreenHeight;
		// Sizes come from the native screen size. Image heights are multiplied by fRealRatio /
		// fNativeRatio to follow the real aspect ratio.
		float fNativeRatioCurrent = fRealRatio / fNativeRatio;

        //MAIN
        float iMainWidth = iScreenSizeW * 0.9f;
        float iMainHeight = iScreenSizeH * 0.9f;

        // The panel covers 90% of each screen dimension and is centered. Most rectangles after
        // this one are relative to the groups drawn inside it.
        m_rPanel = new Rect(iScreenSizeW / 2f - iMainWidth / 2, iScreenSizeH / 2f - iMainHeight / 2, iMainWidth, iMainHeight);
        
        //fantina stelle (titolo)
		float iTitleWidth = iMainWidth * 3/4f;
		// The title box is three quarters of the panel width and two thirds of that tall; a
		// 900-wide panel gives 675 by 450. The level label fills its top quarter, and the badges
		// start below it at thirds of the width.
		float iTitleHeight = iTitleWidth * 2/3; //devono stare le stelle quadrate !!!IMP

		m_rTitleBox = new Rect(iMainWidth / 2f - iTitleWidth / 2, iMainWidth / 10, iTitleWidth, iTitleHeight);
		m_rTitleRect = new Rect(0, 0, iTitleWidth, iTitleHeight/4);
		float StarWidth = fNativeScreenWidth * 0.2f;
		float StarHeight = StarWidth * fNativeRatioCurrent;
		m_rBadge1 = new Rect(0, iTitleHeight/4, StarWidth, StarHeight);
		m_rBadge2 = new Rect(iTitleWidth/3, iTitleHeight/4, StarWidth, StarHeight);
		m_rBadge3 = new Rect(2*iTitleWidth/3, iTitleHeight/4, StarWidth, StarHeight);

		//score
		float iScoreWidth = iMainWidth;
		float iScoreHeight = iScoreWidth * fNativeRatioCurrent / 2;

		//rettangolo intero
		m_rScoreBox = new Rect(0, iMainHeight*0.7f - iScoreHeight/2, iScoreWidth, iScoreHeight);

		 //rettangolo diviso
		m_rScoreSubBox = new Rect(0, 0, iScoreWidth * 3/4, iScoreWidth * 3/4 * fNativeRatioCurrent/2);
		float LabelWidth = m_rScoreSubBox.width * 0.48f;
		float LabelHeight = m_rScoreSubBox.height * 0.38f;
		m_rScoreLabel = new Rect(m_rScoreSubBox.width*0.48f, 0, LabelWidth, LabelHeight);
		m_rScoreNumberLabel = new Rect(m_rScoreSubBox.width*0.48f, m_rScoreSubBox.height*0.38f, LabelWidth, LabelHeight*0.9f);
		m_rNewBestScoreIcon = new Rect(iScoreWidth * 0.67f, iScoreHeight/2 - iScoreWidth / 6, iScoreWidth/4, fNativeRatioCurrent * iScoreWidth / 4);

        //BOTTOM
		float inputButtonWidthOrig = fBasicButtonSize * 1.2f;
		float inputButtonHeightOrig = inputButtonWidthOrig * fNativeRatioCurrent;

		// The bottom strip spans the full screen width along the screen's bottom edge. The menu
		// button sits on the left, retry in the middle and next on the right.
		m_rBottomGroup = new Rect(0f, iScreenSizeH - inputButtonHeightOrig, iScreenSizeW, inputButtonHeightOrig);
        m_rMenuButton = new Rect(0f, 0f, inputButtonWidthOrig, inputButtonHeightOrig);
		m_rRetryButton = new Rect(iScreenSizeW / 2f - inputButtonWidthOrig / 2f, 0f, inputButtonWidthOrig, inputButtonHeightOrig);
        m_rNextButton = new Rect(iScreenSizeW - inputButtonWidthOrig, 0f, inputButtonWidthOrig, inputButtonHeightOrig);
		
		//middle punteggi & icone
		float PlaceholderWidth = iScoreWidth;
		float PlaceholderHeight = iMainHeight/3;
		m_rScoreDetailBox = new Rect(0, iMainHeight/3, PlaceholderWidth, PlaceholderHeight);
		float iconSize = iScreenSizeW * 0.22f;
		float iconHeigth = iconSize * fNativeRatioCurrent;
		// The object icon sits inside its backing at a quarter inset and half size. With a
		// 900-wide row and a 220-wide backing at x 90, this puts a 110-wide icon at x 145.
		m_rScoreBackIco = new Rect(PlaceholderWidth*2/20, 0, iconSize, iconHeigth);
		m_rScoreIco = new Rect(m_rScoreBackIco.x + iconSize/4, iconHeigth/4, iconSize/2, iconHeigth/2);
		// Columns at 7/20, 8/20 and 12/20 of the row width hold the X, the coefficient and the
		// partial.
		m_rMultiplierLabel = new Rect(PlaceholderWidth*7/20, 0, PlaceholderWidth/15, PlaceholderHeight/2);
		m_rCoeffLabel = new Rect(PlaceholderWidth * 8/20, 0, PlaceholderWidth * 2/10, PlaceholderHeight/2);
		m_rValueLabel = new Rect(PlaceholderWidth*12/20, 0, PlaceholderWidth * 5/20, PlaceholderHeight/2);
    }

	/// <summary>
	/// Only reads the state that updateScoring leaves; it never advances the count itself.
	/// </summary>
	public override void doWindow(int windowID) {

		Level oCurrLevel = LevelManager.CurrentLevel;
		GUI.BeginGroup(m_rPanel, string.Empty, m_PanelGroupStyle);
		//titolo + badge
		
		GUI.BeginGroup(m_rTitleBox);
		GUI.Label(m_rTitleRect, "Level " + oCurrLevel.LevelNumber, m_LabelBlueStyle);
		// Each badge is drawn lit when its entry in the level's Stars array is nonzero.
		GUI.DrawTexture(m_rBadge1, oCurrLevel.Stars[0]==0?m_StarBlueOff:m_StarBlueOn);
		GUI.DrawTexture(m_rBadge2, oCurrLevel.Stars[1]==0?m_StarGreenOff:m_StarGreenOn);
		GUI.DrawTexture(m_rBadge3, oCurrLevel.Stars[2]==0?m_StarYellowOff:m_StarYellowOn);
		GUI.EndGroup();	

		//punteggi extra + icona
		GUI.BeginGroup(m_rScoreDetailBox);
		// The icon pair appears once the row's values are loaded. The X, the coefficient and the
		// partial then appear in timer order.
		if(m_bValuesSet) {
			GUI.DrawTexture(m_rScoreBackIco, m_icoTexBack);
			GUI.DrawTexture(m_rScoreIco, m_icoTex);
		}
		if(m_bShowMultiplier) {
			drawLabelWithBorder(m_rMultiplierLabel, "X");
		}
		if(m_bShowValue) {
			drawLabelWithBorder(m_rCoeffLabel, m_iCoeff.ToString()); 
		}
		if(m_bShowPartial) {
			drawLabelWithBorder(m_rValueLabel, m_iPrintedScore.ToString()); 
		}
		GUI.EndGroup();	
		 
		//score box
		GUI.BeginGroup(m_rScoreBox);
		GUI.Box(m_rScoreSubBox, string.Empty, m_oScoreBackgroundStyle);
		GUI.Box(m_rScoreLabel, "Score", m_LabelBlueStyle);
		// Shows the counted total plus the row being printed, so the number climbs during each
		// ramp.
		drawLabelWithBorder( m_rScoreNumberLabel, (m_iTotalScore + m_iPrintedScore).ToString());

		if(IsHighScore) {
            GUI.Box(m_rNewBestScoreIcon, string.Empty, m_oNewBestScoreIcon);
        }
		GUI.EndGroup();	
		
		//FINE
		GUI.EndGroup();

		//se la grafica mentre conta non e'... allora puo' premere su schermo per far finire il conteggio
		if(m_fTimer > -0.5f) {
			// While counting, an invisible full-screen button catches a tap and requests the skip.
			// updateScoring applies it on its next call.
			if(GUI.Button(new Rect(0f, 0f, fNativeScreenWidth, fNativeScreenHeight), string.Empty, new GUIStyle())) {
				EscapeScoring = true;
			}
		}

		//INFERIORE e abilita bottoni
		GUI.enabled = m_fTimer < -0.5f;
		GUI.BeginGroup(m_rBottomGroup);
		if(GUI.Button(m_rMenuButton, string.Empty, m_oMenuButtonStyle)) {
			m_oHUDManager.CurrentHUDDisplayed = eHUDType.MainMenu;
			GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
			// Returns to the main menu, then cleans and closes the current level.
			LevelManager.CurrentLevel.cleanLevel();
            LevelManager.CurrentLevel.closeLevel();
        }
		if(GUI.Button(m_rRetryButton, string.Empty, m_oRetryButtonStyle)) {
			GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);
            // Reloads the puzzle scene and hides the HUD; CurrentLevel is left unchanged.
            Application.LoadLevel("puzzleScene");
            m_oHUDManager.CurrentHUDDisplayed = eHUDType.None;
        }
		if(GUI.Button(m_rNextButton, string.Empty, m_oNextButtonStyle)) {
			GlobalVariables.audioManager.playSound(eSoundsType.HUDClickButton, m_oHUDManager.audio);

			// The current level number is checked against the selected package's level count. It
			// is then used directly as the table position of the level to load: level 3 of 5 gives
			// 3 < 5 and GetAt(3).
			int iNextNum = LevelManager.CurrentLevel.LevelNumber;
			if(iNextNum < GlobalVariables.gameManager.SelectedPackage.Levels.Count) {
                Application.LoadLevel("puzzleScene");
				m_oHUDManager.CurrentHUDDisplayed = eHUDType.None;
				LevelTable oLevels = LevelManager.CurrentLevel.ParentPackage.Levels;
				int iNextPos = LevelManager.CurrentLevel.LevelNumber;
				Level oNextLevel = oLevels.GetAt(iNextPos);

				LevelManager.CurrentLevel = oNextLevel;
            } else {
				//Non esiste un next level.
				m_oHUDManager.CurrentHUDDisplayed = eHUDType.SelectPack;
			}
        }
        
		GUI.EndGroup();

		// Re-enables the GUI for whatever is drawn after this window.
		GUI.enabled = true;
	}
}
