// The start: a console program that does the engine's part for the game. It builds the scenes in code
// (Scenes), runs the frames, loads the scenes that the scripts ask for, and passes on the player's
// clicks, keys and trigger contacts, typed one a line on standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host
{
	const float Step = 0.02f;

	public static void Main()
	{
		Load("MainMenu");
		string line;
		while (!Application.quitAsked && (line = Console.ReadLine()) != null)
			Execute(line);
	}

	/// <summary>Unloads the scene, builds the named one and runs its first frame.</summary>
	public static void Load(string scene)
	{
		Application.isLoadingLevel = false;
		Engine.Unload();
		if (!Scenes.Build(scene))
		{
			Console.WriteLine("there is no scene named " + scene);
			return;
		}
		Console.WriteLine("scene " + scene);
		Frame();
	}

	public static void Frame()
	{
		Engine.Frame(Step);
		LoadAskedScene();
	}

	/// <summary>One command line, then one frame; "wait" runs its own frames.</summary>
	public static void Execute(string line)
	{
		string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			for (float left = seconds; left > Step / 2; LoadAskedScene())
				left = Engine.Run(left, Step);
			return;
		}
		Command(words);
		Frame();
	}

	/// <summary>Carries out a command without running a frame.</summary>
	public static void Command(params string[] words)
	{
		string verb = words.Length > 0 ? words[0] : "";
		if (verb == "click" && (words.Length == 3 || words.Length == 4 && int.TryParse(words[3], out _)))
			Click(words[1], words[2], words.Length == 4 ? new object[] { int.Parse(words[3]) } : null);
		else if (verb == "key" && words.Length == 2)
		{
			if (Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key))
				Input.Press(key);
			else
				Console.WriteLine("there is no key named " + words[1]);
		}
		else if ((verb == "enter" || verb == "exit") && words.Length == 3)
			Contact(words[1], words[2], verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
		else if (verb == "show" && words.Length == 2)
			Show(words[1]);
		else
			Console.WriteLine("unknown command: " + string.Join(" ", words) + " (click OBJECT METHOD [NUMBER], key KEY, enter|exit TRIGGER OTHER, wait SECONDS, show OBJECT)");
	}

	/// <summary>The object of that name in the scene, active or not.</summary>
	public static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

	static void LoadAskedScene()
	{
		if (Application.isLoadingLevel)
			Load(Application.loadedLevelName);
	}

	/// <summary>A UI button: calls the public method on the scripts of the active object.</summary>
	static void Click(string name, string methodName, object[] args)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("there is no active object named " + name);
			return;
		}
		Type[] types = args == null ? Type.EmptyTypes : new[] { typeof(int) };
		bool found = false;
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
		{
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, types);
			if (method == null)
				continue;
			found = true;
			Engine.Call(script, method, args);
		}
		if (!found)
			Console.WriteLine(name + " has no button method " + methodName + (args == null ? "()" : "(int)"));
	}

	/// <summary>A contact, as the engine reports it: only between active objects with enabled colliders.</summary>
	static void Contact(string triggerName, string otherName, string message)
	{
		GameObject trigger = Named(triggerName), other = Named(otherName);
		if (trigger == null || other == null)
		{
			Console.WriteLine("there is no object named " + (trigger == null ? triggerName : otherName));
			return;
		}
		Collider triggerCollider = trigger.GetComponent<Collider>(), otherCollider = other.GetComponent<Collider>();
		if (trigger.activeInHierarchy && other.activeInHierarchy && triggerCollider != null && triggerCollider.enabled && otherCollider != null && otherCollider.enabled)
			trigger.SendMessage(message, otherCollider);
		else
			Console.WriteLine("no contact between " + triggerName + " and " + otherName);
	}

	static void Show(string name)
	{
		GameObject shown = Named(name);
		if (shown == null)
		{
			Console.WriteLine("there is no object named " + name);
			return;
		}
		Console.WriteLine(name + ": " + (shown.isDestroyed ? "gone" : shown.activeInHierarchy ? "active" : "inactive"));
		if (shown.isDestroyed)
			return;
		for (int i = 0; i < shown.transform.childCount; i++)
		{
			GameObject child = shown.transform.GetChild(i).gameObject;
			Console.WriteLine("  child " + child.name + ": " + (child.activeSelf ? "active" : "inactive"));
		}
		foreach (Component component in shown.GetComponents<Component>())
		{
			Type type = component.GetType();
			var members = type.GetFields().Select(f => (f.DeclaringType, f.Name, Value: f.GetValue(component)))
				.Concat(type.GetProperties().Select(p => (p.DeclaringType, p.Name, Value: p.GetValue(component))))
				.Where(m => m.DeclaringType != typeof(UnityEngine.Object) && m.DeclaringType != typeof(Component));
			Console.WriteLine("  " + type.Name + ": " + string.Join(", ", members.Select(m => m.Name + " " + Text(m.Value))));
		}
	}

	static string Text(object value) => value switch
	{
		null => "none",
		UnityEngine.Object named => named.name,
		string text => text,
		float number => number.ToString("0.###", CultureInfo.InvariantCulture),
		IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Text)) + "]",
		_ => value.ToString()
	};
}
