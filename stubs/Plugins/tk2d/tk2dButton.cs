// Stand-in for 2D Toolkit: tk2dButton, pressed by a touch or mouse press whose ray from its view camera hits this button
using System.Collections;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public Camera viewCamera;
	/// <summary>
	/// This stub has only the down sound, played on each press and on each return of the cursor
	/// onto the button; the kit's tk2dButton also has up and pressed sounds, which have no
	/// counterpart here.
	/// </summary>
	public AudioClip buttonDownSound;
	public GameObject targetObject;
	public string messageName = "";

	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonPressedEvent;
	public event ButtonHandlerDelegate ButtonAutoFireEvent;
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	public float targetScale = 1.1f;
	public float scaleTime = 0.05f;
	public float pressedWaitTime = 0.3f;

	bool buttonDown;

	Camera RayCamera
	{
		get
		{
			if (viewCamera != null) return viewCamera;
			if (tk2dCamera.Instance != null) return tk2dCamera.Instance.ScreenCamera;
			return Camera.main;
		}
	}

	bool HitsMe(Vector2 screenPos)
	{
		Camera cam = RayCamera;
		if (cam == null) return false;
		RaycastHit hit;
		return Physics.Raycast(cam.ScreenPointToRay(screenPos), out hit) && hit.transform == transform;
	}

	void Update()
	{
		if (buttonDown) return;
		for (int i = 0; i < Input.touchCount; ++i)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase != TouchPhase.Began) continue;
			if (HitsMe(touch.position))
			{
				StartCoroutine(coHandleButtonPress(touch.fingerId));
				return;
			}
		}
		if (Input.touchCount == 0 && Input.GetMouseButtonDown(0) && HitsMe(Input.mousePosition))
			StartCoroutine(coHandleButtonPress(-1));
	}

	IEnumerator coScale(Vector3 defaultScale, float startScale, float endScale)
	{
		// Unscaled time, so a button still answers while the game is paused with timeScale 0.
		float t0 = Time.realtimeSinceStartup;
		float s = 0f;
		while (s < scaleTime)
		{
			transform.localScale = defaultScale * Mathf.Lerp(startScale, endScale, Mathf.Clamp01(s / scaleTime));
			yield return null;
			s = Time.realtimeSinceStartup - t0;
		}
		transform.localScale = defaultScale * endScale;
	}

	void PlaySound(AudioClip clip)
	{
		if (clip == null) return;
		AudioSource source = GetComponent<AudioSource>();
		if (source != null) source.PlayOneShot(clip);
	}

	// fingerId -1 is the mouse.
	IEnumerator coHandleButtonPress(int fingerId)
	{
		buttonDown = true;
		bool buttonPressed = true;
		Vector3 defaultScale = transform.localScale;
		if (targetScale != 1f) yield return StartCoroutine(coScale(defaultScale, 1f, targetScale));
		PlaySound(buttonDownSound);
		if (ButtonDownEvent != null) ButtonDownEvent(this);

		while (true)
		{
			Vector2 cursor = Vector2.zero;
			bool cursorActive = false;
			if (fingerId >= 0)
			{
				for (int i = 0; i < Input.touchCount; ++i)
				{
					Touch touch = Input.GetTouch(i);
					if (touch.fingerId != fingerId) continue;
					if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
					{
						cursor = touch.position;
						cursorActive = true;
					}
				}
			}
			else if (Input.GetMouseButton(0))
			{
				cursor = Input.mousePosition;
				cursorActive = true;
			}
			if (!cursorActive) break;

			bool over = HitsMe(cursor);
			if (buttonPressed && !over)
			{
				if (targetScale != 1f) yield return StartCoroutine(coScale(defaultScale, targetScale, 1f));
				if (ButtonUpEvent != null) ButtonUpEvent(this);
				buttonPressed = false;
			}
			else if (!buttonPressed && over)
			{
				if (targetScale != 1f) yield return StartCoroutine(coScale(defaultScale, 1f, targetScale));
				PlaySound(buttonDownSound);
				if (ButtonDownEvent != null) ButtonDownEvent(this);
				buttonPressed = true;
			}
			if (buttonPressed && ButtonAutoFireEvent != null) ButtonAutoFireEvent(this);
			yield return null;
		}

		if (buttonPressed)
		{
			if (targetScale != 1f) yield return StartCoroutine(coScale(defaultScale, targetScale, 1f));
			if (targetObject != null && !string.IsNullOrEmpty(messageName))
				targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
			if (ButtonUpEvent != null) ButtonUpEvent(this);
			if (ButtonPressedEvent != null) ButtonPressedEvent(this);
			// The button may have been hidden by its own handlers: then there is nothing to wait for.
			if (gameObject.activeInHierarchy) yield return new WaitForSeconds(pressedWaitTime);
		}
		buttonDown = false;
	}
}
