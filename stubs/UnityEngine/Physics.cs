// Stand-in for Unity's physics, plainly: colliders are axis-aligned boxes (BoxCollider center/size
// times scale, any other collider a unit box), Raycast hits the nearest one on the ray, overlapping
// bounds send trigger and collision messages, a non-kinematic Rigidbody with gravity falls and comes to
// rest on the top of the first solid collider below it (no bouncing, friction or sideways contact).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size))); } }
	}

	public class SphereCollider : Collider {}
	public class CapsuleCollider : Collider {}
	public class MeshCollider : Collider {}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		bool kinematic;
		public float mass = 1;

		// A kinematic body has no velocity of its own, and forces do not move it.
		public bool isKinematic { get { return kinematic; } set { kinematic = value; if (value) velocity = Vector3.zero; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) {
			if (kinematic) return;
			// Acceleration falls through to the last branch and adds the whole force to velocity,
			// as VelocityChange does; Unity scales Acceleration by fixedDeltaTime and ignores
			// mass.
			if (mode == ForceMode.Force) velocity += force / mass * Time.fixedDeltaTime;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
		/// <summary>
		/// The position is ignored, so no spin is added; Unity also adds torque from the position's
		/// offset to the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
	}

	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	public class CharacterController : Collider {
		public Vector3 velocity;

		/// <summary>
		/// This moves the full motion through any collider and always returns None; Unity's Move
		/// stops and slides along solid colliders and reports which sides touched.
		/// </summary>
		public CollisionFlags Move(Vector3 motion) {
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			foreach (var other in Physics.Live().Where(c => c.gameObject != gameObject && !c.isTrigger && c.bounds.Intersects(bounds)).ToList()) {
				var hit = new ControllerColliderHit { collider = other, controller = this, moveDirection = motion.normalized, point = other.bounds.center };
				foreach (var mb in GetComponents<MonoBehaviour>()) PlayerLoop.Send(mb, "OnControllerColliderHit", hit);
			}
			return CollisionFlags.None;
		}
	}

	public enum CollisionFlags { None }

	public class ControllerColliderHit {
		public Collider collider;
		public CharacterController controller;
		public Vector3 moveDirection, point;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static IEnumerable<Collider> Live() {
			return GameObject.all.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			foreach (var c in Live().ToList()) {
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0, far = float.PositiveInfinity;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++) {
					if (Math.Abs(dir[i]) < 1e-8f) { miss = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
					float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss || near > best) continue;
				best = near;
				hit = new RaycastHit { collider = c, point = origin + dir * near, distance = near };
			}
			return hit.collider != null;
		}

		internal static void Step(float dt) {
			List<Collider> solid = null; // found once per step, when a body first falls
			foreach (var body in GameObject.all.SelectMany(g => g.components.OfType<Rigidbody>()).Where(r => !r.isKinematic && r.gameObject.activeInHierarchy).ToList()) {
				if (body.useGravity) body.velocity += gravity * dt;
				Collider own = body.GetComponent<Collider>();
				Func<Bounds> box = () => own != null && own.live ? own.bounds : new Bounds(body.transform.position, Vector3.zero);
				float bottom = box().min.y;
				body.transform.position += body.velocity * dt;
				if (body.velocity.y >= 0) continue;
				// Lands on the highest solid top that its bottom went past in this step.
				Bounds now = box();
				solid = solid ?? Live().Where(c => !c.isTrigger).ToList();
				var below = solid.Where(c => !c.transform.IsChildOf(body.transform)).Select(c => c.bounds)
					.Where(b => b.max.y <= bottom + 0.01f && b.max.y >= now.min.y && b.min.x <= now.max.x && b.max.x >= now.min.x && b.min.z <= now.max.z && b.max.z >= now.min.z).ToList();
				if (below.Count == 0) continue;
				body.transform.position += new Vector3(0, below.Max(b => b.max.y) - 0.001f - now.min.y, 0);
				body.velocity.y = 0;
			}
		}

		internal static void Messages() {
			var live = Live().ToList();
			var boxes = live.Select(c => c.bounds).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					if (a.gameObject == b.gameObject || !boxes[i].Intersects(boxes[j])) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Trigger pairs get messages even when neither collider has a Rigidbody; in
					// Unity a trigger message needs a Rigidbody or CharacterController on one of
					// the two.
					if (!trigger && a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					now.Add((a, b));
					bool was = touching.Contains((a, b)) || touching.Contains((b, a));
					if (trigger) Both(a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
					else if (!was) {
						Tell(a, "OnCollisionEnter", new Collision { collider = b });
						Tell(b, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			// Only triggers get an exit message; solid contacts get OnCollisionEnter once and,
			// unlike Unity, no OnCollisionStay or OnCollisionExit.
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && a.live && b.live && (a.isTrigger || b.isTrigger)) Both(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Both(Collider a, Collider b, string message) {
			Tell(a, message, b);
			Tell(b, message, a);
		}

		static void Tell(Collider to, string message, object arg) {
			foreach (var mb in to.gameObject.GetComponents<MonoBehaviour>()) if (!to.destroyed && to.gameObject.activeInHierarchy) PlayerLoop.Send(mb, message, arg);
		}

		internal static void Reset() { touching.Clear(); }
	}
}
