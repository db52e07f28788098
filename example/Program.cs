/*
 * Reads commands from standard input and turns each into a change to the static Engine scene,
 * followed by engine frames. Load, Step and the wait case each take a Snapshot before acting, then
 * run the action and its frames. Report then prints only what differs from that snapshot. Flatten
 * reduces every value to a string under a dotted key, so the comparison is plain string equality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the game's scene and runs it from typed commands, a command a
/// line, printing after each what changed in the scene.
/// </summary>
public static class Program
{
	/// <summary>
	/// One thirtieth of a second per frame, so wait 1 runs 30 frames; the tests use the same step.
	/// </summary>
	const float frame = 1 / 30f;
	const string usage = "commands: menu | level N | enter A B | leave A B | hold NAME | release NAME | key J | click Type.Method | set Type.field VALUE | move NAME X Y Z | wait SECONDS";

	public static void Main ()
	{
		string line;
		while ((line = Console.ReadLine ()) != null) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines are skipped; a line that Run rejects (an unknown word, a wrong word
			// count or an argument that does not parse) prints the usage text.
			if (words.Length > 0 && !Run (words))
				Console.WriteLine (usage);
		}
	}

	static bool Run (string[] w)
	{
		var culture = CultureInfo.InvariantCulture;
		switch (w [0]) {
		case "menu" when w.Length == 1:
			Load (Scene.Menu);
			return true;
		case "level" when w.Length == 2 && int.TryParse (w [1], out var level):
			Load (() => Scene.Game (level));
			return true;
		case "enter" or "leave" when w.Length == 3:
			var a = Engine.Find (w [1]);
			var b = Engine.Find (w [2]);
			// Both objects must exist and be active in the hierarchy; when both fail, the message
			// names the first.
			if (a && b && a.activeInHierarchy && b.activeInHierarchy)
				Step (() => Engine.Trigger (a, b, w [0] == "enter"));
			else
				Console.WriteLine ((a && a.activeInHierarchy ? w [2] : w [1]) + " is missing or not active");
			return true;
		case "hold" when w.Length == 2:
			// The name stays in CFInput.held until release, so every later frame, including those
			// of a wait, sees the button down.
			Step (() => CFInput.held.Add (w [1]));
			return true;
		case "release" when w.Length == 2:
			Step (() => CFInput.held.Remove (w [1]));
			return true;
		case "key" when w.Length == 2 && Enum.TryParse<KeyCode> (w [1], out var key):
			// Engine.Frame clears pressed keys at its end, so GetKeyDown is true during this one
			// frame only.
			Step (() => Engine.Press (key));
			return true;
		case "click" when w.Length == 2 && Member (w [1]) is MethodInfo method && method.GetParameters ().Length == 0:
			var target = Instance (method.DeclaringType);
			if (target == null)
				return false;
			Step (() => method.Invoke (target, null));
			return true;
		case "set" when w.Length == 3 && Member (w [1]) is FieldInfo field:
			var owner = field.IsStatic ? null : Instance (field.DeclaringType);
			object value;
			try {
				// Parsed with the invariant culture, so 2.5 uses a point; a target type that
				// Convert cannot make from a string throws, and the command is rejected.
				value = Convert.ChangeType (w [2], field.FieldType, culture);
			} catch (Exception) {
				return false;
			}
			if (owner == null && !field.IsStatic)
				return false;
			Step (() => field.SetValue (owner, value));
			return true;
		case "move" when w.Length == 5 && Engine.Find (w [1]) is GameObject go && float.TryParse (w [2], NumberStyles.Float, culture, out var x)
			&& float.TryParse (w [3], NumberStyles.Float, culture, out var y) && float.TryParse (w [4], NumberStyles.Float, culture, out var z):
			Step (() => go.transform.position = new Vector3 (x, y, z));
			return true;
		case "wait" when w.Length == 2 && float.TryParse (w [1], NumberStyles.Float, culture, out var seconds) && seconds >= 0:
			var before = Snapshot ();
			// The frame count is the rounded ratio, and one snapshot covers the whole wait, so
			// only net changes are printed.
			for (int i = 0; i < Math.Round (seconds / frame); i++)
				Engine.Frame (frame);
			Report (before);
			return true;
		}
		return false;
	}

	// A public method or field named Type.member of the game's scripts.
	static MemberInfo Member (string name)
	{
		var parts = name.Split ('.');
		// The type is looked up by full name in the scripts' assembly; a name with more or fewer
		// than one dot gives null, and the command is rejected.
		var type = parts.Length == 2 ? typeof (QuestManager).Assembly.GetType (parts [0]) : null;
		return type?.GetMember (parts [1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault ();
	}

	static Component Instance (Type type)
	{
		return Engine.Objects.SelectMany (go => go.GetComponents<Component> ()).FirstOrDefault (type.IsInstanceOfType);
	}

	// A load replaces the scene; what Awake and Start change is reported against the scene as built.
	static void Load (Action build)
	{
		build ();
		// Because the snapshot comes after building, the new objects are not printed as created,
		// and those Clear removed are not printed as destroyed.
		var before = Snapshot ();
		Engine.Frame (frame);
		Report (before);
	}

	// Every other command runs one frame after it.
	static void Step (Action action)
	{
		var before = Snapshot ();
		try {
			action ();
		} catch (TargetInvocationException e) {
			// A clicked method's exception arrives wrapped by reflection; its inner exception is
			// printed and the frame still runs.
			Console.WriteLine (e.InnerException);
		}
		Engine.Frame (frame);
		Report (before);
	}

	static Dictionary<GameObject, Dictionary<string, string>> Snapshot ()
	{
		var scene = new Dictionary<GameObject, Dictionary<string, string>> ();
		foreach (var go in Engine.Objects) {
			var values = scene [go] = new Dictionary<string, string> { { "", go.activeSelf ? "on" : "off" } };
			// Keys read Type.field, such as QuestManager.levelno; two components of one type on an
			// object write the same keys, and the later one wins.
			foreach (var component in go.GetComponents<Component> ())
				foreach (var field in component.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
					Flatten (values, component.GetType ().Name + "." + field.Name, field.GetValue (component), 2);
		}
		return scene;
	}

	static void Flatten (Dictionary<string, string> values, string key, object value, int depth)
	{
		// Case order matters: engine objects print by name instead of being walked into, and a
		// destroyed one prints null through the bool operator.
		switch (value) {
		case null:
			values [key] = "null";
			break;
		case string text:
			values [key] = "\"" + text + "\"";
			break;
		case bool flag:
			values [key] = flag ? "true" : "false";
			break;
		case UnityEngine.Object o:
			values [key] = o ? o.name : "null";
			break;
		case IDictionary entries:
			foreach (DictionaryEntry entry in entries)
				Flatten (values, key + "[" + entry.Key + "]", entry.Value, depth);
			break;
		case IList list:
			for (int i = 0; i < list.Count; i++)
				Flatten (values, key + "[" + i + "]", list [i], depth);
			break;
		case IFormattable number when value.GetType ().IsPrimitive:
			values [key] = number.ToString (null, CultureInfo.InvariantCulture);
			break;
		default:
			// Structs such as Vector3 print through ToString; class values are walked field by
			// field until depth reaches 0, so TouchController.touchZones[0].visible gets its own
			// key.
			if (!value.GetType ().IsClass || depth == 0)
				values [key] = value.ToString ();
			else
				foreach (var field in value.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
					Flatten (values, key + "." + field.Name, field.GetValue (value), depth - 1);
			break;
		}
	}

	static void Report (Dictionary<GameObject, Dictionary<string, string>> before)
	{
		foreach (var (go, values) in Snapshot ()) {
			if (!before.TryGetValue (go, out var old)) {
				Console.WriteLine (go.name + " created");
				continue;
			}
			foreach (var (key, value) in values) {
				if (old.TryGetValue (key, out var was) && was == value)
					continue;
				// A changed key prints as Hero StatusC.addAtk: 0 -> 7, a new key without the
				// arrow, and an active flag change as Video off.
				Console.WriteLine (go.name + (key == "" ? " " + value : was == null ? " " + key + ": " + value : " " + key + ": " + was + " -> " + value));
			}
			before.Remove (go);
		}
		foreach (var go in before.Keys)
			Console.WriteLine (go.name + " destroyed");
	}
}
