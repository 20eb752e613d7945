// Stand-in for Unity's physics queries (UnityEngine.Ray, RaycastHit, Collider, BoxCollider,
// SphereCollider, MeshCollider, Physics, LayerMask): colliders keep their shapes and
// Physics.Raycast really casts against the enabled colliders of the active scene objects
// (boxes, spheres and mesh triangles, in world space through their transforms).
using System;
using System.Globalization;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		/// <summary>
		/// Internal in this stub, while Unity's Ray constructor is public; both normalize the
		/// direction.
		/// </summary>
		internal Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		internal Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Origin: {0}, Dir: {1}", m_Origin, m_Direction);
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } }
		/// <summary>
		/// Internal in this stub, while Unity's RaycastHit.distance is public; a hit here also
		/// carries no surface normal.
		/// </summary>
		internal float distance { get { return m_Distance; } }
	}

	public class Collider : Component
	{
		private bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;

		// World-space box around the shape.
		public Bounds bounds
		{
			get
			{
				Vector3 min, max;
				LocalBox(out min, out max);
				Transform t = transform;
				Bounds world = new Bounds(t.TransformPoint(min), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					world.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
				}
				return world;
			}
		}

		internal virtual void LocalBox(out Vector3 min, out Vector3 max)
		{
			min = Vector3.zero;
			max = Vector3.zero;
		}

		// Nearest crossing of the ray with the shape, in world space; false if none within maxDistance.
		internal virtual bool Cast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			return false;
		}

		// A ray in the collider's local space, and the factor from local to world distances along it.
		internal Ray ToLocal(Ray ray, out float scale)
		{
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin);
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			scale = d.magnitude;
			return new Ray(o, d);
		}

		internal bool Finish(Ray localRay, float localDistance, float scale, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			if (scale <= 0f)
			{
				return false;
			}
			float worldDistance = localDistance / scale;
			if (localDistance < 0f || worldDistance > maxDistance)
			{
				return false;
			}
			Transform t = transform;
			hit.m_Collider = this;
			hit.m_Point = t.TransformPoint(localRay.GetPoint(localDistance));
			hit.m_Distance = worldDistance;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Added to an object with a mesh, the box takes the mesh's bounds, as Unity sizes a new box collider.
		internal void FitMesh()
		{
			MeshFilter filter = (MeshFilter)gameObject.FindLocal(typeof(MeshFilter));
			if ((object)filter != null && (object)filter.sharedMesh != null)
			{
				center = filter.sharedMesh.bounds.center;
				size = filter.sharedMesh.bounds.size;
			}
		}

		internal override void LocalBox(out Vector3 min, out Vector3 max)
		{
			min = center - size * 0.5f;
			max = center + size * 0.5f;
		}

		internal override bool Cast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			float scale;
			Ray r = ToLocal(ray, out scale);
			Vector3 min = center - size * 0.5f;
			Vector3 max = center + size * 0.5f;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = axis == 0 ? r.origin.x : axis == 1 ? r.origin.y : r.origin.z;
				float d = axis == 0 ? r.direction.x : axis == 1 ? r.direction.y : r.direction.z;
				float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
				float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (Math.Abs(d) < 1E-12f)
				{
					if (o < lo || o > hi)
					{
						hit = default(RaycastHit);
						return false;
					}
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2)
				{
					float tmp = t1;
					t1 = t2;
					t2 = tmp;
				}
				tNear = Math.Max(tNear, t1);
				tFar = Math.Min(tFar, t2);
				if (tNear > tFar)
				{
					hit = default(RaycastHit);
					return false;
				}
			}
			// a ray starting inside the box hits it where it starts
			if (tNear < 0f)
			{
				// Unity's raycasts do not detect a collider whose inside the origin lies in, while
				// this stub reports such a box as hit at distance 0.
				tNear = 0f;
			}
			return Finish(r, tNear, scale, maxDistance, out hit);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void LocalBox(out Vector3 min, out Vector3 max)
		{
			min = center - Vector3.one * radius;
			max = center + Vector3.one * radius;
		}

		internal override bool Cast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			float scale;
			Ray r = ToLocal(ray, out scale);
			Vector3 oc = r.origin - center;
			float b = Vector3.Dot(oc, r.direction);
			float c = oc.sqrMagnitude - radius * radius;
			float disc = b * b - c;
			if (disc < 0f)
			{
				hit = default(RaycastHit);
				return false;
			}
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0f)
			{
				// c <= 0 means the origin lies in or on the sphere, which this stub counts as a
				// hit at distance 0, while Unity's raycasts miss a collider they start inside.
				t = c <= 0f ? 0f : -b + (float)Math.Sqrt(disc);
			}
			return Finish(r, t, scale, maxDistance, out hit);
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override void LocalBox(out Vector3 min, out Vector3 max)
		{
			if ((object)sharedMesh == null)
			{
				base.LocalBox(out min, out max);
				return;
			}
			min = sharedMesh.bounds.min;
			max = sharedMesh.bounds.max;
		}

		internal override bool Cast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			if ((object)sharedMesh == null)
			{
				return false;
			}
			float scale;
			Ray r = ToLocal(ray, out scale);
			Vector3[] v = sharedMesh.vertices;
			int[] tri = sharedMesh.triangles;
			float best = float.PositiveInfinity;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				// Moller-Trumbore, both faces
				Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a;
				// Back faces count here too, while Unity's mesh-collider raycasts skip them unless
				// Physics.queriesHitBackfaces is set.
				Vector3 p = Vector3.Cross(r.direction, e2);
				float det = Vector3.Dot(e1, p);
				if (Math.Abs(det) < 1E-12f)
				{
					continue;
				}
				Vector3 s = r.origin - a;
				float u = Vector3.Dot(s, p) / det;
				if (u < 0f || u > 1f)
				{
					continue;
				}
				Vector3 q = Vector3.Cross(s, e1);
				float w = Vector3.Dot(r.direction, q) / det;
				if (w < 0f || u + w > 1f)
				{
					continue;
				}
				float t = Vector3.Dot(e2, q) / det;
				if (t >= 0f && t < best)
				{
					best = t;
				}
			}
			if (float.IsPositiveInfinity(best))
			{
				return false;
			}
			return Finish(r, best, scale, maxDistance, out hit);
		}
	}

	public static class Physics
	{
		private const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		// The nearest hit among the enabled colliders of active objects whose layer is in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
				{
					continue;
				}
				foreach (Collider c in go.GetComponents<Collider>())
				{
					RaycastHit h;
					if (c.enabled && c.Cast(ray, maxDistance, out h) && (!found || h.distance < hitInfo.distance))
					{
						hitInfo = h;
						found = true;
					}
				}
			}
			return found;
		}
	}

	public struct LayerMask
	{
		private int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		private static readonly List<string> s_Names = new List<string>(new string[]
		{
			"Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null
		});

		// The layers come from the project's settings, which are not here: the built-in names have
		// their Unity numbers, and each other name asked for takes the next free user layer (8..31).
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			int i = s_Names.IndexOf(layerName);
			if (i >= 0)
			{
				return i;
			}
			if (s_Names.Count >= 32)
			{
				return -1;
			}
			// An unknown name becomes a new layer in this stub, while Unity's NameToLayer returns
			// -1 for any name not defined in the project's layers.
			s_Names.Add(layerName);
			return s_Names.Count - 1;
		}
	}
}
