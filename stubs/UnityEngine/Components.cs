// Stand-in for the Unity engine: sound, renderers, materials, colliders, animation, particles and text mesh (they keep their values, make no sound or picture)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
	}

	public class AudioSource : Behaviour
	{
		bool m_playing, m_paused;
		float m_playStart;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public int priority { get; set; } = 128;
		public bool ignoreListenerVolume { get; set; }
		public bool ignoreListenerPause { get; set; }
		public float panStereo { get; set; }
		/// <summary>Playing until the clip's length has passed (forever when looping).</summary>
		public bool isPlaying
		{
			get { return m_playing && !m_paused && clip != null && (loop || Time.realtimeSinceStartup < m_playStart + clip.length); }
		}
		public float time { get { return isPlaying ? (Time.realtimeSinceStartup - m_playStart) : 0f; } set { m_playStart = Time.realtimeSinceStartup - value; } }
		/// <summary>Clips given to PlayOneShot, newest last (the sound they would make).</summary>
		[NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() { m_playing = clip != null; m_paused = false; m_playStart = Time.realtimeSinceStartup; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); m_playStart += delay; }
		public void Stop() { m_playing = false; m_paused = false; }
		public void Pause() { m_paused = true; }
		public void UnPause() { m_paused = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShots.Add(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
	public sealed class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		[NonSerialized] readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			if (source == null) return;
			shader = source.shader; name = source.name; renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, object> p in source.m_props) m_props[p.Key] = p.Value;
		}
		public Material() { }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetValue("_MainTex_ST_offset", Vector2.zero); } set { m_props["_MainTex_ST_offset"] = value; } }
		public Vector2 mainTextureScale { get { return GetValue("_MainTex_ST_scale", Vector2.one); } set { m_props["_MainTex_ST_scale"] = value; } }
		T GetValue<T>(string n, T dflt) { return m_props.TryGetValue(n, out object v) && v is T t ? t : dflt; }
		public bool HasProperty(string n) { return m_props.ContainsKey(n) || n == "_Color" || n == "_MainTex"; }
		public void SetColor(string n, Color c) { m_props[n] = c; }
		public Color GetColor(string n) { return GetValue(n, Color.white); }
		public void SetFloat(string n, float v) { m_props[n] = v; }
		public float GetFloat(string n) { return GetValue(n, 0f); }
		public void SetInt(string n, int v) { m_props[n] = (float)v; }
		public int GetInt(string n) { return (int)GetValue(n, 0f); }
		public void SetVector(string n, Vector4 v) { m_props[n] = v; }
		public Vector4 GetVector(string n) { return GetValue(n, Vector4.zero); }
		public void SetTexture(string n, Texture t) { m_props[n] = t; }
		public Texture GetTexture(string n) { return GetValue<Texture>(n, null); }
		public void CopyPropertiesFromMaterial(Material m) { if (m != null) foreach (KeyValuePair<string, object> p in m.m_props) m_props[p.Key] = p.Value; }
	}

	public class Renderer : Component
	{
		Material m_shared, m_instance;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_instance = null; } }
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
		public Material[] sharedMaterials { get { return m_shared == null ? new Material[0] : new[] { m_shared }; } set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; } }
		public Material[] materials { get { return new[] { material }; } set { material = value != null && value.Length > 0 ? value[0] : null; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class LineRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Bounds bounds { get; set; }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}
	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}
	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
	}

	// ---- animation ----
	public struct AnimatorStateInfo
	{
		internal int m_hash;
		internal float m_time, m_length;
		public int nameHash { get { return m_hash; } }
		public int fullPathHash { get { return m_hash; } }
		public int shortNameHash { get { return m_hash; } }
		public float normalizedTime { get { return m_length > 0 ? m_time / m_length : m_time; } }
		public float length { get { return m_length; } }
		public bool loop { get { return false; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == m_hash; }
		public bool IsTag(string tag) { return false; }
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
		[NonSerialized] readonly HashSet<int> m_triggers = new HashSet<int>();
		int m_state;
		float m_stateStart;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char ch in name ?? "") h = h * 31 + ch; return h; } }
		T Get<T>(int id, T dflt) { return m_params.TryGetValue(id, out object v) && v is T t ? t : dflt; }
		public void SetBool(string name, bool value) { m_params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { m_params[id] = value; }
		public bool GetBool(string name) { return Get(StringToHash(name), false); }
		public bool GetBool(int id) { return Get(id, false); }
		public void SetInteger(string name, int value) { m_params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { m_params[id] = value; }
		public int GetInteger(string name) { return Get(StringToHash(name), 0); }
		public int GetInteger(int id) { return Get(id, 0); }
		public void SetFloat(string name, float value) { m_params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { m_params[id] = value; }
		public float GetFloat(string name) { return Get(StringToHash(name), 0f); }
		public float GetFloat(int id) { return Get(id, 0f); }
		public void SetTrigger(string name) { m_triggers.Add(StringToHash(name)); }
		public void SetTrigger(int id) { m_triggers.Add(id); }
		public void ResetTrigger(string name) { m_triggers.Remove(StringToHash(name)); }
		public void ResetTrigger(int id) { m_triggers.Remove(id); }
		public bool IsTriggerSet(string name) { return m_triggers.Contains(StringToHash(name)); }
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { m_state = StringToHash(stateName); m_stateStart = Time.time; }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_hash = m_state, m_time = (Time.time - m_stateStart) * speed, m_length = 1f };
		}
		public void Rebind() { m_params.Clear(); m_triggers.Clear(); }
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public float frameRate { get; set; } = 60f;
	}

	public sealed class AnimationState
	{
		public string name { get; set; }
		public AnimationClip clip { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; } = 1f;
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip == null ? 0f : clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		[NonSerialized] readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		string m_playing;
		float m_playStart;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public AnimationState this[string name]
		{
			get
			{
				if (name == null) return null;
				if (!m_states.TryGetValue(name, out AnimationState s))
				{
					s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } };
					m_states[name] = s;
				}
				return s;
			}
		}
		public void AddClip(AnimationClip c, string newName) { this[newName].clip = c; }
		string DefaultName { get { return clip != null ? clip.name : "default"; } }
		/// <summary>Playing until the clip's length has passed (forever when looping).</summary>
		public bool isPlaying { get { return m_playing != null && IsPlaying(m_playing); } }
		public bool IsPlaying(string name)
		{
			if (m_playing != name || name == null) return false;
			AnimationState s = this[name];
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || Time.time < m_playStart + s.length / Math.Max(0.0001f, s.speed);
		}
		public bool Play() { return Play(DefaultName); }
		public bool Play(string animation) { m_playing = animation; m_playStart = Time.time; this[animation].enabled = true; return true; }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public AnimationState PlayQueued(string animation) { if (!isPlaying) Play(animation); return this[animation]; }
		public void Stop() { m_playing = null; }
		public void Stop(string name) { if (m_playing == name) m_playing = null; }
		public void Rewind() { m_playStart = Time.time; }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }
	}
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	// ---- particles ----
	public class ParticleSystem : Component
	{
		bool m_playing, m_paused;
		float m_playStart;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public float startRotation { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float gravityModifier { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public int maxParticles { get; set; } = 1000;
		public int particleCount { get; private set; }
		/// <summary>Playing from Play until its duration and the last particles' lifetime have passed (forever when looping).</summary>
		public bool isPlaying { get { return m_playing && !m_paused && (loop || Time.time < m_playStart + startDelay + duration + startLifetime); } }
		public bool isStopped { get { return !isPlaying && !m_paused; } }
		public bool isPaused { get { return m_paused; } }
		public float time { get { return m_playing ? Time.time - m_playStart : 0f; } set { m_playStart = Time.time - value; } }
		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			if (!withChildren) { yield return this; yield break; }
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) yield return p;
		}
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_playing = true; p.m_paused = false; p.m_playStart = Time.time; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_playing = false; p.m_paused = false; } }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.m_paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.particleCount = 0; }
		public void Simulate(float t) { }
		public void Simulate(float t, bool withChildren) { }
		public void Emit(int count) { particleCount = Math.Min(maxParticles, particleCount + count); }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) if (p.isPlaying) return true; return false; }
	}

	// ---- text ----
	public sealed class Font : Object
	{
		public Material material { get; set; }
		public int fontSize { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public float offsetZ { get; set; }
		public float tabSize { get; set; } = 4f;
		public bool richText { get; set; } = true;
		public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
		public TextAlignment alignment { get; set; } = TextAlignment.Left;
		public FontStyle fontStyle { get; set; }
		public Font font { get; set; }
	}

	public sealed class Sprite : Object
	{
		public Rect rect { get; set; }
		public Texture2D texture { get; set; }
		public Bounds bounds { get; set; }
	}
}
