using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Text.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the player in a process of its own, as a user would start it, on a script of typed
// commands and a saved-game folder; gives back the screen output and the saved game.
public sealed class PlayerRun
{
	public string Output;
	public string Errors;
	public string DataFolder;

	public static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>A saved game made the game's own way (in this process, through the game's classes):
	/// the lessons finished unless fresh, then the given values.</summary>
	public static string Save(Action set, bool tutorialsDone = true)
	{
		UnityEngine.EngineHost.Reset();
		string dir = NewDataFolder();
		UnityEngine.EngineHost.DataFolder = dir;
		if (tutorialsDone)
			foreach (tutorialData.TutorialType t in Enum.GetValues(typeof(tutorialData.TutorialType)))
				tutorialData.SetHasFinishOneTutorialSign(t);
		set?.Invoke();
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.EngineHost.Reset();
		return dir;
	}

	/// <summary>Saved games that hold this hour or day: no such test starts in an hour's last 30 s.</summary>
	public static void ClearOfTheHourTurn()
	{
		DateTime now = DateTime.Now, next = now.Date.AddHours(now.Hour + 1);
		if (next - now < TimeSpan.FromSeconds(30)) Thread.Sleep(next - now + TimeSpan.FromSeconds(1));
	}

	public static PlayerRun Run(string script, string dataFolder = null, string scene = null)
	{
		var run = new PlayerRun { DataFolder = dataFolder ?? NewDataFolder() };
		string scriptFile = Path.Combine(run.DataFolder, "script.txt");
		File.WriteAllText(scriptFile, script.Replace("\r", ""));
		var psi = new ProcessStartInfo("dotnet")
		{
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		psi.ArgumentList.Add("--data");
		psi.ArgumentList.Add(run.DataFolder);
		if (scene != null) { psi.ArgumentList.Add("--scene"); psi.ArgumentList.Add(scene); }
		psi.ArgumentList.Add(scriptFile);
		using (Process p = Process.Start(psi))
		{
			var err = p.StandardError.ReadToEndAsync();
			run.Output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			run.Errors = err.Result;
		}
		return run;
	}

	// A value of the saved game (PlayerPrefs), or def when it was never saved.
	public int Int(string key, int def = 0)
	{
		JsonElement e;
		return Prefs().GetProperty("int").TryGetProperty(key, out e) ? e.GetInt32() : def;
	}

	public string String(string key, string def = null)
	{
		JsonElement e;
		return Prefs().GetProperty("string").TryGetProperty(key, out e) ? e.GetString() : def;
	}

	JsonElement Prefs()
	{
		return JsonDocument.Parse(File.ReadAllText(Path.Combine(DataFolder, "PlayerPrefs.json"))).RootElement;
	}
}
