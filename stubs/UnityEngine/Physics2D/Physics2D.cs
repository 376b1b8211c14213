// Stand-in for UnityEngine.Physics2D, RaycastHit2D, Collision2D and ContactPoint2D (Unity engine): plain 2D
// physics on EngineLoop.FixedStep (after the FixedUpdate messages). Each fixed step:
// 1. every simulated Rigidbody2D on an active object moves (see Rigidbody2D.cs);
// 2. every pair of colliders in the world (see Collider2D.cs) whose shapes come within contactOffset is in
//    contact, when the pair can meet: not under the same body, at least one of them on a body, and for
//    two solid (non-trigger) colliders at least one on a dynamic body. A solid contact that overlaps is
//    pushed apart (the dynamic bodies' transforms move out along the normal, shared when both are
//    dynamic) and loses the closing part of its velocity (no bounce);
// 3. contacts that began send OnTriggerEnter2D(Collider2D) (when either is a trigger) or
//    OnCollisionEnter2D(Collision2D) (normal pointing from the other collider toward the receiver); ones
//    that go on send ...Stay2D; ones that ended (apart, disabled, inactive, destroyed) send ...Exit2D to
//    the sides still alive. Each message goes to every MonoBehaviour on the collider's object and, when
//    the attached body sits on another object, on the body's object.
// Queries (RaycastAll, CircleCast(All), BoxCast(All), OverlapCircleAll) test the same shapes, triggers
// included, filtered by the layer mask; casts report hits sorted by distance, and a cast that starts
// inside a collider hits it at distance 0 with the normal against the direction. A box cast uses the
// world-aligned box around the box turned by the angle.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct ContactPoint2D
	{
		internal Vector2 m_Normal;
		public Vector2 normal { get { return m_Normal; } }
	}

	public class Collision2D
	{
		internal Collider2D m_Collider;
		internal ContactPoint2D[] m_Contacts;

		public Collider2D collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider.gameObject; } }
		public ContactPoint2D[] contacts { get { return m_Contacts; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public float distance { get; internal set; }
		public Vector2 normal { get; internal set; }
		public Vector2 point { get; internal set; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		internal const float contactOffset = 0.01f;

		struct Contact
		{
			public Collider2D a, b;
			public bool trigger;
			public Vector2 normal;
		}

		// Keyed by the pair's instance ids, the lower one (a) first; the normal points from b toward a.
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

		static Physics2D()
		{
			EngineLoop.FixedStep += Step;
			EngineLoop.WorldReset += () => contacts.Clear();
		}

		/// <summary>Touched by the physics components' constructors so the hooks are in place.</summary>
		internal static void Hook() { }

		static List<Collider2D> World()
		{
			var list = new List<Collider2D>();
			foreach (var c in Object.FindObjectsOfType<Collider2D>())
				if (c.InWorld)
					list.Add(c);
			return list;
		}

		static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (var b in Object.FindObjectsOfType<Rigidbody2D>())
				if (b.simulated)
					b.Step(dt);

			var world = World();
			int count = world.Count;
			var cs = new Vector2[count];
			var es = new Vector2[count];
			var rs = new float[count];
			var bodies = new Rigidbody2D[count];
			for (int i = 0; i < count; i++)
			{
				world[i].Shape(out cs[i], out es[i], out rs[i]);
				bodies[i] = world[i].attachedRigidbody;
			}
			var now = new Dictionary<long, Contact>();
			for (int i = 0; i < count; i++)
				for (int j = i + 1; j < count; j++)
				{
					int ia = i, ib = j;
					if (world[i].GetInstanceID() > world[j].GetInstanceID())
					{
						ia = j;
						ib = i;
					}
					Collider2D a = world[ia], b = world[ib];
					Rigidbody2D ba = bodies[ia], bb = bodies[ib];
					bool trigger = a.isTrigger || b.isTrigger;
					if (ba == bb || (!trigger && !(ba != null && ba.Dynamic) && !(bb != null && bb.Dynamic)))
						continue;
					Vector2 n;
					float sep = Separation(cs[ia] - cs[ib], es[ia] + es[ib], rs[ia] + rs[ib], out n);
					if (sep >= contactOffset)
						continue;
					if (!trigger)
					{
						// Pushed bodies carry their colliders along for the pairs still to come.
						Vector2 da, db;
						Resolve(ba, bb, n, Mathf.Min(sep, 0f), out da, out db);
						for (int k = 0; k < count; k++)
							if (bodies[k] != null)
								cs[k] += bodies[k] == ba ? da : bodies[k] == bb ? db : Vector2.zero;
					}
					now[((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()] = new Contact { a = a, b = b, trigger = trigger, normal = n };
				}

			var before = contacts;
			contacts = now;
			foreach (var p in now)
			{
				Contact old;
				bool stay = before.TryGetValue(p.Key, out old) && old.trigger == p.Value.trigger;
				Send(p.Value, stay ? "Stay2D" : "Enter2D");
			}
			foreach (var p in before)
				if (!now.ContainsKey(p.Key))
					Send(p.Value, "Exit2D");
		}

		static void Resolve(Rigidbody2D a, Rigidbody2D b, Vector2 n, float sep, out Vector2 moveA, out Vector2 moveB)
		{
			bool da = a != null && a.Dynamic, db = b != null && b.Dynamic;
			float share = da && db ? 0.5f : 1f;
			moveA = da ? n * (-sep * share) : Vector2.zero;
			moveB = db ? n * (sep * share) : Vector2.zero;
			if (da)
				a.transform.position += (Vector3)moveA;
			if (db)
				b.transform.position += (Vector3)moveB;
			Vector2 va = a != null ? a.velocity : Vector2.zero, vb = b != null ? b.velocity : Vector2.zero;
			float closing = Vector2.Dot(va - vb, n);
			if (closing < 0f)
			{
				if (da)
					a.velocity -= n * (closing * share);
				if (db)
					b.velocity += n * (closing * share);
			}
		}

		static void Send(Contact c, string phase)
		{
			Collider2D a = c.a, b = c.b;
			if (c.trigger)
			{
				SendSide(a, "OnTrigger" + phase, b);
				SendSide(b, "OnTrigger" + phase, a);
			}
			else
			{
				SendSide(a, "OnCollision" + phase, new Collision2D { m_Collider = b, m_Contacts = new[] { new ContactPoint2D { m_Normal = c.normal } } });
				SendSide(b, "OnCollision" + phase, new Collision2D { m_Collider = a, m_Contacts = new[] { new ContactPoint2D { m_Normal = -c.normal } } });
			}
		}

		static void SendSide(Collider2D self, string message, object arg)
		{
			if (self == null || !self.gameObject.activeInHierarchy)
				return;
			var body = self.attachedRigidbody;
			SendTo(self.gameObject, message, arg);
			if (body != null && body.gameObject != self.gameObject)
				SendTo(body.gameObject, message, arg);
		}

		static void SendTo(GameObject go, string message, object arg)
		{
			foreach (var mb in go.GetComponents<MonoBehaviour>())
				EngineLoop.SendMessageTo(mb, message, arg);
		}

		// ---- geometry: shapes are rounded boxes (centre, core half extents, corner radius) ----

		/// <summary>Signed distance from point p (relative to the centre) to the rounded box (e, r), with the
		/// outward normal.</summary>
		internal static float Separation(Vector2 p, Vector2 e, float r, out Vector2 n)
		{
			var q = new Vector2(Mathf.Clamp(p.x, -e.x, e.x), Mathf.Clamp(p.y, -e.y, e.y));
			Vector2 d = p - q;
			float m = d.magnitude;
			if (m > 1e-6f)
			{
				n = d / m;
				return m - r;
			}
			float px = e.x - Mathf.Abs(p.x), py = e.y - Mathf.Abs(p.y);
			if (px < py)
			{
				n = new Vector2(p.x < 0f ? -1f : 1f, 0f);
				return -px - r;
			}
			n = new Vector2(0f, p.y < 0f ? -1f : 1f);
			return -py - r;
		}

		/// <summary>Signed distance between two colliders; n points from b toward a.</summary>
		internal static float Separation(Collider2D a, Collider2D b, out Vector2 n)
		{
			Vector2 ca, ea, cb, eb;
			float ra, rb;
			a.Shape(out ca, out ea, out ra);
			b.Shape(out cb, out eb, out rb);
			return Separation(ca - cb, ea + eb, ra + rb, out n);
		}

		static bool RayBox(Vector2 o, Vector2 d, Vector2 e, ref float best, ref Vector2 bestN)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector2 n = Vector2.zero;
			for (int a = 0; a < 2; a++)
			{
				if (Mathf.Abs(d[a]) < 1e-9f)
				{
					if (Mathf.Abs(o[a]) > e[a])
						return false;
					continue;
				}
				float t1 = (-e[a] - o[a]) / d[a], t2 = (e[a] - o[a]) / d[a];
				if (t1 > t2)
				{
					float s = t1;
					t1 = t2;
					t2 = s;
				}
				if (t1 > tmin)
				{
					tmin = t1;
					n = Vector2.zero;
					n[a] = d[a] > 0f ? -1f : 1f;
				}
				tmax = Mathf.Min(tmax, t2);
			}
			if (tmin > tmax || tmin < 0f || tmin >= best)
				return false;
			best = tmin;
			bestN = n;
			return true;
		}

		static void RayCircle(Vector2 o, Vector2 d, Vector2 c, float r, ref float best, ref Vector2 bestN)
		{
			Vector2 f = o - c;
			float b = Vector2.Dot(f, d), disc = b * b - (Vector2.Dot(f, f) - r * r);
			if (disc < 0f)
				return;
			float t = -b - Mathf.Sqrt(disc);
			if (t < 0f || t >= best)
				return;
			best = t;
			bestN = (f + d * t) / r;
		}

		/// <summary>Sweeps a rounded box (ce, cr) from origin along dir (unit or zero) up to distance against
		/// every collider in the world on the mask.</summary>
		static List<RaycastHit2D> Cast(Vector2 origin, Vector2 ce, float cr, Vector2 dir, float distance, int layerMask)
		{
			var hits = new List<RaycastHit2D>();
			dir = dir.normalized;
			foreach (var col in World())
			{
				if ((layerMask & (1 << col.gameObject.layer)) == 0)
					continue;
				Vector2 c, e, n;
				float r;
				col.Shape(out c, out e, out r);
				e += ce;
				r += cr;
				Vector2 o = origin - c;
				float t = float.PositiveInfinity;
				if (Separation(o, e, r, out n) < 0f)
				{
					t = 0f;
					n = -dir;
				}
				else if (dir != Vector2.zero)
				{
					RayBox(o, dir, e + new Vector2(r, 0f), ref t, ref n);
					RayBox(o, dir, e + new Vector2(0f, r), ref t, ref n);
					if (r > 0f)
						for (int k = 0; k < 4; k++)
							RayCircle(o, dir, new Vector2(k % 2 == 0 ? -e.x : e.x, k < 2 ? -e.y : e.y), r, ref t, ref n);
				}
				if (t > distance)
					continue;
				Vector2 centre = origin + dir * t;
				hits.Add(new RaycastHit2D { collider = col, distance = t, normal = n, point = centre - new Vector2(n.x * (ce.x + cr), n.y * (ce.y + cr)) });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		static Vector2 TurnedBox(Vector2 size, float angle)
		{
			float a = angle * Mathf.Deg2Rad, cs = Mathf.Abs(Mathf.Cos(a)), sn = Mathf.Abs(Mathf.Sin(a));
			return new Vector2(cs * size.x + sn * size.y, sn * size.x + cs * size.y) * 0.5f;
		}

		static RaycastHit2D First(List<RaycastHit2D> hits) { return hits.Count > 0 ? hits[0] : new RaycastHit2D(); }

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			return Cast(origin, Vector2.zero, 0f, direction, distance, layerMask).ToArray();
		}

		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			return First(Cast(origin, Vector2.zero, radius, direction, distance, layerMask));
		}

		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			return Cast(origin, Vector2.zero, radius, direction, distance, layerMask).ToArray();
		}

		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance)
		{
			return BoxCast(origin, size, angle, direction, distance, DefaultRaycastLayers);
		}

		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
		{
			return First(Cast(origin, TurnedBox(size, angle), 0f, direction, distance, layerMask));
		}

		public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
		{
			return Cast(origin, TurnedBox(size, angle), 0f, direction, distance, layerMask).ToArray();
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			var found = new List<Collider2D>();
			foreach (var h in Cast(point, Vector2.zero, radius, Vector2.zero, 0f, layerMask))
				found.Add(h.collider);
			return found.ToArray();
		}
	}
}
