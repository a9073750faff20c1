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
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		internal Vector3 Center { get { return transform.TransformPoint(offset); } }
		internal float Scale(int axis) { Vector3 s = transform.lossyScale; return Math.Abs(axis == 0 ? s.x : s.y); }
		public abstract Bounds bounds { get; }

		internal bool Overlaps(Collider2D other)
		{
			if (this is CircleCollider2D a && other is CircleCollider2D b)
				return Vector2.Distance(a.Center, b.Center) < a.WorldRadius + b.WorldRadius;
			if (this is CircleCollider2D circle) return circle.Touches(other.bounds);
			if (other is CircleCollider2D circle2) return circle2.Touches(bounds);
			Bounds p = bounds, q = other.bounds;
			return p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y;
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
		internal bool Touches(Bounds box)
		{
			Vector3 c = Center;
			float x = Mathf.Clamp(c.x, box.min.x, box.max.x), y = Mathf.Clamp(c.y, box.min.y, box.max.y);
			return Vector2.Distance(c, new Vector2(x, y)) < WorldRadius;
		}
	}
}
