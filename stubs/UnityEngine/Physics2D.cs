// Stand-in for the Unity engine: plain 2D physics. Bodies fall and carry their velocity; each fixed
// step overlaps are found and trigger and collision messages sent. The one collision response pushes
// a moving body out of a solid collider that has no body, with no bounce; joints only hold their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignored[layer1, layer2] = ignore;
			ignored[layer2, layer1] = ignore;
		}

		internal static void Reset()
		{
			Array.Clear(ignored, 0, ignored.Length);
			touching.Clear();
		}

		internal static void Step(List<GameObject> objects)
		{
			float dt = Time.fixedDeltaTime;
			var colliders = new List<Collider2D>();
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeInHierarchy || go.pendingDestroy) continue;
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body != null && !body.isKinematic) body.Integrate(dt);
				foreach (Collider2D c in go.GetComponents<Collider2D>()) {
					if (c.enabled) colliders.Add(c);
				}
			}

			// Sweep along x: only colliders whose boxes share some x range are tested.
			int count = colliders.Count;
			var boxes = new Bounds[count];
			var bodies = new Rigidbody2D[count];
			for (int i = 0; i < count; i++) {
				boxes[i] = colliders[i].bounds;
				bodies[i] = colliders[i].attachedRigidbody;
			}
			var order = new int[count];
			for (int i = 0; i < count; i++) order[i] = i;
			System.Array.Sort(order, (p, q) => boxes[p].min.x.CompareTo(boxes[q].min.x));
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int oi = 0; oi < count; oi++) {
				int i = order[oi];
				for (int oj = oi + 1; oj < count && boxes[order[oj]].min.x < boxes[i].max.x; oj++) {
					int first = Math.Min(i, order[oj]), second = Math.Max(i, order[oj]);
					Collider2D a = colliders[first], b = colliders[second];
					Rigidbody2D bodyA = bodies[first], bodyB = bodies[second];
					if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
					if (ignored[a.gameObject.layer, b.gameObject.layer]) continue;
					if (!Overlap(a, boxes[first], b, boxes[second])) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) Enter(a, b);
					if (!a.isTrigger && !b.isTrigger && (bodyA == null || bodyB == null)) {
						if (bodyA == null) PushOut(bodyB, b, a);
						else PushOut(bodyA, a, b);
					}
				}
			}
			// In this stub only trigger pairs get an exit message, and no pair gets a stay
			// message; Unity also sends OnCollisionExit2D when solid contacts part, and
			// OnTriggerStay2D and OnCollisionStay2D on each step of contact.
			foreach ((Collider2D a, Collider2D b) in touching) {
				if (now.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
				if (!Alive(a) || !Alive(b)) continue;
				Send(a, "OnTriggerExit2D", b);
				Send(b, "OnTriggerExit2D", a);
			}
			touching = now;
		}

		/// <summary>
		/// Boxes overlap as their bounds do; a circle's bounds give its centre and radius.
		/// </summary>
		static bool Overlap(Collider2D a, Bounds boundsA, Collider2D b, Bounds boundsB)
		{
			bool circleA = a is CircleCollider2D, circleB = b is CircleCollider2D;
			if (circleA && circleB) {
				return ((Vector2)boundsA.center - (Vector2)boundsB.center).magnitude < boundsA.extents.x + boundsB.extents.x;
			}
			if (circleA || circleB) {
				Bounds circle = circleA ? boundsA : boundsB, box = circleA ? boundsB : boundsA;
				Vector3 c = circle.center;
				var nearest = new Vector2(Math.Max(box.min.x, Math.Min(c.x, box.max.x)), Math.Max(box.min.y, Math.Min(c.y, box.max.y)));
				return (nearest - (Vector2)c).magnitude < circle.extents.x;
			}
			// In this stub a rotated box is tested as its enclosing axis-aligned bounds, so its
			// corners report overlaps early; Unity tests the box's actual rotated shape.
			return boundsA.min.x < boundsB.max.x && boundsB.min.x < boundsA.max.x && boundsA.min.y < boundsB.max.y && boundsB.min.y < boundsA.max.y;
		}

		/// <summary>
		/// Moves the body out of the wall along the shorter overlap of their bounds and clears its
		/// velocity towards the wall.
		/// </summary>
		static void PushOut(Rigidbody2D body, Collider2D mover, Collider2D wall)
		{
			if (body.isKinematic || !Alive(mover) || !Alive(wall)) return;
			Bounds m = mover.bounds, w = wall.bounds;
			float overlapX = Math.Min(m.max.x, w.max.x) - Math.Max(m.min.x, w.min.x);
			float overlapY = Math.Min(m.max.y, w.max.y) - Math.Max(m.min.y, w.min.y);
			if (overlapX <= 0 || overlapY <= 0) return;
			if (overlapY <= overlapX) {
				float sign = m.center.y < w.center.y ? -1 : 1;
				body.transform.position += new Vector3(0, sign * overlapY, 0);
				if (body.velocity.y * sign < 0) body.velocity.y = 0;
			} else {
				float sign = m.center.x < w.center.x ? -1 : 1;
				body.transform.position += new Vector3(sign * overlapX, 0, 0);
				if (body.velocity.x * sign < 0) body.velocity.x = 0;
			}
		}

		static bool Alive(Collider2D c)
		{
			return c && c.gameObject.activeInHierarchy && !c.gameObject.pendingDestroy;
		}

		static void Enter(Collider2D a, Collider2D b)
		{
			if (a.isTrigger || b.isTrigger) {
				Send(a, "OnTriggerEnter2D", b);
				Send(b, "OnTriggerEnter2D", a);
				return;
			}
			Bounds ba = a.bounds, bb = b.bounds;
			Vector3 low = Vector3.Max(ba.min, bb.min), high = Vector3.Min(ba.max, bb.max);
			Vector2 point = (low + high) * 0.5f;
			Send(a, "OnCollisionEnter2D", new Collision2D(b, point));
			Send(b, "OnCollisionEnter2D", new Collision2D(a, point));
		}

		static void Send(Collider2D receiver, string message, object argument)
		{
			Engine.SendToObject(receiver.gameObject, message, argument);
			Rigidbody2D body = receiver.attachedRigidbody;
			if (body != null && body.gameObject != receiver.gameObject) Engine.SendToObject(body.gameObject, message, argument);
		}
	}

	public class Rigidbody2D : Component
	{
		bool kinematic;
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float gravityScale = 1f;

		/// <summary>
		/// A kinematic body does not move; making a body kinematic clears its velocity.
		/// </summary>
		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				if (value) {
					velocity = Vector2.zero;
					angularVelocity = 0;
				}
			}
		}

		public void AddForce(Vector2 force)
		{
			AddForce(force, ForceMode2D.Force);
		}

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			if (kinematic) return;
			velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
		}

		internal void Integrate(float dt)
		{
			velocity += Physics2D.gravity * gravityScale * dt;
			velocity *= 1f / (1f + drag * dt);
			transform.position += (Vector3)(velocity * dt);
			if (angularVelocity != 0) {
				angularVelocity *= 1f / (1f + angularDrag * dt);
				Vector3 e = transform.eulerAngles;
				transform.eulerAngles = new Vector3(e.x, e.y, e.z + angularVelocity * dt);
			}
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		public abstract Bounds bounds { get; }

		internal abstract bool OverlapPoint(Vector2 point);

	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;

		public override Bounds bounds {
			get {
				Transform t = transform;
				Vector3 scale = t.lossyScale;
				Vector3 middle = t.TransformPoint(center);
				float ex = Math.Abs(size.x * scale.x) * 0.5f, ey = Math.Abs(size.y * scale.y) * 0.5f;
				float cos = 1, sin = 0;
				Quaternion q = t.rotation;
				if (q.z != 0 || q.x != 0 || q.y != 0) {
					double angle = q.eulerAngles.z * Math.PI / 180.0;
					cos = (float)Math.Abs(Math.Cos(angle));
					sin = (float)Math.Abs(Math.Sin(angle));
				}
				return new Bounds(new Vector3(middle.x, middle.y, t.position.z), new Vector3(2 * (cos * ex + sin * ey), 2 * (sin * ex + cos * ey), 0));
			}
		}

		internal override bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 center;

		internal float worldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			}
		}

		public override Bounds bounds {
			get {
				Vector3 middle = transform.TransformPoint(center);
				float r = worldRadius;
				return new Bounds(new Vector3(middle.x, middle.y, transform.position.z), new Vector3(2 * r, 2 * r, 0));
			}
		}

		internal override bool OverlapPoint(Vector2 point)
		{
			return (point - (Vector2)bounds.center).magnitude <= worldRadius;
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public Collider2D collider { get; }
		public ContactPoint2D[] contacts { get; }

		internal Collision2D(Collider2D other, Vector2 point)
		{
			collider = other;
			contacts = new[] { new ContactPoint2D { point = point } };
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct JointMotor2D
	{
		public float motorSpeed;
	}

	public struct JointTranslationLimits2D
	{
		public float min;
		public float max;
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class SliderJoint2D : Joint2D
	{
		public JointTranslationLimits2D limits;
		public JointMotor2D motor;
		public float jointTranslation;
	}

	public class DistanceJoint2D : Joint2D
	{
		public float distance = 1f;
	}
}
