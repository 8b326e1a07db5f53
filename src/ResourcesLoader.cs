/*
 * Loads game assets from Unity's Resources folders and keeps them in string-keyed dictionaries, so
 * other code can look up textures, sounds, fonts and particle prefabs by short name. Start loads
 * the textures, fonts, sounds and particles that stay for the loader's whole life, plus two
 * prefabs, and then registers itself in GlobalVariables.resourcesLoader. Each screen's textures
 * are added and removed per eHUDType, and switchHUD pairs the two steps before asking Unity to
 * free unreferenced assets. Tutorial textures are added and removed one name at a time. Every
 * insertion uses Dictionary.Add, which throws ArgumentException on a duplicate key, so a key must
 * be removed before it can be loaded again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourcesLoader : MonoBehaviour {

	/// <summary>
	/// Start sets this from Prefabs/Ray whatever the field held before, so a value assigned in the
	/// Inspector is overwritten.
	/// </summary>
	public LightSignal m_oRayPrefab;
	public GUIScore m_oScoreFeedback;
	/// <summary>
	/// Holds the global textures for the loader's lifetime, plus the textures of whichever HUD
	/// types and tutorials are currently loaded. A value is null when Resources.Load finds nothing
	/// at the path or the asset is not a Texture2D, because the as cast yields null instead of
	/// throwing.
	/// </summary>
	public IDictionary<string, Texture2D> m_dicTextures = new Dictionary<string, Texture2D>();
	public IDictionary<string, AudioClip> m_dicSound = new Dictionary<string, AudioClip>();
	public IDictionary<string, Font> m_dicFonts = new Dictionary<string, Font>();
	public IDictionary<string, GameObject> m_dicParticles = new Dictionary<string, GameObject>();
	
	/// <summary>
	/// Registration happens after all loading. Scripts that read GlobalVariables.resourcesLoader
	/// before this Start finishes see either null or the previous instance.
	/// </summary>
	void Start()
	{
		loadGlobalTextures();
		loadFonts();
		loadSounds();
		loadParticles();
		// Resources.Load with a type argument returns null when nothing of that type matches, and
		// casting null does not throw.
		m_oRayPrefab = (LightSignal)Resources.Load("Prefabs/Ray", typeof(LightSignal));		
		m_oScoreFeedback = (GUIScore)Resources.Load("Prefabs/GUITextScore",  typeof(GUIScore));
		
		if(GlobalVariables.resourcesLoader == null)
		{
			GlobalVariables.resourcesLoader = this;
		}
		else
		{
			// Destroying the previous loader's GameObject drops its dictionaries along with it, so
			// later lookups must go through this instance.
			Destroy(GlobalVariables.resourcesLoader.gameObject);
			GlobalVariables.resourcesLoader = this;
		}
	}
	
	/// <summary>
	/// Each key is the asset's file name. No case in unloadHUDTextures removes any of these keys,
	/// so they stay in the dictionary across every HUD switch.
	/// </summary>
	private void loadGlobalTextures()
	{
		m_dicTextures.Add("UI_score", Resources.Load("Textures/GUI/Backgrounds/UI_score") as Texture2D);
		m_dicTextures.Add("UI_btn_quit", Resources.Load("Textures/GUI/Buttons/UI_btn_quit") as Texture2D);
		m_dicTextures.Add("UI_btn_quit_on", Resources.Load("Textures/GUI/Buttons/UI_btn_quit_on") as Texture2D);
		m_dicTextures.Add("UI_btn_previous", Resources.Load("Textures/GUI/Buttons/UI_btn_previous") as Texture2D);
		m_dicTextures.Add("UI_btn_previous_on", Resources.Load("Textures/GUI/Buttons/UI_btn_previous_on") as Texture2D);
		m_dicTextures.Add("UI_btn_next", Resources.Load("Textures/GUI/Buttons/UI_btn_next") as Texture2D);
		m_dicTextures.Add("UI_btn_next_on", Resources.Load("Textures/GUI/Buttons/UI_btn_next_on") as Texture2D);
		m_dicTextures.Add("UI_badge_off", Resources.Load("Textures/GUI/Badges/UI_badge_off") as Texture2D);
		m_dicTextures.Add("UI_badge_on", Resources.Load("Textures/GUI/Badges/UI_badge_on") as Texture2D);
		m_dicTextures.Add("UI_badgeblue_off", Resources.Load("Textures/GUI/Badges/UI_badgeblue_off") as Texture2D);
		m_dicTextures.Add("UI_badgeblue_on", Resources.Load("Textures/GUI/Badges/UI_badgeblue_on") as Texture2D);
		m_dicTextures.Add("UI_badgegreen_off", Resources.Load("Textures/GUI/Badges/UI_badgegreen_off") as Texture2D);
		m_dicTextures.Add("UI_badgegreen_on", Resources.Load("Textures/GUI/Badges/UI_badgegreen_on") as Texture2D);
		m_dicTextures.Add("UI_badgeyellow_off", Resources.Load("Textures/GUI/Badges/UI_badgeyellow_off") as Texture2D);
		m_dicTextures.Add("UI_badgeyellow_on", Resources.Load("Textures/GUI/Badges/UI_badgeyellow_on") as Texture2D);
		m_dicTextures.Add("UI_rotation_circle1", Resources.Load("Textures/GUI/Misc/UI_rotation_circle1") as Texture2D);
		m_dicTextures.Add("UI_rotation_circle2", Resources.Load("Textures/GUI/Misc/UI_rotation_circle2") as Texture2D);
		m_dicTextures.Add("UI_rotation_cursor", Resources.Load("Textures/GUI/Misc/UI_rotation_cursor") as Texture2D);
	}

	/// <summary>
	/// The key is the bare name, not the path, so it shares the key space with every other texture.
	/// Loading the same name twice without unloadTuto throws. A missing asset is stored and
	/// returned as null.
	/// </summary>
	public Texture2D loadTuto(string sName)
	{
		Texture2D _oNewTuto = Resources.Load("Textures/GUI/Tuto/" + sName) as Texture2D;
		m_dicTextures.Add(sName,_oNewTuto);
		return _oNewTuto;
	}

	/// <summary>
	/// Remove returns false and does nothing if the name is absent. This only drops the
	/// dictionary's reference; the texture itself is freed later by Resources.UnloadUnusedAssets,
	/// if nothing else still refers to it.
	/// </summary>
	public void unloadTuto(string sName)
	{
		m_dicTextures.Remove(sName);
	}
	
	/// <summary>
	/// Some keys belong to several types. UI_mirror2 appears under LevelEnd, Tutorial, Glossary,
	/// Credits and DemoWeb; UI_header, UI_btn_help and UI_btn_help_on under LevelStart and Pause;
	/// UI_btn_retry and its _on key under LevelEnd and Pause; UI_title under MainMenu and Credits.
	/// So two such types cannot be loaded at the same time, and loading one type twice without
	/// unloading it throws. Types that match no case load nothing.
	/// </summary>
	public void loadHUDTextures(eHUDType _Type)
	{
		switch(_Type)
		{
			case eHUDType.MainMenu:
				m_dicTextures.Add("UI_btn3_credits", Resources.Load("Textures/GUI/Buttons/UI_btn3_credits") as Texture2D);
				m_dicTextures.Add("UI_btn3_credits_on",Resources.Load("Textures/GUI/Buttons/UI_btn3_credits_on") as Texture2D);
				m_dicTextures.Add("UI_btn3_music",Resources.Load("Textures/GUI/Buttons/UI_btn3_music") as Texture2D);
				m_dicTextures.Add("UI_btn3_music_on",Resources.Load("Textures/GUI/Buttons/UI_btn3_music_on") as Texture2D);
	
				m_dicTextures.Add("UI_btn3_nomusic",Resources.Load("Textures/GUI/Buttons/UI_btn3_nomusic") as Texture2D);
				m_dicTextures.Add("UI_btn3_nomusic_on",Resources.Load("Textures/GUI/Buttons/UI_btn3_nomusic_on") as Texture2D);
				m_dicTextures.Add("UI_btn3_nosound",Resources.Load("Textures/GUI/Buttons/UI_btn3_nosound") as Texture2D);
				m_dicTextures.Add("UI_btn3_nosound_on",Resources.Load("Textures/GUI/Buttons/UI_btn3_nosound_on") as Texture2D);
			

				m_dicTextures.Add("UI_btn3_sound",Resources.Load("Textures/GUI/Buttons/UI_btn3_sound") as Texture2D);
				m_dicTextures.Add("UI_btn3_sound_on",Resources.Load("Textures/GUI/Buttons/UI_btn3_sound_on") as Texture2D);
				m_dicTextures.Add("UI_btn_classement",Resources.Load("Textures/GUI/Buttons/UI_btn_classement") as Texture2D);
				m_dicTextures.Add("UI_btn_classement_on",Resources.Load("Textures/GUI/Buttons/UI_btn_classement_on") as Texture2D);
				m_dicTextures.Add("UI_btn_play",Resources.Load("Textures/GUI/Buttons/UI_btn_play") as Texture2D);
				m_dicTextures.Add("UI_btn_play_on",Resources.Load("Textures/GUI/Buttons/UI_btn_play_on") as Texture2D);
				m_dicTextures.Add("UI_btn_setting",Resources.Load("Textures/GUI/Buttons/UI_btn_setting") as Texture2D);
				m_dicTextures.Add("UI_btn_setting_on",Resources.Load("Textures/GUI/Buttons/UI_btn_setting_on") as Texture2D);
				// Credits also adds UI_title, so MainMenu must be unloaded first.
				m_dicTextures.Add("UI_title",Resources.Load("Textures/GUI/Misc/UI_title") as Texture2D);
				break;
			case eHUDType.Highscores:
				m_dicTextures.Add("UI_comingsoon", Resources.Load("Textures/GUI/Misc/UI_comingsoon") as Texture2D);
				break;
			case eHUDType.LevelEnd:
				m_dicTextures.Add("UI_bestscore", Resources.Load("Textures/GUI/Misc/UI_bestscore") as Texture2D);
				m_dicTextures.Add("UI_btn_retry", Resources.Load("Textures/GUI/Buttons/UI_btn_retry") as Texture2D);
				m_dicTextures.Add("UI_btn_retry_on", Resources.Load("Textures/GUI/Buttons/UI_btn_retry_on") as Texture2D);
				m_dicTextures.Add("UI_mirror2", Resources.Load("Textures/GUI/Backgrounds/UI_mirror2") as Texture2D);
				break;
			case eHUDType.LevelStart:
				m_dicTextures.Add("UI_header", Resources.Load("Textures/GUI/Backgrounds/UI_header") as Texture2D);
				m_dicTextures.Add("UI_mirror1", Resources.Load("Textures/GUI/Backgrounds/UI_mirror1") as Texture2D);
				m_dicTextures.Add("UI_btn_help", Resources.Load("Textures/GUI/Buttons/UI_btn_help") as Texture2D);
				m_dicTextures.Add("UI_btn_help_on", Resources.Load("Textures/GUI/Buttons/UI_btn_help_on") as Texture2D);
				break;
			case eHUDType.InGame:
				m_dicTextures.Add("UI_game", Resources.Load("Textures/GUI/Backgrounds/UI_game") as Texture2D);
				m_dicTextures.Add("UI_btn2_pause", Resources.Load("Textures/GUI/Buttons/UI_btn2_pause") as Texture2D);
				m_dicTextures.Add("UI_btn2_pause_on", Resources.Load("Textures/GUI/Buttons/UI_btn2_pause_on") as Texture2D);
				m_dicTextures.Add("UI_zoom_fixed", Resources.Load("Textures/GUI/Misc/UI_zoom_fixed") as Texture2D);
				m_dicTextures.Add("UI_zoom_mobile", Resources.Load("Textures/GUI/Misc/UI_zoom_mobile") as Texture2D);
				m_dicTextures.Add("UI_gfx_valid", Resources.Load("Textures/GUI/Misc/UI_gfx_valid") as Texture2D);
				break;
			case eHUDType.Pause:
				// Shares UI_header with LevelStart, so calling Add here throws if LevelStart's
				// textures are still loaded.
				m_dicTextures.Add("UI_header", Resources.Load("Textures/GUI/Backgrounds/UI_header") as Texture2D);
				m_dicTextures.Add("pixel_darkblue", Resources.Load("Textures/pixel_darkblue") as Texture2D);
				m_dicTextures.Add("UI_btn_retry", Resources.Load("Textures/GUI/Buttons/UI_btn_retry") as Texture2D);
				m_dicTextures.Add("UI_btn_retry_on", Resources.Load("Textures/GUI/Buttons/UI_btn_retry_on") as Texture2D);
				m_dicTextures.Add("UI_btn_level", Resources.Load("Textures/GUI/Buttons/UI_btn_level") as Texture2D);
				m_dicTextures.Add("UI_btn_level_on", Resources.Load("Textures/GUI/Buttons/UI_btn_level_on") as Texture2D);
				m_dicTextures.Add("UI_btn2_music", Resources.Load("Textures/GUI/Buttons/UI_btn2_music") as Texture2D);
				m_dicTextures.Add("UI_btn2_music_on", Resources.Load("Textures/GUI/Buttons/UI_btn2_music_on") as Texture2D);
				m_dicTextures.Add("UI_btn2_sound", Resources.Load("Textures/GUI/Buttons/UI_btn2_sound") as Texture2D);
				m_dicTextures.Add("UI_btn2_sound_on", Resources.Load("Textures/GUI/Buttons/UI_btn2_sound_on") as Texture2D);
			
					m_dicTextures.Add("UI_btn2_nomusic",Resources.Load("Textures/GUI/Buttons/UI_btn2_nomusic") as Texture2D);
					m_dicTextures.Add("UI_btn2_nomusic_on",Resources.Load("Textures/GUI/Buttons/UI_btn2_nomusic_on") as Texture2D);
					m_dicTextures.Add("UI_btn2_nosound",Resources.Load("Textures/GUI/Buttons/UI_btn2_nosound") as Texture2D);
					m_dicTextures.Add("UI_btn2_nosound_on",Resources.Load("Textures/GUI/Buttons/UI_btn2_nosound_on") as Texture2D);
				
				m_dicTextures.Add("UI_btn_help", Resources.Load("Textures/GUI/Buttons/UI_btn_help") as Texture2D);
				m_dicTextures.Add("UI_btn_help_on", Resources.Load("Textures/GUI/Buttons/UI_btn_help_on") as Texture2D);
				break;
			case eHUDType.SelectLevel:
				// The loop runs for _iLevel 1 through 12, adding keys UI_level1 through UI_level12
				// from Textures/GUI/Levels/UI_level1 through UI_level12.
				for(int _iLevel=1; _iLevel<13; _iLevel++)
				    m_dicTextures.Add("UI_level" + _iLevel,Resources.Load("Textures/GUI/Levels/UI_level" + _iLevel) as Texture2D);
				m_dicTextures.Add("UI_level_fbk",Resources.Load("Textures/GUI/Levels/UI_level_fbk") as Texture2D);		
				m_dicTextures.Add("UI_level_lock",Resources.Load("Textures/GUI/Levels/UI_level_lock") as Texture2D);
				break;
			case eHUDType.SelectPack:
				m_dicTextures.Add("UI_cadenas",Resources.Load("Textures/GUI/Misc/UI_cadenas") as Texture2D);
				m_dicTextures.Add("UI_wheel_mobile",Resources.Load("Textures/GUI/Misc/UI_wheel_mobile") as Texture2D);
				m_dicTextures.Add("UI_wheel_fixed",Resources.Load("Textures/GUI/Misc/UI_wheel_fixed") as Texture2D);
				m_dicTextures.Add("UI_wheel_fixed_alpha",Resources.Load("Textures/GUI/Misc/UI_wheel_fixed_alpha") as Texture2D);
				m_dicTextures.Add("UI_pack01",Resources.Load("Textures/GUI/Misc/UI_pack01") as Texture2D);
				m_dicTextures.Add("UI_pack02",Resources.Load("Textures/GUI/Misc/UI_pack02") as Texture2D);
				m_dicTextures.Add("UI_pack03",Resources.Load("Textures/GUI/Misc/UI_pack03") as Texture2D);
				m_dicTextures.Add("UI_pack04",Resources.Load("Textures/GUI/Misc/UI_pack04") as Texture2D);
				break;
			case eHUDType.Tutorial:
				m_dicTextures.Add("UI_mirror2", Resources.Load("Textures/GUI/Backgrounds/UI_mirror2") as Texture2D);
			break;
			
			case eHUDType.Glossary:
				m_dicTextures.Add("UI_mirror2", Resources.Load("Textures/GUI/Backgrounds/UI_mirror2") as Texture2D);
				// The key UI_glossaire1 maps to the file UI_glossaire, so here the key and the
				// file name differ.
				m_dicTextures.Add("UI_glossaire1", Resources.Load("Textures/GUI/Misc/UI_glossaire") as Texture2D);
				m_dicTextures.Add("UI_glossaire2", Resources.Load("Textures/GUI/Misc/UI_glossaire2") as Texture2D);
				break;
			
			case eHUDType.Credits:
				m_dicTextures.Add("UI_mirror2", Resources.Load("Textures/GUI/Backgrounds/UI_mirror2") as Texture2D);
				m_dicTextures.Add("UI_title",Resources.Load("Textures/GUI/Misc/UI_title") as Texture2D);
				break;
			
			case eHUDType.DemoWeb:
				m_dicTextures.Add("UI_mirror2", Resources.Load("Textures/GUI/Backgrounds/UI_mirror2") as Texture2D);
				m_dicTextures.Add("UI_AppStore", Resources.Load("Textures/GUI/Misc/UI_AppStore") as Texture2D);
				m_dicTextures.Add("UI_AndroidMarket", Resources.Load("Textures/GUI/Misc/UI_AndroidMarket") as Texture2D);
				break;
			
			default:
				break;
		}
	}	
	
	
	/// <summary>
	/// Removes the same key set that loadHUDTextures adds for each type. Because Remove ignores
	/// absent keys, unloading a type that was never loaded is harmless. A key shared between types,
	/// such as UI_mirror2, exists only once, so unloading any of those types removes it.
	/// </summary>
	public void unloadHUDTextures(eHUDType _Type)
	{
		switch(_Type)
		{
			case eHUDType.MainMenu:
				m_dicTextures.Remove("UI_btn3_credits");
				m_dicTextures.Remove("UI_btn3_credits_on");
				m_dicTextures.Remove("UI_btn3_music");
				m_dicTextures.Remove("UI_btn3_music_on");

				m_dicTextures.Remove("UI_btn3_nomusic");
				m_dicTextures.Remove("UI_btn3_nomusic_on");
				m_dicTextures.Remove("UI_btn3_nosound");
				m_dicTextures.Remove("UI_btn3_nosound_on");

				m_dicTextures.Remove("UI_btn3_sound");
				m_dicTextures.Remove("UI_btn3_sound_on");
				m_dicTextures.Remove("UI_btn_classement");
				m_dicTextures.Remove("UI_btn_classement_on");
				m_dicTextures.Remove("UI_btn_play");
				m_dicTextures.Remove("UI_btn_play_on");
				m_dicTextures.Remove("UI_btn_setting");
				m_dicTextures.Remove("UI_btn_setting_on");			
				m_dicTextures.Remove("UI_title");
				break;
			case eHUDType.Highscores:
				m_dicTextures.Remove("UI_comingsoon");
				break;
			case eHUDType.LevelEnd:
				m_dicTextures.Remove("UI_bestscore");
				m_dicTextures.Remove("UI_btn_retry");
				m_dicTextures.Remove("UI_btn_retry_on");
				m_dicTextures.Remove("UI_mirror2");
				break;
			case eHUDType.LevelStart:
				m_dicTextures.Remove("UI_header");
				m_dicTextures.Remove("UI_mirror1");
				m_dicTextures.Remove("UI_btn_help");
				m_dicTextures.Remove("UI_btn_help_on");
				break;
			case eHUDType.InGame:
				m_dicTextures.Remove("UI_game");
				m_dicTextures.Remove("UI_btn2_pause");
				m_dicTextures.Remove("UI_btn2_pause_on");
				m_dicTextures.Remove("UI_zoom_fixed");
				m_dicTextures.Remove("UI_zoom_mobile");
				m_dicTextures.Remove("UI_gfx_valid");
				break;
			case eHUDType.Pause:
				// The removal order differs from the load order, which is fine because Remove on a
				// dictionary does not depend on order.
				m_dicTextures.Remove("pixel_darkblue");
				m_dicTextures.Remove("UI_header");
				m_dicTextures.Remove("UI_btn_retry");
				m_dicTextures.Remove("UI_btn_retry_on");
				m_dicTextures.Remove("UI_btn_level");
				m_dicTextures.Remove("UI_btn_level_on");
				m_dicTextures.Remove("UI_btn2_music");
				m_dicTextures.Remove("UI_btn2_music_on");
				m_dicTextures.Remove("UI_btn2_sound");
				m_dicTextures.Remove("UI_btn2_sound_on");

				m_dicTextures.Remove("UI_btn2_nomusic");
				m_dicTextures.Remove("UI_btn2_nomusic_on");
				m_dicTextures.Remove("UI_btn2_nosound");
				m_dicTextures.Remove("UI_btn2_nosound_on");

				m_dicTextures.Remove("UI_btn_help");
				m_dicTextures.Remove("UI_btn_help_on");
				break;
			case eHUDType.SelectLevel:
				for(int _iLevel=1; _iLevel<13; _iLevel++)
				    m_dicTextures.Remove("UI_level" + _iLevel);
				m_dicTextures.Remove("UI_level_fbk");
				m_dicTextures.Remove("UI_level_lock");
				break;
			case eHUDType.SelectPack:
				m_dicTextures.Remove("UI_cadenas");
				m_dicTextures.Remove("UI_wheel_mobile");
				m_dicTextures.Remove("UI_wheel_fixed");
				m_dicTextures.Remove("UI_wheel_fixed_alpha");
				m_dicTextures.Remove("UI_pack01");
				m_dicTextures.Remove("UI_pack02");
				m_dicTextures.Remove("UI_pack03");
				m_dicTextures.Remove("UI_pack04");
				break;
			case eHUDType.Tutorial:
				m_dicTextures.Remove("UI_mirror2");
				break;
			
			case eHUDType.Glossary:
				m_dicTextures.Remove("UI_mirror2");
				m_dicTextures.Remove("UI_glossaire1");
				m_dicTextures.Remove("UI_glossaire2");
				break;
			
			case eHUDType.Credits:
				m_dicTextures.Remove("UI_mirror2");
				m_dicTextures.Remove("UI_title");
				break;
			
			case eHUDType.DemoWeb:
				m_dicTextures.Remove("UI_mirror2");
				m_dicTextures.Remove("UI_AppStore");
				m_dicTextures.Remove("UI_AndroidMarket");
				break;
			
			default:
				break;
		}
	}
	
	/// <summary>
	/// The keys differ from the asset names. For example, mainBig loads Fonts/ComickBookBig, and
	/// the Back keys load the bold variants.
	/// </summary>
	private void loadFonts()
	{
		m_dicFonts.Add("mainBig", Resources.Load("Fonts/ComickBookBig") as Font);
		m_dicFonts.Add("mainBigBack", Resources.Load("Fonts/ComickBookBig_bold") as Font);
		m_dicFonts.Add("mainLittle", Resources.Load("Fonts/ComickBookLight") as Font);
		m_dicFonts.Add("mainLittleBack", Resources.Load("Fonts/ComickBookLight_bold") as Font);
	}
	
	/// <summary>
	/// Returning early when the two types match skips a pointless unload, reload and asset sweep.
	/// </summary>
	public void switchHUD(eHUDType _origin, eHUDType _destination)
	{
		if(_origin == _destination)
		{
			return;
		}
		
		// The unload must come before the load so that keys shared by both types are free when Add
		// runs. For example, going from LevelEnd to Tutorial removes UI_mirror2 first; loading
		// first would throw on the duplicate key.
		unloadHUDTextures(_origin);
		loadHUDTextures(_destination);
		
		// This frees assets that nothing references any more, including textures just removed from
		// the dictionary. A texture still held by another field stays loaded.
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Unlike the other loaders this method is public, but Start already calls it, so calling it
	/// again throws on the first duplicate key. The entries are prefab assets, not objects placed
	/// in the scene.
	/// </summary>
	public void loadParticles() {
		m_dicParticles.Add("croisement_blue", Resources.Load("Prefabs/Particles/croisement_blue") as GameObject);
		m_dicParticles.Add("croisement_red", Resources.Load("Prefabs/Particles/croisement_red") as GameObject);
		m_dicParticles.Add("croisement_white", Resources.Load("Prefabs/Particles/croisement_white") as GameObject);
		m_dicParticles.Add("croisement_yellow", Resources.Load("Prefabs/Particles/croisement_yellow") as GameObject);
		m_dicParticles.Add("croisement_multicolor", Resources.Load("Prefabs/Particles/croisement_multicolor") as GameObject);
		m_dicParticles.Add("ray_collision_blue", Resources.Load("Prefabs/Particles/ray_collision_blue") as GameObject);
		m_dicParticles.Add("ray_collision_red", Resources.Load("Prefabs/Particles/ray_collision_red") as GameObject);
		m_dicParticles.Add("ray_collision_white", Resources.Load("Prefabs/Particles/ray_collision_white") as GameObject);
		m_dicParticles.Add("ray_collision_yellow", Resources.Load("Prefabs/Particles/ray_collision_yellow") as GameObject);
		m_dicParticles.Add("canon_out_blue", Resources.Load("Prefabs/Particles/canon_out_blue") as GameObject);
		m_dicParticles.Add("canon_out_red", Resources.Load("Prefabs/Particles/canon_out_red") as GameObject);
		m_dicParticles.Add("canon_out_white", Resources.Load("Prefabs/Particles/canon_out_white") as GameObject);
		m_dicParticles.Add("canon_out_yellow", Resources.Load("Prefabs/Particles/canon_out_yellow") as GameObject);
	}
	
	private void loadSounds()
	{
		m_dicSound.Add("Action_Put", Resources.Load("Audio/Sounds/Action_Put") as AudioClip);
		m_dicSound.Add("Action_Take", Resources.Load("Audio/Sounds/Action_Take") as AudioClip);
		m_dicSound.Add("Butt_Gen", Resources.Load("Audio/Sounds/Butt_Gen") as AudioClip);
		m_dicSound.Add("Click03", Resources.Load("Audio/Sounds/Click03") as AudioClip);
		m_dicSound.Add("Click04", Resources.Load("Audio/Sounds/Click04") as AudioClip);
		// With i from 1 to 5 this builds Cross_01 through Cross_05. The "0" is a literal prefix,
		// so the names only come out as two digits for i up to 9; every loop in this method stays
		// at or below 8.
		for (int i=1; i<=5; i++) {
			m_dicSound.Add("Cross_0" + i, Resources.Load("Audio/Sounds/Cross_0" + i) as AudioClip);
		}
		m_dicSound.Add("Empower_Start", Resources.Load("Audio/Sounds/Empower_Start") as AudioClip);
		m_dicSound.Add("Empower_Loop", Resources.Load("Audio/Sounds/Empower_Loop") as AudioClip);
		m_dicSound.Add("End_Zoom_Out", Resources.Load("Audio/Sounds/End_Zoom_Out") as AudioClip);
		for (int i=1; i<=8; i++) {
			m_dicSound.Add("Generator_0" + i, Resources.Load("Audio/Sounds/Generator_0" + i) as AudioClip);
		}
		m_dicSound.Add("LazerTouchDestructibleWall", Resources.Load("Audio/Sounds/LazerTouchDestructibleWall") as AudioClip);
		for (int i=1; i<=5; i++) {
			m_dicSound.Add("Receiver_0" + i, Resources.Load("Audio/Sounds/Receiver_0" + i) as AudioClip);
		}
		m_dicSound.Add("Score_End", Resources.Load("Audio/Sounds/Score_End") as AudioClip);
		for (int i=1; i<=6; i++) {
			m_dicSound.Add("Target_0" + i, Resources.Load("Audio/Sounds/Target_0" + i) as AudioClip);
		}
		m_dicSound.Add("Trigger", Resources.Load("Audio/Sounds/Trigger") as AudioClip);
		m_dicSound.Add("Wall_Destroy", Resources.Load("Audio/Sounds/Wall_Destroy") as AudioClip);
		// The key MenuMusic differs from the asset name, and the asset comes from Audio/Music
		// rather than Audio/Sounds.
		m_dicSound.Add("MenuMusic", Resources.Load("Audio/Music/Menu_Bkg") as AudioClip);
	}
}
