// Stand-in for the engine's 2D physics: bodies that move by their velocity with forces and
// gravity and come to rest on the ground (boxes on the Terrain layer), box and circle colliders,
// and Linecast against boxes on the mask's layers. Other contacts are not detected here: the
// host delivers them (EngineStandIn.Host.contact).
using System;
using System.Collections.Generic;
using System.Linq;
using EngineStandIn;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public bool freezeRotation;
		Vector2 force;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		/// <summary>The force acts over the next physics step.</summary>
		public void AddForce(Vector2 f) { force += f; }

		internal void simulate(float dt) {
			if (isKinematic) { force = Vector2.zero; return; }
			velocity += (force + new Vector2(0, -9.81f * gravityScale)) * dt;
			force = Vector2.zero;
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
			if (velocity.y <= 0) land();
		}

		/// <summary>A falling body whose box sinks into the ground (a box on the Terrain layer) comes to rest on it.</summary>
		void land() {
			BoxCollider2D mine = gameObject.components.OfType<BoxCollider2D>().FirstOrDefault(b => b.enabled);
			if (mine == null) return;
			var (c, h) = Physics2D.bounds(mine);
			foreach (BoxCollider2D ground in Physics2D.boxes(1 << LayerMask.NameToLayer("Terrain"))) {
				var (gc, gh) = Physics2D.bounds(ground);
				float top = gc.y + gh.y;
				if (ground.gameObject == gameObject || Math.Abs(c.x - gc.x) >= h.x + gh.x || c.y - h.y >= top || c.y + h.y <= gc.y - gh.y) continue;
				position = new Vector2(position.x, position.y + top - (c.y - h.y));
				velocity.y = 0;
				return;
			}
		}

		internal void dropForces() { force = Vector2.zero; }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 offset;
		public Vector2 size = new Vector2(1, 1);
	}

	public class CircleCollider2D : Collider2D { }

	public class Collision2D {
		public Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class LayerMask {
		/// <summary>The engine's built-in layers and the game's Terrain layer; -1 for an unknown name.</summary>
		public static int NameToLayer(string layerName) {
			switch (layerName) {
				case "Default": return 0;
				case "UI": return 5;
				case "Terrain": return 8;
				default: return -1;
			}
		}
	}

	public static class Physics2D {
		/// <summary>The first active, enabled box on the mask's layers that the segment crosses.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) {
			return new RaycastHit2D { collider = boxes(layerMask).FirstOrDefault(box => crosses(box, start, end)) };
		}

		/// <summary>The active, enabled boxes on the mask's layers.</summary>
		internal static IEnumerable<BoxCollider2D> boxes(int layerMask) {
			return Host.sceneObjects().Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
				.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled);
		}

		/// <summary>A box's centre and half size in the world.</summary>
		internal static (Vector2, Vector2) bounds(BoxCollider2D box) {
			Vector3 s = box.transform.localScale;
			return ((Vector2)box.transform.position + new Vector2(box.offset.x * s.x, box.offset.y * s.y),
				new Vector2(Math.Abs(box.size.x * s.x) / 2, Math.Abs(box.size.y * s.y) / 2));
		}

		static bool crosses(BoxCollider2D box, Vector2 a, Vector2 b) {
			var (c, h) = bounds(box);
			float t0 = 0, t1 = 1;
			float[] from = { a.x, a.y }, d = { b.x - a.x, b.y - a.y }, lo = { c.x - h.x, c.y - h.y }, hi = { c.x + h.x, c.y + h.y };
			for (int i = 0; i < 2; i++) {
				if (Math.Abs(d[i]) < 1e-7f) {
					if (from[i] < lo[i] || from[i] > hi[i]) return false;
					continue;
				}
				float e = (lo[i] - from[i]) / d[i], f = (hi[i] - from[i]) / d[i];
				t0 = Math.Max(t0, Math.Min(e, f));
				t1 = Math.Min(t1, Math.Max(e, f));
				if (t0 > t1) return false;
			}
			return true;
		}
	}
}
