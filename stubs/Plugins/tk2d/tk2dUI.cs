// Stand-in for 2D Toolkit UI: tk2dUILayout (layout bounds) and tk2dUIScrollableArea (vertical scroll of a content container, dragged by touch)
using System;
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
	// The layout's box in its local space, as the kit's editor sets it (the kit's defaults).
	public Vector3 bMin = new Vector3(0f, -1f, 0f);
	public Vector3 bMax = new Vector3(1f, 0f, 0f);

	public Vector3 GetMinBounds() { return bMin; }

	public Vector3 GetMaxBounds() { return bMax; }
}

/// Content hangs downward from the area's origin; Value 0 shows its top, 1 its bottom. A touch that starts on
/// the area or its content drags the content with the finger.
public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] float contentLength = 1f;
	[SerializeField] float visibleAreaLength = 1f;
	[SerializeField] float percent = 0f;
	// The scene's content container (not serialized here: no scene sets it). It is the area's first child, the
	// content coming first under the area; a placeholder area with no child answers with a blank one.
	Transform contentContainer;

	/// While true, a drag may pull the content past either end by lockValue of the scroll range; it springs
	/// back on release.
	public bool isMarginLocked;
	public float lockValue;
	/// The smallest Value a drag may leave the content at.
	public float minValueLock;

	public event Action<tk2dUIScrollableArea> OnScroll;

	int dragFinger = -2;
	Vector3 lastWorld;

	/// The layout on the content container.
	public tk2dUILayout ContentLayoutContainer
	{
		get
		{
			Transform c = Content;
			if (c == null) return null;
			tk2dUILayout layout = c.GetComponent<tk2dUILayout>();
			return layout != null ? layout : c.gameObject.AddComponent<tk2dUILayout>();
		}
	}

	public float ContentLength
	{
		get { return contentLength; }
		set { contentLength = Mathf.Max(0f, value); UpdateContentPosition(); }
	}

	public float VisibleAreaLength
	{
		get { return visibleAreaLength; }
		set { visibleAreaLength = value; UpdateContentPosition(); }
	}

	public float Value
	{
		get { return percent; }
		set { SetValue(Mathf.Clamp01(value)); }
	}

	void SetValue(float v)
	{
		if (v == percent) return;
		percent = v;
		UpdateContentPosition();
		if (OnScroll != null) OnScroll(this);
	}

	Transform Content
	{
		get
		{
			if (contentContainer == null)
				contentContainer = transform.childCount > 0 ? transform.GetChild(0) : transform.Find("contentContainer");
			return contentContainer;
		}
	}

	float Range { get { return Mathf.Max(0f, contentLength - visibleAreaLength); } }

	void UpdateContentPosition()
	{
		Transform content = Content;
		if (content == null) return;
		Vector3 p = content.localPosition;
		p.y = percent * Range;
		content.localPosition = p;
	}

	Camera ViewCamera
	{
		get { return tk2dCamera.Instance != null ? tk2dCamera.Instance.ScreenCamera : Camera.main; }
	}

	void Update()
	{
		Camera cam = ViewCamera;
		if (cam == null) return;
		bool down = false, held = false;
		Vector2 pos = Vector2.zero;
		int finger = -1;
		if (Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			finger = t.fingerId;
			pos = t.position;
			down = t.phase == TouchPhase.Began;
			held = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
		}
		else
		{
			pos = Input.mousePosition;
			down = Input.GetMouseButtonDown(0);
			held = Input.GetMouseButton(0);
		}

		Vector3 world = cam.ScreenToWorldPoint(pos);
		if (dragFinger == -2)
		{
			if (!down || !StartsOnMe(cam, pos)) return;
			dragFinger = finger;
			lastWorld = world;
			return;
		}
		if (!held || finger != dragFinger)
		{
			dragFinger = -2;
			SetValue(Mathf.Clamp(percent, Mathf.Clamp01(minValueLock), 1f));
			return;
		}
		float range = Range;
		if (range <= 0f) return;
		float margin = isMarginLocked ? lockValue : 0f;
		// The content follows the finger: moving up shows more of the bottom.
		float v = percent + (world.y - lastWorld.y) / range;
		lastWorld = world;
		SetValue(Mathf.Clamp(v, Mathf.Clamp01(minValueLock) - margin, 1f + margin));
	}

	bool StartsOnMe(Camera cam, Vector2 pos)
	{
		// The game turns the area's collider off while it moves the content itself.
		if (collider != null && !collider.enabled) return false;
		RaycastHit hit;
		return Physics.Raycast(cam.ScreenPointToRay(pos), out hit) && hit.transform != null && hit.transform.IsChildOf(transform);
	}
}
