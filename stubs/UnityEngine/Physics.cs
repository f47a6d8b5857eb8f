// Stand-in for the engine's physics components: plain bodies and colliders, no contact solving.

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }
	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public float drag;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		// A force acts over one fixed step; an impulse at once.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity = velocity + force * (mode == ForceMode.Impulse ? 1 : Time.fixedDeltaTime) / mass;
		}

		// Torque is not simulated.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	// Counts as a sphere of its radius at its centre, turned with the object.
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal Vector3 WorldCenter { get { return transform.position + transform.rotation * center; } }
	}

	// Only holds bodies up.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal float Top { get { return transform.position.y + center.y + size.y / 2; } }

		internal bool Holds(Vector3 objPosition)
		{
			Vector3 objCenter = transform.position + center;
			return Mathf.Abs(objPosition.x - objCenter.x) <= size.x / 2 && Mathf.Abs(objPosition.z - objCenter.z) <= size.z / 2
				&& objPosition.y > Top - 0.5f;
		}
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
		internal Collision(Collider objOther) { collider = objOther; }
	}
}
