using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The level editor: new, load, save, close, pieces, squares, groups, events and quit, played
	/// through the console player on a copy of Assets/.</summary>
	public class EditorTests
	{
		// Main window: New, Load, Save, Close, bonus field, Quit. Popups: first field, second field, OK/Load/Save/Close.
		const string New = "click 75 60;", Load = "click 165 60;", Save = "click 75 80;", Close = "click 165 80;",
			Field1 = "click 420 467;type ", Field2 = "click 420 487;type ", Ok = ";click 339 557;frames 1;";
		// A 4x3 map: square (x,z) is at screen (277 + 71x, 584 - 72z); the last column is clicked at 470.
		const string Map43 = New + Field1 + "4;" + Field2 + "3" + Ok;
		static readonly string[] Types = { "MirrorDouble", "MirrorSimple", "Source", "Target", "WallSimple", "WallTurn",
			"WallCross", "Trigger", "Splitter45", "Splitter90", "Alterator", "Prism" };
		// The buttons of the "Select element" popup, in the order of Types.
		static readonly string[] AddButtons = { "339 442", "429 442", "339 462", "429 462", "339 482", "429 482",
			"339 502", "429 502", "339 522", "429 542", "429 522", "339 542" };

		static string Sq(int x, int z) { return (x == 3 ? 470 : 277 + 71 * x) + " " + (584 - 72 * z); }
		static string Add(int x, int z, int type) { return "click " + Sq(x, z) + ";click 618 125;click " + AddButtons[type] + ";frames 1;"; }
		static string SaveAs(string id, string name) { return Save + Field1 + id + ";" + Field2 + name + Ok; }

		// Runs the editor in a temporary copy of Assets/; returns its output, then the text of each level file asked for.
		static string Edit(string commands, string args = "", params string[] levels)
		{
			string dir = Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid().ToString("N"));
			try
			{
				foreach (string f in Directory.GetFiles(Path.Combine(PlayerRun.Root, "Assets"), "*", SearchOption.AllDirectories))
				{
					string to = Path.Combine(dir, Path.GetRelativePath(PlayerRun.Root, f));
					Directory.CreateDirectory(Path.GetDirectoryName(to));
					File.Copy(f, to);
				}
				string o;
				using (var p = new PlayerRun { WorkDir = dir }) o = p.Run(commands, "editorScene " + args);
				foreach (string id in levels)
				{
					string f = LevelFile(dir, id);
					o += "\n--- level " + id + "\n" + (File.Exists(f) ? File.ReadAllText(f) : "");
				}
				Assert.DoesNotContain("Exception", o);
				return o;
			}
			finally { Directory.Delete(dir, true); }
		}

		static string LevelFile(string root, string id) { return Path.Combine(root, "Assets", "Resources", "XML", "Levels", "Level" + id + ".xml"); }

		static string Level(string output, string id) { return output.Substring(output.IndexOf("--- level " + id)); }

		// A level file without its root line and with no space between tags.
		static string Body(string xml) { return Regex.Replace(xml.Substring(xml.IndexOf('>') + 1), @">\s+<", "><").Trim(); }

		[Fact]
		public void Job21_NewLoadSaveClose()
		{
			string o = Edit(Map43 + "scene;" + SaveAs("0099", "Test") + Close + "click 339 557;frames 1;scene;screen;"
				+ Load + Field1 + "0099" + Ok + "screen;" + Load + Field1 + "0001" + Ok + "screen;scene", "", "0099");
			string[] s = o.Split("--- scene");
			Assert.Equal(12, Count(s[1], @"square_\d_\d "));
			Assert.Equal(0, Count(s[2], "square_|SquareNeutral"));
			Assert.Contains("\"Level 0001 : \"", s[2]);
			Assert.Contains("\"Level 0099 : Test\"", o);
			Assert.Contains("\"Level 0001 : First Light\"", o);
			Assert.Equal(25, Count(s[3], "SquareNeutral"));
			Assert.Contains("ElemSource(Clone)", s[3]);
			Assert.Contains("TextField (120,460,90,20) \"1\"", o);
			Assert.StartsWith("<level id=\"0099\" name=\"Test\" bonus=\"0\" >\n\t<map width=\"4\" length=\"3\">", Level(o, "0099").Split('\n', 2)[1]);
			Assert.Equal(12, Count(Level(o, "0099"), "<square "));
		}

		[Fact]
		public void Job21_RefusesANewSizeThatIsNotANumber_AnIdOfOtherThan4Digits_AnEmptyName_ASaveWithNoLevel()
		{
			// With no level yet, Save is refused and Close closes nothing.
			string o = Edit(SaveAs("0042", "None") + "screen;click 429 557;frames 1;" + Close + "click 339 557;frames 1;"
				+ New + Field1 + "abc" + Ok + "screen;click 429 557;frames 1;" + Load + Field1 + "12" + Ok + "screen;click 429 557;frames 1;"
				+ Map43 + Save + Field1 + "99" + Ok + "screen;" + Field1 + "0099" + Ok + "screen;frames 1;scene", "", "0099");
			string[] s = o.Split("--- screen");
			Assert.Contains("\"No level to save !\"", s[1]);
			Assert.Contains("\"values must be integer\"", s[2]);
			Assert.Contains("\"the ID must have 4 digits\"", s[3]);
			Assert.Contains("\"the ID must have 4 digits\"", s[4]);
			Assert.Contains("\"The level must have a name !\"", s[5]);
			Assert.Contains("Window (284,437,200,150) \"Save to level\"", s[5]);
			Assert.Equal("", Level(o, "0099").Split('\n', 2)[1]);
		}

		[Fact]
		public void Job22_AddsEachTypeOfPieceWithTheNextId()
		{
			string c = Map43;
			for (int i = 0; i < 12; i++) c += Add(i / 3, i % 3, i);
			string level = Level(Edit(c + SaveAs("0098", "All"), "", "0098"), "0098");
			for (int i = 0; i < 12; i++)
				Assert.Contains("<element id=\"" + i + "\" type=\"" + Types[i] + "\" x=\"" + i / 3 + "\" y=\"0\" z=\"" + i % 3 + "\"", level);
		}

		[Fact]
		public void Job22_MovesClonesAndDeletesByButtonsAndKeys_AClonesIdIsOnePastTheHighest()
		{
			// Window buttons: Delete, Clone, Move. The source is yellow of strength 2; its last clone is turned red.
			string o = Edit(Map43 + Add(0, 0, 2) + "click 683 355;type 2;drag 683 375 683 415;click 683 185;click " + Sq(2, 2)
				+ ";click 563 205;click " + Sq(1, 1) + ";key M;click " + Sq(0, 1) + ";key C;click " + Sq(3, 0) + ";frames 1;scene;"
				+ "key Delete;click " + Sq(0, 1) + ";click 563 185;click " + Sq(2, 2) + ";key C;click " + Sq(1, 0) + ";frames 1;drag 683 375 683 395;frames 1;scene;"
				+ SaveAs("0097", "Moves"), "", "0097");
			Assert.Equal(3, Count(o.Split("--- scene")[1], "\nElemSource"));
			Assert.Equal(3, Count(o.Split("--- scene")[1], "\nBaseSquare"));   // a clone has one base, its own
			Assert.Contains("ElemSource(Clone) (2.00, 0.00, 2.00) screen (420,440) [Canon_yellow_128]", o.Split("--- scene")[2]);
			string level = Level(o, "0097");
			Assert.Equal(2, Count(level, "<element "));
			Assert.Matches("<element id=\"0\" type=\"Source\" x=\"2\" y=\"0\" z=\"2\".* rayIntensity=\"2\" rayColor=\"yellow\"", level);
			Assert.Matches("<element id=\"1\" type=\"Source\" x=\"1\" y=\"0\" z=\"0\".* rayIntensity=\"2\" rayColor=\"red\"", level);
		}

		[Fact]
		public void Job22_KeysTypedIntoAFieldAreNotCommands_AClosedWindowNoLongerHoldsTheMapsClicks()
		{
			// Delete while the strength field has the keyboard; then on the selected piece; then a click where its window was.
			string o = Edit(Map43 + Add(0, 0, 2) + "click 683 355;key Delete;frames 1;scene;click " + Sq(1, 0) + ";click " + Sq(0, 0)
				+ ";key Delete;frames 1;scene;click 510 512;frames 1;screen");
			Assert.Contains("\nElemSource", o.Split("--- scene")[1]);
			Assert.DoesNotContain("\nElemSource", o.Split("--- scene")[2]);
			Assert.Contains("\"Square( 3 , 1 ) - Groups \"", o.Split("--- screen")[1]);
		}

		[Fact]
		public void Job22_SetsThePiecesFields()
		{
			// The direction list opens over the amplitude field: its entry takes the release.
			string source = "drag 683 235 683 255;click 683 255;type 90;click 588 275;click 708 275;click 588 295;click 708 295;"
				+ "click 683 355;type 3;drag 683 375 683 395;";
			string trigger = "click 563 355;click 683 375;type 2;drag 683 395 683 455;";
			string level = Level(Edit(Map43 + Add(0, 0, 2) + source + Add(1, 1, 7) + trigger + Add(2, 2, 10) + "click 683 355;type 2;"
				+ SaveAs("0096", "Fields"), "", "0096"), "0096");
			Assert.Contains("type=\"Source\" x=\"0\" y=\"0\" z=\"0\" direction=\"NorthEast\" mobility=\"0\" activity=\"0\" canRotate=\"1\" "
				+ "visibility=\"0\" travel=\"90\" rayIntensity=\"3\" rayColor=\"red\"", level);
			Assert.Contains("trigged=\"1\" intensityNeeded=\"2\" colorNeeded=\"blue\"", level);
			Assert.Contains("alteration=\"2\"", level);
		}

		[Fact]
		public void Job23_SquaresGroupsAndEventsAreSaved()
		{
			string squares = "click " + Sq(2, 1) + ";click 588 65;click " + Sq(2, 2) + ";click 588 45;";
			string group = "click 170 225;type 2;click 120 245;click " + Sq(2, 2) + ";click " + Sq(0, 0) + ";click 120 245;";
			// Add Event, Add Cond, its type Target, score 1, param 4; Add Effect, its type Activate, param 0 = 2, score 7; require-all off.
			string events = "click 75 325;click 75 405;drag 165 450 165 470;click 165 470;type 1;click 165 490;type 4;click 75 530;"
				+ "drag 165 575 165 635;click 165 605;type 2;click 165 585;type 7;click 120 365;";
			string level = Level(Edit(Map43 + Add(0, 0, 2) + group + squares + events + SaveAs("0095", "Groups"), "", "0095"), "0095");
			Assert.Contains("<square x=\"2\" y=\"0\" z=\"1\" visibility=\"1\" allowed=\"0\"/>", level);
			Assert.Contains("<square x=\"2\" y=\"0\" z=\"2\" visibility=\"0\" allowed=\"1\">\n\t\t\t\t<group id=\"2\"/>", level);
			Assert.Matches("rayColor=\"white\">\\s*<group id=\"2\"/>", level);
			Assert.Contains("<events><event requireAll=\"0\"><condition type=\"Target\" score=\"1\"><4/></condition>"
				+ "<effect type=\"Activate\" score=\"7\"><2/><-1/><-1/><-1/></effect></event></events>", Body(level));
		}

		[Fact]
		public void Job21_23_ASavedLevelLoadsBackWithTheSameSquaresPiecesAndEvents()
		{
			// Level 18 has groups, a trigger and three events; its bonus is changed, saved in place, and read again.
			string o = Edit(Load + Field1 + "0018" + Ok + "click 170 130;type 1500;" + Save + Ok + Close + "click 339 557;frames 1;"
				+ Load + Field1 + "0018" + Ok + "screen;" + SaveAs("0090", "Again"), "", "0090");
			Assert.Contains("TextField (130,120,80,20) \"1500\"", o);
			Assert.Equal(Body(File.ReadAllText(LevelFile(PlayerRun.Root, "0018"))), Body(Level(o, "0090").Split('\n', 2)[1]));
		}

		[Fact]
		public void Job24_QuitGoesToTheLoaderThenTheMenu()
		{
			string o = Edit("frames 3;click 120 150;frames 2;scene;seconds 6;screen");
			Assert.Contains("Loader GUITexture", o.Split("--- screen")[0]);
			Assert.Contains("[UI_btn_play]", o.Split("--- screen")[1]);
		}

		[Fact]
		public void Job25_TheResolutionGuidesAreDrawnInTheEditorOnly()
		{
			Assert.DoesNotContain("1024x768", Edit("frames 2;screen"));
			string o = Edit("frames 2;screen", "--platform WindowsEditor");
			Assert.Contains("Label (0,0,50,20) \"768x1024\"", o);
			Assert.Contains("Box (1017,761,5,5)", o);
			Assert.Equal(11, Count(o, @"Label \(\d+,\d+,0,0\) ""\d+x\d+"""));
		}
	}

	// Nothing in the game creates tool panels: the job adds them to a ToolHUDManager in-process.
	[Collection("InProcess")]
	public class EditorToolPanelTests
	{
		sealed class Panel : HUDComponent
		{
			public static List<string> Shown = new List<string>();
			public Panel(string name, Rect r, int z) : base(r) { Text = name; Zbuffer = z; }
			protected override void renderSelf() { Shown.Add(Text + (GUI.enabled ? "" : " disabled")); }
		}

		[Fact]
		public void Job26_PanelsAreLaidOutInTheirParentAndShownInZbufferOrder()
		{
			ToolHUDManager tools = (ToolHUDManager)new GameObject("Tools").AddComponent(typeof(ToolHUDManager));
			Engine.Frame();
			Panel a = new Panel("a", new Rect(50, 25, 50, 50), 1), b = new Panel("b", new Rect(0, 0, 10, 10), 0),
				c = new Panel("c", new Rect(0, 0, 50, 50), 2), c1 = new Panel("c1", new Rect(10, 10, 20, 20), 0),
				d = new Panel("d", new Rect(0, 0, 50, 50), 0), d1 = new Panel("d1", new Rect(50, 50, 50, 50), 0),
				e = new Panel("e", new Rect(0, 0, 10, 10), -1);
			foreach (Panel p in new[] { a, b, c, d, e }) tools.Add(p);
			c.Add(c1);
			d.Add(d1);
			c1.Relative = false;
			c1.Proportional = false;
			c.Enabled = false;
			d.Rendered = false;
			Assert.Equal(new Rect(384, 256, 384, 512), a.DisplayRect);
			Assert.Equal(new Rect(10, 10, 20, 20), c1.DisplayRect);
			Assert.Equal(new Rect(192, 256, 192, 256), d1.DisplayRect);   // in percent of its parent's laid-out rect
			Panel.Shown.Clear();
			tools.Display();
			Assert.Equal(new[] { "b", "a", "c disabled", "c1 disabled" }, Panel.Shown);   // each draws itself, then its children
			Assert.True(GUI.enabled);
			UnityEngine.Object.DestroyImmediate(tools.gameObject);
		}
	}
}
