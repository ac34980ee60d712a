// Stand-in for the Unity engine's physics: colliders, rigidbodies, raycasts and contact messages.
// No solver: a body moves by its velocity each frame, without gravity or collision response, and only
// sphere colliders have a shape.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public enum RigidbodyConstraints { None = 0, FreezePosition = 1, FreezeRotation = 2, FreezeAll = 3 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal Vector3 worldCenter => transform.position + center;
	}

	/// <summary>Has no shape here: it touches nothing.</summary>
	public class MeshCollider : Collider
	{
	}

	public class Collision
	{
		public Collision(Collider other) { collider = other; }

		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Time.deltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		/// <summary>
		/// A force away from the blast, fading to nothing at explosionRadius; upwardsModifier lifts the push
		/// as if the blast were that far below its position.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 away = transform.position - explosionPosition;
			float falloff = explosionRadius > 0 ? 1 - away.magnitude / explosionRadius : 1;
			if (falloff <= 0) return;
			AddForce((away + new Vector3(0, upwardsModifier, 0)).normalized * (explosionForce * falloff));
		}
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<SphereCollider> Spheres() => Scene.objects.Where(g => g.Live)
			.SelectMany(g => g.components.OfType<SphereCollider>()).Where(c => c.enabled);

		/// <summary>The nearest enabled sphere collider that the ray passes through within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float best = maxDistance;
			foreach (SphereCollider sphere in Spheres())
			{
				Vector3 toCenter = sphere.worldCenter - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction);
				Vector3 offAxis = toCenter - ray.direction * along;
				float inside = sphere.radius * sphere.radius - Vector3.Dot(offAxis, offAxis);
				if (inside < 0) continue;
				float distance = along - (float)Math.Sqrt(inside);
				if (distance < 0) distance = along + (float)Math.Sqrt(inside);
				if (distance < 0 || distance > best) continue;
				best = distance;
				hitInfo = new RaycastHit { collider = sphere, point = ray.origin + ray.direction * distance, distance = distance };
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// One frame: free bodies move by velocity; sphere pairs that begin to overlap, one of them with a
		/// body, get OnCollisionEnter, or OnTriggerEnter where either is a trigger.
		/// </summary>
		internal static void Step()
		{
			foreach (Rigidbody body in Scene.objects.Where(g => g.Live).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if ((body.constraints & RigidbodyConstraints.FreezePosition) == 0) body.transform.position += body.velocity * Time.deltaTime;
			}
			List<SphereCollider> spheres = Spheres().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < spheres.Count; i++)
			{
				for (int j = i + 1; j < spheres.Count; j++)
				{
					SphereCollider a = spheres[i], b = spheres[j];
					if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null)) continue;
					if (Vector3.Distance(a.worldCenter, b.worldCenter) >= a.radius + b.radius) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) Contact(a, b);
				}
			}
			touching = now;
		}

		static void Contact(Collider a, Collider b)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			foreach (var (self, other) in new[] { (a, b), (b, a) })
			{
				foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (trigger) script.Call("OnTriggerEnter", other);
					else script.Call("OnCollisionEnter", new Collision(other));
				}
			}
		}

		internal static void Reset() => touching.Clear();
	}
}
