// The start: plays the engine's part. It builds the scenes (Scenes.cs), runs the loop and hands
// the player's input to the game, one verb a line on standard input:
//   wait N                      let N seconds pass
//   tap Y                       tap the screen at height Y (pixels, 1080 high)
//   key Escape                  press a key (Escape is the back button)
//   [Object/]Component.method [args]  press a UI button bound to that method, and print what it returns;
//                               a vector argument is written x,y or x,y,z
//   event Object method [arg]   an animation event on the object
//   trigger A B | exit A B | collide A B   a physics contact between two objects
//   set Class.field value       a static game setting (e.g. the character selection)
//   set [Object/]Component.member value   a field or property of a component in the scene
//   enable Object               switch on a hidden object, as the engine spawns it
//   load Scene                  the engine loads a scene (MenuScene, Level)
//   show Object | [Object/]Class.member   print where the object is and what it does, or a value
// It prints what the game logs and what the player would see change.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EngineStandIn;
using UnityEngine;

public static class Program {

	public static void Main() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Host.output = line => Console.WriteLine("[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] " + line);
		UnityEngine.Random.InitState(7);
		Scenes.register();
		Host.loadScene("MenuScene");
		Host.step();
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { play(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
			catch (Exception e) { Console.WriteLine("  cannot: " + (e.InnerException ?? e).Message); }
		}
	}

	static void play(string[] w) {
		switch (w[0]) {
			case "wait": Host.wait(float.Parse(w[1], CultureInfo.InvariantCulture)); return;
			case "tap": Host.tap(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "key": Host.press((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			case "event": named(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null); break;
			case "trigger": contact(w, "OnTriggerEnter2D"); break;
			case "exit": contact(w, "OnTriggerExit2D"); break;
			case "collide": contact(w, "OnCollisionEnter2D"); break;
			case "set": set(w[1], w[2]); break;
			case "load": Host.loadScene(w[1]); break;
			case "enable": inScene(w[1]).SetActive(true); break;
			case "show":
				if (w[1].Contains('.')) Console.WriteLine("  " + w[1] + " = " + member(w[1]).get());
				else show(inScene(w[1]));
				return;
			default: press(w); break;
		}
		Host.step();
	}

	static GameObject named(string name) {
		return GameObject.Find(name) ?? throw new Exception("no active object " + name);
	}

	static GameObject inScene(string name) {
		return Host.sceneObjects().FirstOrDefault(g => g.name == name) ?? throw new Exception("no object " + name);
	}

	static void contact(string[] w, string message) {
		if (!Host.contact(named(w[1]), named(w[2]), message)) Console.WriteLine("  no contact: a collider is off");
	}

	static Type gameType(string name) {
		return typeof(Hero).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name)
			?? typeof(GameObject).Assembly.GetType("UnityEngine.UI." + name) ?? throw new Exception("no class " + name);
	}

	static object parse(string text, Type type) {
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(Vector3) || type == typeof(Vector2)) {
			float[] n = text.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
			Vector3 v = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
			return type == typeof(Vector2) ? (object)(Vector2)v : v;
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>A UI event: the method on the first active object holding the component (or on the named one).</summary>
	static void press(string[] w) {
		string[] call = w[0].Split('/').Last().Split('.');
		Type type = gameType(call[0]);
		Component c = component(w[0], type);
		MethodInfo m = type.GetMethod(call[1]) ?? throw new Exception("no method " + w[0]);
		object[] args = m.GetParameters().Select((p, i) => parse(w[i + 1], p.ParameterType)).ToArray();
		object result = m.Invoke(c, args);
		if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
		else if (m.ReturnType != typeof(void)) Console.WriteLine("  " + w[0] + " returns " + result);
	}

	/// <summary>The component of the type on the named object, or on the first active object holding one.</summary>
	static Component component(string path, Type type) {
		string[] target = path.Split('/');
		return (target.Length > 1 ? new[] { named(target[0]) } : Host.sceneObjects().Where(g => g.activeInHierarchy))
			.Select(g => g.GetComponent(type)).FirstOrDefault(x => x != null) ?? throw new Exception("no active " + type.Name);
	}

	/// <summary>A static field of a class, or a field or property of a component in the scene: its class, its type, how to read and write it.</summary>
	static (Type of, Type type, Func<object> get, Action<object> set) member(string path) {
		string[] p = path.Split('/').Last().Split('.');
		Type of = gameType(p[0]);
		FieldInfo f = of.GetField(p[1]);
		PropertyInfo prop = f == null ? of.GetProperty(p[1]) ?? throw new Exception("no field " + path) : null;
		object owner = f != null && f.IsStatic ? null : component(path, of);
		return f != null ? (of, f.FieldType, () => f.GetValue(owner), v => f.SetValue(owner, v))
			: (of, prop.PropertyType, () => prop.GetValue(owner), v => prop.SetValue(owner, v));
	}

	static void set(string path, string value) {
		var m = member(path);
		object v = m.type == typeof(int) && !int.TryParse(value, out _) ? m.of.GetField(value).GetValue(null) : parse(value, m.type);
		m.set(v);
		Console.WriteLine("  " + path + " = " + v);
	}

	static void show(GameObject g) {
		var body = g.GetComponent<Rigidbody2D>();
		var anim = g.GetComponent<Animator>();
		Console.WriteLine("  " + g.name + " at " + g.transform.position + (body ? " moving " + body.velocity : "")
			+ (anim ? " playing " + anim.state : "") + (g.activeInHierarchy ? "" : " (hidden)"));
	}
}
