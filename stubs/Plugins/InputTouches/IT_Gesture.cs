// Stand-in for Input.Touches: IT_Gesture, the scene's gesture object, reads Input each frame and raises touch, mouse and drag events with screen positions
using UnityEngine;

public class DragInfo
{
	public Vector2 pos;

	public DragInfo(Vector2 pos)
	{
		this.pos = pos;
	}
}

public class IT_Gesture : MonoBehaviour
{
	public delegate void TouchHandler(Vector2 pos);
	public delegate void DraggingHandler(DragInfo dragInfo);

	public static event TouchHandler onTouchDownE;
	public static event TouchHandler onTouchUpE;
	public static event TouchHandler onTouchE;
	public static event TouchHandler onMouse1DownE;
	public static event TouchHandler onMouse1UpE;
	public static event TouchHandler onMouse1E;
	public static event DraggingHandler onDraggingStartE;
	public static event DraggingHandler onDraggingE;
	public static event DraggingHandler onDraggingEndE;

	/// Pixels a press must move before it counts as a drag.
	public float minDragDistance = 5f;

	static IT_Gesture instance;

	bool pressing, dragging;
	int dragFinger;
	Vector2 startPos, lastPos;

	/// The touch with that finger id, or an empty touch (finger id 0) when there is none.
	public static Touch GetTouch(int ID)
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if (t.fingerId == ID) return t;
		}
		return new Touch();
	}

	void Awake() { instance = this; }

	void OnDestroy() { if (instance == this) instance = null; }

	void Update()
	{
		if (instance != this) return;
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				if (t.phase == TouchPhase.Began) { if (onTouchDownE != null) onTouchDownE(t.position); }
				else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { if (onTouchUpE != null) onTouchUpE(t.position); }
				else if (onTouchE != null) onTouchE(t.position);
			}
			Touch first = Input.GetTouch(0);
			Drag(first.fingerId, first.position, first.phase == TouchPhase.Began, first.phase == TouchPhase.Ended || first.phase == TouchPhase.Canceled);
		}
		else
		{
			Vector2 pos = Input.mousePosition;
			bool down = Input.GetMouseButtonDown(0), up = Input.GetMouseButtonUp(0);
			if (down) { if (onMouse1DownE != null) onMouse1DownE(pos); }
			else if (up) { if (onMouse1UpE != null) onMouse1UpE(pos); }
			else if (Input.GetMouseButton(0) && onMouse1E != null) onMouse1E(pos);
			if (down || up || Input.GetMouseButton(0)) Drag(-1, pos, down, up);
			else if (pressing) Drag(dragFinger, lastPos, false, true);
		}
	}

	// One finger drives the drag: down starts a press, moving past minDragDistance starts the drag, each move
	// reports it, lifting ends it.
	void Drag(int finger, Vector2 pos, bool down, bool up)
	{
		if (down || !pressing || finger != dragFinger)
		{
			if (pressing && dragging && onDraggingEndE != null) onDraggingEndE(new DragInfo(lastPos));
			pressing = !up;
			dragging = false;
			dragFinger = finger;
			startPos = lastPos = pos;
			return;
		}
		Vector2 delta = pos - lastPos;
		if (!dragging && (pos - startPos).magnitude >= minDragDistance)
		{
			dragging = true;
			if (onDraggingStartE != null) onDraggingStartE(new DragInfo(startPos));
		}
		if (dragging && delta != Vector2.zero && onDraggingE != null) onDraggingE(new DragInfo(pos));
		lastPos = pos;
		if (up)
		{
			if (dragging && onDraggingEndE != null) onDraggingEndE(new DragInfo(pos));
			pressing = dragging = false;
		}
	}
}
