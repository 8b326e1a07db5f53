using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>Start-up and the menus: splash, settings, credits, highscores, exit, pack wheel and level screen,
	/// played through the console player as a person would.</summary>
	public class MenuTests
	{
		// Screen points: main menu Play, bar (Settings, Highscores, Exit), drawer (Music, Sound, Credits),
		// the bottom-right button (credits Next, highscores Back), the bottom-left Back, the pack slot on the wheel.
		const string Boot = "seconds 6;", Play = "click 512 512;", Settings = "click 115 909;", Highscores = "click 384 909;",
			Exit = "click 653 909;", Music = "click 115 490;", Sound = "click 115 620;", Credits = "click 115 756;",
			RightButton = "click 653 909;", Back = "click 62 950;", PackSlot = "click 242 407;", Show = "frames 2;screen;";
		// A wheel turn of one slot each way: a long drag down, then up, beside the packs; then time to snap.
		const string TurnForward = "drag 700 100 700 1000;seconds 5;", TurnBack = "drag 700 1000 700 100;seconds 5;";
		// Saved progress: level 1 has two badges, level 2 is unlocked with one badge.
		const string Progress = "Level0001Stars=110\nLevel0002Locked=0\nLevel0002Stars=001\n";

		static string[] Screens(string output) { return output.Split("--- screen"); }

		// x, y, width of the first texture/button drawn with that texture.
		static int[] RectOf(string screen, string texture)
		{
			Match m = Regex.Match(screen, @"\((-?\d+),(-?\d+),(\d+),\d+\) \[" + texture + @"\]");
			Assert.True(m.Success, texture + " not drawn");
			return new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value) };
		}

		[Fact]
		public void Job1_2_BootShowsSplashThenMenuWithMusic_PlayShowsTheWheelWithEveryPack()
		{
			using (var p = new PlayerRun())
			{
				string[] s = Screens(p.Run("seconds 2;screen;seconds 4;screen;" + Play + Show));
				Assert.DoesNotContain("Window", s[1]);
				Has(s[2], "[UI_title]", "[UI_btn_play]", "Sound AudioManager [Menu_Bkg]");
				Has(s[3], "[UI_wheel_mobile]", "[UI_pack01]", "[UI_pack02]");
				Assert.DoesNotContain("[UI_btn_play]", s[3]);
			}
		}

		[Fact]
		public void Job3_19_SettingsDrawerTurnsMusicAndSoundOffAndOn_SavedAcrossARestart()
		{
			using (var p = new PlayerRun())
			{
				string[] s = Screens(p.Run(Boot + Settings + "seconds 2;screen;" + Music + Sound + Show));
				Has(s[1], "[UI_btn3_music]", "[UI_btn3_sound]", "[UI_btn3_credits]");
				Has(s[2], "[UI_btn3_nomusic]", "[UI_btn3_nosound]");
				Assert.DoesNotContain("[Menu_Bkg]", s[2]);
				Has(File.ReadAllText(p.Prefs), "MusicEnable=0", "SoundEnable=0");

				// Restart: both stay off and are shown off; the music click is silent; turning each on works and is saved.
				s = Screens(p.Run(Boot + "screen;" + Settings + "seconds 2;screen;" + Music + Show + Sound + Show));
				Assert.DoesNotContain("[Menu_Bkg]", s[1]);
				Has(s[2], "[UI_btn3_nomusic]", "[UI_btn3_nosound]");
				Has(s[3], "Sound AudioManager [Menu_Bkg]", "[UI_btn3_music]");
				Assert.DoesNotContain("Sound HUDManager", s[3]);
				Has(s[4], "Sound HUDManager [Click04]", "[UI_btn3_sound]");
				Has(File.ReadAllText(p.Prefs), "MusicEnable=1", "SoundEnable=1");
			}
		}

		[Fact]
		public void Job4_CreditsAndHighscoresEachGoBackToTheMenu()
		{
			using (var p = new PlayerRun())
			{
				string[] s = Screens(p.Run(Boot + Settings + "seconds 2;" + Credits + Show + RightButton + Show
					+ Highscores + Show + RightButton + Show));
				Has(s[1], "\"- Game Design -\"", "[UI_btn_next]");
				Assert.Contains("[UI_btn_play]", s[2]);
				Assert.Contains("[UI_comingsoon]", s[3]);
				Assert.DoesNotContain("[UI_btn_play]", s[3]);
				Assert.Contains("[UI_btn_play]", s[4]);
			}
		}

		[Fact]
		public void Job5_ExitEndsThePlayer()
		{
			using (var p = new PlayerRun())
				Assert.Equal(1, Count(p.Run(Boot + "screen;" + Exit + Show), "--- screen"));
		}

		[Fact]
		public void Job6_WheelTurnsAndSnaps_LockedPackDoesNotOpen_UnlockedOneDoes_BadgeTotalShown()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, Progress);
				string[] s = Screens(p.Run(Boot + Play + "seconds 2;screen;" + TurnForward + "screen;" + PackSlot + Show
					+ TurnBack + PackSlot + Show));
				Assert.Contains("\"TOTAL : 3\"", s[1]);
				Assert.True(RectOf(s[1], "UI_cadenas")[0] < 0);    // the locked pack is away from the slot
				int[] padlock = RectOf(s[2], "UI_cadenas");        // turned into the slot, and square again: snapped
				Assert.True(padlock[0] > 0 && padlock[1] > 0 && padlock[2] < 280, string.Join(",", padlock));
				Assert.Contains("[UI_wheel_mobile]", s[3]);
				Assert.DoesNotContain("Spectrum :", s[3]);
				Assert.Contains("\"Dawn : 3\"", s[4]);
			}
		}

		[Fact]
		public void Job6_ATapThatSnapsTheWheelOntoTheLockedPackDoesNotOpenIt()
		{
			using (var p = new PlayerRun())
			{
				string[] s = Screens(p.Run(Boot + Play + "seconds 0.5;click 313 283;" + Show));
				Assert.Contains("[UI_wheel_mobile]", s[1]);
				Assert.DoesNotContain("Spectrum", s[1]);
			}
		}

		[Fact]
		public void Job6_AfterAnUpwardTurnAClickOpensThePackUnderThePointer()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, "Package1Locked=0\n");
				Assert.Contains("\"Spectrum : 0\"", p.Run(Boot + Play + "seconds 7;drag 600 600 600 300;seconds 8;" + PackSlot + Show));
			}
		}

		[Fact]
		public void Job7_LevelScreenShows12SlotsLocksAndSavedBadges_LockedLevelDoesNotOpen_BackToTheWheel()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, Progress);
				string[] s = Screens(p.Run(Boot + Play + "seconds 2;" + PackSlot + Show + "click 384 331;" + Show + Back + Show));
				Assert.Equal(12, Count(s[1], @"\[UI_level\d+\]"));
				Assert.Equal(10, Count(s[1], @"\[UI_level_lock\]"));
				Assert.Equal(3, Count(s[1], @"Box \(\d+,\d+,65,65\) \[UI_badge_on\]"));
				Assert.Equal(3, Count(s[1], @"\[UI_badge_off\]"));
				Assert.Contains("\"Dawn : 3\"", s[1]);
				Assert.Equal(10, Count(s[2], @"\[UI_level_lock\]"));   // level 5 is locked: still here
				Assert.Contains("[UI_wheel_mobile]", s[3]);
			}
		}
	}
}
