// The host: plays the part of the Unity player on the phone. It starts the engine stand-in, loads the first
// scene and runs frames, reading one command a line from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public static int Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : SceneTable.FirstScene);
		string line;
		while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
		{
			if (!Execute(line, Console.Out))
				break;
		}
		return 0;
	}

	// Starts the engine stand-in with the scene table and loads the first scene.
	public static void Start(string firstScene)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The WiFi game's own address and the one it looks for peers at: this machine, unless set otherwise.
		foreach (string setting in new[] { "GAME_WIFI_OWN_IP", "GAME_WIFI_TARGET_IP" })
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(setting)))
				Environment.SetEnvironmentVariable(setting, "127.0.0.1");
		Engine.Reset();
		SceneTable.Register();
		Engine.LoadScene(firstScene);
		Engine.Frame();
	}

	// Runs one command; false when the host must end.
	public static bool Execute(string line, TextWriter output)
	{
		string[] words = Split(line);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		try
		{
			switch (words[0])
			{
				case "wait":
					Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "call":
					Call(words[1], words[2], words.Skip(3).ToArray());
					Engine.Frame();
					break;
				case "click":
					Click(words[1]);
					Engine.Frame();
					break;
				case "set":
					Set(words[1], words[2]);
					Engine.Frame();
					break;
				case "touch":
					Engine.Touch(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					Engine.Frame();
					break;
				case "release":
					Engine.Release(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					Engine.Frame();
					break;
				case "key":
					Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
					Engine.Frame();
					Engine.Frame();
					break;
				case "screen":
					Screen(output);
					break;
				case "scene":
					SceneManager.LoadScene(words[1]);
					Engine.Frame();
					Engine.Frame();
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		catch (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
		return !Engine.QuitRequested;
	}

	static string[] Split(string line)
	{
		// Words are separated by blanks; "double quotes" keep blanks inside one word.
		List<string> words = new List<string>();
		string word = null;
		bool quoted = false;
		foreach (char c in line.Trim())
		{
			if (c == '"')
			{
				quoted = !quoted;
				word = word ?? "";
			}
			else if (char.IsWhiteSpace(c) && !quoted)
			{
				if (word != null)
					words.Add(word);
				word = null;
			}
			else
				word = (word ?? "") + c;
		}
		if (word != null)
			words.Add(word);
		return words.ToArray();
	}

	// With GAME_REALTIME set (two-player games, whose network peers live on the wall clock), game time
	// does not run ahead of real time.
	static readonly bool realtime = Environment.GetEnvironmentVariable("GAME_REALTIME") != null;

	static void Wait(float seconds)
	{
		const float step = 0.1f;
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		for (float waited = 0; waited < seconds - 0.0001f && !Engine.QuitRequested; waited += step)
		{
			Engine.Run(Math.Min(step, seconds - waited));
			if (realtime && clock.Elapsed.TotalSeconds < waited + step)
				System.Threading.Thread.Sleep(TimeSpan.FromSeconds(waited + step - clock.Elapsed.TotalSeconds));
		}
	}

	static IEnumerable<GameObject> Active()
	{
		return Engine.AllObjects().Where(o => o != null && o.activeInHierarchy);
	}

	static string ShownText(GameObject o)
	{
		Text text = o.GetComponentsInChildren<Text>(false).FirstOrDefault();
		return text == null ? null : text.text;
	}

	// The active object whose name or shown Text is the given word (and that has a component of the given type, if one is given).
	static GameObject Named(string name, Type component = null)
	{
		IEnumerable<GameObject> active = Active().Where(o => component == null || o.GetComponents<Component>().Any(c => component.IsInstanceOfType(c)));
		return active.FirstOrDefault(o => o.name == name)
			?? active.FirstOrDefault(o => o.GetComponents<Text>().Length == 0 && ShownText(o) == name)
			?? active.FirstOrDefault(o => ShownText(o) == name);
	}

	static void Call(string componentName, string methodName, string[] args)
	{
		Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(componentName)).FirstOrDefault(t => t != null);
		if (type == null)
			throw new ArgumentException("no component " + componentName);
		Component component = Active().SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => type.IsInstanceOfType(c));
		if (component == null)
			throw new ArgumentException("no active " + componentName);
		MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
		if (method == null)
			throw new ArgumentException("no method " + componentName + "." + methodName + " with " + args.Length + " arguments");
		ParameterInfo[] parameters = method.GetParameters();
		object[] values = new object[args.Length];
		for (int i = 0; i < args.Length; i++)
			values[i] = Convert(args[i], parameters[i].ParameterType);
		method.Invoke(component, values);
	}

	static object Convert(string arg, Type type)
	{
		if (type == typeof(string))
			return arg;
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			GameObject o = Named(arg, type == typeof(GameObject) ? null : type);
			if (o == null)
				throw new ArgumentException("no active object " + arg);
			return type == typeof(GameObject) ? (object)o : o.GetComponents<Component>().FirstOrDefault(c => type.IsInstanceOfType(c));
		}
		if (type.IsEnum)
			return Enum.Parse(type, arg, true);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	static void Click(string name)
	{
		Button button = Active().SelectMany(o => o.GetComponents<Button>())
			.FirstOrDefault(b => b.gameObject.name == name || ShownText(b.gameObject) == name);
		if (button == null)
			throw new ArgumentException("no active button " + name);
		if (!button.interactable)
			throw new ArgumentException("button " + name + " is not interactable");
		button.onClick.Invoke();
	}

	// Moves the active Slider, Toggle or InputField of that name to the value, as a finger does: its change event fires.
	static void Set(string name, string value)
	{
		Selectable control = Active().Where(o => o.name == name).SelectMany(o => o.GetComponents<Selectable>())
			.FirstOrDefault(c => c is Slider || c is Toggle || c is InputField);
		if (control == null)
			throw new ArgumentException("no active slider, toggle or input field " + name);
		if (!control.interactable)
			throw new ArgumentException(name + " is not interactable");
		if (control is Slider slider)
			slider.value = float.Parse(value, CultureInfo.InvariantCulture);
		else if (control is Toggle toggle)
			toggle.isOn = bool.Parse(value);
		else
			((InputField)control).text = value;
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static void Screen(TextWriter output)
	{
		output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		foreach (GameObject o in Active())
		{
			Text text = o.GetComponents<Text>().FirstOrDefault();
			if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
				output.WriteLine(PathOf(o.transform) + ": " + text.text);
		}
	}
}
