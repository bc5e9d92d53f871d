// The rest of Unity's part as host: each scene's objects declared in code, as the scene would hold
// them and wire them into the scripts' fields, and typed lines turned into clicks.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Turns typed lines into calls on the loaded scripts, each followed by frames and a printout of
/// the scene.
/// </summary>
public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while(!Engine.Quit && (line = Console.ReadLine()) != null)
			Line(line);
	}

	/// <summary>
	/// A new run, in the main menu.
	/// </summary>
	public static void Start()
	{
		// Clears objects, PlayerPrefs, coroutines, keys and billing; GameManager's object is
		// destroyed too, and because a destroyed object equals null, its Instance getter then
		// makes a new one.
		Engine.Reset();
		// Index 0 empty, 1 MainMenu, 2 LevelSelection, 3 to 12 Track1 to Track10, 13
		// WeaponSelection; Shop has no index, so it loads only by name.
		Engine.Scenes = new[] { "", "MainMenu", "LevelSelection" }.Concat(Enumerable.Range(1, 10).Select(i => "Track" + i)).Append("WeaponSelection").ToArray();
		Engine.Build = Build;
		ConsoliAds.Instance.moreFunURL = "https://example.com/more-games";
		ConsoliAds.Instance.rateUsURL = "https://example.com/rate";
		ConsoliAds.Instance.supportEmail = "support@example.com";
		SceneManager.LoadScene("MainMenu");
		// One frame loads and builds MainMenu; the extra frame Step adds runs its scripts' Start.
		Step();
		Print();
	}

	/// <summary>
	/// One click: "Method" or "Method N" on a script of the loaded scenes; "escape" holds Escape
	/// for a frame; "wait N" runs N frames. Then a frame runs and the scene is printed.
	/// </summary>
	public static void Line(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return;
		// A second word must be an integer or int.Parse throws; without one, n is 0.
		int n = words.Length > 1 ? int.Parse(words[1]) : 0, frames = 1;
		// Input.GetKey sees Escape during the next frame only, as Step clears Held after that
		// frame.
		if(words[0] == "escape")
			Engine.Held.Add(KeyCode.Escape);
		else if(words[0] == "wait")
			frames = n;
		else
			Click(words[0], n);
		for(int i = 0; i < frames; i++)
			Step();
		Print();
	}

	static void Click(string name, int n)
	{
		// DeclaredOnly keeps inherited members such as StartCoroutine from matching a typed name.
		const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
		// Only each active object's first MonoBehaviour is tried, in creation order; objects
		// without one give null.
		var script = Engine.Active.Select(o => o.GetComponent<MonoBehaviour>()).FirstOrDefault(s => s?.GetType().GetMethod(name, flags) != null);
		if(script == null)
		{
			Console.WriteLine("No button calls " + name);
			return;
		}
		MethodInfo method = script.GetType().GetMethod(name, flags);
		// A one-parameter method receives n; otherwise null is passed as the argument array.
		object result = method.Invoke(script, method.GetParameters().Length == 1 ? new object[] { n } : null);
		if(result is IEnumerator routine)
			script.StartCoroutine(routine);
	}

	// A frame; a scene loaded at its end gets its Start in one more.
	static void Step()
	{
		// True when a scene was built at the frame's end; its scripts have not started yet.
		bool loaded = Engine.Frame();
		Engine.Held.Clear();
		if(loaded)
			Engine.Frame();
	}

	static void Print()
	{
		// Only objects active in the hierarchy are listed, so children of hidden parents are left
		// out too.
		Console.WriteLine("[" + Engine.Scene + "] " + string.Join(", ", Engine.Active.Select(o =>
			o.name + (o.GetComponent<Text>() is Text t ? " \"" + t.text + "\"" : ""))));
	}

	static void Build(string scene)
	{
		if(scene == "MainMenu")
		{
			new GameObject("MainMenu").AddComponent<MainMenuScript>();
			foreach(string name in new[] { "HelpScreen", "ExitDialog", "RateUs", "RestoreBtn", "NewUpdate", "ModeSelect" })
				new GameObject(name);
			var ads = new GameObject("RemoveAdPrefab").AddComponent<RemoveAdPrefab>();
			// Inactive under the prefab object, so hidden until a script activates them.
			ads.mRemoveAdsMenu = Child(ads.gameObject, "RemoveAdsMenu", false);
			ads.mRewardedvideoMenu = Child(ads.gameObject, "RewardedVideoMenu", false);
		}
		else if(scene == "LevelSelection")
		{
			var selection = new GameObject("LevelSelection").AddComponent<SelectionScript>();
			selection.lockSprite = new Sprite();
			for(int i = 1; i <= 10; i++)
			{
				var button = new GameObject("Track" + i).AddComponent<Button>();
				Child(button.gameObject, "Lock", true);
				selection.selectionButtons.Add(button);
			}
		}
		else if(scene == "WeaponSelection")
			WeaponSelection();
		else if(scene == "Shop")
			new GameObject("Shop").AddComponent<StoreManager>();
	}

	static void WeaponSelection()
	{
		var selection = new GameObject("WeaponSelection").AddComponent<BusSelection>();
		int count = Purchaser.Instance.weaponCount;
		selection.buses = new GameObject[count];
		selection.specs = new GameObject[count];
		selection.prices = new int[count];
		for(int i = 0; i < count; i++)
		{
			selection.buses[i] = new GameObject("Weapon" + (i + 1));
			// 10 apart on x: Weapon1 at 0, Weapon2 at 10, Weapon4 at 30.
			selection.buses[i].transform.position = new Vector3(10 * i, 0, 0);
			selection.specs[i] = new GameObject("Specs" + (i + 1));
			selection.specs[i].SetActive(i == 0);
			// Prices 0, 1000, 2000, 3000: the first weapon is free.
			selection.prices[i] = 1000 * i;
		}
		selection.cameraOffset = new Vector3(0, 2, 0);
		selection.cam = new GameObject("Camera");
		selection.lockImage = new GameObject("Lock");
		selection.buyButton = new GameObject("BuyButton");
		selection.leftButton = new GameObject("LeftButton");
		selection.RightButton = new GameObject("RightButton");
		selection.PlayBtn = new GameObject("PlayBtn");
		selection.btn = new GameObject("UnlockAllBtn");
		selection.loading = new GameObject("Loading");
		// FillBar shows only when Loading does, as activeInHierarchy checks the parent.
		selection.loading.SetActive(false);
		selection.FillBar = Child(selection.loading, "FillBar", true).AddComponent<Slider>();
		selection.totalEarning = new GameObject("TotalEarning").AddComponent<Text>();
		selection.price = new GameObject("Price").AddComponent<Text>();
		selection.coinsText = new GameObject("Coins").AddComponent<Text>();
	}

	/// <summary>
	/// The parent setter also lists the child with its parent, so Transform.Find can reach it.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}
}
