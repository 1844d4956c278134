// Stand-in for Unity's physics and camera (Physics, Collider, Rigidbody, HingeJoint, Collision,
// Camera): no solver. A collider is a box around its object, raycasts really test those boxes,
// contacts come from the host, AddForce changes velocity and a motor turns its hinge.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The distance along the ray to this box, or -1; a ray that starts inside does not hit it.
		internal float Hit(Vector3 origin, Vector3 direction)
		{
			// The box stays axis-aligned in world space, with no rotation or scale from the
			// object, unlike a Unity BoxCollider.
			Vector3 mid = transform.position + center;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] lo = { mid.x - size.x / 2, mid.y - size.y / 2, mid.z - size.z / 2 };
			float[] hi = { mid.x + size.x / 2, mid.y + size.y / 2, mid.z + size.z / 2 };
			float near = 0, far = float.MaxValue;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				if (o[i] < lo[i] || o[i] > hi[i]) inside = false;
				if (Math.Abs(d[i]) < 1e-7f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return inside || near > far ? -1 : near;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			bool found = false;
			foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0))
				foreach (Collider c in go.GetComponents<Collider>().Where(c => c.enabled))
				{
					float distance = c.Hit(origin, direction);
					if (distance < 0 || distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
					found = true;
					hitInfo = new RaycastHit { collider = c, distance = distance, point = origin + direction * distance };
				}
			return found;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore) { Engine.ignored.Add((collider1, collider2)); Engine.ignored.Add((collider2, collider1)); }
			else { Engine.ignored.Remove((collider1, collider2)); Engine.ignored.Remove((collider2, collider1)); }
		}

		public static bool GetIgnoreCollision(Collider collider1, Collider collider2) { return Engine.ignored.Contains((collider1, collider2)); }
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Vector3 relativeVelocity { get; private set; }
		public Vector3 impactForceSum { get { return relativeVelocity; } }
		internal Collision(GameObject other, Vector3 relative) { gameObject = other; relativeVelocity = relative; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public void AddForce(Vector3 force) { velocity = velocity + force * (Time.fixedDeltaTime / mass); }
	}

	public struct JointMotor
	{
		public float targetVelocity, force;
	}

	public struct SoftJointLimit
	{
		public float limit;
	}

	public class HingeJoint : Component
	{
		public bool useMotor;
		public JointMotor motor;
		public float angle { get; internal set; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
		public int pixelWidth = 800, pixelHeight = 600;
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }

		public static Camera main
		{
			get { return Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float x = (2 * position.x / pixelWidth - 1) * tan * pixelWidth / pixelHeight;
			float y = (2 * position.y / pixelHeight - 1) * tan;
			// The ray starts at the camera's own position, where Unity starts it on the near clip
			// plane; nearClipPlane is not read here.
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}
}
