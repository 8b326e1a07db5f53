/*
 * Starts the console player as a child dotnet process, feeds it a command script on standard input
 * and returns all it printed. Each instance owns a fresh prefs path passed through PLAYERPREFS, so
 * several runs on one instance share saved progress, as a restart would, while separate instances
 * stay apart. Dispose deletes that file. Root is the nearest folder, going up from the test
 * binaries, that holds Assets/Resources.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
	/// <summary>Runs the player on commands, as a person would, and returns what it printed.</summary>
	public sealed class PlayerRun : IDisposable
	{
		public static readonly string Root = FindRoot();
		public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		public string WorkDir = Root;

		static string FindRoot()
		{
			string d = AppContext.BaseDirectory;
			while (!Directory.Exists(Path.Combine(d, "Assets", "Resources"))) d = Path.GetDirectoryName(d);
			return d;
		}

		public string Run(string commands, string args = "")
		{
			ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "player.dll") + "\" " + args)
			{
				WorkingDirectory = WorkDir,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				UseShellExecute = false,
			};
			psi.Environment["PLAYERPREFS"] = Prefs;
			using (Process p = Process.Start(psi))
			{
				// Each semicolon becomes a line break, so "seconds 2;screen;" reaches the player
				// as two command lines.
				p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
				p.StandardInput.Close();
				// Output is read to the end before WaitForExit, so a full output pipe cannot leave
				// both processes waiting.
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		public void Dispose() { File.Delete(Prefs); }

		public static void Has(string text, params string[] parts) { foreach (string s in parts) Xunit.Assert.Contains(s, text); }

		public static int Count(string text, string pattern) { return System.Text.RegularExpressions.Regex.Matches(text, pattern).Count; }
	}
}
