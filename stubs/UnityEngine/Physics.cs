// Stand-in for the Unity engine's physics (not Unity's code): box colliders, a character
// controller that moves axis by axis and stops at solid boxes, falling rigidbodies, and trigger
// enter events. World boxes are the axis-aligned bounds of the rotated boxes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual void Bounds(Vector3 position, out Vector3 min, out Vector3 max) { min = max = position; }

		internal void Bounds(out Vector3 min, out Vector3 max) { Bounds(transform.position, out min, out max); }

		internal bool Usable { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override void Bounds(Vector3 position, out Vector3 min, out Vector3 max)
		{
			Quaternion r = transform.rotation;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) / 2;
				Vector3 p = position + r * corner;
				for (int a = 0; a < 3; a++)
				{
					min[a] = Mathf.Min(min[a], p[a]);
					max[a] = Mathf.Max(max[a], p[a]);
				}
			}
		}
	}

	/// <summary>An upright box of the given radius and height, its feet at the transform's position.</summary>
	public sealed class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public bool isGrounded { get; private set; }

		internal override void Bounds(Vector3 position, out Vector3 min, out Vector3 max)
		{
			min = position - new Vector3(radius, 0, radius);
			max = position + new Vector3(radius, height, radius);
		}

		public void Move(Vector3 motion)
		{
			Vector3 pos = transform.position;
			List<Collider> solids = new List<Collider>(Physics.Solids(this));
			foreach (int axis in new[] { 1, 0, 2 })
			{
				if (motion[axis] == 0) continue;
				Vector3 amin, amax;
				Bounds(pos, out amin, out amax);
				pos[axis] += motion[axis];
				foreach (Collider solid in solids)
				{
					Vector3 smin, smax, bmin, bmax;
					solid.Bounds(out smin, out smax);
					Bounds(pos, out bmin, out bmax);
					if (Physics.Overlap(amin, amax, smin, smax) || !Physics.Overlap(bmin, bmax, smin, smax)) continue;
					pos[axis] = motion[axis] > 0 ? smin[axis] - (bmax[axis] - pos[axis]) : smax[axis] + (pos[axis] - bmin[axis]);
				}
			}
			transform.position = pos;
			isGrounded = Physics.Touching(this, solids, pos - new Vector3(0, 0.05f, 0));
		}
	}

	public sealed class Rigidbody : Component
	{
		public bool isKinematic;
		internal Vector3 velocity;

		/// <summary>
		/// Mass is not applied, so this acts like Unity's default force mode on a body of mass 1.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
		/// <summary>
		/// Empty here, since bodies in this stub never sleep; in Unity it wakes a sleeping body.
		/// </summary>
		public void WakeUp() { }
	}

	public static class Physics
	{
		internal static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static Dictionary<Component, HashSet<Collider>> inside = new Dictionary<Component, HashSet<Collider>>();

		/// <summary>The triggers that a controller or body stood in at the last physics step.</summary>
		internal static IEnumerable<Collider> Inside(Component mover)
		{
			HashSet<Collider> set;
			return inside.TryGetValue(mover, out set) ? set : new HashSet<Collider>();
		}

		internal static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			const float skin = 1e-3f;
			for (int a = 0; a < 3; a++)
				if (amin[a] >= bmax[a] - skin || amax[a] <= bmin[a] + skin) return false;
			return true;
		}

		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Collider col && col.Usable) yield return col;
		}

		internal static IEnumerable<Collider> Solids(Collider mover)
		{
			foreach (Collider c in Colliders())
				if (!c.isTrigger && c.gameObject != mover.gameObject && !(c is CharacterController)) yield return c;
		}

		internal static bool Touching(Collider mover, List<Collider> solids, Vector3 position)
		{
			Vector3 amin, amax, bmin, bmax;
			mover.Bounds(position, out amin, out amax);
			foreach (Collider c in solids)
			{
				c.Bounds(out bmin, out bmax);
				if (Overlap(amin, amax, bmin, bmax)) return true;
			}
			return false;
		}

		/// <summary>Moves falling bodies, then sends OnTriggerEnter to both sides of each overlap that begins.</summary>
		internal static void Step()
		{
			List<Collider> all = new List<Collider>(Colliders());
			Dictionary<Component, HashSet<Collider>> now = new Dictionary<Component, HashSet<Collider>>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody body = go.GetComponent<Rigidbody>();
				Collider mover = go.GetComponent<CharacterController>();
				if (body != null && !body.isKinematic)
				{
					body.velocity += gravity * Time.deltaTime;
					// The body moves through solid colliders here, because this stub never
					// resolves its contacts; Unity would stop it on them.
					go.transform.position += body.velocity * Time.deltaTime;
					mover = go.GetComponent<Collider>();
				}
				else if (mover == null || !mover.Usable) continue;
				if (mover == null) continue;
				Component key = (Component)body ?? mover;
				HashSet<Collider> set = now[key] = new HashSet<Collider>();
				HashSet<Collider> before;
				inside.TryGetValue(key, out before);
				Vector3 amin, amax, bmin, bmax;
				mover.Bounds(out amin, out amax);
				foreach (Collider trigger in all)
				{
					if (!trigger.isTrigger || trigger.gameObject == go || !trigger.Usable) continue;
					trigger.Bounds(out bmin, out bmax);
					if (!Overlap(amin, amax, bmin, bmax)) continue;
					set.Add(trigger);
					if (before != null && before.Contains(trigger)) continue;
					// Only OnTriggerEnter is ever sent; this stub has no OnTriggerStay,
					// OnTriggerExit or collision messages, which Unity sends.
					Engine.Send(trigger.gameObject, "OnTriggerEnter", mover);
					if (go.activeInHierarchy) Engine.Send(go, "OnTriggerEnter", trigger);
				}
			}
			inside = now;
		}
	}

	public static class LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player" };

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(builtIn, layerName); }
	}
}
