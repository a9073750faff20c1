// Stand-in for the Unity engine's 2D physics: bodies move by their velocity each fixed step and
// colliders are checked for overlap (axis-aligned boxes and circles) to send trigger messages.
// No solid collisions.
using System;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;
		public bool isKinematic;
		public float drag;		// linear drag, as a prefab sets it: velocity *= 1 / (1 + drag * dt) each step

		// A force over one fixed step.
		public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }

		internal void Step(float dt)
		{
			if (drag > 0) velocity *= 1f / (1f + drag * dt);
			transform.position += (Vector3)velocity * dt;
			if (angularVelocity != 0) transform.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * transform.rotation;
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal Vector3 Center { get { return transform.position; } }
		internal float Scale(int axis) { Vector3 s = transform.lossyScale; return Math.Abs(axis == 0 ? s.x : s.y); }
		public abstract Bounds bounds { get; }

		/// <summary>Whether two colliders whose world bounds meet overlap; a circle's bounds hold its centre and radius.</summary>
		internal static bool Overlap(Collider2D a, Bounds p, Collider2D b, Bounds q)
		{
			if (a is CircleCollider2D && b is CircleCollider2D) return Vector2.Distance(p.center, q.center) < p.extents.x + q.extents.x;
			if (a is CircleCollider2D) return Touches(p, q);
			if (b is CircleCollider2D) return Touches(q, p);
			return true;
		}

		static bool Touches(Bounds circle, Bounds box)
		{
			float x = Mathf.Clamp(circle.center.x, box.min.x, box.max.x), y = Mathf.Clamp(circle.center.y, box.min.y, box.max.y);
			return Vector2.Distance(circle.center, new Vector2(x, y)) < circle.extents.x;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public override Bounds bounds { get { return new Bounds(Center, new Vector3(size.x * Scale(0), size.y * Scale(1), 0)); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { return radius * Math.Max(Scale(0), Scale(1)); } }
		public override Bounds bounds { get { float d = 2 * WorldRadius; return new Bounds(Center, new Vector3(d, d, 0)); } }
	}
}
