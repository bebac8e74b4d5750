// Stand-in for the Unity engine: sound, renderers, materials, colliders, animation, particles and text mesh (they keep their values, make no sound or picture)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		bool m_playing, m_paused;
		float m_playStart;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		/// <summary>Playing until the clip's length has passed (forever when looping).</summary>
		public bool isPlaying
		{
			get { return m_playing && !m_paused && clip != null && (loop || Time.realtimeSinceStartup < m_playStart + clip.length); }
		}
		/// <summary>Clips given to PlayOneShot, newest last (the sound they would make).</summary>
		[NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() { m_playing = clip != null; m_paused = false; m_playStart = Time.realtimeSinceStartup; }
		public void Stop() { m_playing = false; m_paused = false; }
		public void Pause() { m_paused = true; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShots.Add(clip); }
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		[NonSerialized] readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Material(Material source)
		{
			if (source == null) return;
			shader = source.shader; name = source.name; renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, object> p in source.m_props) m_props[p.Key] = p.Value;
		}
		public Material() { }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Vector2 mainTextureOffset { get { return GetValue("_MainTex_ST_offset", Vector2.zero); } set { m_props["_MainTex_ST_offset"] = value; } }
		public Vector2 mainTextureScale { get { return GetValue("_MainTex_ST_scale", Vector2.one); } set { m_props["_MainTex_ST_scale"] = value; } }
		T GetValue<T>(string n, T dflt) { return m_props.TryGetValue(n, out object v) && v is T t ? t : dflt; }
		public void SetColor(string n, Color c) { m_props[n] = c; }
		public Color GetColor(string n) { return GetValue(n, Color.white); }
	}

	public class Renderer : Component
	{
		Material m_shared, m_instance;
		public bool enabled { get; set; } = true;
		/// <summary>Like the engine: the first access makes the renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (m_instance == null) { m_instance = m_shared == null ? new Material() : new Material(m_shared); m_instance.name = (m_shared == null ? "Default" : m_shared.name) + " (Instance)"; m_shared = m_instance; }
				return m_instance;
			}
			set { m_shared = m_instance = value; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char ch in name ?? "") h = h * 31 + ch; return h; } }
		public void SetBool(string name, bool value) { m_params[StringToHash(name)] = value; }
	}

	/// <summary>Nothing is drawn here, so an animation has no frames to move: Play starts it when the component can run.</summary>
	public class Animation : Behaviour
	{
		public bool Play() { return enabled && gameObject.activeInHierarchy; }
	}

	// ---- particles ----
	public class ParticleSystem : Component
	{
		bool m_playing, m_paused;
		float m_playStart;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; }
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		/// <summary>Playing from Play until its duration and the last particles' lifetime have passed (forever when looping).</summary>
		public bool isPlaying { get { return m_playing && !m_paused && (loop || Time.time < m_playStart + startDelay + duration + startLifetime); } }
		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			if (!withChildren) { yield return this; yield break; }
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) yield return p;
		}
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_playing = true; p.m_paused = false; p.m_playStart = Time.time; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_playing = false; p.m_paused = false; } }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

}
