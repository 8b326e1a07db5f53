/*
 * Screen promoting the mobile versions: a centred mirror backdrop, a title, three store buttons
 * and a back button to level selection. Each store button opens an external page with
 * Application.OpenURL. The constructor sets the type, then styles, then rectangles, all in the
 * 768x1024 native space with heights scaled by the real-to-native ratio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUDDemoWeb : HUDBase 
{ 
	//Styles
	private GUIStyle m_BackButtonStyle;
	private GUIStyle m_AppStoreStyle;
	private GUIStyle m_AppStoreHDStyle;
	private GUIStyle m_AndroidMarketStyle;
	private GUIStyle m_LabelStyles;

	//Textures
	private Texture2D m_MirrorTexture;

	//Rects
	private Rect m_rBackButton;

	private Rect m_rMirror;

	private Rect m_rAppStore;
	private Rect m_rAppStoreHD;
	private Rect m_rAndroidMarket;
	private Rect m_rTitle;

	private Rect m_rAppStoreHDLabel;
	private Rect m_rAppStoreLabel;
	private Rect m_rAndroidLabel;

	/*Constructor*/
	public HUDDemoWeb()
	{
		// DemoWeb is not a header type, so base.initStyles leaves the header style unset.
		m_eType = eHUDType.DemoWeb;
		this.initStyles();
		this.initRectangles();
	}

	public override void initStyles()
	{
		base.initStyles();

		IDictionary<string, Texture2D> dics = GlobalVariables.resourcesLoader.m_dicTextures;

		this.m_MirrorTexture = dics[ "UI_mirror2" ];

		//Back button
		this.m_BackButtonStyle = new GUIStyle();
		this.m_BackButtonStyle.normal.background = dics["UI_btn_previous"];
		this.m_BackButtonStyle.active.background = dics["UI_btn_previous_on"];

		//Store logos
		this.m_AndroidMarketStyle = new GUIStyle();
		this.m_AndroidMarketStyle.normal.background = dics["UI_AndroidMarket"];

		this.m_AppStoreStyle = new GUIStyle();
		this.m_AppStoreStyle.normal.background = dics["UI_AppStore"];

		this.m_AppStoreHDStyle = new GUIStyle();
		// Both upper buttons share the same store texture; only their rectangles and labels
		// differ.
		this.m_AppStoreHDStyle.normal.background = dics["UI_AppStore"];

		//Labels style
		this.m_LabelStyles = new GUIStyle();
		this.m_LabelStyles.alignment = TextAnchor.LowerLeft;
		// Used through the copying overload of drawLabelWithBorder. That overload keeps this
		// alignment and wrapping but takes font, color and padding from the base label styles.
		this.m_LabelStyles.wordWrap = true;
	}

	public void initRectangles()
	{
		float fTotalWidth = HUDBase.fNativeScreenWidth;
		float fTotalHeight = HUDBase.fNativeScreenHeight;
		float fRatio = HUDBase.fRealRatio / HUDBase.fNativeRatio;

		float fMirrorWidth = fTotalWidth * .9f;
		// Example: 691.2 wide and 1036.8 times fRatio tall, centred on (384, 512).
		float fMirrorHeight = fMirrorWidth * 1.5f * fRatio;
		{
			this.m_rMirror = new Rect( fTotalWidth / 2f - fMirrorWidth / 2f, fTotalHeight / 2f - fMirrorHeight / 2f, fMirrorWidth, fMirrorHeight );
		}

		float fPreviousButtonSize = fTotalWidth / 4f;
		float fPreviousButtonHeight = fPreviousButtonSize * fRatio;
		{
			this.m_rBackButton = new Rect( 0, 
										   fTotalHeight - fPreviousButtonSize,
										   fPreviousButtonSize,
										   fPreviousButtonHeight );
		}

		// The size variables are reused for the store buttons. Each is 384 wide and 192*fRatio
		// tall and centred horizontally. The first and last are centred at 30% and 80% of the
		// height, while the middle one's top sits a quarter of its height above mid-screen.
		fPreviousButtonSize = fTotalWidth / 2f;
		fPreviousButtonHeight = fPreviousButtonSize * .5f * fRatio;
		{
			this.m_rAppStore = new Rect( fTotalWidth / 2f - fPreviousButtonSize / 2f,
										 fTotalHeight * .3f - fPreviousButtonHeight / 2f,
										 fPreviousButtonSize,
										 fPreviousButtonHeight );

			this.m_rAppStoreHD = new Rect( fTotalWidth / 2f - fPreviousButtonSize / 2f,
										   fTotalHeight / 2f - fPreviousButtonHeight / 4f,
														fPreviousButtonSize,
														fPreviousButtonHeight );

			this.m_rAndroidMarket = new Rect( fTotalWidth / 2f - fPreviousButtonSize / 2f,
												fTotalHeight * ( 4f / 5f ) - fPreviousButtonHeight / 2f,
												fPreviousButtonSize,
												fPreviousButtonHeight );
		}

		float fLabelWidth = fPreviousButtonSize;
		// Each label is 0.6 of a button's height and ends 15% of that height below its button's
		// top, so it slightly overlaps the button it names.
		float fLabelHeight = fPreviousButtonHeight * .6f;
		{
			this.m_rAndroidLabel = new Rect( this.m_rAndroidMarket.x,
											 this.m_rAndroidMarket.y - fLabelHeight + fPreviousButtonHeight * .15f,
											 fLabelWidth,
											 fLabelHeight );

			this.m_rAppStoreHDLabel = new Rect( this.m_rAppStoreHD.x,
											   this.m_rAppStoreHD.y - fLabelHeight + fPreviousButtonHeight * .15f,
											   fLabelWidth,
											   fLabelHeight );

			this.m_rAppStoreLabel = new Rect( this.m_rAppStore.x,
											  this.m_rAppStore.y - fLabelHeight + fPreviousButtonHeight * .15f,
											  fLabelWidth,
											  fLabelHeight );
		}

		fLabelWidth = fTotalWidth * .8f;
		// The title is 80% of the width, centred, a tenth of the height tall and placed 5% down.
		fLabelHeight = fTotalHeight * .1f;
		{
			this.m_rTitle = new Rect( fTotalWidth / 2f - fLabelWidth / 2f,
									  fTotalHeight * .05f,
									  fLabelWidth,
									  fLabelHeight );
		}
	}

	public override void doWindow( int windowID )
	{
		GUI.DrawTexture( this.m_rMirror, this.m_MirrorTexture );

		this.drawLabelWithBorder( this.m_rTitle, "Play Rayz on mobile now!" );

		//iOSHD (iPad & iPhone 4)
		this.drawLabelWithBorder( this.m_rAppStoreHDLabel, "iPad 1 & 2\niPhone 4 & 4S:", m_LabelStyles );
		// GUI.Button returns true only on the event that completes a click, so each press opens
		// the page once.
		if( GUI.Button( this.m_rAppStoreHD, string.Empty, this.m_AppStoreHDStyle ) )
		{
			Application.OpenURL( "http://www.apple.com/itunes/charts/paid-apps/" );
		}

		//iOS (iPhone 3GS)
		this.drawLabelWithBorder( this.m_rAppStoreLabel, "iPhone 3GS:", m_LabelStyles );
		if( GUI.Button( this.m_rAppStore, string.Empty, this.m_AppStoreStyle ) )
		{
			Application.OpenURL( "http://www.apple.com/itunes/charts/paid-apps/" );
		}

		//Android
		this.drawLabelWithBorder( this.m_rAndroidLabel, "Android version:", m_LabelStyles );
		if( GUI.Button( this.m_rAndroidMarket, string.Empty, this.m_AndroidMarketStyle ) )
		{
			Application.OpenURL( "https://market.android.com/?hl=fr" );
		}

		// Plays the click sound through the HUD manager's audio source, then switches to level
		// selection.
		if( GUI.Button( this.m_rBackButton, string.Empty, this.m_BackButtonStyle ) )
		{
			GlobalVariables.audioManager.playSound( eSoundsType.HUDClickButton, this.m_oHUDManager.audio );
			GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.SelectLevel;
		}
	}
}
