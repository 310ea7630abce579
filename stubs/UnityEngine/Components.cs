// Stand-in for the Unity engine's built-in components (camera, colliders and ray tests, bodies,
// sound, particles, renderers, text): only what the game's scripts call. Bodies are not simulated;
// the host sends contacts to the scripts as the physics would.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Camera : Behaviour {
		public float orthographicSize = 5f;

		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main {
			get {
				GameObject g = Host.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>An orthographic camera looking along +z: the ray starts on its plane.</summary>
		public Ray ScreenPointToRay (Vector3 p) {
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Ray(new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * w, c.y + (p.y / Screen.height * 2f - 1f) * h, c.z), new Vector3(0f, 0f, 1f));
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(((p.x - c.x) / w + 1f) / 2f * Screen.width, ((p.y - c.y) / h + 1f) / 2f * Screen.height, p.z - c.z);
		}
	}

	/// <summary>A box as big as its transform's world scale around its position.</summary>
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public sealed class BoxCollider : Collider {
	}

	public sealed class CapsuleCollider : Collider {
		public float radius = 0.5f;
	}

	public sealed class Collision {
		public Collider collider;

		public Collision (Collider collider) {
			this.collider = collider;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}

	public static class Physics {
		/// <summary>The nearest active collider whose box the ray enters within distance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit { distance = distance };
			foreach (Collider c in Colliders()) {
				Vector3 center = c.transform.position, size = c.transform.lossyScale;
				float near = 0f, far = hit.distance;
				if (Slab(ray.origin.x, ray.direction.x, center.x, size.x, ref near, ref far)
					&& Slab(ray.origin.y, ray.direction.y, center.y, size.y, ref near, ref far)
					&& Slab(ray.origin.z, ray.direction.z, center.z, size.z, ref near, ref far)
					&& (hit.collider == null || near < hit.distance)) {
					hit = new RaycastHit { collider = c, distance = near };
				}
			}
			return hit.collider != null;
		}

		static bool Slab (float origin, float direction, float center, float size, ref float near, ref float far) {
			float low = center - Math.Abs(size) / 2f, high = center + Math.Abs(size) / 2f;
			if (Math.Abs(direction) < 1e-6f) {
				return origin >= low && origin <= high;
			}
			float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Colliders().FindAll(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}

		static List<Collider> Colliders () {
			return new List<Collider>((Collider[])Object.FindObjectsOfType(typeof(Collider))).FindAll(c => c.enabled);
		}
	}

	/// <summary>Holds the body's state; forces change its velocity as one 0.02 s physics step would.</summary>
	public sealed class Rigidbody : Component {
		public bool isKinematic;
		public float mass = 1f;
		public Vector3 velocity, angularVelocity, centerOfMass;
		bool awake;

		public void AddTorque (Vector3 torque) {
			angularVelocity = angularVelocity + torque * (0.02f / mass);
		}

		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
			Vector3 d = transform.position - explosionPosition;
			float falloff = 1f - d.magnitude / explosionRadius;
			if (falloff > 0f && !isKinematic) {
				velocity = velocity + d.normalized * (explosionForce * falloff * 0.02f / mass);
			}
		}

		public bool IsSleeping () {
			return !awake && velocity == Vector3.zero && angularVelocity == Vector3.zero;
		}

		public void WakeUp () {
			awake = true;
		}
	}

	public sealed class AudioClip : Object {
		public float length;

		public AudioClip (string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>A played clip counts as playing for its length in real time, or until stopped when it loops.</summary>
	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		double startedAt;

		public bool isPlaying { get { return playing && clip != null && (loop || Host.realTime - startedAt < clip.length); } }

		public void Play () {
			playing = true;
			startedAt = Host.realTime;
		}

		public void Pause () {
			playing = false;
		}

		public void Stop () {
			playing = false;
		}
	}

	public sealed class ParticleSystem : Component {
		public bool enableEmission = true;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		/// <summary>No particles are simulated, so there are none to remove.</summary>
		public void Clear () {
		}
	}

	public sealed class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material own;

		public Material material { get { return own ?? (own = new Material()); } }

		internal override void Copied () {
			own = own == null ? null : new Material { color = own.color };
		}
	}

	public sealed class MeshRenderer : Renderer {
	}

	public sealed class TextMesh : Component {
		public string text;
	}
}
