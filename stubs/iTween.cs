// Stand-in for the iTween tween library: MoveTo moves an object over the given time on the game
// clock (after an optional delay), then sends oncomplete to oncompletetarget. Only the keys the
// game passes are read: "y", "time", "delay", "easetype", "oncomplete", "oncompletetarget".
using System.Collections;
using System.Linq;
using EngineStandIn;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeInOutQuad }

	bool onlyY, begun;
	Vector3 from, to;
	float time, delay, elapsed;
	EaseType ease;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		start(target, position, false, time, 0, EaseType.linear, null, null);
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		float y = System.Convert.ToSingle(args["y"]);
		start(target, new Vector3(0, y, 0), true,
			args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f,
			args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f,
			args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear,
			(string)args["oncomplete"], (GameObject)args["oncompletetarget"] ?? target);
	}

	/// <summary>A new move replaces any move still running on the object.</summary>
	static void start(GameObject target, Vector3 to, bool onlyY, float time, float delay, EaseType ease, string oncomplete, GameObject oncompletetarget) {
		foreach (iTween old in target.components.OfType<iTween>().ToList()) Host.removeComponent(old);
		iTween t = target.AddComponent<iTween>();
		t.to = to; t.onlyY = onlyY; t.time = time; t.delay = delay; t.ease = ease;
		t.oncomplete = oncomplete; t.oncompletetarget = oncompletetarget;
		if (time <= 0 && delay <= 0) t.advance(0);
	}

	void Update() { advance(Time.deltaTime); }

	void advance(float dt) {
		elapsed += dt;
		if (elapsed < delay) return;
		if (!begun) {
			begun = true;
			from = transform.position;
			if (onlyY) to = new Vector3(from.x, to.y, from.z);
		}
		float k = time <= 0 ? 1 : System.Math.Min(1, (elapsed - delay) / time);
		float eased = ease == EaseType.easeInOutQuad ? (k < 0.5f ? 2 * k * k : 1 - 2 * (1 - k) * (1 - k)) : k;
		transform.position = from + (to - from) * eased;
		if (k < 1) return;
		Host.removeComponent(this);
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
	}
}
