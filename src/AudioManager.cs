/*
 * Central player for sound effects and music. Start builds the GameSounds table from clips already
 * loaded by GlobalVariables.resourcesLoader, registers this object in GlobalVariables.audioManager
 * and destroys any earlier instance's object. It then finds three named in-scene AudioSources,
 * loads settings and fades in the menu music. Music always plays on this object's own AudioSource,
 * while effect methods play on whatever source the caller passes. The playSound, random and music
 * methods check the enabled flags when called. LaserSource0 and LaserSource1 alternate during
 * crossfades, and the shared CrossFading flag lets a new crossfade halt any earlier fade-down or
 * wait that is still running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : Persistant
{
	#region Class Fields
	private bool	m_bMusicEnabled;
	private float	m_fMusicVolume;
	private bool	m_bSoundEnabled;
	private float	m_fSoundVolume;
	#endregion
	#region Class Properties
	/// <summary>
	/// Maps each sound type to its clip and is filled once by initSounds; looking up a type never
	/// added there makes the Dictionary created in Start throw KeyNotFoundException.
	/// </summary>
	public IDictionary<eSoundsType, AudioClip>	GameSounds		{ get; set; }

	public bool		MusicEnabled	{ get { return m_bMusicEnabled;	} set { m_bMusicEnabled = value; } }
	/// <summary>
	/// Writes the volume to this object's music source as well as to the field; a value of 0 turns
	/// music off and any other value turns it back on, so setting 0.5 after 0 re-enables it.
	/// </summary>
	public float	MusicVolume		{ get { return m_fMusicVolume;	} set { m_fMusicVolume = audio.volume = value; m_bMusicEnabled = (value != 0); } }
	
	public bool		SoundEnabled	{ get { return m_bSoundEnabled;	} set { m_bSoundEnabled = value; } }
	/// <summary>
	/// Stores the value and updates the flag; 0 disables sounds and anything else enables them.
	/// </summary>
	public float	SoundVolume		{ get { return m_fSoundVolume;	} set { m_fSoundVolume = value; m_bSoundEnabled = (value != 0); } }

	/// <summary>
	/// In-scene effect sources, found by object name in Start; the two laser sources take turns in
	/// CrossfadeWithRandom.
	/// </summary>
	public AudioSource LaserSource0			{ get; set; }
	public AudioSource LaserSource1			{ get; set; }
	public AudioSource AlteratorSource		{ get; set; }
	/// <summary>
	/// Set by CrossfadeWithRandom for the length of its volume ramp; while it is true, further
	/// crossfade calls do nothing, and FadeDownSound and the post-ramp wait loop stop early.
	/// </summary>
	public bool CrossFading					{ get; set; }
	#endregion
	#region MonoBehaviour class
	void Start()
	{
		// Must exist before initSounds adds to it, and GlobalVariables.resourcesLoader must
		// already hold its clips, because initSounds reads them by name.
		GameSounds = new Dictionary<eSoundsType,AudioClip>();
		initSounds();
		// Keeps one registered instance: a newer AudioManager destroys the earlier one's object
		// and takes over the global reference.
		if (GlobalVariables.audioManager != null) Destroy(GlobalVariables.audioManager.gameObject);
		GlobalVariables.audioManager = this;
		// GameObject.Find returns null when the named object is absent or inactive, so all three
		// objects must be active in the scene when Start runs.
		LaserSource1 = GameObject.Find("LaserSource1").GetComponent<AudioSource>();		
		LaserSource0 = GameObject.Find("LaserSource0").GetComponent<AudioSource>();
		AlteratorSource = GameObject.Find("AlteratorSource").GetComponent<AudioSource>();
		GlobalVariables.saveManager.loadSettings();
		// Runs after the settings load; any MusicVolume assignment made there also wrote
		// audio.volume, and this line puts the source back to full while m_fMusicVolume keeps the
		// loaded value.
		audio.volume = 1f;
		// Fades the menu track from 0 to 1 over 4 seconds, but only if MusicEnabled is true at
		// this point.
		StartCoroutine(playMusic(eSoundsType.MenuMusic, 4f));
	}
	#region Initializers
	/// <summary>
	/// Dictionary.Add throws ArgumentException on a duplicate key, so each eSoundsType can appear
	/// only once; the strings are clip names in resourcesLoader.m_dicSound.
	/// </summary>
	private void initSounds()
	{
		ResourcesLoader l_oResLoader = GlobalVariables.resourcesLoader;
		GameSounds.Add( eSoundsType.GetElement, l_oResLoader.m_dicSound["Action_Take"] );
		GameSounds.Add( eSoundsType.ReleaseElement, l_oResLoader.m_dicSound["Action_Put"] );
		GameSounds.Add( eSoundsType.WallBroken, l_oResLoader.m_dicSound["Wall_Destroy"] );
		GameSounds.Add( eSoundsType.DestructibleWallTouched, l_oResLoader.m_dicSound["LazerTouchDestructibleWall"] );
		GameSounds.Add( eSoundsType.Victory, l_oResLoader.m_dicSound["End_Zoom_Out"] );
		GameSounds.Add( eSoundsType.HUDToggleButtonOff, l_oResLoader.m_dicSound["Click03"] );
		GameSounds.Add( eSoundsType.HUDToggleButtonOn, l_oResLoader.m_dicSound["Click04"] );
		GameSounds.Add( eSoundsType.HUDClickButton, l_oResLoader.m_dicSound["Butt_Gen"] );
		GameSounds.Add( eSoundsType.ScoreIncrement, l_oResLoader.m_dicSound["Score_End"] );
		GameSounds.Add( eSoundsType.HitTrigger, l_oResLoader.m_dicSound["Trigger"] );
		GameSounds.Add( eSoundsType.HitAlterator, l_oResLoader.m_dicSound["Empower_Start"] );
		GameSounds.Add( eSoundsType.HitAlteratorLoop, l_oResLoader.m_dicSound["Empower_Loop"] );
		GameSounds.Add( eSoundsType.MenuMusic, l_oResLoader.m_dicSound["MenuMusic"] );
	}
	#endregion
	/// <summary>
	/// Waits 0.02 seconds, then stops the alterator source once the Alterator entry's CurrentScore
	/// is 0 or below; a positive score leaves it playing.
	/// </summary>
	public IEnumerator checkAlteratorSourceNeed()
	{
		yield return new WaitForSeconds(0.02f);
		if (GlobalVariables.levelManager.objects[(int)eElemType.Alterator].CurrentScore <= 0)
		{
			GlobalVariables.audioManager.AlteratorSource.Stop();
		}
	}
	#region Sound control methods
	/// <summary>
	/// Play the specified sound
	/// </summary>
	/// <param name="_eType"></param>
	/// <param name="_asSource"></param>
	public void playSound(eSoundsType _eType, AudioSource _asSource)
	{
		// Replaces whatever clip the source held; a null clip in the table only logs an error, but
		// a type that was never added throws from the dictionary lookup.
		if (!SoundEnabled)return;
		AudioClip l_oClip = GameSounds[_eType];
		if (l_oClip)
		{
			_asSource.clip = l_oClip;
			_asSource.Play();
		}
		else Debug.LogError("WARNING : [AudioManager.playSound] SOUND FOR " + _eType + " DOESN'T EXISTS !");
	}

	/// <summary>
	/// Play the specified sound with a delay.
	/// </summary>
	/// <param name="_eType"></param>
	/// <param name="_asSource"></param>
	/// <param name="_fDelay"></param>
	/// <returns></returns>
	public IEnumerator playSoundWithDelay(eSoundsType _eType, AudioSource _asSource, float _fDelay)
	{
		// SoundEnabled is checked before the wait, not after it, so turning sound off during the
		// delay does not cancel the sound.
		if (SoundEnabled)
		{
			yield return new WaitForSeconds(_fDelay);
			AudioClip l_oClip = GameSounds[_eType];
			if (l_oClip)
			{
				_asSource.clip = l_oClip;
				_asSource.Play();
			}
			else Debug.LogError("WARNING : [AudioManager.playSound] SOUND FOR " + _eType + " DOESN'T EXISTS !");
		}
	}

	/// <summary>
	/// Play the specified sound and interpolate its volume to 1.
	/// </summary>
	/// <param name="_eType"></param>
	/// <param name="_asSource"></param>
	/// <param name="_fFadeInTime"></param>
	/// <returns></returns>
	public IEnumerator playSound(eSoundsType _eType,AudioSource _asSource, float _fFadeInTime)
	{
		// Volume is set to 0 before Play. Each step adds the last frame's Time.deltaTime rather
		// than the 0.02 s wait, and the counter is clamped to the fade time so the loop ends
		// there; with a 1 s fade and 0.02 s frames the volume goes 0.02, 0.04 and so on up to 1. A
		// fade time of 0 skips the loop and leaves the volume at 0.
		if (SoundEnabled)
		{
			AudioClip l_oClip = GameSounds[_eType];
			if (l_oClip)
			{
				_asSource.clip = l_oClip;
				_asSource.volume = 0f;
				_asSource.Play();
				float l_fTimeCounter = 0f;
				while (!Mathf.Approximately(l_fTimeCounter, _fFadeInTime))
				{
					l_fTimeCounter = Mathf.Clamp(l_fTimeCounter + Time.deltaTime, 0f, _fFadeInTime);
					_asSource.volume = l_fTimeCounter / _fFadeInTime;
					yield return new WaitForSeconds(0.02f);
				}
			}
			else Debug.LogError("WARNING : [AudioManager.playSound] SOUND FOR " + _eType + " DOESN'T EXISTS !");
		}
	}

	/// <summary>
	/// Play the specified sound and interpolate its volume to the threshold.
	/// </summary>
	/// <param name="_eType"></param>
	/// <param name="_asSource"></param>
	/// <param name="_fFadeInTime"></param>
	/// <param name="_fThreshold"></param>
	/// <returns></returns>
	public IEnumerator playSound(eSoundsType _eType, AudioSource _asSource, float _fFadeInTime, float _fThreshold)
	{
		// Uses the same ramp as the fade-in overload, scaled to _fThreshold: with a threshold of
		// 0.4 and a 2 s fade, the volume is 0.2 after 1 s and ends at 0.4.
		if (SoundEnabled)
		{
			AudioClip l_oClip = GameSounds[_eType];
			if (l_oClip)
			{
				_asSource.clip = l_oClip;
				_asSource.volume = 0f;
				_asSource.Play();
				float l_fTimeCounter = 0f;
				while (!Mathf.Approximately(l_fTimeCounter, _fFadeInTime))
				{
					l_fTimeCounter = Mathf.Clamp(l_fTimeCounter + Time.deltaTime, 0f, _fFadeInTime);
					_asSource.volume = _fThreshold * (l_fTimeCounter / _fFadeInTime);
					yield return new WaitForSeconds(0.02f);
				}
			}
			else Debug.LogError("WARNING : [AudioManager.playSound] SOUND FOR " + _eType + " DOESN'T EXISTS !");
		}
	}
	#region WithRandom Methods
	/// <summary>
	/// Play a random sound coming from a set base name.
	/// </summary>
	/// <param name="_sBase"></param>
	/// <param name="_iNumber"></param>
	/// <param name="_asSource"></param>
	public void playRandomSound(string _sBase, int _iNumber, AudioSource _asSource)
	{
		// A source that has been playing for less than 0.5 seconds is left alone, so rapid
		// repeated calls don't restart the same sound.
		if (!SoundEnabled)return;
		if (_asSource.isPlaying && _asSource.time < 0.5f) return;
		// Random.value * (n - 1) + 1 lies in [1, n] and is rounded to pick the suffix. For n = 3,
		// values below 1.5 give 1, values up to about 2.5 give 2, and the rest give 3, so the end
		// numbers get roughly half the share of the middle ones; n = 1 always gives 1.
		string l_sSound = _sBase + Mathf.RoundToInt(Random.value * (_iNumber - 1) + 1);
		AudioClip l_oClip = GlobalVariables.resourcesLoader.m_dicSound[l_sSound];
		if (l_oClip)
		{
			_asSource.clip = l_oClip;
			_asSource.Play();
		}
		else Debug.LogError("WARNING : [AudioManager.playSound] SOUND FOR " + l_sSound + " DOESN'T EXISTS !");
	}

	/// <summary>
	/// CrossFade between the currently playing laser source and the other one, with a random sound.
	/// </summary>
	/// <param name="_sBase"></param>
	/// <param name="_iNumber"></param>
	/// <param name="_fDuration"></param>
	/// <returns></returns>
	public IEnumerator CrossfadeWithRandom(string _sBase, int _iNumber, float _fDuration)
	{
		if (SoundEnabled && !CrossFading)
		{
			float l_fCounter = 0f;
			float l_fCursor = 0f;
			AudioSource l_asFadeOutSource;
			AudioSource l_asFadeInSource;
			// The fade-out side is whichever laser source has played longer. If both are playing,
			// it is the one with the larger time. If only LaserSource0 plays, it fades out. If
			// LaserSource0 is idle, LaserSource1 fades out and LaserSource0 gets the new clip.
			if (LaserSource0.isPlaying)
			{
				if (LaserSource1.isPlaying && LaserSource1.time > LaserSource0.time)
				{
					l_asFadeOutSource = LaserSource1;
					l_asFadeInSource = LaserSource0;
				}
				else
				{
					l_asFadeOutSource = LaserSource0;
					l_asFadeInSource = LaserSource1;
				}
			}
			else
			{
				l_asFadeOutSource = LaserSource1;
				l_asFadeInSource = LaserSource0;
			}
			// Captured once, so the old source loses the cursor value from its starting level; a
			// start of 0.8 at cursor 0.5 gives 0.3 on the old source and 0.5 on the new one.
			float l_fOutSourceStartVolume = l_asFadeOutSource.volume;
			string l_sSound = _sBase + Mathf.RoundToInt(Random.value * (_iNumber - 1) + 1);
			AudioClip l_oClip = GlobalVariables.resourcesLoader.m_dicSound[l_sSound];
			if (l_oClip)
			{
				l_asFadeInSource.clip = l_oClip;
				l_asFadeInSource.volume = 0;
				l_asFadeInSource.Play();
				// Set only when a clip was found, although the ramp below runs either way.
				CrossFading = true;
			}
			else Debug.LogError("WARNING : [AudioManager.playSound] SOUND FOR " + l_sSound + " DOESN'T EXISTS !");
			while (!Mathf.Approximately(l_fCounter, _fDuration))
			{
				l_fCounter = Mathf.Clamp(l_fCounter + Time.deltaTime, 0f, _fDuration);
				l_fCursor = l_fCounter / _fDuration;
				l_asFadeOutSource.volume = l_fOutSourceStartVolume - l_fCursor;
				l_asFadeInSource.volume = l_fCursor;
				yield return new WaitForSeconds(0.02f);
			}
			// The old source is stopped and the flag cleared only after the ramp, so any call made
			// during the ramp has been ignored.
			l_asFadeOutSource.Stop();
			CrossFading = false;
			// Waits while no new crossfade has started and the new clip is still in its first 5
			// seconds; a crossfade started in that time ends the wait and also prevents the
			// fade-down below.
			while (!CrossFading && l_asFadeInSource.isPlaying && l_asFadeInSource.time < 5)
			{
				yield return new WaitForSeconds(0.02f);
			}
			// A clip that plays 5 seconds without interruption is lowered to half its volume over
			// 3 seconds.
			if (!CrossFading && l_asFadeInSource.time >= 5)
			{
				StartCoroutine(FadeDownSound(l_asFadeInSource, 0.5f, 3f));
			}
		}
	}

	/// <summary>
	/// Fades the volume of the specified source down by the given ratio.
	/// </summary>
	/// <param name="_asSource"></param>
	/// <param name="_fRatio"></param>
	/// <param name="_fDownTime"></param>
	/// <returns></returns>
	public IEnumerator FadeDownSound(AudioSource _asSource, float _fRatio, float _fDownTime)
	{
		// Ramps linearly from the current volume to that volume times _fRatio; a start of 1 with
		// ratio 0.5 over 3 s gives 0.75 at 1.5 s. The loop stops early if a crossfade begins,
		// leaving the volume partway. The source is stopped only when the end volume is exactly 0,
		// which means a ratio of 0 or a silent start.
		float l_fTimeCounter = 0f;
		float l_fStartVolume = _asSource.volume;
		float l_fEndVolume = l_fStartVolume * _fRatio;
		while (!CrossFading && !Mathf.Approximately(l_fTimeCounter, _fDownTime))
		{
			l_fTimeCounter = Mathf.Clamp(l_fTimeCounter + Time.deltaTime, 0f, _fDownTime);
			_asSource.volume = l_fStartVolume - (l_fStartVolume - l_fEndVolume) * (l_fTimeCounter / _fDownTime);
			yield return new WaitForSeconds(0.02f);
		}
		if (l_fEndVolume == 0)
		{
			_asSource.Stop();
		}
	}
	#endregion
	#endregion
	#region Music control methods
	/// <summary>
	/// Play the specified music.
	/// </summary>
	/// <param name="_eType"></param>
	public void playMusic(eSoundsType _eType)
	{
		// Music uses this object's AudioSource and loops; stopping first lets the new clip replace
		// the current track. Volume is not touched, so the track plays at whatever level the
		// source already has.
		if (!MusicEnabled)return;
		AudioClip l_oClip = GameSounds[_eType];
		if (l_oClip)
		{
			audio.Stop();
			audio.clip = l_oClip;
			audio.loop = true;
			audio.Play();
		}
		else Debug.LogError("WARNING : [AudioManager.playSound] MUSIC FOR " + _eType + " DOESN'T EXISTS !");
	}

	/// <summary>
	/// Plays the specified music and fade it up.
	/// </summary>
	/// <param name="_eType"></param>
	/// <param name="_fFadeInTime"></param>
	/// <returns></returns>
	public IEnumerator playMusic(eSoundsType _eType, float _fFadeInTime)
	{
		// Works like the sound fade-in, but on the music source and always up to 1, whatever
		// MusicVolume holds.
		if (MusicEnabled)
		{
			AudioClip l_oClip = GameSounds[_eType];
			if (l_oClip)
			{
				audio.Stop();
				audio.clip = l_oClip;
				audio.loop = true;
				audio.volume = 0f;
				audio.Play();
				float l_fTimeCounter = 0f;
				while (!Mathf.Approximately(l_fTimeCounter, _fFadeInTime))
				{
					l_fTimeCounter = Mathf.Clamp(l_fTimeCounter + Time.deltaTime, 0f, _fFadeInTime);
					audio.volume = l_fTimeCounter / _fFadeInTime;
					yield return new WaitForSeconds(0.02f);
				}
			}
			else Debug.LogError("WARNING : [AudioManager.playSound] MUSIC FOR " + _eType + " DOESN'T EXISTS !");
		}
	}

	/// <summary>
	/// Fades down and stops the current playing music.
	/// </summary>
	/// <param name="_fFadeOutTime"></param>
	/// <returns></returns>
	public IEnumerator stopMusic(float _fFadeOutTime)
	{
		// Ramps from 1 down to 0 whatever the current volume is, and steps once per frame instead
		// of every 0.02 s. It then stops the source and restores the volume to 1, so a later
		// non-fading playMusic is audible. With music disabled, nothing happens and the source
		// keeps playing.
		if (MusicEnabled)
		{
			float l_fTimeCounter = 0f;
			while (!Mathf.Approximately(l_fTimeCounter, _fFadeOutTime))
			{
				l_fTimeCounter = Mathf.Clamp(l_fTimeCounter + Time.deltaTime, 0, _fFadeOutTime);
				audio.volume = 1f - (l_fTimeCounter / _fFadeOutTime);
				yield return null;
			}
			audio.Stop();
			audio.volume = 1f;
		}
	}
	#endregion
	#region Source control methods
	/// <summary>
	/// These three act only on the in-scene effect sources, not on the music, and they don't check
	/// SoundEnabled.
	/// </summary>
	public void StopAllInGameSources()
	{
		LaserSource0.Stop();
		LaserSource1.Stop();
		AlteratorSource.Stop();
	}

	public void PlayAllInGameSources()
	{
		LaserSource0.Play();
		LaserSource1.Play();
		AlteratorSource.Play();
	}

	public void PauseAllInGameSources()
	{
		LaserSource0.Pause();
		LaserSource1.Pause();
		AlteratorSource.Pause();
	}
	#endregion
	#endregion
}
