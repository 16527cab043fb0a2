// The start: does the engine's part. It builds the scene, and plays it with the scroll written
// in the file named on the command line.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEditor;

Scene.Build();
Scene.Play(File.ReadAllText(args[0]));
System.Console.WriteLine($"coins saved: {GSTRPG_UI_Main._instance.coinsSaved}, garbage collected: {GSTRPG_UI_Main._instance.garbageCollected}, "
	+ $"enemy health: {Scene.enemy.health}, Tobor at {Scene.tobor.transform.position}, awake: {Scene.tobor.awoken}, holds the scroll: {Scene.tobor.currentScroll != null}");

/// <summary>
/// The example scene, built in code as the engine would load it from a scene file.
/// </summary>
public static class Scene
{
	public static ToborControler tobor;
	public static Item coin, apple;
	public static StaticInteractable bank, can, exit;
	public static EnemyDood enemy;

	public static void Build()
	{
		new GameObject("script engine").AddComponent<testScript>();
		new GameObject("UI").AddComponent<GSTRPG_UI_Main>();
		Simple_UI_tools tools = new GameObject("UI tools").AddComponent<Simple_UI_tools>();
		GameObject t = new GameObject("Tobor");
		t.AddComponent<NavMeshAgent>();
		t.AddComponent<AudioSource>();
		tobor = t.AddComponent<ToborControler>();
		tobor.itemHoldSpot = Child(t, "hand");
		tobor.scrollMouthSpot = Child(t, "mouth");
		tobor.tm = Child(t, "speech").gameObject.AddComponent<TextMesh>();
		tobor.attackSwing = Clip("swing");
		tobor.spitOutPaper = Clip("spit out paper");
		tobor.readInPaper = Clip("read in paper");
		tobor.pickUpItem = Clip("pick up");
		coin = Thing<Item>("gold coin", 2, 1, "gold", "coin");
		apple = Thing<Item>("rotten apple", -2, 1, "rotten", "apple");
		bank = Bin("pink piggy bank", 2, 3, "pink", "bank");
		can = Bin("can", -2, 3, "can");
		exit = Bin("exit", 0, -3, "exit");
		exit.onInteract.AddListener(tools.CloseApplication);
		enemy = Thing<EnemyDood>("enemy", 0, 4, "enemy");
	}

	/// <summary>
	/// Runs a frame, hands Tobor a scroll with the script, as the player does, and runs 0.02 s
	/// frames while play lasts, 1,000 at most. Prints what Tobor says each time it changes.
	/// </summary>
	public static void Play(string script)
	{
		PlayerLoop.Frame(0.02f);
		tobor.FeedScroll(Scroll(script));
		string said = null;
		for (int frame = 0; EditorApplication.isPlaying && frame < 1000; frame++)
		{
			PlayerLoop.Frame(0.02f);
			if (tobor.tm.text != said) System.Console.WriteLine("Tobor says: " + (said = tobor.tm.text));
		}
	}

	/// <summary>
	/// A scroll lying just behind Tobor, with the script written on it.
	/// </summary>
	public static ReadableThing Scroll(string script)
	{
		ReadableThing scroll = Thing<ReadableThing>("scroll", 0, -1, "scroll");
		scroll.script = script;
		return scroll;
	}

	static Transform Child(GameObject parent, string name)
	{
		Transform child = new GameObject(name).transform;
		child.SetParent(parent.transform);
		child.localPosition = Vector3.up;
		return child;
	}

	static AudioClip Clip(string name) { return AudioClip.Create(name, 22050, 1, 44100, false); }

	/// <summary>
	/// A thing that Tobor cares about, with a Collider, standing at (x, 0, z).
	/// </summary>
	public static T Thing<T>(string name, float x, float z, params string[] description) where T : ThingsGolemCaresAbout, new()
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0, z);
		go.AddComponent<Collider>();
		T thing = go.AddComponent<T>();
		thing.description = new List<string>(description);
		return thing;
	}

	static StaticInteractable Bin(string name, float x, float z, params string[] description)
	{
		StaticInteractable bin = Thing<StaticInteractable>(name, x, z, description);
		bin.gameObject.AddComponent<AudioSource>();
		bin.interactSound = Clip(name + " sound");
		bin.onInteract = new UnityEvent();
		return bin;
	}
}
