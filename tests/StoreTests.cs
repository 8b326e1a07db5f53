/*
 * Drives the game in the test process. It points resources and the engine log at test locations
 * and loads the default scene. It then selects the first package, sets the HUD to the level screen
 * and then the store, and clicks the store's buttons. Opened addresses are checked in the log
 * text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Nothing in the game's menus shows the store screen: the job starts by setting the current HUD, in-process.
	[Collection("InProcess")]
	public class StoreTests
	{
		static void Click(float x, float y)
		{
			// Feed takes y counted from the bottom, so the top-left screen point is flipped. A
			// pressed frame followed by a released frame makes one click.
			Input.Feed(x, Screen.height - y, true);
			Engine.Frame();
			Input.Feed(x, Screen.height - y, false);
			Engine.Frame();
		}

		[Fact]
		public void Job20_StoreButtonsOpenTheirAddressesAndBackGoesToTheLevelScreen()
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N")));
			Resources.Root = Path.Combine(PlayerRun.Root, "Assets", "Resources");
			StringWriter log = new StringWriter();
			Engine.Output = log;
			Scenes.Register();
			Application.LoadLevel("defaultScene");
			for (int i = 0; i < 3; i++) Engine.Frame();
			GlobalVariables.gameManager.SelectedPackage = GlobalVariables.gameManager.Packages[0];
			// SelectLevel is displayed before DemoWeb, with a package already selected. The final
			// assertion expects Back to reach that screen.
			GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.SelectLevel;
			GlobalVariables.HUDManager.CurrentHUDDisplayed = eHUDType.DemoWeb;
			Engine.Frame();
			Assert.Contains("  Button (192,211,384,192) [UI_AppStore]", GUI.Drawn);
			Click(384, 307);
			Click(384, 819);
			// Log lines may end in \r\n, so \r is stripped before matching the trailing \n.
			Assert.Contains("OpenURL http://www.apple.com/itunes/charts/paid-apps/\n", log.ToString().Replace("\r", ""));
			Assert.Contains("OpenURL https://market.android.com/?hl=fr\n", log.ToString().Replace("\r", ""));
			Click(96, 928);
			Assert.Equal(eHUDType.SelectLevel, GlobalVariables.HUDManager.CurrentHUDDisplayed);
			Assert.DoesNotContain("Exception", log.ToString());
		}
	}
}
