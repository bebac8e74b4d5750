// Stand-in for 2D Toolkit: the sprite base (sprite name/id from one shared collection, colour, scale, anchor), no mesh is drawn
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// A sprite definition of the collection: only its name is known here.
public class tk2dSpriteDefinition
{
	public string name;
}

public abstract class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	// The sprite collection: there is no atlas data, so a name gets its id the first time it is asked for
	// and keeps it; ids and names map one to one for every sprite.
	static readonly List<string> collectionNames = new List<string>();
	static readonly Dictionary<string, int> collectionIds = new Dictionary<string, int>();

	[SerializeField] int _spriteId = -1;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;

	public int GetSpriteIdByName(string name)
	{
		if (name == null) return -1;
		int id;
		if (!collectionIds.TryGetValue(name, out id))
		{
			id = collectionNames.Count;
			collectionNames.Add(name);
			collectionIds[name] = id;
		}
		return id;
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	/// The name of the shown sprite; null while the sprite shows nothing known (read by the player's `show`).
	public string SpriteName
	{
		get { return _spriteId >= 0 && _spriteId < collectionNames.Count ? collectionNames[_spriteId] : null; }
	}

	public bool SetSprite(string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
		return spriteId >= 0;
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return new tk2dSpriteDefinition { name = SpriteName }; }
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef() { return CurrentSprite; }

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	/// Blank art has no area: the bounds sit at the sprite's origin with no size.
	public Bounds GetUntrimmedBounds() { return new Bounds(Vector3.zero, Vector3.zero); }

	/// Fades the alpha from 0 up to 1 over the given seconds.
	public void FadeIn(float time) { StartCoroutine(Fade(0f, 1f, time)); }

	/// Fades the alpha from its current value down to 0 over the given seconds.
	public void FadeOut(float time) { StartCoroutine(Fade(_color.a, 0f, time)); }

	IEnumerator Fade(float from, float to, float time)
	{
		float t = 0f;
		while (t < time)
		{
			Color c = _color; c.a = Mathf.Lerp(from, to, t / time); _color = c;
			yield return null;
			t += Time.deltaTime;
		}
		Color e = _color; e.a = to; _color = e;
	}
}
