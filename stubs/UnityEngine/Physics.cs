// Stand-in for the Unity engine (the host, not rebuilt): colliders as axis-aligned boxes, rays and
// overlaps; nothing falls and nothing is pushed apart.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => min + size;

		internal bool Overlaps(BoxCollider other)
		{
			for (int i = 0; i < 3; i++)
				if (min[i] >= other.max[i] || max[i] <= other.min[i])
					return false;
			return true;
		}

		// Distance along a unit ray to the box, or -1 when it misses or the origin is inside.
		internal float Hit(Vector3 origin, Vector3 direction)
		{
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near > 0 && near <= far ? near : -1;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 centerOfMass;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			foreach (var box in Engine.Live().OfType<BoxCollider>().Where(c => c.enabled && (layerMask >> c.gameObject.layer & 1) != 0)) {
				float distance = box.Hit(origin, direction.normalized);
				if (distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance, -1);
	}
}
