// The start: does for these scripts what Unity does. `dotnet run` loads the LineFire screens,
// `dotnet run -- Sniper` the Sniper ones; then each typed command on standard input is handed in,
// one frame runs and the screen is printed. The end of standard input stops the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// A listed first word with exactly one more word broadcasts that event, with that word as its
	/// argument.
	/// </summary>
	static readonly string[] buttonEvents = { "MenuBtnResponse", "ResponseStoreBtn", "ResponseWeaponsBtn", "ResponsePlayBtn", "ResponseGameOverBtn" };
	static readonly string[] markers = { "selectedKK", "mapSelected" };

	public static void Main(string[] args)
	{
		// Invariant culture for the thread, so floats typed in and printed use a dot on any
		// machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Only a first argument of exactly Sniper loads the Sniper screens; any other argument, or
		// none, loads LineFire.
		SceneBuilder.Load(args.Length > 0 && args[0] == "Sniper");
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				// An unknown command runs no frame and prints no screen.
				if (!Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
				{
					Console.WriteLine("unknown command: " + line.Trim());
					Console.WriteLine();
					continue;
				}
			}
			catch (Exception e)
			{
				// As in Unity, a script's exception is logged and the game goes on.
				Debug.LogError(e);
			}
			// Reached after an exception too, so a failed command still shows the screen.
			Print();
		}
	}

	static bool Run(string[] w)
	{
		// A word that is not a number throws here; Main logs it and still prints.
		float f(int i) { return float.Parse(w[i], CultureInfo.InvariantCulture); }
		if (buttonEvents.Contains(w[0]) && w.Length == 2)
		{
			Messenger<string>.Broadcast(w[0], w[1]);
		}
		else if (w[0] == "slider" && w.Length == 3)
		{
			UISlider slider = Active<UISlider>().FirstOrDefault(s => s.name == w[1]);
			// Returns true, so no frame runs but the screen still prints.
			if (slider == null) { Console.WriteLine("no slider shown named " + w[1]); return true; }
			slider.sliderValue = f(2);
		}
		else if (w[0] == "key" && w.Length == 2)
		{
			// A name not in KeyCode makes Enum.Parse throw; the key counts as down only in the
			// frame run at the end of Run.
			Scene.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
		}
		else if (w[0] == "touch" && w.Length == 5)
		{
			int finger = int.Parse(w[1]);
			Vector2 pos = new Vector2(f(3), f(4));
			if (w[2] == "down") FingerGestures.Down(finger, pos);
			else if (w[2] == "move") FingerGestures.Move(finger, pos);
			else if (w[2] == "up") FingerGestures.Up(finger, pos);
			else return false;
		}
		else if (w[0] == "fire")
		{
			// Only fire off clears the flag; fire alone or with any other words sets it.
			Player.bPressedFireBtn = !(w.Length == 2 && w[1] == "off");
		}
		else if (w[0] == "wait" && w.Length == 2)
		{
			// With the frame after the branches, this runs round(seconds x 30) frames: wait 1
			// gives 29 here plus 1, and wait 0 still runs one.
			for (int i = 1; i < Math.Round(f(1) / Scene.FrameTime); i++) Scene.Frame();
		}
		else
		{
			return false;
		}
		Scene.Frame();
		return true;
	}

	static IEnumerable<T> Active<T>() where T : Component
	{
		return Scene.Active().SelectMany(g => g.components.OfType<T>());
	}

	/// <summary>What the screen shows now.</summary>
	static void Print()
	{
		List<string> shown = SceneBuilder.panels.Where(p => p.active && p.InScene).Select(p => p.name).ToList();
		Console.WriteLine("state: " + GameData.gameState + "  coins: " + GameData.coinCount);
		Console.WriteLine("shown: " + string.Join(" ", shown));
		// A marker's slot is the first active scene object, other than the marker, within 0.01 of
		// it; with none, a dash is printed.
		foreach (GameObject m in SceneBuilder.panels.Where(p => markers.Contains(p.name) && p.active))
		{
			// The slots it moves onto stand apart from the origin.
			GameObject slot = Scene.Active().FirstOrDefault(g => g != m && g.transform.position.x != 0 && Vector3.Distance(g.transform.position, m.transform.position) < 0.01f);
			Console.WriteLine(m.name + " on: " + (slot ? slot.name : "-"));
		}
		foreach (UILabel label in Active<UILabel>()) Console.WriteLine(label.name + ": " + label.text);
		foreach (UISlider slider in Active<UISlider>()) Console.WriteLine(slider.name + ": " + slider.sliderValue.ToString("0.00"));
		foreach (UISprite sprite in Active<UISprite>())
		{
			// Colors match exactly: white gives null, and any color but the three named gives
			// tinted.
			string color = sprite.color == Color.white ? null : sprite.color == Color.cyan ? "cyan" : sprite.color == Color.red ? "red" : sprite.color == Color.grey ? "grey" : "tinted";
			// A sprite is listed when it has a name or is not white; with both, the name comes
			// first, as in icon red.
			if (color != null || sprite.spriteName != null) Console.WriteLine(sprite.name + ": " + (sprite.spriteName ?? color) + (sprite.spriteName != null && color != null ? " " + color : ""));
		}
		foreach (GUITexture t in Active<GUITexture>())
			Console.WriteLine(t.name + " at: (" + (t.pixelInset.x + t.pixelInset.width / 2) + ", " + (t.pixelInset.y + t.pixelInset.height / 2) + ")");
		if (GameData.gameState == GameState.GAMEPLAY || GameData.gameState == GameState.GAMEOVER) PrintPlay();
		// A sound started again right after itself is counted, not repeated.
		List<string> sounds = new List<string>();
		for (int i = 0, n; i < AudioSource.started.Count; i += n)
		{
			// n counts the equal entries that directly follow i, so a, a, b prints a x2, b, and i
			// then skips the run.
			for (n = 1; i + n < AudioSource.started.Count && AudioSource.started[i + n] == AudioSource.started[i]; n++) { }
			sounds.Add(AudioSource.started[i] + (n > 1 ? " x" + n : ""));
		}
		if (sounds.Count > 0) Console.WriteLine("sounds: " + string.Join(", ", sounds));
		// Cleared so each print lists only the sounds started since the last print.
		AudioSource.started.Clear();
		Console.WriteLine();
	}

	static void PrintPlay()
	{
		Transform view = SceneBuilder.view;
		// GameSniper.player is set in Player's Awake.
		Player player = GameSniper.player.GetComponent<Player>();
		Camera camera = view.GetComponent<Camera>();
		string weapon = player.weapons.First(w => w.active).name;
		Console.WriteLine("player: life " + Player.lifeValue.ToString("0.#") + ", " + weapon + " " + GameData.gunBullets[GameData.curSelectedGun] + " in magazine, "
			+ GameData.gunsBulletsClip[GameData.curSelectedGun] + " clips, sight " + (Player.bSight ? "on" : "off") + ", fov " + camera.fov.ToString("0.0")
			+ (player.bSquat ? ", crouching" : "") + (Player.bPressedFireBtn ? ", firing" : "") + ", height " + GameSniper.player.position.y.ToString("0.00")
			+ ", turned " + Signed(view.eulerAngles.y).ToString("0.0") + ", tilted " + Signed(view.eulerAngles.x).ToString("0.0"));
		// Only active, in-scene objects tagged Gangsters are listed, so the prefab is left out.
		foreach (GangsterCS g in Active<GangsterCS>().Where(g => g.tag == "Gangsters"))
		{
			Vector3 to = g.transform.position - view.position;
			// The enemy's direction flattened to the ground, less the view's heading, in
			// -180..180; an enemy straight ahead gives 0.
			float bearing = Signed(Quaternion.LookRotation(new Vector3(to.x, 0, to.z)).eulerAngles.y - view.eulerAngles.y);
			Console.WriteLine("enemy: " + g.gState + " " + (g.animation.clip ?? "-") + ", bearing " + bearing.ToString("0.0") + ", distance " + to.magnitude.ToString("0.0"));
		}
	}

	/// <summary>
	/// Folds into -180..180: 350 gives -10, -200 gives 160, and 180 stays 180.
	/// </summary>
	static float Signed(float degrees) { degrees %= 360f; return degrees > 180 ? degrees - 360 : degrees < -180 ? degrees + 360 : degrees; }
}
