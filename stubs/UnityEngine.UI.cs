// Stand-in for Unity's UI modules (UnityEngine.Events, UnityEngine.UI, UnityEngine.EventSystems)
// and its scene manager (UnityEngine.SceneManagement): the controls hold their values and raise
// the events that a scene wires to them, as the inspector would.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		Action listeners;
		public void AddListener(Action call) => listeners += call;
		public void Invoke() => listeners?.Invoke();
	}

	public class UnityEvent<T>
	{
		Action<T> listeners;
		public void AddListener(Action<T> call) => listeners += call;
		public void Invoke(T value) => listeners?.Invoke(value);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Button : Behaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	/// <summary>Raises onValueChanged when isOn changes.</summary>
	public class Toggle : Behaviour
	{
		bool on;
		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();
		public bool isOn
		{
			get => on;
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	/// <summary>Raises onValueChanged when value changes.</summary>
	public class Slider : Behaviour
	{
		float current;
		public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
		public float value
		{
			get => current;
			set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
		}
	}

	public class Image : Behaviour
	{
		public Texture mainTexture { get; set; }
	}

	public class Text : Behaviour
	{
		public string text { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public void SetSelectedGameObject(GameObject selected) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>
	/// Loads from the scene list the host gives (build order), at the end of the frame; with no
	/// list it only records the load.
	/// </summary>
	public static class SceneManager
	{
		static readonly List<(string name, Action build)> buildScenes = new List<(string, Action)>();
		static Scene active;
		static object pending;

		public static void SetBuildScenes(params (string name, Action build)[] scenes)
		{
			buildScenes.Clear();
			buildScenes.AddRange(scenes);
		}

		public static Scene GetActiveScene() => active;
		public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
		public static void LoadScene(string sceneName) => pending = sceneName;

		internal static void LoadPending()
		{
			if (pending == null) return;
			int index = pending is int i ? i : buildScenes.FindIndex(s => s.name == (string)pending);
			bool known = index >= 0 && index < buildScenes.Count;
			active = new Scene { name = known ? buildScenes[index].name : pending.ToString() };
			pending = null;
			if (!known) return;
			Engine.Clear();
			buildScenes[index].build();
		}
	}
}
