// The start: a console host that plays Unity's part. It loads the scenes of Scenes.cs, runs the
// frames and turns the typed commands (shared/DESIGN.md, "The example's commands") into the
// player's input, then prints the active scene and what GUILayout drew in the last frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Loading only queues index 0. The first frame builds MainMenu at its end, and the second runs the
// new objects' Awake, Start, Update and OnGUI, so the first report already shows the menu's
// drawing.
Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frames(2);
Report();

string line;
while ((line = Console.ReadLine()) != null)
{
	// A quoted phrase becomes one word without its quotes, so press "Main Menu" gives the two
	// words press and Main Menu.
	var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
	if (words.Count == 0) continue;
	if (words[0] == "quit") break;
	// Kept to see whether the command loaded a scene: clearing marks every old object destroyed,
	// so it then tests false. A scene with no objects gives null here and also gets the extra
	// frame.
	GameObject sceneObject = Engine.Objects.FirstOrDefault();
	try
	{
		Run(words);
	}
	catch (Exception e)
	{
		// Scripts are run through reflection, which wraps their exceptions, so the inner message
		// is the script's own.
		Console.WriteLine("error: " + (e.InnerException ?? e).Message);
	}
	// a scene that the command loaded starts in one more frame
	if (!sceneObject) Engine.Frames();
	Report();
}

static void Run(List<string> words)
{
	string Word(int i) => i < words.Count ? words[i] : throw new ArgumentException("missing a word after " + words[0]);
	switch (words[0])
	{
		case "wait":
			// Returns rather than breaks, so wait 3 runs exactly three frames, without the closing
			// frame.
			Engine.Frames(int.Parse(Word(1)));
			return;
		case "press":
			var button = Named(Word(1)).GetComponent<Button>();
			if (button && button.isActiveAndEnabled) button.onClick.Invoke();
			break;
		case "toggle":
			var toggle = Named(Word(1)).GetComponent<Toggle>();
			toggle.isOn = !toggle.isOn;
			break;
		case "slide":
			Named(Word(1)).GetComponent<Slider>().value = float.Parse(Word(2), CultureInfo.InvariantCulture);
			break;
		case "click":
			Engine.Frames(1, null, Word(1));
			break;
		case "touch":
		case "leave":
			Engine.Contact(Named(Word(1)), GameObject.Find(Word(2)) ?? new GameObject(Word(2)), words[0] == "touch");
			break;
		case "call":
			// With three words no value is sent. A fourth word that parses as a float, such as
			// 2.5, goes as a number; otherwise it goes as the object of that name.
			object value = words.Count < 4 ? null
				: float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : Named(words[3]);
			Named(Word(1)).SendMessage(Word(2), value);
			break;
		case "show":
			Show(Named(Word(1)));
			break;
		default:
			// The first word is a key chord joined by plus, held for the optional count of frames.
			// For example, w+space 5 holds w and space for five frames, and esc stands for escape.
			string[] keys = words[0].Split('+').Select(k => k == "esc" ? "escape" : k).ToArray();
			Engine.Frames(words.Count > 1 ? int.Parse(words[1]) : 1, keys);
			break;
	}
	// The closing frame holds no keys, so keys held by the command read as released in it, and its
	// drawing already reflects the command.
	Engine.Frames();
}

/// <summary>An active object by that name, else an inactive one.</summary>
static GameObject Named(string name) =>
	GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);

static void Show(GameObject target)
{
	Console.WriteLine($"{target.name}: active {target.activeSelf}, position {target.transform.position}");
	foreach (Component component in target.GetComponents<Component>())
	{
		var members = component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
			.Where(m => m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(Component))
			.Select(m => m switch
			{
				FieldInfo f => $"{f.Name}={Text(f.GetValue(component))}",
				PropertyInfo p when p.GetIndexParameters().Length == 0 => $"{p.Name}={Text(p.GetValue(component))}",
				_ => null
			}).Where(m => m != null);
		Console.WriteLine($"  {component.GetType().Name}: {string.Join(", ", members)}");
	}
}

static string Text(object value) => value switch
{
	null => "null",
	Mesh m => $"normals {string.Join(" ", m.normals)}, triangles {string.Join(" ", Enumerable.Range(0, m.subMeshCount).SelectMany(m.GetTriangles))}",
	UnityEngine.Object o => o ? o.name : "null",
	float f => f.ToString("0.##", CultureInfo.InvariantCulture),
	_ => value.ToString()
};

static void Report()
{
	Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
	foreach (string drawn in Engine.Drawn) Console.WriteLine("  | " + drawn);
}
