// Stand-in for Unity's 2D physics: bodies integrate forces, torque, gravity and drag; colliders give
// world bounds from their transform; overlapping pairs send trigger or collision messages. There is no
// collision response: bodies pass through each other. Joints hold their settings; a fixed joint keeps its
// body where it was on the connected body.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	[Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f, mass = 1f, drag, angularDrag = 0.05f;
		public RigidbodyType2D bodyType;
		public bool simulated = true;
		public RigidbodyConstraints2D constraints;
		public Vector2 centerOfMass;
		internal Vector2 force;
		internal float torque;

		public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		public bool freezeRotation
		{
			get => (constraints & RigidbodyConstraints2D.FreezeRotation) != 0;
			set => constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation;
		}
		public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
		/// <summary>The body's angle, counted on past full turns (a wheel's goes beyond 360).</summary>
		public float rotation { get => turned + Mathf.DeltaAngle(turned, transform.eulerAngles.z); set { turned = value; transform.rotation = Quaternion.Euler(0, 0, value); } }
		internal float turned;
		public Vector2 worldCenterOfMass => transform.TransformPoint(centerOfMass);
		/// <summary>
		/// Inertia comes from the box around all child colliders, m(w²+h²)/12, with m/100 as the
		/// least value and m/10 when there is no collider. A 2 by 1 box of mass 1 gives 5/12 ≈
		/// 0.42. Unity derives it from the real collider shapes and lets it be set.
		/// </summary>
		public float inertia
		{
			get
			{
				Collider2D[] cs = GetComponentsInChildren<Collider2D>();
				if (cs.Length == 0) return mass * 0.1f;
				Bounds b = cs[0].bounds;
				foreach (Collider2D c in cs) b.Encapsulate(c.bounds);
				return Math.Max(mass * (b.size.x * b.size.x + b.size.y * b.size.y) / 12f, mass * 0.01f);
			}
		}

		public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
		{
			if (bodyType != RigidbodyType2D.Dynamic) return;
			if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
		}
		public void AddRelativeForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force) => AddForce(transform.TransformDirection(f), mode);
		public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
		{
			if (bodyType != RigidbodyType2D.Dynamic) return;
			if (mode == ForceMode2D.Impulse) angularVelocity += t / inertia * Mathf.Rad2Deg; else torque += t;
		}
		public void AddForceAtPosition(Vector2 f, Vector2 at, ForceMode2D mode = ForceMode2D.Force)
		{
			AddForce(f, mode);
			Vector2 r = at - worldCenterOfMass;
			AddTorque(r.x * f.y - r.y * f.x, mode);
		}

		internal void integrate(float dt)
		{
			if (bodyType == RigidbodyType2D.Static) { velocity = Vector2.zero; angularVelocity = 0; return; }
			if (bodyType == RigidbodyType2D.Dynamic)
			{
				velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
				velocity *= 1f / (1f + drag * dt);
				angularVelocity += torque / inertia * Mathf.Rad2Deg * dt;
				angularVelocity *= 1f / (1f + angularDrag * dt);
			}
			force = Vector2.zero; torque = 0;
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints2D.FreezeRotation) != 0) angularVelocity = 0;
			if (velocity != Vector2.zero) position += velocity * dt;
			if (angularVelocity != 0) { turned = rotation + angularVelocity * dt; transform.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * transform.rotation; }
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
		/// <summary>Corners of the shape in world space (for circles, the box around it).</summary>
		internal virtual Vector2[] world_points() => new[] { (Vector2)transform.TransformPoint(offset) };
		public Bounds bounds
		{
			get
			{
				Vector2[] p = world_points();
				float x0 = p.Min(v => v.x), x1 = p.Max(v => v.x), y0 = p.Min(v => v.y), y1 = p.Max(v => v.y);
				return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, transform.position.z), new Vector3(x1 - x0, y1 - y0, 0));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2[] world_points()
		{
			Vector2 h = size / 2;
			return new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) }
				.Select(v => (Vector2)transform.TransformPoint(v + offset)).ToArray();
		}
	}

	public enum CapsuleDirection2D { Vertical, Horizontal }
	/// <summary>
	/// The capsule is treated as its box here, so the rounded ends are ignored and direction has no
	/// effect, unlike Unity's capsule shape.
	/// </summary>
	public class CapsuleCollider2D : BoxCollider2D { public CapsuleDirection2D direction; }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal Vector2 world_center => transform.TransformPoint(offset);
		internal float world_radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal override Vector2[] world_points()
		{
			Vector2 c = world_center; float r = world_radius;
			return new[] { c + new Vector2(-r, -r), c + new Vector2(r, r) };
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0, 0.5f) };
		internal override Vector2[] world_points() => points.Select(v => (Vector2)transform.TransformPoint(v + offset)).ToArray();
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
		internal override Vector2[] world_points() => points.Select(v => (Vector2)transform.TransformPoint(v + offset)).ToArray();
	}

	public struct ContactPoint2D
	{
		public Vector2 point, normal, relativeVelocity;
		public Collider2D collider, otherCollider;
		public Rigidbody2D rigidbody, otherRigidbody;
	}

	/// <summary>A collision as seen from otherCollider (the receiver); collider is the one it touched.</summary>
	public class Collision2D
	{
		public Collider2D collider, otherCollider;
		public Rigidbody2D rigidbody, otherRigidbody;
		public Vector2 relativeVelocity;
		public ContactPoint2D[] contacts;
		public bool enabled = true;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	/// <summary>
	/// Only collider and point are filled in; Unity's hit also reports normal, distance and
	/// fraction.
	/// </summary>
	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public static implicit operator bool(RaycastHit2D h) => h.collider != null;
	}

	public struct RaycastHit { }

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		/// <summary>A layer's number; a name not seen before gets the next free user layer.</summary>
		public static int NameToLayer(string name)
		{
			int i = names.IndexOf(name);
			if (i >= 0 && name != "") return i;
			// Unity returns -1 for any name not set up in the project; here a new name takes the
			// next layer, 8 for the first, and so on up to 31.
			if (names.Count >= 32) return -1;
			names.Add(name);
			return names.Count - 1;
		}
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Count ? names[layer] : "";
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static Dictionary<(Collider2D, Collider2D), bool> touching_now = new Dictionary<(Collider2D, Collider2D), bool>();

		static (int, int) key(int a, int b) => a < b ? (a, b) : (b, a);
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
		{
			if (a == null || b == null) return;
			if (ignore) ignored.Add(key(a.id, b.id)); else ignored.Remove(key(a.id, b.id));
		}
		public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => ignored.Contains(key(a.id, b.id));

		internal static void reset() { ignored.Clear(); touching_now.Clear(); gravity = new Vector2(0, -9.81f); }

		static IEnumerable<Collider2D> live_colliders() =>
			Engine.all_objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray();

		internal static bool contains(Collider2D c, Vector2 p)
		{
			if (c is CircleCollider2D cc) return (p - cc.world_center).magnitude <= cc.world_radius;
			Bounds b = c.bounds;
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}

		static bool overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D ca && b is CircleCollider2D cb)
				return (ca.world_center - cb.world_center).magnitude <= ca.world_radius + cb.world_radius;
			// Boxes, polygons and edges overlap whenever their axis-aligned world boxes do, so a
			// rotated box or a diagonal edge touches more than in Unity, which tests the real
			// shapes.
			if (!a.bounds.Intersects(b.bounds)) return false;
			if (a is CircleCollider2D c1) return near(c1, b.bounds);
			if (b is CircleCollider2D c2) return near(c2, a.bounds);
			return true;
		}
		static bool near(CircleCollider2D c, Bounds b)
		{
			Vector2 p = c.world_center;
			var q = new Vector2(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y));
			return (p - q).magnitude <= c.world_radius;
		}

		/// <summary>Whether a pair takes part in contacts at all, and whether as a trigger pair.</summary>
		static bool pair(Collider2D a, Collider2D b, out bool trigger)
		{
			trigger = a.isTrigger || b.isTrigger;
			Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			if (ra == null && rb == null) return false;
			if (ra != null && ra == rb) return false;
			if ((ra != null && !ra.simulated) || (rb != null && !rb.simulated)) return false;
			if (ignored.Contains(key(a.id, b.id))) return false;
			if (!trigger)
			{
				bool dyn_a = ra != null && ra.bodyType == RigidbodyType2D.Dynamic, dyn_b = rb != null && rb.bodyType == RigidbodyType2D.Dynamic;
				if (!dyn_a && !dyn_b) return false;
				if (jointed(ra, rb) || jointed(rb, ra)) return false;
			}
			return true;
		}
		static bool jointed(Rigidbody2D x, Rigidbody2D y) =>
			x != null && y != null && x.gameObject.components.OfType<Joint2D>().Any(j => j.connectedBody == y && !j.enableCollision);

		/// <summary>One physics step: integrate bodies, then send the contact messages.</summary>
		internal static void step(float dt)
		{
			foreach (GameObject g in Engine.all_objects())
				if (g.activeInHierarchy)
					foreach (Rigidbody2D r in g.components.OfType<Rigidbody2D>().ToArray())
						if (r.simulated && !r.destroyed) r.integrate(dt);
			foreach (GameObject g in Engine.all_objects())
				if (g.activeInHierarchy)
					foreach (FixedJoint2D j in g.components.OfType<FixedJoint2D>().ToArray()) j.hold();

			Collider2D[] cs = live_colliders().ToArray();
			var now = new Dictionary<(Collider2D, Collider2D), bool>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
					if (pair(cs[i], cs[j], out bool trig) && overlap(cs[i], cs[j])) now[(cs[i], cs[j])] = trig;
			var before = touching_now;
			touching_now = now;
			foreach (var p in now)
			{
				bool stay = before.ContainsKey(p.Key);
				notify(p.Key.Item1, p.Key.Item2, p.Value, stay ? "Stay2D" : "Enter2D");
			}
			foreach (var p in before)
				if (!now.ContainsKey(p.Key)) notify(p.Key.Item1, p.Key.Item2, p.Value, "Exit2D");
		}

		static void notify(Collider2D a, Collider2D b, bool trigger, string what)
		{
			if (trigger)
			{
				deliver(a, "OnTrigger" + what, b);
				deliver(b, "OnTrigger" + what, a);
			}
			else
			{
				deliver(a, "OnCollision" + what, collision(a, b));
				deliver(b, "OnCollision" + what, collision(b, a));
			}
		}

		static void deliver(Collider2D to, string message, object arg)
		{
			if (to.destroyed || to.gameObject == null || to.gameObject.destroyed) return;
			GameObject g = to.gameObject;
			Engine.send(g, message, arg, true);
			Rigidbody2D r = to.attachedRigidbody;
			if (r != null && r.gameObject != g && !r.gameObject.destroyed) Engine.send(r.gameObject, message, arg, true);
		}

		static Collision2D collision(Collider2D self, Collider2D other)
		{
			Bounds a = self.bounds, b = other.bounds;
			var lo = new Vector2(Math.Max(a.min.x, b.min.x), Math.Max(a.min.y, b.min.y));
			var hi = new Vector2(Math.Min(a.max.x, b.max.x), Math.Min(a.max.y, b.max.y));
			// Unity reports the contact points of the real shapes. Here there is one point, the
			// middle of the two boxes' overlap, and a normal on the axis where that overlap is
			// thinner, signed toward self. An overlap 0.2 wide and 1 tall with self to the right
			// gives (1, 0).
			Vector2 point = (lo + hi) / 2;
			Vector2 d = (Vector2)(a.center - b.center);
			Vector2 normal = hi.x - lo.x < hi.y - lo.y ? new Vector2(Mathf.Sign(d.x), 0) : new Vector2(0, Mathf.Sign(d.y));
			Rigidbody2D rs = self.attachedRigidbody, ro = other.attachedRigidbody;
			Vector2 rel = (ro != null ? ro.velocity : Vector2.zero) - (rs != null ? rs.velocity : Vector2.zero);
			var cp = new ContactPoint2D { point = point, normal = normal, collider = other, otherCollider = self, rigidbody = ro, otherRigidbody = rs, relativeVelocity = rel };
			return new Collision2D { collider = other, otherCollider = self, rigidbody = ro, otherRigidbody = rs, relativeVelocity = rel, contacts = new[] { cp } };
		}

		/// <summary>The nearest collider on the layers in the mask along the ray; a zero direction tests the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = default;
			float best_d = float.MaxValue;
			Vector2 dir = direction.normalized;
			foreach (Collider2D c in live_colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (contains(c, origin)) { if (best_d > 0) { best_d = 0; best = new RaycastHit2D { collider = c, point = origin }; } continue; }
				if (dir == Vector2.zero) continue;
				// The ray is tested against the collider's axis-aligned box, not its real shape as
				// in Unity.
				Bounds b = c.bounds;
				float t0 = 0, t1 = distance;
				for (int k = 0; k < 2; k++)
				{
					float o = k == 0 ? origin.x : origin.y, v = k == 0 ? dir.x : dir.y, lo = k == 0 ? b.min.x : b.min.y, hi = k == 0 ? b.max.x : b.max.y;
					if (Math.Abs(v) < 1e-8f) { if (o < lo || o > hi) { t0 = float.MaxValue; break; } continue; }
					float ta = (lo - o) / v, tb = (hi - o) / v;
					if (ta > tb) (ta, tb) = (tb, ta);
					t0 = Math.Max(t0, ta);
					t1 = Math.Min(t1, tb);
				}
				if (t0 > t1 || t0 >= best_d) continue;
				best_d = t0; best = new RaycastHit2D { collider = c, point = origin + dir * t0 };
			}
			return best;
		}
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public bool enableCollision;
		public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
	}
	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor;
	}
	public struct JointAngleLimits2D { public float min, max; }
	public class HingeJoint2D : AnchoredJoint2D
	{
		/// <summary>
		/// The limits are stored only and nothing keeps the angle within them, whereas Unity's
		/// hinge enforces them and pins the bodies at the anchor.
		/// </summary>
		public JointAngleLimits2D limits;
		public bool useLimits;
	}
	public class FixedJoint2D : AnchoredJoint2D
	{
		Rigidbody2D held;
		Vector3 at;
		/// <summary>Keeps the body where it was on the connected body when the joint took hold.</summary>
		internal void hold()
		{
			Rigidbody2D own = attachedRigidbody;
			if (!enabled || own == null || connectedBody == null || !connectedBody.gameObject.activeInHierarchy) { held = null; return; }
			if (held != connectedBody) { held = connectedBody; at = held.transform.InverseTransformPoint(transform.position); }
			// Only position is held, and exactly; rotation stays free and the velocity is copied.
			// Unity's FixedJoint2D also holds the relative angle, through a spring that can
			// stretch.
			transform.position = held.transform.TransformPoint(at);
			own.velocity = held.velocity;
		}
	}
	public class WheelJoint2D : AnchoredJoint2D { }
}
