using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the program as a player does: typed commands in, the printed screen out. Each run keeps
/// its saved data in a folder of its own.
/// </summary>
public sealed class GameProcess : IDisposable
{
	public readonly string DataHome;
	public string Screen;
	readonly Process process;

	public GameProcess(string scene = null, string dataHome = null)
	{
		DataHome = dataHome ?? Directory.CreateTempSubdirectory("game").FullName;
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
		if (scene != null) start.ArgumentList.Add(scene);
		start.Environment["XDG_DATA_HOME"] = DataHome;
		process = Process.Start(start);
		process.ErrorDataReceived += (sender, e) => { };
		process.BeginErrorReadLine();
		Screen = ReadScreen();
	}

	/// <summary>Saved data written before the program starts: key, type letter (i f b l) and value.</summary>
	public static string Saved(params string[] lines)
	{
		string home = Directory.CreateTempSubdirectory("game").FullName;
		Directory.CreateDirectory(Path.Combine(home, "Game"));
		File.WriteAllLines(SavedFile(home), lines.Select(l => l.Replace(' ', '\t')));
		return home;
	}

	public static string SavedFile(string home) { return Path.Combine(home, "Game", "PlayerPrefs.txt"); }

	string ReadScreen()
	{
		List<string> lines = new List<string>();
		string line;
		while ((line = process.StandardOutput.ReadLine()) != null && line.Length > 0) lines.Add(line);
		return string.Join("\n", lines);
	}

	public string Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			process.StandardInput.WriteLine(command);
			Screen = ReadScreen();
		}
		return Screen;
	}

	/// <summary>The text after "name: " on the screen, or null.</summary>
	public string Get(string name)
	{
		return Screen.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();
	}

	public string[] Shown { get { return (Get("shown") ?? "").Split(' '); } }

	public int Coins { get { return int.Parse(Get("state").Split(' ').Last()); } }

	public string[] Enemies { get { return Screen.Split('\n').Where(l => l.StartsWith("enemy: ")).ToArray(); } }

	/// <summary>Turns the view onto the first live enemy by dragging across the screen.</summary>
	public void Aim()
	{
		for (int i = 0; i < 6 && Enemies.Length > 0; i++)
		{
			float bearing = float.Parse(Enemies[0].Split(", bearing ")[1].Split(',')[0], CultureInfo.InvariantCulture);
			if (Math.Abs(bearing) < 0.3f) return;
			float fov = float.Parse(Get("player").Split(", fov ")[1].Split(',')[0], CultureInfo.InvariantCulture);
			float pixels = bearing / (fov * 0.0167f * 0.18f);
			Do("touch 5 down 500 240", "touch 5 move " + (500 + pixels).ToString(CultureInfo.InvariantCulture) + " 240", "touch 5 up 500 240");
		}
	}

	public void Dispose()
	{
		process.StandardInput.Close();
		process.WaitForExit(10000);
	}
}
