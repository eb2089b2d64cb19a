using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes on the engine stand-in, each test from a new device.</summary>
static class Game
{
	/// <summary>Loads and starts the scene of that build index, after the saved values are set.</summary>
	public static void Start(int scene, System.Action save = null)
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		save?.Invoke();
		Time.timeScale = 1f;
		AudioListener.pause = false;
		MenuController.unlockedAScene = false;
		Advertisement.SetForTests(true, ShowResult.Finished);
		Store.PayForTests(false);
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Frames(2);
	}

	public static GameObject Get(string name) => GameObject.Find(name) ?? Engine.Objects.First(o => o.name == name);
	public static T Get<T>(string name) => Get(name).GetComponent<T>();
	public static makeRun Hero => Get<makeRun>("hero");
	public static string Scene => SceneManager.GetActiveScene().name;
	public static string State(string name) => Get<Animator>(name).state;
	public static bool Drawn(string text) => Engine.Drawn.Contains(text);

	/// <summary>Presses a UI button and runs the frame after, which also starts a loaded scene.</summary>
	public static void Press(string name)
	{
		Get<Button>(name).onClick.Invoke();
		Engine.Frames(2);
	}

	public static void Click(string label) => Engine.Frames(2, null, label);

	/// <summary>Holds the keys for the frames, then releases them for one frame.</summary>
	public static void Keys(string keys, int frames = 1)
	{
		Engine.Frames(frames, keys.Split('+'));
		Engine.Frames();
	}

	public static void Touch(string a, string b, bool enter = true) =>
		Engine.Contact(Get(a), GameObject.Find(b) ?? new GameObject(b), enter);

	public static void Call(string name, string method) => Get(name).SendMessage(method);
}
