// Stand-in for 2D Toolkit: tk2dCamera (the scene's pixel-perfect 2D camera, holding a Camera) and tk2dCameraAnchor (keeps an object at a screen point)
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera inst;

	/// The latest tk2dCamera to wake up.
	public static tk2dCamera Instance { get { return inst; } }

	public Camera UnityCamera { get { return GetComponent<Camera>(); } }

	public Camera ScreenCamera { get { return UnityCamera; } }

	void Awake()
	{
		// The kit requires a Camera beside it and makes it pixel perfect: one world unit per screen pixel.
		Camera cam = GetComponent<Camera>();
		if (cam == null) cam = gameObject.AddComponent<Camera>();
		cam.orthographicSize = Screen.height / 2f;
		inst = this;
	}

	void OnDestroy()
	{
		if (inst == this) inst = null;
	}
}

/// Each frame puts its object at the anchor point of the camera's screen plus a pixel offset, keeping its depth.
public class tk2dCameraAnchor : MonoBehaviour
{
	// Not serialized: the game hands the camera over (a camera made under the anchored object would follow it).
	Camera anchorCamera;
	[SerializeField] tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.UpperLeft;
	[SerializeField] Vector2 offset = Vector2.zero;

	public Camera AnchorCamera
	{
		get { return anchorCamera; }
		set { anchorCamera = value; }
	}

	public tk2dBaseSprite.Anchor AnchorPoint
	{
		get { return anchor; }
		set { anchor = value; UpdateTransform(); }
	}

	public Vector2 AnchorOffsetPixels
	{
		get { return offset; }
		set { offset = value; UpdateTransform(); }
	}

	void Update() { UpdateTransform(); }

	void UpdateTransform()
	{
		Camera cam = anchorCamera;
		if (cam == null && tk2dCamera.Instance != null) cam = tk2dCamera.Instance.ScreenCamera;
		if (cam == null) cam = Camera.main;
		if (cam == null) return;
		int a = (int)anchor;
		float x = (a % 3) * 0.5f * Screen.width + offset.x;
		float y = (a / 3) * 0.5f * Screen.height + offset.y;
		Vector3 pos = transform.position;
		Vector3 world = cam.ScreenToWorldPoint(new Vector3(x, y, pos.z - cam.transform.position.z));
		world.z = pos.z;
		if (world != pos) transform.position = world;
	}
}
