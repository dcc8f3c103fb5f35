/*
 * Stand-in for the game engine (not the engine itself): plain physics. Colliders are their
 * bounding spheres; rigid bodies move by velocity, forces and angular velocity, with no gravity and
 * no bounce. Overlaps that begin raise OnTriggerEnter or OnCollisionEnter; casts skip a collider
 * that they start inside, and objects in the Ignore Raycast layer.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		internal Vector3 force, velocityChange;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public bool isKinematic;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f / mass; break;
				case ForceMode.Acceleration: force += f; break;
				case ForceMode.Impulse: velocityChange += f / mass; break;
				default: velocityChange += f; break;
			}
		}
	}

	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>The local centre and radius of the bounding sphere, before scale.</summary>
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalExtents { get { return Vector3.one * 0.5f; } }
		internal virtual float Radius
		{
			get { return Vector3.Scale(LocalExtents, Abs(transform.lossyScale)).magnitude; }
		}
		internal Vector3 Center { get { return transform.TransformPoint(LocalCenter); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

		/// <summary>
		/// The bounds here are the cube around the bounding sphere. They come out larger than
		/// Unity's bounds, which are the world-space box around the collider's actual shape.
		/// </summary>
		public Bounds bounds { get { float r = Radius; return new Bounds(Center, Vector3.one * 2f * r); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override float Radius
		{
			get { Vector3 s = Abs(transform.lossyScale); return radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalExtents { get { return size * 0.5f; } }
	}

	public class MeshCollider : Collider
	{
		Mesh _mesh;
		public Mesh sharedMesh
		{
			get
			{
				if (_mesh == null && GetComponent<MeshFilter>() != null) return GetComponent<MeshFilter>().sharedMesh;
				return _mesh;
			}
			set { _mesh = value; }
		}
		public bool convex;
		internal override Vector3 LocalCenter { get { return sharedMesh != null ? sharedMesh.bounds.center : Vector3.zero; } }
		internal override Vector3 LocalExtents { get { return sharedMesh != null ? sharedMesh.bounds.extents : Vector3.one * 0.5f; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>Casts pass over objects in this layer, as the engine's default mask does.</summary>
		public const int IgnoreRaycastLayer = 2;
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders()
		{
			return Scene.FindComponents(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToArray();
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Scene.FindComponents(typeof(Rigidbody)).Cast<Rigidbody>().ToArray())
			{
				if (rb.isKinematic) { rb.force = rb.velocityChange = Vector3.zero; continue; }
				rb.velocity += rb.force * dt + rb.velocityChange;
				rb.force = rb.velocityChange = Vector3.zero;
				if (rb.drag > 0f) rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
				rb.transform.position += rb.velocity * dt;
				float w = rb.angularVelocity.magnitude;
				// The spin keeps its full rate forever, because this stub has no angular drag.
				// Unity's rigid bodies slow their spin by angularDrag, which is 0.05 by default.
				if (w > 0f) rb.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
			}

			Collider[] all = Colliders();
			var spheres = all.ToDictionary(c => c, c => (center: c.Center, radius: c.Radius, body: c.attachedRigidbody));
			var now = new HashSet<(Collider, Collider)>();
			var began = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					var a = spheres[all[i]];
					var b = spheres[all[j]];
					// Only pairs where both colliders have no body are skipped. So two kinematic
					// bodies that touch without a trigger still get OnCollisionEnter, and so do a
					// kinematic body and a static collider. Unity sends no collision message for
					// those pairs.
					if ((a.body == null && b.body == null) || a.body == b.body) continue;
					float r = a.radius + b.radius;
					if ((a.center - b.center).sqrMagnitude >= r * r) continue;
					var pair = (all[i], all[j]);
					now.Add(pair);
					if (!contacts.Contains(pair)) began.Add(pair);
				}
			// Only OnTriggerStay, OnTriggerEnter and OnCollisionEnter are sent. A pair that stops
			// overlapping just drops out of contacts, with no OnTriggerExit or OnCollisionExit,
			// and solids that stay touching get no OnCollisionStay. Unity sends all three of
			// these.
			foreach (var (a, b) in now)
				if ((a.isTrigger || b.isTrigger) && contacts.Contains((a, b)))
				{
					Send(a, "OnTriggerStay", b);
					Send(b, "OnTriggerStay", a);
				}
			contacts.Clear();
			contacts.UnionWith(now);
			foreach (var (a, b) in began)
			{
				if (a.destroyed || b.destroyed) continue;
				if (a.isTrigger || b.isTrigger)
				{
					Send(a, "OnTriggerEnter", b);
					Send(b, "OnTriggerEnter", a);
				}
				else
				{
					Vector3 va = spheres[a].body != null ? spheres[a].body.velocity : Vector3.zero;
					Vector3 vb = spheres[b].body != null ? spheres[b].body.velocity : Vector3.zero;
					Send(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = vb - va });
					Send(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = va - vb });
				}
			}
		}

		/// <summary>Sends a contact message to the collider's object, and to its rigid body's object if that is another.</summary>
		static void Send(Collider self, string message, object arg)
		{
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return SphereCast(origin, 0f, direction, out hitInfo, Mathf.Infinity);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return SphereCast(origin, 0f, direction, out hitInfo, maxDistance);
		}

		/// <summary>The nearest collider that a sphere moved along the direction touches.</summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = Mathf.Infinity;
			foreach (Collider c in Colliders())
			{
				if (c.gameObject.layer == IgnoreRaycastLayer) continue;
				Vector3 center = c.Center;
				float cr = c.Radius, r = cr + radius;
				Vector3 oc = center - origin;
				if (oc.sqrMagnitude < r * r) continue;
				float t = Vector3.Dot(oc, d);
				float d2 = oc.sqrMagnitude - t * t;
				if (t < 0f || d2 > r * r) continue;
				float hit = t - Mathf.Sqrt(r * r - d2);
				if (hit > maxDistance || hit >= best) continue;
				best = hit;
				Vector3 normal = (origin + d * hit - center).normalized;
				hitInfo = new RaycastHit { collider = c, distance = hit, normal = normal, point = center + normal * cr };
			}
			return hitInfo.collider != null;
		}
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo)
		{
			return SphereCast(origin, radius, direction, out hitInfo, Mathf.Infinity);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c => { float r = c.Radius + radius; return (c.Center - position).sqrMagnitude < r * r; }).ToArray();
		}
	}
}
