using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>Playing a level: rays, pieces, events, victory, the level end and saved progress, and the rules it
	/// rests on, through the console player.</summary>
	public class PlayTests
	{
		// Boot, Play, open pack "Dawn" (under the wheel's slot) or "Spectrum" (the wheel turned one slot first).
		const string Dawn = "seconds 6;click 500 500;seconds 3;click 242 408;frames 3;",
			Spectrum = "seconds 6;click 500 500;seconds 3;drag 700 100 700 1000;seconds 5;click 242 407;frames 3;",
			Start = "click 672 928;seconds 1;", Skip = "click 384 500;frames 2;", Show = "screen;scene;",
			Red = "RGBA(1.000, 0.000, 0.000", Blue = "RGBA(0.000, 0.680, 1.000", Yellow = "RGBA(1.000, 0.922, 0.016", White = "RGBA(1.000, 1.000, 1.000";

		// Slot n (1..12) of the level screen.
		static string Slot(int n) { n--; return "click " + (168 + 215 * (n % 3)) + " " + (116 + 215 * (n / 3)) + ";seconds 2;"; }

		static string Unlocked(params string[] ids) { string s = ""; foreach (string id in ids) s += "Level" + id + "Locked=0\n"; return s; }

		// What the player printed, one part per screen/scene; no part may hold an exception.
		static string[] Run(PlayerRun p, string commands)
		{
			string o = p.Run(commands);
			Assert.DoesNotContain("Exception", o);
			return o.Split("--- ");
		}

		[Fact]
		public void Job9_UnlockedLevelShowsObjectivesAndBonus_StartLaunchesTheRays()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, Unlocked("0002"));
				string[] s = Run(p, Dawn + Slot(2) + Show + Start + Show);
				Assert.Contains("\"Level 2\"", s[1]);
				Assert.Contains("Texture (374,348,69,69) [UI_icon_Square_red]", s[1]);
				Assert.Contains("Box (309,297,138,171) \"8\"", s[1]);
				Assert.Contains("\"2500 points\"", s[1]);
				Assert.Contains("ElemMirrorSimple(Clone) (1.00, 0.00, 3.00)", s[2]);
				Assert.DoesNotContain("Ray(Clone)", s[2]);
				// In play: the red ray runs along the bottom row, 5 squares turn red (of 8 wanted), the score shows them.
				Assert.Contains("\"5\"", s[3]);
				Assert.Contains("\"/8\"", s[3]);
				Assert.Contains("[UI_score]", s[3]);
				Assert.Contains("line (0.00, 0.42, 0.00) (4.50, 0.42, 0.00) " + Red, s[4]);
			}
		}

		[Fact]
		public void Job10_14_SingleMirrorHitFromBehindStopsTheRay_FromTheFrontReflects_TwoColoursCrossMulticolour_ThreeStars()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, Unlocked("0010"));
				// The south-east facing mirror goes first into the red ray (its back), then into the blue ray (its face).
				string[] s = Run(p, Dawn + Slot(10) + Start + "scene;drag 513 727 255 555;seconds 1;scene;drag 255 555 341 297;frames 25;"
					+ Show + "seconds 2;" + Skip + "screen;");
				Assert.Contains("line (0.00, 0.42, 2.00) (4.70, 0.42, 2.00) " + Red, s[1]);
				Assert.Contains("[UI_gfx_active_on]", s[1]);
				Assert.Contains("line (0.00, 0.42, 2.00) (0.97, 0.42, 2.00) " + Red, s[2]);
				Assert.Equal(1, Count(s[2], Regex.Escape(Red)));
				Assert.DoesNotContain("[UI_gfx_active_on]", s[2]);
				Assert.Contains("line (0.00, 0.42, 2.00) (4.70, 0.42, 2.00) " + Red, s[4]);
				Assert.Contains("line (2.03, 0.42, 5.00) (2.03, 0.42, 0.30) " + Blue, s[4]);
				Assert.Equal(2, Count(s[4], Regex.Escape("[UI_gfx_active_on]")));
				// The crossing at (2,2) is the multicolour badge goal, met; the score is shown.
				Assert.Contains("[UI_icon_Crossing_multicolor]", s[3]);
				Assert.Contains("[UI_gfx_valid]", s[3]);
				Assert.Contains("\"8225\"", s[3]);
				Assert.Contains("[UI_badgeyellow_on]", s[5]);
				// Weights: 5 red squares x 305 + 8 blue x 155 + 1 multicolour x 415 + 1 crossing of two colours x 5045.
				string prefs = File.ReadAllText(p.Prefs);
				Assert.Contains("Level0010BestScore=8225", prefs);
				Assert.Contains("Level0010Stars=111", prefs);
			}
		}

		[Fact]
		public void Rule_PrismRecoloursTheRay()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, Unlocked("0004"));
				string[] s = Run(p, Dawn + Slot(4) + Start + "drag 599 727 384 512;seconds 1;scene;");
				Assert.Contains("line (0.00, 0.42, 2.00) (1.70, 0.42, 2.00) " + White, s[1]);
				Assert.Contains("line (2.00, 0.42, 2.00) (2.00, 0.42, 3.70) " + Red, s[1]);
				Assert.Contains("[UI_gfx_active_on]", s[1]);
			}
		}

		[Fact]
		public void Rule_Splitter90SendsTheRayLeftAndRight()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, Unlocked("0008"));
				string[] s = Run(p, Dawn + Slot(8) + Start + "drag 599 369 384 512;seconds 1;scene;");
				Assert.Contains("line (3.00, 0.42, 0.00) (3.00, 0.42, 1.70) " + Red, s[1]);
				Assert.Contains("line (3.00, 0.42, 2.00) (0.30, 0.42, 2.00) " + Red, s[1]);
				Assert.Contains("line (3.00, 0.42, 2.00) (5.70, 0.42, 2.00) " + Red, s[1]);
				Assert.Equal(2, Count(s[1], Regex.Escape("[UI_gfx_active_on]")));
			}
		}

		[Fact]
		public void Rule_AlteratorAddsItsStrength()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, Unlocked("0005"));
				// The blue ray of strength 1 reaches the target that needs 3; the +2 alterator put in its way makes it 3.
				string[] s = Run(p, Dawn + Slot(5) + Start + "scene;drag 427 340 341 512;seconds 1;scene;");
				Assert.Contains("line (0.00, 0.42, 2.00) (4.70, 0.42, 2.00) " + Blue, s[1]);
				Assert.Contains("(4.74, 1.00, 2.16) screen (625,495) [UI_gfx_3]", s[1]);
				Assert.Contains("[UI_gfx_active_off]", s[1]);
				Assert.Contains("line (2.00, 0.42, 2.00) (4.70, 0.42, 2.00) " + Blue, s[2]);
				Assert.Contains("[UI_gfx_active_on]", s[2]);
			}
		}

		[Fact]
		public void Rule_WallStopsRaysBelowItsStrengthAndBreaksAtIt_WallScoreWeight()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, Unlocked("0014") + "Package1Locked=0\n");
				// Strength 2 (source 1, alterator +1) against a wall of 3; the second +1 alterator makes it 3.
				string[] s = Run(p, Spectrum + Slot(2) + Start + "scene;drag 527 369 456 512;seconds 1;scene;seconds 5;screen;");
				Assert.Contains("ElemWallSimple(Clone) (5.00, 0.00, 2.00) screen (527,512) [Texture_Mur_fissure]", s[1]);
				Assert.Contains("line (2.00, 0.42, 2.00) (4.60, 0.42, 2.00) " + Red, s[1]);
				Assert.Contains("[UI_gfx_active_off]", s[1]);
				Assert.DoesNotContain("ElemWallSimple", s[2]);
				Assert.Contains("ElemWallBroken(Clone) (5.00, 0.00, 2.00)", s[2]);
				Assert.Contains("line (4.00, 0.42, 2.00) (5.70, 0.42, 2.00) " + Red, s[2]);
				Assert.Contains("[UI_gfx_active_on]", s[2]);
				// The level end counts the broken wall: 1 x 4005.
				Assert.Contains("[UI_icon_WallBroken]", s[3]);
				Assert.Contains("\"4005\"", s[3]);
			}
		}

		[Fact]
		public void Job14_TriggerActivatesTheCagedSourceGroup_TriggerOffShowsTheWallGroupAway()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, "Package1Locked=0\n" + Unlocked("0007", "0011", "0022"));
				string[] s = Run(p, Dawn + Slot(7) + Start + "scene;drag 255 297 427 641;seconds 1;scene;seconds 2;");
				Assert.Contains("Cage(Clone) (0.00, 0.00, 4.00)", s[1]);
				Assert.Contains("[UI_gfx_gauge_off]", s[1]);
				Assert.DoesNotContain(Yellow, s[1]);
				Assert.DoesNotContain("Cage(Clone)", s[2]);
				Assert.Contains("[UI_gfx_gauge_on]", s[2]);
				Assert.Contains("line (0.00, 0.42, 4.00) (4.70, 0.42, 4.00) " + Yellow, s[2]);
				Assert.Contains("(4.74, 1.00, 3.54) screen (625,400) [UI_gfx_active_on]", s[2]);
				// Weights: 6 yellow squares x 255 + 1 trigger x 285.
				Assert.Contains("Level0007BestScore=1815", File.ReadAllText(p.Prefs));

				// Level 11: while the trigger is lit the wall of group 1 stops the yellow ray; moving the
				// mirror into the white ray turns the trigger off, which hides the group.
				s = Run(p, Dawn + Slot(11) + Start + "scene;drag 527 369 312 584;seconds 1;scene;");
				Assert.Contains("ElemWallSimple(Clone) (3.00, 0.00, 3.00)", s[1]);
				Assert.Contains("line (0.00, 0.42, 3.00) (2.60, 0.42, 3.00) " + Yellow, s[1]);
				Assert.DoesNotContain("ElemWallSimple", s[2]);
				Assert.Contains("line (0.00, 0.42, 3.00) (5.70, 0.42, 3.00) " + Yellow, s[2]);
				Assert.Contains("[UI_gfx_active_on]", s[2]);

				// Level 22: the lit trigger frees the caged target; the ray stopped inside the target lights it: victory.
				s = Run(p, Spectrum + Slot(10) + Start + "drag 599 727 456 440;seconds 5;screen;");
				Assert.Contains("Label (125,120,518,86) \"Level 10\"", s[1]);
				Assert.Contains("[UI_badgeblue_on]", s[1]);
			}
		}

		[Fact]
		public void Job15_17_19_WinCountsAndSaves_RetryNextMenu_EachVictoryUnlocksTheNext_ProgressBackAfterRestart()
		{
			using (var p = new PlayerRun())
			{
				// Level 1 (tutorial: Next leaves it) is won at once; Retry; won again; Next to level 2, won; Menu.
				const string Level1 = "click 672 928;seconds 1;" + Start + "seconds 3;", Win2 = Start + "drag 277 405 599 727;seconds 5;screen;";
				string[] s = Run(p, Dawn + Slot(1) + Level1 + "screen;click 384 909;seconds 2;" + Show + Level1
					+ "click 653 909;seconds 2;screen;" + Win2 + "click 115 909;frames 2;screen;");
				Assert.Contains("Label (125,120,518,86) \"Level 1\"", s[1]);
				Assert.Contains("[UI_badgeblue_on]", s[1]);
				Assert.Contains("[UI_badgegreen_on]", s[1]);
				Assert.DoesNotContain("disabled", s[1]);
				Assert.Contains("[tuto_light", s[2]);
				Assert.Contains("[Target_white_128]", s[3]);
				Assert.DoesNotContain("Ray(Clone)", s[3]);
				Assert.Contains("\"Level 2\"", s[4]);
				// The count: 9 red squares x 305; a new best score.
				Assert.Contains("Texture (150,401,84,84) [UI_icon_Square_red]", s[5]);
				Assert.Contains("Box (315,358,138,154) \"9\"", s[5]);
				Assert.Contains("Box (287,622,249,89) \"2745\"", s[5]);
				Assert.Contains("[UI_bestscore]", s[5]);
				Assert.Contains("[UI_btn_play]", s[6]);
				// The package event renews after each victory: the third one unlocks level 3.
				string prefs = File.ReadAllText(p.Prefs);
				Assert.Contains("Level0001Stars=110", prefs);
				Assert.Contains("Level0002BestScore=2745", prefs);
				Assert.Contains("Level0002Stars=110", prefs);
				Assert.Contains("Level0003Locked=0", prefs);

				// Restart: badges, unlocked levels and the best score (not beaten by the same score) come back.
				s = Run(p, Dawn + "screen;" + Slot(2) + "screen;" + Win2);
				Assert.Contains("Box (276,9,65,65) [UI_badge_on]", s[1]);
				Assert.Contains("Box (276,57,65,65) [UI_badge_on]", s[1]);
				Assert.Contains("Box (276,106,65,65) [UI_badge_off]", s[1]);
				Assert.Contains("Button (492,9,215,215)", s[1]);
				Assert.Contains("Box (61,224,215,215) [UI_level_lock]", s[1]);
				Assert.Contains("\"Dawn : 4\"", s[1]);
				Assert.Contains("[UI_badgegreen_on]", s[2]);
				Assert.Contains("\"2745\"", s[3]);
				Assert.DoesNotContain("[UI_bestscore]", s[3]);
			}
		}

		[Fact]
		public void Job15_17_LastLevelOfPack1UnlocksPack2_NextShowsTheWheel_Splitter45ColoursTheSquaresItsRaysCross()
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, Unlocked("0012"));
				string[] s = Run(p, Dawn + Slot(12) + Start + "drag 169 297 384 512;seconds 1;scene;seconds 3;" + Skip + "click 653 909;seconds 3;screen;");
				Assert.Contains("line (3.00, 0.42, 3.00) (1.30, 0.42, 4.70) " + Red, s[1]);
				Assert.Contains("line (3.00, 0.42, 3.00) (4.70, 0.42, 4.70) " + Red, s[1]);
				Assert.Contains("[UI_pack02]", s[2]);
				Assert.DoesNotContain("[UI_cadenas]", s[2]);
				string prefs = File.ReadAllText(p.Prefs);
				Assert.Contains("Package1Locked=0", prefs);
				Assert.Contains("Level0012Stars=110", prefs);
				// 8 red squares x 305: the column (3,0)-(3,3) and the diagonals' (4,4), (5,5), (2,4), (1,5).
				Assert.Contains("Level0012BestScore=2440", prefs);
			}
		}
	}

	/// <summary>Event rules that no level's data reaches (every level event requires all; only the package
	/// event renews, forever): in-process, through the game's EventManager and GameEvent.</summary>
	[Collection("InProcess")]
	public class PlayTestsOfEvents
	{
		sealed class Events : EventManager
		{
			public Events() { m_aoEventList = new List<GameEvent>(); m_aoConditionStack = new List<Condition>(); m_iMaxConditionPerFrame = 50; }
			public void Light(int target) { addConditionScore(eEventConditionType.Target, 1, new List<int> { target }); doUpdate(); }
		}

		static GameEvent Parse(string requireAll, string targets, int renewals)
		{
			string xml = "<event requireAll=\"" + requireAll + "\">";
			foreach (char t in targets) xml += "<condition type=\"Target\" score=\"1\"><" + t + "/></condition>";
			return GameEvent.oParseXml((XMLElement)new XMLParser(xml + "<effect type=\"RenewEvent\" score=\"" + renewals + "\"/></event>").Parse());
		}

		[Fact]
		public void Rules_EventWithAndWithoutRequireAll_RenewEventCountsDown()
		{
			GlobalVariables.bGlobalEditor = false; // an in-process editor run leaves it set
			Events m = new Events();
			GameEvent all = Parse("1", "35", 0), any = Parse("0", "35", 0);
			m.addEvent(all);
			m.addEvent(any);
			m.Light(3);
			Assert.Equal(new[] { all }, m.EventList);
			m.Light(5);
			Assert.Empty(m.EventList);

			// Renewals 2: the event fires three times, its scores set back to 0 after each of the first two.
			GameEvent renewed = Parse("1", "3", 2);
			m.addEvent(renewed);
			for (int i = 0; i < 2; i++)
			{
				m.Light(3);
				Assert.Equal(new[] { renewed }, m.EventList);
				Assert.Equal(0, renewed.ConditionList[0].CurrentScore);
			}
			m.Light(3);
			Assert.Empty(m.EventList);
		}
	}
}
