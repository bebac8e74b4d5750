// Stand-in for the Unity engine: Camera (orthographic projection on a 640x960 screen) and Physics (hits the host's pointer object)
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.SceneObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					foreach (Component c in go.m_components) if (c is Camera cam && !cam.m_destroyed && cam.enabled) return cam;
				}
				return null;
			}
		}

		/// <summary>
		/// Every projection here is orthographic, unlike Unity, which projects in perspective when
		/// the camera is not orthographic.
		/// </summary>
		float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }
		// screen (pixels, z = distance in front) -> world, orthographic, around the camera's position and rotation
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			float u = UnitsPerPixel;
			Vector3 local = new Vector3((p.x - r.x - r.width / 2f) * u, (p.y - r.y - r.height / 2f) * u, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Rect r = pixelRect;
			float u = UnitsPerPixel;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			return new Vector3(local.x / u + r.x + r.width / 2f, local.y / u + r.y + r.height / 2f, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>The host's pointer object is what lies under the finger: the ray hits it when its layer is in the mask.</summary>
		internal static bool PointerHit(int layerMask) { return PointerHit(EngineHost.Pointer, layerMask); }
		static bool PointerHit(GameObject go, int layerMask)
		{
			if (Object.IsDead(go) || go.m_asset || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) return false;
			// A missing collider is added as a BoxCollider, unlike Unity, where a raycast adds no
			// components and an object without a collider is not hit.
			Collider c = go.FindExisting(typeof(Collider)) as Collider ?? go.AddComponent<BoxCollider>();
			return c != null && c.enabled;
		}
		static bool Cast(Vector3 origin, Vector3 dir, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			GameObject go = Under(origin);
			if (!PointerHit(go, layerMask)) return false;
			// No geometry is tested: the ray hits the object that Under picks if its distance
			// along the ray is within range, unlike Unity, which intersects the ray with
			// colliders.
			if (Math.Abs(Vector3.Dot(go.transform.position - origin, dir.normalized)) > maxDistance) return false;
			hit = new RaycastHit { collider = (Collider)go.FindExisting(typeof(Collider)) };
			return true;
		}
		/// <summary>A ray from the screen point of an object the finger passed over in this press hits that object (a drag's start); otherwise the pointer.</summary>
		static GameObject Under(Vector3 origin)
		{
			Camera cam = Camera.main;
			if (cam != null)
			{
				Vector3 at = cam.WorldToScreenPoint(origin);
				foreach (GameObject go in EngineHost.PointerPath)
				{
					if (Object.IsDead(go)) continue;
					Vector3 p = cam.WorldToScreenPoint(go.transform.position);
					if (Math.Abs(p.x - at.x) < 0.5f && Math.Abs(p.y - at.y) < 0.5f) return go;
				}
			}
			return EngineHost.Pointer;
		}
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return Cast(ray.origin, ray.direction, out _, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Cast(origin, direction, out _, maxDistance, layerMask); }
	}
}
