// The start: plays the engine's part for the game's scripts. It loads Welcome, then reads commands, one
// a line, from standard input or the file named on the command line, and prints what each changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Length of one simulated frame in seconds. Every frame the commands run uses it, and
	/// "seconds" divides by it: "seconds 3" gives 3 / 0.02 = 150 frames.
	/// </summary>
	public const float Step = 0.02f;
	/// <summary>
	/// Every number this file parses or prints goes through the invariant culture, so "0.5" reads
	/// and prints the same on any machine.
	/// </summary>
	static readonly CultureInfo Numbers = CultureInfo.InvariantCulture;

	public static int Main(string[] args)
	{
		// Sets the current and default thread culture too, so the game's scripts also format and
		// parse floats with a point while they run here.
		CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = Numbers;
		// Fills Host's scene, layer and asset tables before the first command, so "scene Welcome"
		// below has a builder to find.
		Scenes.Register();
		// A file named as the first argument replaces standard input. Any further arguments are
		// ignored.
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		// The first load goes through Run like a typed command, so its objects, errors and load
		// line are printed the same way.
		Run("scene Welcome");
		string line;
		// Host.QuitRequested is checked before each read. A game-side quit therefore ends the loop
		// even while input remains.
		while (!Host.QuitRequested && (line = input.ReadLine()) != null)
		{
			// Trimming first means an indented "#" line or an indented "quit" is still recognised.
			line = line.Trim();
			if (line == "quit")
				break;
			if (line.Length > 0 && !line.StartsWith("#"))
				Run(line);
		}
		// Tells whether the game's own quit flag ended the run or whether input ran out or a
		// "quit" line was read.
		Console.WriteLine(Host.QuitRequested ? "the game quit" : "bye");
		return 0;
	}

	/// <summary>
	/// Prints the command, runs it, then compares object, pref, time-scale and play-service
	/// snapshots taken before and after. "+" marks a new key, "~" a changed value and "-" a key
	/// that went away.
	/// </summary>
	static void Run(string line)
	{
		Console.WriteLine("> " + line);
		string scene = Application.loadedLevelName;
		Dictionary<string, string> before = Snapshot();
		try
		{
			// Splitting with RemoveEmptyEntries lets repeated spaces separate arguments without
			// making empty ones. Main only passes non-blank lines, so c[0] always exists.
			Command(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		}
		catch (Exception e)
		{
			// A bad number, an unknown object or too few arguments (an index past the array) lands
			// here. The diff below still runs, so any changes made before the throw are shown.
			Console.WriteLine("error: " + e.Message);
		}
		Dictionary<string, string> after = Snapshot();
		// A "scene" command counts as a load even when it reloads the scene already open, whose
		// name would not change.
		bool loaded = Application.loadedLevelName != scene || line.StartsWith("scene ");
		if (loaded)
			Console.WriteLine("scene " + Application.loadedLevelName + " loaded");
		foreach (KeyValuePair<string, string> item in after)
		{
			string old;
			// Only keys starting with "pref " or "time" outlive a load. Object keys and
			// play-service call keys count as scene state here.
			bool inScene = !item.Key.StartsWith("pref ") && !item.Key.StartsWith("time");
			// After a load the scene's objects are not listed one by one; only the load line and
			// any pref or time-scale change are printed.
			if (inScene && loaded)
				continue;
			if (!before.TryGetValue(item.Key, out old))
			{
				// A new key is printed only if its parent path did not appear as well, so a new
				// object prints once and not once per descendant. For example, if "UI/Buy" and
				// "UI/Buy/Info" are both new, Parent("UI/Buy/Info") is "UI/Buy", which is new, so
				// only "UI/Buy" prints.
				if (!after.ContainsKey(Parent(item.Key)) || before.ContainsKey(Parent(item.Key)))
					Console.WriteLine("  + " + item.Key + ": " + item.Value);
			}
			else if (old != item.Value)
				Console.WriteLine("  ~ " + item.Key + ": " + item.Value);
		}
		if (!loaded)
			foreach (string gone in before.Keys.Where(k => !after.ContainsKey(k) && (!before.ContainsKey(Parent(k)) || after.ContainsKey(Parent(k)))))
				Console.WriteLine("  - " + gone);
		foreach (string error in Host.Errors)
			Console.WriteLine("  error: " + error);
		// Cleared after printing, so each command shows only the errors raised while it ran.
		Host.Errors.Clear();
	}

	static void Command(string[] c)
	{
		switch (c[0])
		{
			case "scene":
				Application.LoadLevel(c[1]);
				break;
			case "frames":
				Frames(int.Parse(c[1]));
				break;
			case "seconds":
				// Rounds to whole frames, so a duration that is not a multiple of Step runs for
				// the nearest frame count.
				Frames((int)Math.Round(float.Parse(c[1], Numbers) / Step));
				break;
			case "send":
				// Everything after the method name is joined back with spaces and typed by Value.
				// "send UI Foo 5" passes the int 5, and with no value the message gets null.
				Find(c[1]).SendMessage(c[2], c.Length > 3 ? Value(string.Join(" ", c.Skip(3))) : null);
				break;
			case "enter":
			case "stay":
			case "exit":
				// The command word itself picks the message, so "enter A B" becomes OnTriggerEnter
				// on both objects.
				Contact(c[0], Find(c[1]), Find(c[2]));
				break;
			case "hit":
				// The layer defaults to "Default" when no fourth word is given.
				Hit(Find(c[1]), float.Parse(c[2], Numbers), c.Length > 3 ? c[3] : "Default");
				break;
			case "move":
				Find(c[1]).transform.position = new Vector3(float.Parse(c[2], Numbers), float.Parse(c[3], Numbers), float.Parse(c[4], Numbers));
				// Looks the object up again and prints where it ended up, after the assignment.
				Console.WriteLine("  " + c[1] + " at " + Find(c[1]).transform.position);
				break;
			case "touch":
				// touch PHASE X Y [DX DY], or "touch off"
				Input.touches = c[1] == "off" ? new Touch[0] : new[] { new Touch {
					// The phase name is matched without regard to case, so "began" works. The one
					// touch replaces any earlier touch, and a delta is set only when both DX and
					// DY are given.
					phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), c[1], true),
					position = new Vector2(float.Parse(c[2], Numbers), float.Parse(c[3], Numbers)),
					deltaPosition = c.Length > 5 ? new Vector2(float.Parse(c[4], Numbers), float.Parse(c[5], Numbers)) : Vector2.zero } };
				break;
			case "tilt":
				// Y and Z default to 0 when left out, so "tilt 0.3" tilts on x only.
				Input.acceleration = new Vector3(float.Parse(c[1], Numbers), c.Length > 2 ? float.Parse(c[2], Numbers) : 0, c.Length > 3 ? float.Parse(c[3], Numbers) : 0);
				break;
			case "key":
				// key NAME [up]
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), c[1], true);
				if (c.Length > 2 && c[2] == "up")
					Input.keys.Remove(key);
				else
					Input.keys.Add(key);
				break;
			case "mouse":
				// mouse DX DY (button 0 held), or "mouse off"
				Input.mouseHeld = c[1] != "off";
				// The delta stays in place every frame until the next "mouse" command changes it.
				// "off" clears both the held flag and the delta.
				Input.mouse = Input.mouseHeld ? new Vector2(float.Parse(c[1], Numbers), float.Parse(c[2], Numbers)) : Vector2.zero;
				break;
			case "show":
				Show(Find(c[1]).transform, "  ");
				break;
			case "prefs":
				foreach (KeyValuePair<string, object> pref in Host.Prefs)
					Console.WriteLine("  " + pref.Key + " = " + Text(pref.Value));
				break;
			case "pref":
				// Value decides the stored type. "pref Money 5" stores an int, "0.5" a float,
				// "true" the string "True", and any other text a string.
				object value = Value(string.Join(" ", c.Skip(2)));
				if (value is int)
					PlayerPrefs.SetInt(c[1], (int)value);
				else if (value is float)
					PlayerPrefs.SetFloat(c[1], (float)value);
				else
					PlayerPrefs.SetString(c[1], value is bool ? (bool)value ? "True" : "False" : (string)value);
				break;
			default:
				// Thrown to Run, which prints it as an error line.
				throw new ArgumentException("unknown command " + c[0]);
		}
	}

	/// <summary>One frame in whose physics step the two objects' colliders touch ("enter", "stay" or
	/// "exit"); each side's scripts hear of the other.</summary>
	public static void Contact(string kind, GameObject a, GameObject b)
	{
		// The kind's first letter is upper-cased: "stay" becomes "OnTriggerStay".
		string message = "OnTrigger" + char.ToUpper(kind[0]) + kind.Substring(1);
		Host.Frame(Step, () =>
		{
			// Both sends happen inside the same frame, each side receiving the other's Collider
			// component.
			a.SendMessage(message, b.GetComponent<Collider>());
			b.SendMessage(message, a.GetComponent<Collider>());
		});
	}

	/// <summary>One frame in whose physics step something on the layer hits the object at that speed.</summary>
	public static void Hit(GameObject target, float speed, string layer)
	{
		GameObject obstacle = new GameObject("Obstacle");
		// The obstacle exists before the frame so its layer is already set when the script reads
		// the collision.
		obstacle.layer = LayerMask.NameToLayer(layer);
		Host.Frame(Step, () =>
		{
			target.SendMessage("OnCollisionEnter", new Collision(obstacle, new Vector3(0, 0, speed)));
			// Destroyed right after the message, within the same frame, so the obstacle never
			// shows in a later snapshot or Find.
			UnityEngine.Object.Destroy(obstacle);
		});
	}

	public static void Frames(int count)
	{
		// Stops early once the game asks to quit, so later frames are not simulated.
		for (int i = 0; i < count && !Host.QuitRequested; i++)
			Host.Frame(Step);
	}

	// "true"/"false", a whole number, a number with a point, or else text.
	static object Value(string text)
	{
		int i;
		float f;
		if (text == "true" || text == "false")
			return text == "true";
		if (int.TryParse(text, NumberStyles.Integer, Numbers, out i))
			return i;
		if (float.TryParse(text, NumberStyles.Float, Numbers, out f))
			return f;
		return text;
	}

	static string Text(object value)
	{
		// For example, 0.5f prints as "0.5f", 3f as "3f", a string with quotes, and an int or bool
		// by its own ToString.
		return value is float ? ((float)value).ToString("0.####", Numbers) + "f" : value is string ? "\"" + value + "\"" : value.ToString();
	}

	/// <summary>A path's first name is a root object, active or not; a plain name also finds any active object.</summary>
	public static GameObject Find(string path)
	{
		// At most two parts: "UI/Header/Balance" splits into the root name "UI" and the rest
		// "Header/Balance".
		string[] parts = path.Split(new[] { '/' }, 2);
		// Several roots can share a name. The first one under which the rest of the path exists
		// wins, which also reaches inactive objects.
		foreach (GameObject root in Host.Roots)
			if (root.name == parts[0])
			{
				Transform found = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
				if (found != null)
					return found.gameObject;
			}
		// Reached when no root matches.
		GameObject any = GameObject.Find(path);
		if (any == null)
			throw new ArgumentException("no object " + path);
		return any;
	}

	// What a player sees of each object, by path, and the prefs, time scale and play-service calls.
	static Dictionary<string, string> Snapshot()
	{
		Dictionary<string, string> state = new Dictionary<string, string>();
		foreach (GameObject root in Host.Roots)
			Walk(root.transform, root.name, state);
		foreach (KeyValuePair<string, object> pref in Host.Prefs)
			state["pref " + pref.Key] = Text(pref.Value);
		state["time scale"] = Time.timeScale.ToString(Numbers);
		// Each call is numbered from 1, so a new call appears as a new key and is printed as "+".
		foreach (GooglePlayManager play in UnityEngine.Object.FindObjectsOfType<GooglePlayManager>())
			for (int i = 0; i < play.Calls.Count; i++)
				state["play services call " + (i + 1)] = play.Calls[i];
		return state;
	}

	static void Walk(Transform t, string path, Dictionary<string, string> state)
	{
		string key = path;
		// Same-named objects get "#2", "#3" and so on, in visiting order. For example, two "Wheel"
		// children of "Truck" give "Truck/Wheel" and "Truck/Wheel#2". Children are walked under
		// the unsuffixed path, so their keys collide and are suffixed too.
		for (int n = 2; state.ContainsKey(key); n++)
			key = path + "#" + n;
		state[key] = Describe(t.gameObject);
		foreach (Transform child in t)
			Walk(child, path + "/" + child.name, state);
	}

	static string Parent(string path)
	{
		// "UI/Header/Balance" gives "UI/Header". A name without a slash gives the empty string.
		return path.Contains('/') ? path.Substring(0, path.LastIndexOf('/')) : string.Empty;
	}

	static string Describe(GameObject go)
	{
		// Uses activeSelf, so a child under an inactive parent still reads "on" if its own flag is
		// set.
		List<string> parts = new List<string> { go.activeSelf ? "on" : "off" };
		Text text = go.GetComponent<Text>();
		Slider slider = go.GetComponent<Slider>();
		Toggle toggle = go.GetComponent<Toggle>();
		Button button = go.GetComponent<Button>();
		Image image = go.GetComponent<Image>();
		RawImage raw = go.GetComponent<RawImage>();
		if (text != null)
			parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"");
		if (slider != null)
			parts.Add("slider " + slider.value.ToString("0.##", Numbers));
		if (toggle != null)
			parts.Add(toggle.isOn ? "toggle on" : "toggle off");
		// A button is mentioned only when it is not interactable.
		if (button != null && !button.interactable)
			parts.Add("disabled");
		if (image != null && image.overrideSprite != null)
			parts.Add("sprite " + image.overrideSprite.name);
		if (raw != null && raw.texture != null)
			parts.Add("texture " + raw.texture.name);
		return string.Join(", ", parts);
	}

	// The public settings a component holds (numbers, flags, names), and those of a settings object it holds.
	static string Values(object o, string prefix)
	{
		string values = string.Empty;
		// DeclaredOnly limits this to fields declared on the component's own class, not inherited
		// ones.
		foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			object v = f.GetValue(o);
			if (v is string || v is bool || v is Enum || (v != null && v.GetType().IsPrimitive))
				values += " " + prefix + f.Name + "=" + Convert.ToString(v, Numbers);
			else if (v != null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && prefix.Length == 0)
				values += Values(v, f.Name + ".");
		}
		return values;
	}

	static void Show(Transform t, string indent)
	{
		Vector3 angles = t.eulerAngles;
		RectTransform rect = t as RectTransform;
		Console.WriteLine(indent + t.name + ": " + Describe(t.gameObject) + ", at " + t.position + (angles.sqrMagnitude > 0 ? ", turned " + angles : string.Empty)
			+ (rect != null ? ", anchored " + rect.anchoredPosition : string.Empty));
		foreach (Component c in Host.Components(t.gameObject))
			if (!(c is Transform) && !(c is Graphic) && !(c is Selectable))
				Console.WriteLine(indent + "  [" + c.GetType().Name + Values(c, string.Empty) + "]");
		foreach (Transform child in t)
			Show(child, indent + "  ");
	}
}
