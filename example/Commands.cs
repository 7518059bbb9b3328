/*
 * Parses one line of player input into words and dispatches on the first word. Most commands
 * change engine state (messages, key presses, axes, GUI button presses and typed fields,
 * collisions) and then run exactly one frame through Host.Frame. Wait, show, inspect and set
 * return before that frame, and load runs its own frames through Start. Objects are found by name
 * among active objects, and a missing object or field throws, so the caller sees a failing command
 * as an exception.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

// The player's input: each command acts, then one frame runs (wait runs its own, show, inspect and set none).
public static class Commands
{
	/// <summary>
	/// Instance fields of any visibility; Inspect narrows this to fields declared on the script's
	/// own type.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	// Loads the scene and runs frames until no more scene loads follow.
	public static void Start(string scene)
	{
		Scenes.Register();
		Host.Load(scene);
		// Frame returns true when the frame ended in a scene load, so chained loads such as
		// startGame into MainMenu are all followed here.
		while (Host.Frame()) { }
	}

	public static void Run(string line)
	{
		// A double-quoted run stays one word without its quotes, e.g. send "Main Menu" Foo gives
		// ["send", "Main Menu", "Foo"]; missing words make the indexing below throw.
		string[] w = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "wait": Host.Wait(Number(w[1])); return;
			case "show": Show(); return;
			case "inspect": Inspect(Find(w[1])); return;
			case "set": Set(w[1], w[2], w[3]); return;
			case "load": Start(w[1]); return;
			// Both messages go to every script on the object before the single frame runs.
			case "click":
				Host.Send(Find(w[1]), "OnMouseDown");
				Host.Send(Find(w[1]), "OnMouseUp");
				break;
			case "send": Host.Send(Find(w[1]), w[2]); break;
			case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1])); break;
			case "axis": Input.axes[w[1]] = Number(w[2]); break;
			// The raw text after the first space is kept, so a label with spaces matches, e.g.
			// button Play Now presses "Play Now".
			case "button": GUI.press = line.Split(' ', 2)[1]; break;
			// The field index comes first and the rest of the line, spaces included, is the text.
			case "type": GUI.typed[int.Parse(w[1])] = line.Split(' ', 3)[2]; break;
			case "collide":
				GameObject a = Find(w[1]), b = Find(w[2]);
				Vector3 speed = new Vector3(0, 0, Number(w[3]));
				// Each side gets the other object and the same velocity, which is set along z
				// only.
				Host.Send(a, "OnCollisionEnter", new Collision { gameObject = b, relativeVelocity = speed });
				Host.Send(b, "OnCollisionEnter", new Collision { gameObject = a, relativeVelocity = speed });
				break;
			default: Host.Print($"unknown command {w[0]}"); return;
		}
		Host.Frame();
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException($"no object {name}");

	// The last GUI pass, then the GUI elements on screen.
	static void Show()
	{
		foreach (string line in GUI.lastPass) Host.Print($"gui {line.Replace("\n", "\\n")}");
		foreach (GameObject o in Host.Objects)
		{
			Vector3 p = o.transform.position;
			GUITexture t = o.GetComponent<GUITexture>();
			if (t != null && t.enabled)
				Host.Print($"texture {o.name} {new Rect(p.x * Screen.width + t.pixelInset.x, p.y * Screen.height + t.pixelInset.y, t.pixelInset.width, t.pixelInset.height)} alpha {t.color.a:0.00}");
			GUIText s = o.GetComponent<GUIText>();
			if (s != null && s.enabled)
				Host.Print($"text {s.alignment} \"{s.text?.Replace("\n", "\\n")}\" at {new Vector2(p.x * Screen.width, p.y * Screen.height)} alpha {s.material.GetColor("_Color").a:0.00}");
		}
	}

	static void Inspect(GameObject o)
	{
		Host.Print($"{o.name} at {o.transform.position}");
		foreach (MonoBehaviour m in o.GetComponents<MonoBehaviour>())
			foreach (FieldInfo f in m.GetType().GetFields(All | BindingFlags.DeclaredOnly))
				Host.Print($"{m.GetType().Name}.{f.Name} = {Format(f.GetValue(m))}");
	}

	static string Format(object value) => value switch
	{
		null => "null",
		UnityEngine.Object o => o.name,
		Array a => "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]",
		float f => f.ToString("0.###", CultureInfo.InvariantCulture),
		_ => value.ToString(),
	};

	// A field of a component on the named object, or a static field of the game's type of that name.
	static void Set(string target, string field, string value)
	{
		GameObject o = GameObject.Find(target);
		// The first component whose type has the field; if none has it, owner stays null and the
		// field is looked up as static.
		object owner = o == null ? null : o.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetField(field, All) != null);
		FieldInfo f = owner?.GetType().GetField(field, All) ?? typeof(GameGUI).Assembly.GetType(target)?.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
		if (f == null) throw new ArgumentException($"no field {target}.{field}");
		// Enums parse by member name; other values convert with the invariant culture, so "0.5"
		// reads the same in every locale.
		f.SetValue(owner, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
	}
}
