// The start's scene: builds what a Unity scene file holds for one screen set (the classes whose
// names end in LineFire, or in Sniper/SniperNew) with everything both share, and fills the
// components' public fields the way the scene file would: one object per field, named after it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
	static readonly string[] roots = { "menuObj", "storeObj", "playObj", "gameOverObj" };
	static readonly string[] pages = { "levelObj", "shopObj", "settingObj", "weaponObj", "iabObj" };
	// Widgets of the store that sit on one of its pages.
	static readonly Dictionary<string, string> storePage = new Dictionary<string, string> {
		{ "sensitivity", "settingObj" }, { "sensitivityLabel", "settingObj" }, { "intelligentUISlider", "settingObj" },
		{ "intelligent", "settingObj" }, { "gCount", "settingObj" }, { "mapSelected", "levelObj" }, { "mapss", "levelObj" } };
	static readonly Dictionary<string, int> arrayLength = new Dictionary<string, int> {
		{ "mapObjs", 6 }, { "mapss", 3 }, { "weaponsObjs", 13 }, { "weaponsShowObjs", 13 }, { "wlocks", 4 },
		{ "unlocks", 2 }, { "priceText", 2 } };
	// The curMapPos each LineFire map sets; the Sniper screens never set it, so their maps use 4.
	static readonly int[] lineFireMapPos = { 4, 6, 3, 5, 1, 2 };
	static readonly string[] hiddenAtStart = { "joyStickBg", "joyStick", "enemyBlood", "enemyBloodS", "enemyMsg", "enemyMsgS", "wave" };

	static Dictionary<string, GameObject> shared;
	/// <summary>The plain objects of the screens (roots, pages, panels), in the order built.</summary>
	public static List<GameObject> panels;
	public static GameObject gui;
	public static Transform view;

	public static void Load(bool sniper)
	{
		Scene.LoadEmpty();
		MessengerInternal.eventTable.Clear();
		shared = new Dictionary<string, GameObject>();
		panels = new List<GameObject>();
		foreach (string root in roots) Shared(root);

		new GameObject("GameData").AddComponent<GameData>();
		BuildPlayer(sniper);

		gui = new GameObject("GUI");
		Type[] screens = sniper
			? new[] { typeof(MenuSniperNew), typeof(StoreSniperNew), typeof(PlaySniperNew), typeof(GameOverSniper) }
			: new[] { typeof(MenuLineFire), typeof(StoreLineFire), typeof(PlayLineFire), typeof(OverLineFire) };
		foreach (Type type in new[] { typeof(EnemyBlood), typeof(FingerEvent), typeof(WeaponLineFire), typeof(LevelSniper) }.Concat(screens))
		{
			Component c = gui.AddComponent(type);
			string root = type.Name.StartsWith("Menu") ? "menuObj" : type.Name.StartsWith("Store") ? "storeObj"
				: type.Name.StartsWith("Play") ? "playObj" : type.Name.Contains("Over") ? "gameOverObj"
				: type == typeof(WeaponLineFire) ? "weaponObj" : null;
			if (c is LevelSniper level) level.gangster = BuildGangster();
			if (c.GetType().GetField("maps") != null) Set(c, "maps", BuildMaps(sniper ? 3 : 6, sniper));
			Set(c, "guiObjs", roots.Skip(1).Select(r => shared[r]).ToArray());
			Fill(c, root);
		}

		foreach (GameObject tile in Find<GameObject[]>("mapObjs") ?? new GameObject[0]) tile.AddComponent<UISlicedSprite>();
		// Slots that a marker moves onto stand apart.
		foreach (string name in new[] { "weaponsObjs", "mapss" })
		{
			Transform[] items = (Find<GameObject[]>(name)?.Select(o => o.transform) ?? Find<Component[]>(name)?.Select(o => o.transform)
				?? Enumerable.Empty<Transform>()).ToArray();
			for (int i = 0; i < items.Length; i++) items[i].position = new Vector3(100 * (i + 1), 0, 0);
		}
		Find<UISlider>("cameraFovS").sliderValue = 0.5f;
		Slider("sensitivity", "OnSensitivity");
		Slider("intelligentUISlider", "OnIntelligent");
		Slider("cameraFovS", "DoCameraFovS");
		Find<GUITexture>("joyStick").gameObject.AddComponent<Joystick>();
		foreach (string name in hiddenAtStart) Find<Component>(name).gameObject.active = false;

		Scene.EndLoad();
		Scene.Frame();
	}

	static void BuildPlayer(bool sniper)
	{
		GameObject playerObj = new GameObject("_Player");
		Player player = playerObj.AddComponent<Player>();
		playerObj.AddComponent<CharacterController>();
		playerObj.AddComponent<SphereCollider>().center = new Vector3(0, 1.2f, 0);
		// What the enemies aim at, chest high.
		Child("towardto", playerObj.transform, new Vector3(0, 1.2f, 0));
		GameObject cameraObj = Child("Main Camera", playerObj.transform, new Vector3(0, 1.6f, 0));
		cameraObj.tag = "MainCamera";
		cameraObj.AddComponent<Camera>();
		view = cameraObj.transform;
		player.weapons = new GameObject[GameData.guns.Length - 1];
		for (int i = 0; i < player.weapons.Length; i++)
		{
			player.weapons[i] = Child(GameData.guns[i], cameraObj.transform, Vector3.zero);
			Type controller = i == 1 ? (sniper ? typeof(Juji3SoundController) : typeof(Juji1SoundController))
				: i == 2 ? (sniper ? typeof(Juji4SoundController) : typeof(Juji2SoundController))
				: typeof(AugSoundController);
			Fill(player.weapons[i].AddComponent(controller), null);
		}
	}

	/// <summary>The enemy prefab, tagged Gangsters, with body and head colliders.</summary>
	static GameObject BuildGangster()
	{
		GameObject g = Scene.Prefab(new GameObject("Gangster"));
		g.tag = "Gangsters";
		GangsterCS gangster = g.AddComponent<GangsterCS>();
		gangster.gState = GangsterStateCS.Idle;
		gangster.layerMask = new LayerMask { value = -1 };
		gangster.headobj = Child("headobj", g.transform, new Vector3(0, 1.7f, 0)).transform;
		gangster.headobj.gameObject.AddComponent<SphereCollider>().radius = 0.25f;
		g.AddComponent<SphereCollider>().center = new Vector3(0, 1f, 0);
		g.AddComponent<GangsterAnimNew>();
		g.AddComponent<Animation>();
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<CharacterController>();
		Fill(g.AddComponent<M4a1SoundController>(), null, g.transform);
		Fill(gangster, null, g.transform);
		gangster.fireEffect.AddComponent<ParticleSystem>();
		gangster.bfObj.AddComponent<Renderer>();
		return g;
	}

	/// <summary>Map prefabs, tagged MAP, with the enemies' points spread in front of the player.</summary>
	static GameObject[] BuildMaps(int count, bool sniper)
	{
		GameObject[] maps = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			maps[i] = Scene.Prefab(new GameObject("Map" + (i + 1)));
			maps[i].tag = "MAP";
			int pos = sniper ? 4 : lineFireMapPos[i];
			foreach (Vector3 p in new[] { new Vector3(-3, 0, 12), new Vector3(0, 0, 16), new Vector3(3, 0, 20) })
				Child("GangstersPoint", maps[i].transform, p).tag = "GangstersPoint" + pos;
			foreach (Vector3 p in new[] { new Vector3(4, 0, 14), new Vector3(-4, 0, 18) })
				Child("GangstersHidePoint", maps[i].transform, p).tag = "GangstersHidePoint" + pos;
		}
		return maps;
	}

	static GameObject Child(string name, Transform parent, Vector3 localPosition)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = localPosition;
		return g;
	}

	/// <summary>A screen root, or a page of the store (the paid-coins panel is part of the shop page).</summary>
	static GameObject Shared(string name)
	{
		if (!shared.ContainsKey(name))
			shared[name] = Panel(name, roots.Contains(name) ? null : Shared(name == "iabObj" ? "shopObj" : "storeObj").transform);
		return shared[name];
	}

	static GameObject Panel(string name, Transform parent)
	{
		GameObject g = Child(name, parent, Vector3.zero);
		panels.Add(g);
		return g;
	}

	static void Set(Component c, string field, object value)
	{
		FieldInfo f = c.GetType().GetField(field);
		if (f != null && f.FieldType.IsInstanceOfType(value)) f.SetValue(c, value);
	}

	/// <summary>Fills each empty public field of the script with an object named after it.</summary>
	static void Fill(Component c, string root, Transform parent = null)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.DeclaringType.Namespace == "UnityEngine" || f.GetValue(c) != null) continue;
			string page = root == "storeObj" && storePage.ContainsKey(f.Name) ? storePage[f.Name] : root;
			Transform under = parent ?? (page == null ? null : Shared(page).transform);
			if (f.FieldType.IsArray)
			{
				Array items = Array.CreateInstance(f.FieldType.GetElementType(), arrayLength[f.Name]);
				for (int i = 0; i < items.Length; i++) items.SetValue(Make(f.Name + i, f.FieldType.GetElementType(), under), i);
				f.SetValue(c, items);
			}
			else
			{
				f.SetValue(c, Make(f.Name, f.FieldType, under));
			}
		}
	}

	static object Make(string name, Type type, Transform parent)
	{
		if (type == typeof(Material) || type == typeof(AudioClip) || type == typeof(Texture))
		{
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		if (type == typeof(Light)) parent = null;
		if (type == typeof(GameObject)) return roots.Contains(name) || pages.Contains(name) ? Shared(name) : Panel(name, parent);
		if (type == typeof(Transform)) return Child(name, parent, Vector3.zero).transform;
		if (typeof(Component).IsAssignableFrom(type)) return Child(name, parent, Vector3.zero).AddComponent(type);
		return null;
	}

	static void Slider(string name, string function)
	{
		UISlider slider = Find<UISlider>(name);
		if (slider == null) return;
		slider.eventReceiver = gui;
		slider.functionName = function;
	}

	/// <summary>The value of the first screen field of that name, on any script of the GUI object.</summary>
	public static T Find<T>(string field) where T : class
	{
		foreach (Component c in gui.components)
		{
			FieldInfo f = c.GetType().GetField(field);
			if (f != null && f.GetValue(c) is T value) return value;
		}
		return null;
	}
}
