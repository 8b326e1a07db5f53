/*
 * At startup it keeps the screen awake for 120 seconds of inactivity, sorts the running platform
 * into a static category, makes itself the registered game manager by destroying any earlier one,
 * and then loads the packages and selects the first. The platform category is static, so it stays
 * readable after a replacement instance runs Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Persistant
{
    public static ePlatformCategoryType Platform { get; set; }
    #region class members
    public Package SelectedPackage { get; set; }
    public List<Package> Packages { get; set; }
    #endregion

    #region MonoBehaviourMethods
	// Use this for initialization
	void Start () {
        // Screen
        Screen.sleepTimeout = 120; 
        useGUILayout = false;
        setCurrentPlatformCategory();
        // Singleton
        if (GlobalVariables.gameManager != null)
            Destroy(GlobalVariables.gameManager.gameObject);
        // Registering happens after the old instance is destroyed, so other code looking up the
        // global manager finds this one from here on.
        GlobalVariables.gameManager = this;
        // Packages and poulie levels
        Packages = new List<Package>();
        Package.LoadPackages();
        // Packages is created empty just above, so this index needs Package.LoadPackages to have
        // added at least one entry; with none, indexing throws.
        SelectedPackage = Packages[0];
    }
    private void setCurrentPlatformCategory()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.OSXDashboardPlayer:
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                Platform = ePlatformCategoryType.Mobile;
                break;
                
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.NaCl:
                Platform = ePlatformCategoryType.WebPlayer;
                break;
                
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.LinuxPlayer:
                Platform = ePlatformCategoryType.Player;
                break;
            // Any platform not listed, such as the editor, is treated as a desktop player.
            default :
                Platform = ePlatformCategoryType.Player;
                break;
        }
    }

    #endregion
}
