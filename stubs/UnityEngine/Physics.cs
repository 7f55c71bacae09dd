// Stand-in for Unity's physics: box and sphere colliders in world space (scale included, boxes kept
// axis-aligned), raycasts against them, and trigger messages for overlapping pairs with a trigger, where one of the
// two has a Rigidbody (on its object or a parent) and the layer collision matrix lets their layers meet.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>();
		public int value;
		public static int NameToLayer(string layerName)
		{
			int layer;
			// An unknown name gets the next free layer from 8 upward in this stub, while Unity
			// returns -1 for a layer name that is not defined.
			if (!s_Layers.TryGetValue(layerName, out layer)) s_Layers[layerName] = layer = 8 + s_Layers.Count;
			return layer;
		}
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// useGravity is only stored in this stub and nothing moves, while a Unity Rigidbody falls
		/// under gravity when it is set.
		/// </summary>
		public bool useGravity = true;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal abstract bool Overlaps(Collider other);
		internal abstract float Hit(Ray ray);
		// World-space shape, worked out once per query or step.
		internal Vector3 WorldCenter, m_Extents;
		internal virtual void Cache()
		{
			Vector3 s = transform.lossyScale;
			WorldCenter = transform.position + transform.rotation * Vector3.Scale(s, center);
			m_Extents = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
		internal bool Live { get { return !m_Destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 HalfExtents { get { return Vector3.Scale(m_Extents, size) * 0.5f; } }
		internal Vector3 Closest(Vector3 p)
		{
			Vector3 c = WorldCenter, h = HalfExtents;
			return new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
		}
		internal override bool Overlaps(Collider other)
		{
			BoxCollider b = other as BoxCollider;
			if (b == null) return other.Overlaps(this);
			Vector3 d = WorldCenter - b.WorldCenter, h = HalfExtents + b.HalfExtents;
			return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
		}
		internal override float Hit(Ray ray)
		{
			Vector3 c = WorldCenter, h = HalfExtents;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near > far || far < 0 ? -1 : Math.Max(near, 0);
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal float WorldRadius { get { return radius * Math.Max(m_Extents.x, Math.Max(m_Extents.y, m_Extents.z)); } }
		internal override bool Overlaps(Collider other)
		{
			SphereCollider s = other as SphereCollider;
			if (s != null) return Vector3.Distance(WorldCenter, s.WorldCenter) <= WorldRadius + s.WorldRadius;
			return Vector3.Distance(WorldCenter, ((BoxCollider)other).Closest(WorldCenter)) <= WorldRadius;
		}
		internal override float Hit(Ray ray)
		{
			Vector3 d = ray.direction.Normalized, oc = ray.origin - WorldCenter;
			float b = Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - WorldRadius * WorldRadius, disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0) t = -b + (float)Math.Sqrt(disc);
			return t < 0 ? -1 : (c < 0 ? 0 : t);
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
		static readonly HashSet<(int, int)> s_IgnoredLayers = new HashSet<(int, int)>();

		/// <summary>The layer collision matrix, a project setting: colliders of these two layers never meet.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			s_IgnoredLayers.Add((layer1, layer2));
			s_IgnoredLayers.Add((layer2, layer1));
		}

		static bool HasBody(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null) return true;
			return false;
		}

		static bool Meet(Collider a, Collider b)
		{
			return (a.isTrigger || b.isTrigger) && a.m_GameObject != b.m_GameObject
				&& !s_IgnoredLayers.Contains((a.gameObject.layer, b.gameObject.layer)) && a.Overlaps(b);
		}

		static Collider[] All()
		{
			Collider[] all = Engine.Objects.SelectMany(g => g.m_Components.OfType<Collider>()).Where(c => c.Live).ToArray();
			foreach (Collider c in all) c.Cache();
			return all;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			Vector3 dir = ray.direction.Normalized;
			foreach (Collider c in All())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Hit(new Ray { origin = ray.origin, direction = dir });
				// A ray that starts inside a collider hits it at distance 0 in this stub, while
				// Unity's raycasts do not detect a collider that contains their origin.
				if (t < 0 || t > distance || t >= best) continue;
				best = t;
				hitInfo.collider = c;
				hitInfo.point = ray.origin + dir * t;
			}
			return hitInfo.collider != null;
		}

		internal static void Reset() { s_Touching.Clear(); }

		/// <summary>One fixed step: OnTriggerEnter, OnTriggerStay and OnTriggerExit on both objects' scripts.</summary>
		internal static void Step()
		{
			Collider[] all = All();
			bool[] body = all.Select(HasBody).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((body[i] || body[j]) && Meet(all[i], all[j])) now.Add((all[i], all[j]));
			foreach ((Collider, Collider) pair in now) Message(pair, s_Touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider, Collider) pair in s_Touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToArray()) Message(pair, "OnTriggerExit");
			s_Touching = now;
		}

		static void Message((Collider, Collider) pair, string message)
		{
			Send(pair.Item1, pair.Item2, message);
			Send(pair.Item2, pair.Item1, message);
		}

		static void Send(Collider to, Collider other, string message)
		{
			// an object a script has destroyed in this step takes no further part in it
			if (!to.Live || !other.Live || Engine.s_PendingDestroy.Contains(to.gameObject) || Engine.s_PendingDestroy.Contains(other.gameObject)) return;
			// Disabled scripts get no trigger message in this stub, while Unity sends trigger
			// events to disabled MonoBehaviours too.
			foreach (MonoBehaviour b in to.gameObject.m_Components.OfType<MonoBehaviour>().ToArray())
				if (b.enabled && b.m_Awoken) Engine.Call(b, Engine.Method(b.GetType(), message, typeof(Collider)), other);
		}
	}
}
