using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The hands on the board and the screens around play: tutorial, help, moving, turning, scrolling,
	/// zooming, pausing, failing and Escape, played through the console player as a person would.</summary>
	public class BoardTests
	{
		// Menu -> pack wheel -> pack 1 ("Dawn") or pack 2 ("Spectrum") level screen; Start/Next/Resume sit bottom-right.
		const string Boot = "seconds 6;click 500 500;seconds 3;", Dawn = Boot + "click 242 408;frames 2;",
			Spectrum = Boot + "drag 400 300 400 900;seconds 3;click 264 381;frames 2;", Start = "frames 2;click 672 928;seconds 2;",
			Show = "frames 2;screen;", Pause = "click 746 29;", Next = "click 672 928;", Previous = "click 96 928;";
		// Levels 0009 (slot 9 of pack 1), 0015 and 0016 (slots 3 and 4 of pack 2), started.
		const string Level9 = Dawn + "click 599 546;" + Start, Level15 = Spectrum + "click 599 116;" + Start,
			Level16 = Spectrum + "click 168 331;" + Start;
		const string Unlock9 = "Level0009Locked=0\n", Unlock15 = "Package1Locked=0\nLevel0015Locked=0\n",
			Unlock16 = "Package1Locked=0\nLevel0016Locked=0\n";

		/// <summary>Runs the commands on the prefs; returns the output cut at each `screen`/`scene`, then the prefs file.</summary>
		static string[] Play(string prefs, string commands, string args = "")
		{
			using (var p = new PlayerRun())
			{
				File.WriteAllText(p.Prefs, prefs);
				string output = p.Run(commands, args);
				Assert.DoesNotContain("Exception:", output);
				return (output + "--- prefs\n" + File.ReadAllText(p.Prefs)).Split("--- ");
			}
		}

		// Screen point of the first drawn object whose line starts so.
		static int[] At(string scene, string obj)
		{
			Match m = Regex.Match(scene, Regex.Escape(obj) + @".*? screen \((-?\d+),(-?\d+)\)");
			Assert.True(m.Success, obj + " not drawn");
			return new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) };
		}

		static int[] Square(string scene, int x, int z) { return At(scene, "SquareNeutral(Clone) (" + x + ".00, 0.00, " + z + ".00)"); }

		static int Pitch(string scene) { return Square(scene, 1, 0)[0] - Square(scene, 0, 0)[0]; }

		// The dial's cursor angle around the dial's centre, in degrees clockwise from up (as a screen bearing).
		static double Dial(string screen)
		{
			Match w = Regex.Match(screen, @"Window \((\d+),(\d+),150,150\)"), c = Regex.Match(screen, @"\((\d+),(\d+),(\d+),\d+\) \[UI_rotation_cursor\]");
			Assert.True(w.Success && c.Success, "no dial");
			double half = int.Parse(c.Groups[3].Value) / 2.0;
			return Bearing(int.Parse(c.Groups[1].Value) + half - int.Parse(w.Groups[1].Value) - 75,
				int.Parse(w.Groups[2].Value) + 75 - int.Parse(c.Groups[2].Value) - half);
		}

		static double Bearing(double dx, double up) { return Math.Atan2(dx, up) * 180 / Math.PI; }

		[Fact]
		public void Job8_TutorialSlidesItsFramesThenNextOpensTheLevelStart()
		{
			string[] s = Play("", Dawn + "click 168 116;" + Show + "seconds 1.3;screen;seconds 1.3;screen;" + Next + Show);
			Has(s[1], "[tuto_light_1]", "[UI_btn_next]");
			Has(s[2], "[tuto_light_2]");
			Has(s[3], "[tuto_light_3]");
			Has(s[4], "\"Level 1\"", "[UI_btn_help]");
			Assert.DoesNotContain("tuto_light", s[4]);
		}

		[Fact]
		public void Job9_HelpShowsBothGlossaryPagesAndBackReturnsToTheLevelStart_BackGoesToTheLevelScreen()
		{
			string[] s = Play("", Dawn + "click 168 116;frames 2;" + Next + "click 710 710;" + Show + Next + Show
				+ Previous + Show + Previous + Show + Previous + Show);
			Has(s[1], "[UI_glossaire]");
			Has(s[2], "[UI_glossaire2]");
			Has(s[3], "[UI_glossaire]");
			Has(s[4], "\"Level 1\"", "[UI_btn_help]");
			Assert.DoesNotContain("glossaire", s[4]);
			Assert.Equal(12, Count(s[5], @"\[UI_level\d+\]"));
		}

		[Fact]
		public void Job11_DraggingAMobilePieceToAnEmptySquareMovesItAndTheRaysAndScoreFollow()
		{
			// Level 0009: the mirror on (4,5) goes to (0,5), onto the source's ray going north.
			string[] s = Play(Unlock9, Level9 + "scene;screen;drag 513 297 169 297;seconds 3;scene;screen;");
			Has(s[1], "ElemMirrorSimple(Clone) (4.00, 0.00, 5.00)", "line (0.00, 0.42, 0.00) (0.00, 0.42, 5.50)");
			Has(s[2], "\"1530\"");
			Has(s[3], "ElemMirrorSimple(Clone) (0.00, 0.00, 5.00)", "line (0.00, 0.42, 0.00) (0.00, 0.42, 4.97)", "line (0.00, 0.42, 4.97)");
			Assert.DoesNotContain("\"1530\"", s[4]);
		}

		[Fact]
		public void Job25_OnAndroidTheBoardTakesTheTouchFromPressToRelease()
		{
			Has(Play(Unlock9, Level9 + "drag 513 297 169 297;seconds 3;scene;", "--platform Android")[1], "ElemMirrorSimple(Clone) (0.00, 0.00, 5.00)");
		}

		[Fact]
		public void DropOnAnOccupiedOrNotAllowedSquareSendsThePieceBack()
		{
			// Level 0015: the mobile mirror on (6,3) is dropped on the trigger (4,3), then on (1,5) that holds the
			// hidden mirror (not allowed), then on the empty (2,5).
			string drop = "frames 2;scene;down 599 512;move {0};up {0};";
			string[] s = Play(Unlock15, Level15 + string.Format(drop, "456 512") + string.Format(drop, "241 369")
				+ string.Format(drop, "312 369") + "frames 2;scene");
			for (int i = 1; i <= 3; i++)
				Has(s[i], "ElemMirrorSimple(Clone) (6.00, 0.00, 3.00)");
			Has(s[4], "ElemMirrorSimple(Clone) (2.00, 0.00, 5.00)");
		}

		[Fact]
		public void Job12_TurningARotatablePieceShowsTheDial_TheRaysFollowOnRelease()
		{
			// Level 0016: the mirror on (2,2) turns from south-west to north-west; its ray then meets the target.
			string[] s = Play(Unlock16, Level16 + "down 384 512;move 340 470;move 324 452;screen;scene;up 324 452;frames 3;screen;scene;seconds 5;screen");
			Has(s[1], "[UI_rotation_circle1]", "[UI_rotation_cursor]");
			Has(s[2], "line (1.97, 0.42, 2.00) (1.97, 0.42, -0.50)");
			Assert.DoesNotContain("UI_rotation", s[3]);
			Has(s[4], "line (1.97, 0.42, 2.00) (1.97, 0.42, 2.80)");
			Has(s[5], "[UI_badgeblue_on]", "[UI_btn_retry]");
		}

		[Fact]
		public void TurningSnapsTo45DegreeStepsNearThePiece_FollowsThePointerFreelyFarther()
		{
			// Level 0016, the mirror at (384,512), 107 px a square: 0.9 squares away, then 2 squares away, same way.
			string[] s = Play(Unlock16, Level16 + "down 384 512;move 300 460;screen;move 200 400;screen;up 200 400");
			double near = Dial(s[1]), far = Dial(s[2]);
			Has(s[1], "[UI_rotation_circle1]");
			Assert.InRange(near, -46.5, -43.5);
			Has(s[2], "[UI_rotation_circle2]");
			double pointer = Bearing(200 - 384, 512 - 400);
			Assert.InRange(far, pointer - 1.5, pointer + 1.5);
		}

		[Fact]
		public void Job13_TheZoomWheelAndScrollingMoveTheViewWithinTheZoomBoundsAndTheMap()
		{
			// Level 0009 (6x6, 86 px a square). Drags on the zoom wheel: right zooms in, left out, each up to its bound.
			// Fully zoomed in, a drag from an empty square scrolls a square per 100 px; the camera stops over (4,4) and (1,1).
			const string In = "drag 0 950 280 950;", Out = "drag 280 950 0 950;", Settle = "seconds 5;scene;", Scroll = "frames 2;scene;";
			string[] s = Play(Unlock9, Level9 + "scene;drag 100 950 250 950;" + Settle + In + In + In + In + Settle + In + Settle
				+ "drag 524 371 474 421;" + Scroll + "drag 384 512 84 812;" + Scroll + "drag 384 512 84 812;" + Scroll
				+ "drag 384 512 767 212;" + Scroll + Out + Out + Out + Out + Settle + Out + Settle);
			Assert.Equal(86, Pitch(s[1]));
			Assert.InRange(Pitch(s[2]), 90, 140);
			Assert.True(Pitch(s[3]) > 250, "zoomed in " + Pitch(s[3]));
			Assert.Equal(Pitch(s[3]), Pitch(s[4]));
			int[] centre = { 384, 512 };
			Assert.Equal(new[] { 525, 371 }, Square(s[4], 3, 3));
			Assert.Equal(centre, Square(s[5], 3, 3));               // (3,3) followed the pointer to the centre
			Assert.Equal(centre, Square(s[6], 4, 4));               // three squares asked, the camera stops over (4,4)
			Assert.Equal(centre, Square(s[7], 4, 4));
			Assert.Equal(centre, Square(s[8], 1, 1));               // and over (1,1) the other way
			Assert.Equal(86, Pitch(s[9]));
			Assert.Equal(86, Pitch(s[10]));
		}

		[Fact]
		public void Job16_FailureShowsTheLevelEndInDefeat_TheBestScoreIsKept()
		{
			// Level 0009: the mirror dropped on (0,1) sends the ray into the forbidden wall.
			string[] s = Play(Unlock9 + "Level0009BestScore=5000\n", Level9 + "drag 513 297 169 641;seconds 2;click 384 300;" + Show);
			Has(s[1], "\"Level 9\"", "[UI_badgeblue_off]", "[UI_btn_retry]");
			Assert.DoesNotContain("disabled", s[1]);
			Has(s[2], "Level0009BestScore=5000", "Level0009Stars=000");
			Assert.DoesNotContain("Level0010Locked", s[2]);
		}

		[Fact]
		public void Job18_PauseResumesRetriesOpensTheLevelScreenAndMenu_TogglesAreSaved_HelpReturnsToPause()
		{
			// A scroll released over the pause button does not pause.
			string[] s = Play(Unlock9, Level9 + "drag 384 512 720 40;" + Show + Pause + Show + Previous + "click 288 928;" + Show
				+ "click 480 928;" + Show + Previous + Show + Next + Show + Pause + "click 269 729;" + Show + Start + Pause + "click 499 729;" + Show
				+ "click 599 546;" + Start + Pause + "click 720 67;" + Show);
			Assert.DoesNotContain("pixel_darkblue", s[1]);
			Has(s[2], "[pixel_darkblue]", "[UI_btn_retry]", "[UI_btn_level]", "[UI_btn_quit]", "[UI_btn2_sound]", "[UI_btn2_music]",
				"[UI_btn_help]", "[UI_btn_next]");
			Has(s[3], "[UI_btn2_nosound]", "[UI_btn2_nomusic]");
			Has(s[4], "[UI_glossaire]");
			Has(s[5], "[pixel_darkblue]");
			Has(s[6], "[UI_btn2_pause]");                          // resumed
			Assert.DoesNotContain("pixel_darkblue", s[6]);
			Has(s[7], "\"Level 9\"", "[UI_mirror1]");             // retry: the level starts again
			Assert.Equal(12, Count(s[8], @"\[UI_level\d+\]"));
			Has(s[9], "[UI_btn_play]");
			Assert.DoesNotContain("[Menu_Bkg]", s[9]);             // the music stays off in the menu
			Has(s[10], "MusicEnable=0", "SoundEnable=0");
		}

		[Fact]
		public void Job5_EscapeInPlayEndsThePlayer()
		{
			string[] s = Play(Unlock9, Level9 + "screen;key Escape;screen");
			Assert.Equal(3, s.Length);
			Has(s[1], "[UI_btn2_pause]");
		}
	}
}
