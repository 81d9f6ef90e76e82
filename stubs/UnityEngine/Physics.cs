// Stand-in for Unity's engine: colliders as boxes that ignore rotation, rays against them, wheels that
// keep their state, and a navigation agent that drives straight. No vehicle physics: forces only
// change the velocities, and nothing moves a rigidbody.
using System;

namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity, centerOfMass;
		internal Vector3 angularVelocity;

		public void AddForce (Vector3 force, ForceMode mode) {
			velocity += Change (force, mode);
		}

		public void AddRelativeForce (Vector3 force, ForceMode mode) {
			AddForce (transform.rotation * force, mode);
		}

		public void AddRelativeTorque (Vector3 torque, ForceMode mode) {
			angularVelocity += Change (transform.rotation * torque, mode);
		}

		/// <summary>
		/// The velocity change, for a mass of 1.
		/// </summary>
		static Vector3 Change (Vector3 force, ForceMode mode) {
			return mode == ForceMode.Impulse ? force : force * Time.deltaTime;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = new Vector3 (1, 1, 1);

		public Bounds bounds { get { return new Bounds (transform.position + center, size); } }
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics {
		/// <summary>
		/// The nearest active box along the ray, skipping boxes that hold the ray's start.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (BoxCollider box in Engine.Live<BoxCollider> ()) {
				Bounds b = box.bounds;
				float enter = 0, exit = nearest;
				bool inside = true;
				for (int i = 0; i < 3; i++) {
					inside &= origin [i] >= b.min [i] && origin [i] <= b.max [i];
					if (Math.Abs (d [i]) < 1e-6f) {
						if (origin [i] < b.min [i] || origin [i] > b.max [i])
							exit = -1;
						continue;
					}
					float t1 = (b.min [i] - origin [i]) / d [i], t2 = (b.max [i] - origin [i]) / d [i];
					enter = Math.Max (enter, Math.Min (t1, t2));
					exit = Math.Min (exit, Math.Max (t1, t2));
				}
				if (inside || enter > exit)
					continue;
				nearest = enter;
				hitInfo.point = origin + d * enter;
				hitInfo.collider = box;
			}
			return hitInfo.collider != null;
		}
	}

	public struct WheelFrictionCurve {
		public float stiffness;
	}

	public struct WheelHit {
		public Vector3 point;
		public Collider collider;
	}

	public class WheelCollider : Collider {
		public float radius, suspensionDistance, rpm, steerAngle, motorTorque, brakeTorque;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;

		/// <summary>
		/// Casts down from the wheel by its radius plus its suspension travel.
		/// </summary>
		public bool GetGroundHit (out WheelHit hit) {
			RaycastHit ground;
			bool found = Physics.Raycast (transform.position, Vector3.down, out ground, radius + suspensionDistance);
			hit = new WheelHit { point = ground.point, collider = ground.collider };
			return found;
		}
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3? destination;

		/// <summary>
		/// Turns the object to face the destination at once; Update then drives straight to it.
		/// </summary>
		public bool SetDestination (Vector3 target) {
			destination = target;
			transform.forward = target - transform.position;
			return true;
		}

		void Update () {
			if (destination.HasValue)
				transform.position = Vector3.MoveTowards (transform.position, destination.Value, speed * Time.deltaTime);
		}
	}
}
