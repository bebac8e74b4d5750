// Stand-in for 2D Toolkit: the sprite kinds (plain, sliced with dimensions, clipped with a clip rect) and the sprite animator
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	[SerializeField] Rect _clipRect = new Rect(0f, 0f, 1f, 1f);

	/// The visible part of the sprite in 0..1 of its size.
	public Rect ClipRect
	{
		get { return _clipRect; }
		set { _clipRect = value; }
	}
}

/// Plays the default clip; with no clip data a clip lasts DefaultClipLength seconds.
public class tk2dSpriteAnimator : MonoBehaviour
{
	public const float DefaultClipLength = 1f;
	float clipTime = -1f;

	public void Play() { clipTime = 0f; }

	void Update()
	{
		if (clipTime < 0f) return;
		clipTime += Time.deltaTime;
		if (clipTime >= DefaultClipLength) clipTime = -1f;
	}
}
