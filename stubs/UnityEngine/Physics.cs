// Stand-in for Unity's engine: 2D bodies and trigger boxes, the 3D body's velocities, and the camera.
namespace UnityEngine
{
	/// <summary>Moves its object by its velocity each frame (the player loop's physics step).</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	public class Collider2D : Behaviour
	{
		internal virtual bool Overlaps(Collider2D other) { return false; }
	}

	/// <summary>A trigger box, axis-aligned in world space; overlaps raise OnTriggerEnter2D, then OnTriggerStay2D.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal override bool Overlaps(Collider2D other)
		{
			var box = other as BoxCollider2D;
			if (box == null) return false;
			Vector3 a = transform.TransformPoint(offset), b = box.transform.TransformPoint(box.offset);
			Vector3 sa = transform.lossyScale, sb = box.transform.lossyScale;
			return Mathf.Abs(a.x - b.x) * 2 < Mathf.Abs(size.x * sa.x) + Mathf.Abs(box.size.x * sb.x)
				&& Mathf.Abs(a.y - b.y) * 2 < Mathf.Abs(size.y * sa.y) + Mathf.Abs(box.size.y * sb.y);
		}
	}

	/// <summary>One world unit is a screen pixel; the camera's position is the screen's centre.</summary>
	public class Camera : Behaviour
	{
		public static Camera current;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
					if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			Vector3 eye = cam.transform.position;
			return new Vector2(worldPoint.x - eye.x + Screen.width / 2f, worldPoint.y - eye.y + Screen.height / 2f);
		}
	}
}
