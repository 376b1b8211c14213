// Stand-in for UnityEngine.Collider2D, BoxCollider2D, CircleCollider2D and PolygonCollider2D (Unity engine).
// Every shape is seen by the physics (Physics2D.cs) as an axis-aligned rounded box in world space: a circle
// is its centre with radius * the larger world scale; a box is the world-aligned box around its four
// transformed corners (so a turned box grows to hold its corners); a polygon is the box of its points'
// bounds. A collider takes part while it is enabled on an active object and its attached body (the
// Rigidbody2D on it or a parent) is simulated. bounds, OverlapPoint and IsTouching answer from that shape.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Collider2D() { Physics2D.Hook(); }

		public bool isTrigger { get; set; }

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		/// <summary>World shape: centre, half extents of the core box, corner radius.</summary>
		internal virtual void Shape(out Vector2 c, out Vector2 e, out float r)
		{
			c = transform.position;
			e = Vector2.zero;
			r = 0f;
		}

		internal void BoxShape(Vector2 min, Vector2 max, out Vector2 c, out Vector2 e)
		{
			Vector2 a = transform.TransformPoint(min), b = transform.TransformPoint(max);
			Vector2 p = transform.TransformPoint(new Vector2(min.x, max.y)), q = transform.TransformPoint(new Vector2(max.x, min.y));
			Vector2 lo = Vector2.Min(Vector2.Min(a, b), Vector2.Min(p, q)), hi = Vector2.Max(Vector2.Max(a, b), Vector2.Max(p, q));
			c = (lo + hi) * 0.5f;
			e = (hi - lo) * 0.5f;
		}

		internal bool InWorld
		{
			get
			{
				if (!isActiveAndEnabled)
					return false;
				var body = attachedRigidbody;
				return body == null || body.simulated;
			}
		}

		public Bounds bounds
		{
			get
			{
				Vector2 c, e;
				float r;
				Shape(out c, out e, out r);
				return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(2f * (e.x + r), 2f * (e.y + r), 0f));
			}
		}

		public bool OverlapPoint(Vector2 point)
		{
			Vector2 c, e, n;
			float r;
			Shape(out c, out e, out r);
			return InWorld && Physics2D.Separation(point - c, e, r, out n) <= 0f;
		}

		public bool IsTouching(Collider2D other)
		{
			Vector2 n;
			return other != this && InWorld && other != null && other.InWorld && Physics2D.Separation(this, other, out n) < Physics2D.contactOffset;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override void Shape(out Vector2 c, out Vector2 e, out float r)
		{
			c = transform.TransformPoint(Vector3.zero);
			// The scale is measured in the plane: a depth (z) does not widen the circle.
			Vector2 sx = (Vector2)transform.TransformPoint(Vector3.right) - c, sy = (Vector2)transform.TransformPoint(Vector3.up) - c;
			r = radius * Mathf.Max(sx.magnitude, sy.magnitude);
			e = Vector2.zero;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		internal override void Shape(out Vector2 c, out Vector2 e, out float r)
		{
			BoxShape(-size * 0.5f, size * 0.5f, out c, out e);
			r = 0f;
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

		internal override void Shape(out Vector2 c, out Vector2 e, out float r)
		{
			Vector2 lo = points[0], hi = points[0];
			foreach (var p in points)
			{
				lo = Vector2.Min(lo, p);
				hi = Vector2.Max(hi, p);
			}
			BoxShape(lo, hi, out c, out e);
			r = 0f;
		}
	}
}
