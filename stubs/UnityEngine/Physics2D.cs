// Stands in for Unity's 2D physics: colliders, rigid bodies, collisions and Physics2D queries.
// Nothing is simulated: bodies keep the velocity they are given, the host reports collisions
// (EngineHost.MakeCollision2D), and queries are answered by plain geometry over the active, enabled
// box and circle colliders (axis-aligned, scaled by the transform, rotation ignored).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		[SerializeField] Vector2 m_Offset;
		[SerializeField] bool m_IsTrigger;

		public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		internal Vector2 Scale { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
		/// <summary>
		/// A Collider2D that is neither a box nor a circle keeps the base virtuals below, which
		/// treat it as one point at Center, unlike Unity, which uses the real shape.
		/// </summary>
		internal Vector2 Center
		{
			get { Vector3 p = transform.position; Vector3 s = transform.lossyScale; return new Vector2(p.x + m_Offset.x * s.x, p.y + m_Offset.y * s.y); }
		}
		/// <summary>The point of the shape nearest to p (p itself when inside).</summary>
		internal virtual Vector2 Closest(Vector2 p) { return Center; }
		/// <summary>The least travel t >= 0 along unit d at which a circle of radius r from o touches the shape.</summary>
		internal virtual float Cast(Vector2 o, Vector2 d, float r) { return CastCircle(o, d, Center, r); }

		internal static float CastCircle(Vector2 o, Vector2 d, Vector2 c, float radius)
		{
			Vector2 m = o - c;
			float cc = Vector2.Dot(m, m) - radius * radius;
			if (cc <= 0f) return 0f;
			float b = Vector2.Dot(m, d), disc = b * b - cc;
			if (b > 0f || disc < 0f) return float.PositiveInfinity;
			return -b - (float)Math.Sqrt(disc);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		[SerializeField] Vector2 m_Size = new Vector2(1f, 1f);

		public Vector2 size { get { return m_Size; } set { m_Size = value; } }

		Vector2 Half { get { Vector2 s = Scale; return new Vector2(m_Size.x * s.x / 2f, m_Size.y * s.y / 2f); } }

		internal override Vector2 Closest(Vector2 p)
		{
			Vector2 c = Center, h = Half;
			return new Vector2(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y));
		}

		internal override float Cast(Vector2 o, Vector2 d, float r)
		{
			if ((Closest(o) - o).sqrMagnitude <= r * r) return 0f;
			Vector2 c = Center, h = Half;
			// the box grown by r: two slabs and four rounded corners
			float t = Math.Min(Slab(o, d, c, new Vector2(h.x + r, h.y)), Slab(o, d, c, new Vector2(h.x, h.y + r)));
			for (int i = 0; i < 4; i++)
				t = Math.Min(t, CastCircle(o, d, c + new Vector2(i % 2 == 0 ? -h.x : h.x, i < 2 ? -h.y : h.y), r));
			return t;
		}

		static float Slab(Vector2 o, Vector2 d, Vector2 c, Vector2 h)
		{
			float tMin = 0f, tMax = float.PositiveInfinity;
			for (int k = 0; k < 2; k++)
			{
				float oo = k == 0 ? o.x : o.y, dd = k == 0 ? d.x : d.y, lo = (k == 0 ? c.x - h.x : c.y - h.y), hi = (k == 0 ? c.x + h.x : c.y + h.y);
				if (Math.Abs(dd) < 1e-9f) { if (oo < lo || oo > hi) return float.PositiveInfinity; continue; }
				float t1 = (lo - oo) / dd, t2 = (hi - oo) / dd;
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			return tMin <= tMax ? tMin : float.PositiveInfinity;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		[SerializeField] float m_Radius = 0.5f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		float WorldRadius { get { Vector2 s = Scale; return m_Radius * Math.Max(s.x, s.y); } }

		internal override Vector2 Closest(Vector2 p)
		{
			Vector2 c = Center, v = p - c;
			float r = WorldRadius;
			return v.sqrMagnitude <= r * r ? p : c + v.normalized * r;
		}

		internal override float Cast(Vector2 o, Vector2 d, float r) { return CastCircle(o, d, Center, WorldRadius + r); }
	}

	public class Rigidbody2D : Component
	{
		[SerializeField] bool m_IsKinematic;
		Vector2 m_Velocity;

		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		/// <summary>Taken as an impulse on a body of mass 1 (there is no simulation step).</summary>
		public void AddForce(Vector2 force) { if (!m_IsKinematic) m_Velocity += force; }
	}

	/// <summary>
	/// Carries only the contact position, while Unity's ContactPoint2D also gives the normal, the
	/// colliders, separation and more.
	/// </summary>
	public struct ContactPoint2D
	{
		internal Vector2 m_Point;
		public Vector2 point { get { return m_Point; } }
	}

	public class Collision2D
	{
		internal Collider2D other;
		internal Vector2[] points = new Vector2[0];

		public Collider2D collider { get { return other; } }
		public GameObject gameObject { get { return other == null ? null : other.gameObject; } }
		public Transform transform { get { return other == null ? null : other.transform; } }
		public ContactPoint2D[] contacts
		{
			get
			{
				ContactPoint2D[] c = new ContactPoint2D[points.Length];
				for (int i = 0; i < c.Length; i++) c[i].m_Point = points[i];
				return c;
			}
		}
	}

	/// <summary>
	/// Unity's RaycastHit2D also reports fraction and rigidbody, which this stub does not have.
	/// </summary>
	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Vector2 centroid { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;

		static List<Collider2D> Colliders(int layerMask)
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
				if (c.isActiveAndEnabled && (layerMask & (1 << c.gameObject.layer)) != 0) list.Add(c);
			return list;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (Collider2D c in Colliders(layerMask))
				if ((c.Closest(point) - point).sqrMagnitude <= radius * radius) hits.Add(c);
			return hits.ToArray();
		}

		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 d = direction.normalized;
			RaycastHit2D hit = new RaycastHit2D();
			float best = float.PositiveInfinity;
			foreach (Collider2D c in Colliders(layerMask))
			{
				float t = c.Cast(origin, d, radius);
				if (t <= distance && t < best) { best = t; hit.collider = c; }
			}
			if (hit.collider == null) return hit;
			hit.distance = best;
			hit.centroid = origin + d * best;
			hit.point = hit.collider.Closest(hit.centroid);
			Vector2 n = (hit.centroid - hit.point).normalized;
			hit.normal = n == Vector2.zero ? d * -1f : n;
			return hit;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return CircleCast(origin, 0f, direction, distance, layerMask);
		}
	}
}
