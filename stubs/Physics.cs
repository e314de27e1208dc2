// Stand-in for the Unity engine's physics: every collider is an axis-aligned box centred on its object,
// touching pairs get OnCollisionEnter and OnCollisionExit, and the ground is the plane y = 0.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public Vector3 size = Vector3.one;
		internal Vector3 min { get { return transform.position - size / 2; } }
		internal Vector3 max { get { return transform.position + size / 2; } }
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		/// <summary>Whether the last Move ended on the ground.</summary>
		public bool isGrounded { get; private set; }
		/// <summary>
		/// No gravity is applied, unlike Unity's SimpleMove, which adds it; the vertical part of
		/// the speed is dropped.
		/// </summary>
		public void SimpleMove(Vector3 speed) { Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime); }
		/// <summary>
		/// Other colliders never block the motion here, where Unity's Move stops at them; only the
		/// plane y = 0 stops it.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			p.y = System.Math.Max(p.y, 0);
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>The force added so far; no rigid-body motion is simulated.</summary>
		public Vector3 force;
		public void AddForce(Vector3 f) { force = force + f; }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
		public Transform transform;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
		public static int NameToLayer(string name)
		{
			// An unknown name gets a new layer number, where Unity returns -1.
			if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = 7 + layers.Count;
			return layer;
		}
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> All()
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		public static Collider[] OverlapSphere(Vector3 center, float radius, int layerMask)
		{
			return All().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Vector3.Distance(center, Closest(c, center)) <= radius).ToArray();
		}

		static Vector3 Closest(Collider c, Vector3 p)
		{
			Vector3 lo = c.min, hi = c.max;
			return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
		}

		/// <summary>The nearest box that the ray enters within maxDistance; a box that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			direction = direction.normalized;
			foreach (Collider c in All())
			{
				if (Vector3.Distance(Closest(c, origin), origin) == 0) continue;
				Vector3 min = c.min, max = c.max;
				float enter = 0, leave = maxDistance;
				for (int a = 0; a < 3; a++)
				{
					float lo = (min[a] - origin[a]) / direction[a], hi = (max[a] - origin[a]) / direction[a];
					if (float.IsNaN(lo) || float.IsNaN(hi)) { enter = float.MaxValue; break; }
					enter = System.Math.Max(enter, System.Math.Min(lo, hi));
					leave = System.Math.Min(leave, System.Math.Max(lo, hi));
				}
				if (enter <= leave)
				{
					maxDistance = enter;
					hit.transform = c.transform;
				}
			}
			return hit.transform != null;
		}

		internal static void Collide()
		{
			List<Collider> all = All();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (Touch(all[i], all[j])) now.Add((all[i], all[j]));
			foreach (var pair in now.Except(contacts).ToList()) Send(pair, "OnCollisionEnter");
			foreach (var pair in contacts.Except(now).ToList()) Send(pair, "OnCollisionExit");
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static bool Touch(Collider a, Collider b)
		{
			if (!a.rigidbody && !b.rigidbody || Above(a, b) || Above(b, a)) return false;
			Vector3 alo = a.min, ahi = a.max, blo = b.min, bhi = b.max;
			return alo.x < bhi.x && blo.x < ahi.x && alo.y < bhi.y && blo.y < ahi.y && alo.z < bhi.z && blo.z < ahi.z;
		}

		static bool Above(Collider a, Collider b)
		{
			for (Transform t = b.transform.parent; t != null; t = t.parent)
				if (t == a.transform) return true;
			return false;
		}

		static void Send((Collider a, Collider b) pair, string message)
		{
			Tell(pair.a.gameObject, message, pair.b);
			Tell(pair.b.gameObject, message, pair.a);
		}

		static void Tell(GameObject obj, string message, Collider other)
		{
			if (!obj) return;
			Collision collision = new Collision { collider = other, gameObject = other.gameObject, transform = other.transform };
			foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, message, collision);
		}
	}
}
