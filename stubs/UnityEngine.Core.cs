// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour (invokes and coroutines on the game clock), Transform and the inspector
// attributes. Only what the game's scripts call; the host drives it through EngineStandIn.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EngineStandIn;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }

	/// <summary>Base of all engine objects. A destroyed or missing Object tests as false and equals null.</summary>
	public class Object {
		internal bool destroyed;
		string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// ToString gives the bare name in this stub, while Unity adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Clones a GameObject, or the GameObject of a component, with its children and each component's fields.</summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = source.cloneTree(null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Key is Component c && !(c is Transform)) ((Component)pair.Value).copyFields(c, map);
			}
			Host.enterScene(clone);
			Host.later(() => { if (clone.activeInHierarchy) Host.notice(clone, "appears"); });
			return (T)map[original];
		}

		/// <summary>Takes a GameObject and its children out of the scene.</summary>
		public static void Destroy(Object obj) { Host.destroy((GameObject)obj); }
	}

	public class ScriptableObject : Object { }

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		readonly int createdFrame = Host.frameCount;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		/// <summary>A new object goes into the scene; typeof(RectTransform) among the types makes it a UI object.</summary>
		public GameObject(string name, params Type[] componentTypes) {
			this.name = name;
			Transform t = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			t.gameObject = this;
			components.Add(t);
			Host.add(this);
			foreach (Type type in componentTypes) if (type != typeof(RectTransform)) AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && inScene && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			if (!value) Host.changeActivation(this, false, was);
			active = value;
			if (value) Host.changeActivation(this, true, was);
			if (value || createdFrame != Host.frameCount) Host.notice(this, value ? "shown" : "hidden");
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			// A script's public lists are never null, as the engine's serialisation makes them.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
			components.Add(c);
			Host.componentAdded(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponentsInChildren<T>() { return transform.collectInChildren<T>(); }

		/// <summary>Calls the named method on every MonoBehaviour of this active object, with the argument when it takes one.</summary>
		public void SendMessage(string methodName, object value = null) {
			if (!activeInHierarchy) return;
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Host.call(b, methodName, value);
		}

		/// <summary>
		/// Only a whole-name match is found here, while Unity's Find also takes a slash-separated
		/// path through parents.
		/// </summary>
		public static GameObject Find(string name) { return Host.sceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// A tag that is not defined gives null here, and an empty array below, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.sceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		internal GameObject cloneTree(Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(name) { tag = tag, layer = layer, active = active };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.copyPlacement(transform);
			foreach (Component c in components.Skip(1)) {
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform) child.gameObject.cloneTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object {
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }

		/// <summary>
		/// Copies what the engine would serialise: every field of an engine component, the public
		/// fields of a script; references inside the cloned tree point to their clones.
		/// </summary>
		internal void copyFields(Component from, Dictionary<Object, Object> map) {
			// Private fields marked SerializeField are not copied to a script's clone here, unlike
			// Unity, which copies them.
			bool engine = GetType().Assembly == typeof(Component).Assembly;
			if (from is Behaviour b) ((Behaviour)this).enabled = b.enabled;
			for (Type t = GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (engine || f.IsPublic) f.SetValue(this, remap(f.GetValue(from), map));
				}
			}
		}

		static object remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			// Only generic lists get a copy per clone. An array stays shared with the original,
			// whereas Unity gives the clone its own serialised copy.
			if (value is IList list && value.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				Host.enabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal Coroutine waitFor;
		internal float resumeAt, resumeAtRealtime;
		internal int readyFrame;
		internal bool endOfFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, onEnableCalled;

		public void Invoke(string methodName, float time) { Host.schedule(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.schedule(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.cancel(this, null); }
		public void CancelInvoke(string methodName) { Host.cancel(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.startCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) {
			return Host.startCoroutine(this, (IEnumerator)Host.call(this, methodName, null));
		}
		public void StopAllCoroutines() { Host.stopCoroutines(this); }
	}

	public class Transform : Component, IEnumerable {
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentT; }
			set {
				Vector3 world = position;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// World position here adds the parent's position and an x/y-scaled offset, but it ignores
		/// the parent's rotation and z scale, unlike Unity, which applies the full parent
		/// transform.
		/// </summary>
		public Vector3 position {
			get {
				if (parentT is null) return localPosition;
				Vector3 s = parentT.localScale, p = parentT.position;
				return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z);
			}
			set {
				if (parentT is null) { localPosition = value; return; }
				Vector3 s = parentT.localScale, p = parentT.position;
				localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, value.z - p.z);
			}
		}
		/// <summary>
		/// Rotation here is the local one and ignores any parent's rotation, unlike Unity's world
		/// rotation.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public void Rotate(Vector3 euler) { localRotation.eulerAngles += euler; }
		double angle { get { return localRotation.eulerAngles.z * Math.PI / 180; } }
		public Vector3 right { get { return new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0); } }
		public Vector3 up { get { return new Vector3(-(float)Math.Sin(angle), (float)Math.Cos(angle), 0); } }

		/// <summary>A direct child by name, active or not.</summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal T[] collectInChildren<T>() {
			var found = new List<T>();
			if (!gameObject.activeInHierarchy) return found.ToArray();
			found.AddRange(gameObject.components.OfType<T>());
			foreach (Transform c in children) found.AddRange(c.collectInChildren<T>());
			return found.ToArray();
		}

		internal void copyPlacement(Transform from) {
			localPosition = from.localPosition;
			localRotation = from.localRotation;
			localScale = from.localScale;
		}
	}

	public class RectTransform : Transform { }
}
