// Stand-in for the Unity engine: an orthographic Camera looking at the floor plane z = 0, rays, and Physics.Raycast hitting that plane.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		/// <summary>
		/// Setting aspect does nothing here, unlike Unity, where it overrides the ratio taken from
		/// the screen.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
		public Color backgroundColor { get; set; }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float unit = orthographicSize / (Screen.height / 2f);
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(new Vector3(p.x, p.y, 0f));
			return new Ray(w, new Vector3(0f, 0f, w.z > 0f ? -1f : 1f));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>
		/// Any ray that reaches the plane z = 0 ahead of its origin counts as a hit here; Unity's
		/// Physics.Raycast hits only colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			if (ray.direction.z == 0f) return false;
			float t = -ray.origin.z / ray.direction.z;
			if (t < 0f) return false;
			Vector3 p = ray.GetPoint(t);
			hit.point = new Vector3(p.x, p.y, 0f);
			return true;
		}
	}
}
