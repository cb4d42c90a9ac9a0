// The engine's part of the game: builds the two scenes as the scene files would hold them (plain named placeholders
// for the art), runs the frames and delivers the player's taps, read as commands from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ControlFreak2;
using CoverShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Register must come before the first load, because LoadScene only records the index and the
// following Frame looks up that index's builder at its start. Scene 0 is then built and switched
// on, Start and Update run once, and the state is printed before any command is read.
Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frame();
Scenes.Show();
// Each line is one command followed by one frame and a printout, so "wait 1" runs 60 frames plus
// this one; the loop ends when ReadLine returns null at the end of input.
for (string line; (line = Console.ReadLine()) != null;)
{
	Scenes.Command(line);
	Engine.Frame();
	Scenes.Show();
}

/// <summary>
/// Builds the objects of both scenes, wires them into the scene's script, and keeps that script and
/// the player for Command and Show; each build replaces both.
/// </summary>
public static class Scenes
{
	/// <summary>The open scene's script: VehicalSelection in scene 0, gameplaymanager in scene 1.</summary>
	public static MonoBehaviour Script;
	/// <summary>
	/// Stays null in scene 0, so "health" and "touch" there fall through to the unknown-command
	/// message.
	/// </summary>
	public static GameObject Player;
	/// <summary>
	/// Objects made active are queued here rather than switched on at once, so their Awake and
	/// OnEnable run only after every field of the scene's script is wired.
	/// </summary>
	static readonly List<GameObject> switchOn = new();

	public static void Register()
	{
		Engine.Register(0, () => Build(Selection));
		Engine.Register(1, () => Build(Gameplay));
	}

	/// <summary>
	/// Runs the scene's wiring first, then switches the queued objects on in creation order, and
	/// empties the queue for the next build.
	/// </summary>
	static void Build(Action scene)
	{
		scene();
		switchOn.ForEach(o => o.SetActive(true));
		switchOn.Clear();
	}

	/// <summary>
	/// A new GameObject starts off; with active false it stays off until a script switches it on. A
	/// parent that is off hides its children from activeInHierarchy.
	/// </summary>
	static GameObject Obj(string name, bool active = true, GameObject parent = null)
	{
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		if (active)
			switchOn.Add(o);
		return o;
	}

	/// <summary>
	/// Adding a Graphic such as Image or Text swaps the transform for a RectTransform with the same
	/// parent, which LeanTween.alpha needs.
	/// </summary>
	static T Add<T>(string name, bool active = true, GameObject parent = null) where T : Component, new() =>
		Obj(name, active, parent).AddComponent<T>();

	/// <summary>
	/// Calls make with 0 to count - 1 in order, so Many(3, f) is [f(0), f(1), f(2)].
	/// </summary>
	static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

	static void Selection()
	{
		// The script sits on the object it also calls Current, so when Current is switched off the
		// Frame loop stops calling the script's Update.
		var v = Add<VehicalSelection>("Current");
		Script = v;
		Player = null;
		v.Current = v.gameObject;
		v.Next = Obj("Next", false);
		v.Back = Obj("Back", false);
		v.BlackScreen = Add<Image>("BlackScreen").gameObject;
		v.insufficent = Obj("insufficent", false);
		v.Guns = Obj("Guns");
		v.skinLock1 = Obj("skinLock1");
		v.skinLock2 = Obj("skinLock2");
		v.buyImage = Obj("buyImage", false);
		v.Lock = Obj("Lock", false);
		v.UnlockBtn = Obj("UnlockBtn", false);
		v.SkinBuyBtn = Obj("SkinBuyBtn", false);
		v.AnimatedLoadingScene = Obj("AnimatedLoadingScene", false);
		v.userCoin = Add<Text>("userCoin");
		v.priceTxt = Add<Text>("priceTxt");
		v.Speed = Add<Image>("Speed");
		v.Acceleration = Add<Image>("Acceleration");
		v.Hand = Add<Image>("Hand");
		v.Power = Add<Image>("Power");
		// Only Vehicle0 starts on; the stat arrays step by 0.1 per vehicle, so Speed is 0.3 for
		// vehicle 0 and 0.9 for vehicle 6, and prices are 5000 times the index, which makes
		// vehicle 0 cost 0.
		v.Busues = Many(7, i => Obj("Vehicle" + i, i == 0));
		v.SpeedArr = Many(7, i => 0.3f + 0.1f * i);
		v.ACCArr = Many(7, i => 0.2f + 0.1f * i);
		v.HandArr = Many(7, i => 0.25f + 0.1f * i);
		v.PowerArr = Many(7, i => 0.35f + 0.1f * i);
		v.VehicalPrices = Many(7, i => 5000 * i);
		v.weaponMats = Many(7, i => new Material { name = "Material" + i });
		// 21 textures and sprites give three per vehicle, indexed vehicle * 3 + skin in the tests,
		// for example 18 to 20 for vehicle 6.
		v.WeaponTexture = Many(21, i => new Texture { name = "Texture" + i });
		v.WeaponImages = Many(21, i => new Sprite { name = "Sprite" + i });
		v.WeaponPlaces = Many(3, i => Add<Image>("WeaponPlace" + i));
		// The thumbnails start on Sprite0 to Sprite2, those of vehicle 0, before any script runs.
		for (var i = 0; i < 3; i++)
			v.WeaponPlaces[i].sprite = v.WeaponImages[i];
	}

	static void Gameplay()
	{
		var g = Add<gameplaymanager>("gameplaymanager");
		Script = g;
		// The player is made off. Its guns are made on but stay out of activeInHierarchy until the
		// player is switched on.
		g.Playerobj = Player = Obj("Player", false);
		Player.AddComponent<CharacterHealth>();
		Player.AddComponent<CharacterMotor>();
		Player.AddComponent<CharacterInventory>().weaponsRef = Many(7, i => Obj("Gun" + i, true, Player));
		Player.AddComponent<Collider>();
		Player.AddComponent<CharacterCostumTask>();
		g.CircleParticles = Obj("CircleParticles", false);
		g.mainCamera = Obj("mainCamera", false);
		g.parachuteDrop = Obj("parachuteDrop");
		g.shootingUI = Obj("shootingUI");
		g.parachuteUI = Obj("parachuteUI");
		g.lvl1 = Obj("lvl1", false);
		g.lvl2 = Obj("lvl2", false);
		g.lvl3 = Obj("lvl3", false);
		g.pausePanal = Obj("pausePanal", false);
		g.failPanal = Obj("failPanal", false);
		g.completePanal = Obj("completePanal", false);
		g.gameplaypanal = Obj("gameplaypanal");
		g.loadingPanal = Obj("loadingPanal", false);
		g.objectiveTxt = Add<Text>("objective");
		g.objective = g.objectiveTxt.gameObject;
		g.LoadingTXT = Add<Text>("LoadingTXT", true, g.loadingPanal);
		g.Joystickhand = Obj("Joystickhand", false);
		g.ParaChutehand = Obj("ParaChutehand", false);
		g.Scopebtn = Obj("Scopebtn", false);
		g.ChangeWeapon = new TouchButton();
		// Missions are named from 1 while start positions are named from 0, so index 6 is Mission7
		// and StartPosition6.
		g.allMissions = Many(10, i => Add<MissionManager>("Mission" + (i + 1), false));
		g.Playerpositions = Many(10, i => Obj("StartPosition" + i, false));
		for (var i = 0; i < 10; i++)
			g.Playerpositions[i].transform.position = new Vector3 { x = 10 * (i + 1) };
		// A Cube holding a Collider under a Crate parent: a "touch Cube" command reaches the crate
		// through this collider.
		Add<Collider>("Cube", true, Obj("Crate"));
	}

	/// <summary>One typed command; see the README for the list.</summary>
	public static void Command(string line)
	{
		// Empty entries are dropped, so extra spaces do not matter, and a blank line gives no
		// words and ends up as an unknown command.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A single word is first looked up as a public instance method declared on the script's
		// own type, so "OnClickRight" presses that button, while inherited members such as Invoke
		// are not found. A word that matches no method, like "land", falls through to the patterns
		// below.
		var tap = w.Length == 1 ? Script.GetType().GetMethod(w[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
		if (tap != null && tap.GetParameters().Length == 0)
			tap.Invoke(Script, null);
		else if (w is ["wait", var s] && float.TryParse(s, out var seconds))
			Engine.Run(seconds);
		else if (w is ["scene", var n] && int.TryParse(n, out var scene) && scene is 0 or 1)
			SceneManager.LoadScene(scene);
		else if (w is ["pref", var key, var v] && int.TryParse(v, out var value))
			PlayerPrefs.SetInt(key, value);
		else if (w is ["land"])
			gameplaymanager.landingFlag = true;
		else if (w is ["complete"])
			gameplaymanager.missionCompleteFlag = true;
		else if (w is ["health", var h] && float.TryParse(h, out var health) && Player != null)
			Player.GetComponent<CharacterHealth>().Health = health;
		else if (w is ["touch", var name] && Player != null && Engine.Objects.FirstOrDefault(o => o.name == name)?.GetComponent<Collider>() is Collider other)
			Player.GetComponent<CharacterCostumTask>().OnTriggerEnter(other);
		else
			Console.WriteLine("unknown command: " + line);
	}

	/// <summary>What the player would see.</summary>
	public static void Show()
	{
		// Uses activeInHierarchy, so children of an object that is off, such as Gun0 to Gun6 while
		// the player is off, are not listed.
		Console.WriteLine("active: " + string.Join(" ", Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
		foreach (var o in Engine.Objects)
			if (o.GetComponent<Text>() is Text t)
				Console.WriteLine($"{o.name}: {t.text}");
		if (Script is VehicalSelection v)
		{
			Console.WriteLine($"bars: {v.Speed.fillAmount:0.00} {v.Acceleration.fillAmount:0.00} {v.Hand.fillAmount:0.00} {v.Power.fillAmount:0.00}");
			Console.WriteLine("thumbnails: " + string.Join(" ", v.WeaponPlaces.Select(p => p.sprite.name)));
			// Is -1 when every vehicle is hidden, for example after the next panel has opened, and
			// then the texture line is skipped.
			var shown = Array.FindIndex(v.Busues, b => b.activeSelf);
			if (shown >= 0)
				Console.WriteLine("texture: " + v.weaponMats[shown].mainTexture.name);
		}
		Console.WriteLine("timeScale: " + Time.timeScale);
	}
}
