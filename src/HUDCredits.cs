/*
 * Scrolling credits screen: rows of text and badge markers move up over a full-screen mirror
 * texture, fading by position, under a fixed title and a next button. The constructor sets the
 * type, then builds styles, rectangles and rows in that order. Each doWindow call advances the
 * scroll. It returns to the main menu when its scroll check finds no row still showing, or when
 * the button is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUDCredits : HUDBase
{
	private GUIStyle m_NextButtonStyle;
	private Texture2D m_MirrorTexture;
	private Rect m_rPanel;
	private Rect m_rNextButton;
	private Rect m_rTuto;
	private Rect m_rMirror;
	private Rect m_rTitle;
	private Rect m_rBaseLabel;
	private Rect m_rBaseBadge;

	private Texture2D m_BadgeTex;
	private Texture2D m_TitleTex;

	private List<string> Text;

	/*Constructor*/
	public HUDCredits()
	{
		// Set before initStyles, so the base class skips the header style.
		m_eType = eHUDType.Glossary;
		this.initStyles();
		this.initRectangles();
		this.initTexts();
	}

	public override void initStyles()
	{
		base.initStyles();

		IDictionary<string, Texture2D> dics = GlobalVariables.resourcesLoader.m_dicTextures;
		this.m_MirrorTexture = dics[ "UI_mirror2" ];
		this.m_BadgeTex = dics[ "UI_badge_on" ];
		this.m_TitleTex = dics[ "UI_title" ];

		//Button next
		this.m_NextButtonStyle = new GUIStyle();
		this.m_NextButtonStyle.normal.background = dics[ "UI_btn_next" ];
		this.m_NextButtonStyle.active.background = dics[ "UI_btn_next_on" ];
	}

	public void initRectangles()
	{
		float fTotalWidth = HUDBase.fNativeScreenWidth;
		float fTotalHeight = HUDBase.fNativeScreenHeight;
		// Button and title heights are multiplied by this factor to correct for the real screen's
		// shape.
		float fRatio = HUDBase.fRealRatio / HUDBase.fNativeRatio;

		float fMirrorWidth = fTotalWidth;
		float fMirrorHeight = fTotalHeight;
		{
			this.m_rMirror = new Rect( 0, 0, fMirrorWidth, fMirrorHeight );
		}

		float fNextButtonSize = HUDBase.fBasicButtonSize * 1.2f;
		float fNextButtonHeight = fNextButtonSize * fRatio;
		{
			this.m_rNextButton = new Rect( fTotalWidth - fNextButtonSize,
										   fTotalHeight - fNextButtonHeight,
										   fNextButtonSize,
										   fNextButtonHeight );
		}

		float fBaseLabelWidth = fMirrorWidth;
		// One row is a tenth of the mirror, 102.4 units, and the first row starts in the bottom
		// row at y 921.6.
		float fBaseLabelHeight = fMirrorHeight / 10f;
		{
			this.m_rBaseLabel = new Rect( this.m_rMirror.x,
											this.m_rMirror.y + fMirrorHeight - fBaseLabelHeight,
											fBaseLabelWidth,
											fBaseLabelHeight );

			// The badge's width is divided by fRatio, so it looks square on the real screen, and
			// it is centred on that width.
			this.m_rBaseBadge = new Rect( fTotalWidth / 2f - fBaseLabelHeight / fRatio / 2f,
											this.m_rMirror.y + fMirrorHeight - fBaseLabelHeight,
											fBaseLabelHeight / fRatio,
											fBaseLabelHeight );
		}

		// A third of the width, 256 units, scaled by fRatio.
		float fTitleHeight = fTotalWidth * ( 1f / 3f ) * fRatio;
		{
			this.m_rTitle = new Rect( 0, fTotalHeight * .05f, fTotalWidth, fTitleHeight );
		}
	}

	public void initTexts()
	{
		// Each entry is one row. '[Badge]' rows draw the badge texture instead of text, and
		// single-space rows leave a blank gap.
		this.Text = new List<string>();
		this.Text.Add( "RAYZ" );
		this.Text.Add( "A Game by Example Studio" );
		this.Text.Add( " " );
		this.Text.Add( "[Badge]" );
		this.Text.Add( "- Game Design -" );
		this.Text.Add( "Jean DUPONT" );
		this.Text.Add( " " );
		this.Text.Add( "[Badge]" );
		this.Text.Add( "- Gameplay Programmers -" );
		this.Text.Add( "Paul MARTIN" );
		this.Text.Add( "Luc BERNARD" );
		this.Text.Add( " " );
		this.Text.Add( "[Badge]" );
		this.Text.Add( "- Graphics and Fx -" );
		this.Text.Add( "Marie PETIT" );
		this.Text.Add( "Hugo LEROY" );
		this.Text.Add( "Claire MOREAU" );
		this.Text.Add( "Louis SIMON" );
		this.Text.Add( " " );
		this.Text.Add( "[Badge]" );
		this.Text.Add( "- Level Design -" );
		this.Text.Add( "Jean DUPONT" );
		this.Text.Add( "Marc LAURENT" );
		this.Text.Add( " " );
		this.Text.Add( "[Badge]" );
		this.Text.Add( "- Sound Design -" );
		this.Text.Add( "SoundSmith" );
		this.Text.Add( " " );
		this.Text.Add( "[Badge]" );
		this.Text.Add( "- Producer -" );
		this.Text.Add( "Eric GIRARD" );
		this.Text.Add( " " );
		this.Text.Add( "[Badge]" );
		this.Text.Add( "Contact & SAV" );
		this.Text.Add( "contact@studio.example" );
	}

	public override void doWindow( int windowID )
	{
		//Mirror
		GUI.DrawTexture( this.m_rMirror, this.m_MirrorTexture );
		// The offset is kept in the field, so it builds up across calls at 70 units per second of
		// Time.deltaTime, and every row follows it.
		this.m_rBaseLabel.y -= Time.deltaTime * 70;
		bool bHasReachedTop = true;


		for( int i = 0; i < this.Text.Count; i++ )
		{
			float fAlpha;
			float fBaseYPos = this.m_rBaseLabel.y + i * this.m_rBaseLabel.height;

			// A half sine over 0.7 of the mirror's height, starting 15% down. With the mirror at y
			// 0 and height 1024, a row at y 153.6 gets 0, at 512 gets 1 and at 870.4 gets 0 again;
			// outside that span the sine is negative.
			fAlpha = Mathf.Sin( Mathf.PI * ( fBaseYPos - ( this.m_rMirror.y + this.m_rMirror.height * 0.15f ) ) / ( this.m_rMirror.y + this.m_rMirror.height * 0.7f ) );

			GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, fAlpha ); 
			if( string.Compare( this.Text[ i ], "[Badge]" ) == 0 )
			{
				GUI.DrawTexture( new Rect( this.m_rBaseBadge.x, 
			                          this.m_rBaseLabel.y + i * this.m_rBaseLabel.height,
			                          this.m_rBaseBadge.width,
			                          this.m_rBaseBadge.height ), m_BadgeTex );

			}
			else
			    this.drawLabelWithBorder( new Rect( this.m_rBaseLabel.x, 
			                                        this.m_rBaseLabel.y + i * this.m_rBaseLabel.height,
			                                        this.m_rBaseLabel.width,
			                                        this.m_rBaseLabel.height ), this.Text[ i ] );

			// Restores full alpha so the title and button drawn after the loop are opaque.
			GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, 1f ); 

			// A row counts as still showing only while its alpha is positive and it lies below the
			// mirror's top edge. If no row counts, the flag stays true and the screen switches to
			// the main menu.
			if( fAlpha > 0 && fBaseYPos > m_rMirror.y )
				bHasReachedTop = false;
		}

		if( bHasReachedTop == true )
			GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.MainMenu;

		GUI.DrawTexture( this.m_rTitle, this.m_TitleTex );

		// Plays the click sound through the HUD manager's audio source and leaves for the main
		// menu at once.
		if( GUI.Button( this.m_rNextButton, string.Empty, this.m_NextButtonStyle ) )
		{
			GlobalVariables.audioManager.playSound( eSoundsType.HUDClickButton, this.m_oHUDManager.audio );
			GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.MainMenu;
		}
	}
}
