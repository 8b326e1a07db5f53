/*
 * Persists settings, level progress and package locks in PlayerPrefs under keys built from each
 * object's ID, and keeps a single instance registered in GlobalVariables. Loads fall back to
 * defaults for missing keys; saves flush to storage only when asked.
 */
using UnityEngine;

public class SaveManager : Persistant
{

  // ===========================================================
  // CLASS FUNCTIONS
  // ===========================================================

	// Use this for initialization
	public void Start ()
  {
    // A previously registered save manager is destroyed, so only this one is reachable.
    if(GlobalVariables.saveManager != null)
      Destroy(GlobalVariables.saveManager.gameObject);
    
    GlobalVariables.saveManager = this;

	}

  public void loadSettings()
  {
    AudioManager oManager = GlobalVariables.audioManager;

    // Missing keys default to 1, so music and sound start enabled.
    oManager.MusicEnabled = PlayerPrefs.GetInt("MusicEnable", 1) == 1;
    oManager.SoundEnabled = PlayerPrefs.GetInt("SoundEnable", 1) == 1;
  }

  public void loadLevel(Level _oLevel)
  {
    _oLevel.BestScore = PlayerPrefs.GetInt("Level" + _oLevel.ID + "BestScore", 0);
    // Levels default to locked, except level number 1, which is always unlocked on load.
    _oLevel.Locked = PlayerPrefs.GetInt("Level" + _oLevel.ID + "Locked", 1) == 1;

    if(_oLevel.LevelNumber == 1)
      _oLevel.Locked = false;

    // Stars are stored as one digit per star, defaulting to 000; each digit is parsed separately,
    // so 101 gives stars 1, 0, 1.
    string sStars = PlayerPrefs.GetString("Level" + _oLevel.ID + "Stars","000");
    
    _oLevel.Stars[0] = int.Parse(sStars.Substring(0, 1));
    _oLevel.Stars[1] = int.Parse(sStars.Substring(1, 1));
    _oLevel.Stars[2] = int.Parse(sStars.Substring(2, 1));

  }
  
  public void loadPackage(Package _oPackage)
  {

    // Package 0 is always unlocked and is never read from storage.
    if(_oPackage.ID == 0)
      _oPackage.Locked = false;
    else
      _oPackage.Locked = PlayerPrefs.GetInt("Package" + _oPackage.ID + "Locked", 1) == 1;

  }
  
  public void saveSettings(bool _bFlush)
  {
    AudioManager oManager = GlobalVariables.audioManager;
    PlayerPrefs.SetInt("MusicEnable", (oManager.MusicEnabled) ? 1 : 0);
    PlayerPrefs.SetInt("SoundEnable", (oManager.SoundEnabled) ? 1 : 0);
    
    // Without a flush, the values stay in PlayerPrefs memory until a later save.
    if(_bFlush)
      PlayerPrefs.Save();
  }

  public void saveLevel(Level _oLevel, bool _bFlush)
  {
    string sKeyPrefix = "Level" + _oLevel.ID;
    PlayerPrefs.SetInt(sKeyPrefix + "BestScore", _oLevel.BestScore);
    // Digits are concatenated in order, matching loadLevel: stars 1, 1, 0 are stored as 110.
    PlayerPrefs.SetString(sKeyPrefix + "Stars", string.Empty + _oLevel.Stars[0] + _oLevel.Stars[1] + _oLevel.Stars[2]);
    PlayerPrefs.SetInt(sKeyPrefix + "Locked", (_oLevel.Locked) ? 1 : 0);

    if(_bFlush)
      PlayerPrefs.Save();

  }
  
  public void savePackage(Package _oPackage, bool _bFlush)
  {
    string sKeyPrefix = "Package" + _oPackage.ID;
    PlayerPrefs.SetInt(sKeyPrefix + "Locked", (_oPackage.Locked) ? 1 : 0);
    if(_bFlush)
      PlayerPrefs.Save();
  }
}
