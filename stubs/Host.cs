// Stand-in host for the engine: the one static class, outside the engine's names, through which
// a program plays the engine's part. It builds scenes, steps the loop (Awake, OnEnable, Start,
// FixedUpdate with 2D bodies, Update, invokes, coroutines), hands input and physics contacts to
// the scripts and prints what the player would see change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace EngineStandIn {

	public static class Host {
		/// <summary>Where log lines and visible changes go; every line is also kept in log.</summary>
		public static Action<string> output = Console.WriteLine;
		public static readonly List<string> log = new List<string>();
		public static int frameCount { get; private set; }

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();
		static bool loading;
		static float fixedAccumulator;

		class Invocation { public MonoBehaviour target; public string method; public float due, rate; }

		// ---- scenes ----

		/// <summary>Names the code that builds a scene's objects, as its scene asset would hold them.</summary>
		public static void register(string sceneName, Action build) { scenes[sceneName] = build; }

		/// <summary>Unloads the current scene (OnDisable, OnDestroy) and builds the named one; false when unknown.</summary>
		public static bool loadScene(string sceneName) {
			if (!scenes.ContainsKey(sceneName)) {
				write("scene '" + sceneName + "' is not part of this example");
				return false;
			}
			foreach (GameObject g in objects.Where(o => o.transform.parent is null && o.activeInHierarchy).ToList()) walk(g, false);
			foreach (MonoBehaviour b in behaviours.Where(b => b.awoken).ToList()) run(b, "OnDestroy");
			foreach (GameObject g in objects) { g.destroyed = true; g.inScene = false; foreach (Component c in g.components) c.destroyed = true; }
			objects = new List<GameObject>();
			behaviours = new List<MonoBehaviour>();
			invokes.Clear();
			coroutines.Clear();
			UnityEngine.SceneManagement.SceneManager.activeName = sceneName;
			Time.timeSinceLevelLoad = 0;
			loading = true;
			try { scenes[sceneName](); } finally { loading = false; }
			foreach (GameObject g in objects.Where(o => o.transform.parent is null && o.activeInHierarchy).ToList()) walk(g, true);
			write("scene " + sceneName + " loaded");
			return true;
		}

		/// <summary>Makes an object and its children an asset (a prefab): outside the scene, only its clones live.</summary>
		public static GameObject asset(GameObject root) {
			foreach (Transform t in root.subtree()) {
				t.gameObject.inScene = false;
				objects.Remove(t.gameObject);
				behaviours.RemoveAll(b => b.gameObject == t.gameObject);
			}
			return root;
		}

		// ---- the loop ----

		/// <summary>Runs one frame of dt real seconds; the game clock moves by dt * Time.timeScale.</summary>
		public static void step(float dt = 1f / 60f) {
			frameCount++;
			Time.realtimeSinceStartup += dt;
			float scaled = dt * Time.timeScale, frameTime = Time.time + scaled;
			runStarts();
			fixedAccumulator += scaled;
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f) {
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.time += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in live()) run(b, "FixedUpdate");
				foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList()) body.simulate(Time.fixedDeltaTime);
			}
			Time.time = frameTime;
			Time.deltaTime = scaled;
			Time.timeSinceLevelLoad += scaled;
			runStarts();
			foreach (MonoBehaviour b in live()) run(b, "Update");
			runInvokes();
			runCoroutines(false);
			foreach (var p in pending.Where(p => p.Key < frameCount).ToList()) { pending.Remove(p); p.Value(); }
			runCoroutines(true);
			Input.endFrame();
		}

		/// <summary>Steps frames until the given real seconds have passed.</summary>
		public static void wait(float seconds) {
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) step();
		}

		/// <summary>Runs an action at the end of the next frame, as the engine's asynchronous calls answer.</summary>
		public static void later(Action action) { pending.Add(new KeyValuePair<int, Action>(frameCount, action)); }

		// ---- input and contacts ----

		/// <summary>A tap at a screen height: the pointer moves there and Fire1 is down for one frame.</summary>
		public static void tap(float y) {
			Input.mousePosition = new Vector3(Screen.width / 2f, y, 0);
			Input.buttonsDown.Add("Fire1");
		}
		public static void press(KeyCode key) { Input.keysDown.Add(key); }
		public static void screen(int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>
		/// Delivers a physics contact between two objects to both, as the engine would:
		/// OnTriggerEnter2D, OnTriggerExit2D (a Collider2D) or OnCollisionEnter2D (a Collision2D).
		/// Nothing happens unless both are active with an enabled collider.
		/// </summary>
		public static bool contact(GameObject a, GameObject b, string message = "OnTriggerEnter2D") {
			Collider2D ca = enabledCollider(a), cb = enabledCollider(b);
			if (ca is null || cb is null) return false;
			bool collision = message.StartsWith("OnCollision");
			a.SendMessage(message, collision ? (object)new Collision2D(b) : cb);
			b.SendMessage(message, collision ? (object)new Collision2D(a) : ca);
			return true;
		}

		static Collider2D enabledCollider(GameObject g) {
			return g.activeInHierarchy ? g.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled) : null;
		}

		// ---- for the engine's own classes ----

		internal static void write(string line) { log.Add(line); output?.Invoke(line); }

		internal static void notice(UnityEngine.Object o, string what) {
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (!loading && g != null && g.inScene) write(g.name + ": " + what);
		}

		public static List<GameObject> sceneObjects() { return objects.Where(o => !o.destroyed).ToList(); }

		internal static void add(GameObject g) { g.inScene = true; objects.Add(g); }

		internal static void componentAdded(Component c) {
			if (!(c is MonoBehaviour b) || !c.gameObject.inScene) return;
			behaviours.Add(b);
			if (!loading && c.gameObject.activeInHierarchy) wake(b);
		}

		/// <summary>Takes a component off its object, as destroying it would.</summary>
		internal static void removeComponent(Component c) {
			if (c is MonoBehaviour b) {
				disable(b);
				stopCoroutines(b);
				cancel(b, null);
				behaviours.Remove(b);
			}
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		/// <summary>Destroys an object and its children: OnDisable, OnDestroy, then gone from the scene.</summary>
		internal static void destroy(GameObject g) {
			if (g.activeInHierarchy) walk(g, false);
			foreach (Transform t in g.subtree()) {
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken)) run(b, "OnDestroy");
				foreach (Component c in t.gameObject.components) { c.destroyed = true; if (c is MonoBehaviour b) behaviours.Remove(b); }
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}

		internal static void enterScene(GameObject root) {
			foreach (Transform t in root.subtree()) behaviours.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
			if (!loading && root.activeInHierarchy) walk(root, true);
		}

		internal static void changeActivation(GameObject g, bool activating, bool wasActive) {
			if (activating ? !wasActive && g.activeInHierarchy : wasActive) walk(g, activating);
		}

		internal static void enabledChanged(Behaviour c) {
			if (c is Canvas || c is UnityEngine.UI.Graphic) notice(c, c.enabled ? "shown" : "hidden");
			if (c is Animator) notice(c, c.enabled ? "animator on" : "animator off");
			if (!(c is MonoBehaviour b) || !b.gameObject.activeInHierarchy || !behaviours.Contains(b)) return;
			if (c.enabled) enable(b); else disable(b);
		}

		static void enable(MonoBehaviour b) {
			if (b.onEnableCalled) return;
			b.onEnableCalled = true;
			run(b, "OnEnable");
		}

		static void disable(MonoBehaviour b) {
			if (!b.onEnableCalled) return;
			b.onEnableCalled = false;
			run(b, "OnDisable");
		}

		static void walk(GameObject g, bool activating) {
			if (!g.activeSelf) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
				if (!behaviours.Contains(b)) continue;
				if (activating) wake(b);
				else {
					disable(b);
					stopCoroutines(b);
				}
			}
			// A body taken out of the world keeps no force for its next use.
			if (!activating) g.GetComponent<Rigidbody2D>()?.dropForces();
			foreach (Transform child in g.transform) walk(child.gameObject, activating);
		}

		static void wake(MonoBehaviour b) {
			if (!b.awoken) { b.awoken = true; run(b, "Awake"); }
			if (b.enabled && b.gameObject.activeInHierarchy) enable(b);
		}

		static List<MonoBehaviour> live() {
			return behaviours.Where(b => b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy).ToList();
		}

		static void runStarts() {
			List<MonoBehaviour> due;
			while ((due = behaviours.Where(b => !b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy).ToList()).Count > 0) {
				foreach (MonoBehaviour b in due) { b.started = true; run(b, "Start"); }
			}
		}

		/// <summary>A lifecycle message: an exception is logged, as the engine's console would, and the loop goes on.</summary>
		static void run(MonoBehaviour b, string message) {
			try { call(b, message, null); }
			catch (Exception e) { write("error: " + b.GetType().Name + "." + message + ": " + e.GetType().Name + ": " + e.Message); }
		}

		/// <summary>Calls a method by name on a script, whatever its access, with the argument when it takes one.</summary>
		internal static object call(MonoBehaviour b, string name, object arg) {
			MethodInfo m = find(b.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg == null || ps[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, ps[0].ParameterType) };
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo find(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			}
			return methods[(type, name)] = found;
		}

		// ---- invokes and coroutines, on the game clock ----

		internal static void schedule(MonoBehaviour b, string method, float delay, float rate) {
			invokes.Add(new Invocation { target = b, method = method, due = Time.time + delay, rate = rate });
		}

		internal static void cancel(MonoBehaviour b, string method) {
			invokes.RemoveAll(i => i.target == (UnityEngine.Object)b && (method == null || i.method == method));
		}

		static void runInvokes() {
			Invocation next;
			while ((next = invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).FirstOrDefault()) != null) {
				if (next.rate > 0) next.due += next.rate; else invokes.Remove(next);
				if (next.target.destroyed) { invokes.Remove(next); continue; }
				if (find(next.target.GetType(), next.method) == null) write("error: Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
				else run(next.target, next.method);
			}
		}

		internal static Coroutine startCoroutine(MonoBehaviour b, IEnumerator routine) {
			if (routine == null) return null;
			if (!b.gameObject.activeInHierarchy) {
				write("error: Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { routine = routine, owner = b };
			advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void stopCoroutines(MonoBehaviour b) {
			foreach (Coroutine co in coroutines.Where(c => c.owner == (UnityEngine.Object)b)) co.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		static void advance(Coroutine co) {
			try {
				if (!co.routine.MoveNext()) { co.done = true; return; }
			} catch (Exception e) {
				co.done = true;
				write("error: " + co.owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
				return;
			}
			object y = co.routine.Current;
			co.readyFrame = frameCount + 1;
			co.endOfFrame = y is WaitForEndOfFrame;
			if (co.endOfFrame) co.readyFrame = frameCount;
			co.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
			co.resumeAtRealtime = y is WaitForSecondsRealtime r ? Time.realtimeSinceStartup + r.seconds : 0;
			co.waitFor = y as Coroutine;
		}

		static void runCoroutines(bool endOfFrame) {
			foreach (Coroutine co in coroutines.ToList()) {
				if (co.done || co.endOfFrame != endOfFrame || co.readyFrame > frameCount) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Time.time + 1e-5f < co.resumeAt || Time.realtimeSinceStartup + 1e-5f < co.resumeAtRealtime || (co.waitFor != null && !co.waitFor.done)) continue;
				advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}

	static class Hierarchy {
		/// <summary>The object's transform and all below it, active or not.</summary>
		internal static List<Transform> subtree(this GameObject g) {
			var all = new List<Transform> { g.transform };
			foreach (Transform c in g.transform) all.AddRange(c.gameObject.subtree());
			return all;
		}
	}
}
