// Stand-in for DOTween (DG.Tweening): tweens kept in one list and stepped each frame by Time.deltaTime from a runner object kept across scenes
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only the Sine to Circ families are here; DOTween's Elastic, Back, Bounce and Flash eases are
	/// absent.
	/// </summary>
	public enum Ease
	{
		Unset, Linear,
		InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
		InCirc, OutCirc, InOutCirc
	}

	/// <summary>
	/// DOTween also has Incremental, which this stub lacks.
	/// </summary>
	public enum LoopType { Restart, Yoyo }
	/// <summary>
	/// DOTween also has curved CatmullRom paths; here every path is straight segments.
	/// </summary>
	public enum PathType { Linear }
	/// <summary>
	/// DOTween also has TopDown2D and Sideways2D.
	/// </summary>
	public enum PathMode { Ignore, Full3D }

	public abstract class Tween
	{
		public TweenCallback onComplete;
		internal object target;
		internal float duration;
		internal Ease ease = Ease.OutQuad;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal bool active = true, playing = true;
		float elapsed;
		int completedLoops;
		bool started;
		Action<float> apply;

		/// Reads the start values (on the tween's first step, as the real one does) and gives the setter
		/// for an eased fraction.
		internal abstract Action<float> Startup();

		public void Pause() { playing = false; }

		internal bool TargetGone
		{
			get { UnityEngine.Object o = target as UnityEngine.Object; return (object)o != null && o == null; }
		}

		internal void Step(float dt)
		{
			if (!active || !playing) return;
			if (TargetGone) { active = false; return; }
			if (!started) { started = true; apply = Startup(); }
			elapsed += dt;
			while (duration <= 0f || elapsed >= duration)
			{
				completedLoops++;
				if (duration <= 0f || (loops >= 0 && completedLoops >= loops))
				{
					bool backwards = loopType == LoopType.Yoyo && completedLoops % 2 == 0;
					apply(backwards ? EaseCurve.Evaluate(ease, 0f) : 1f);
					active = false;
					if (onComplete != null) onComplete();
					return;
				}
				elapsed -= duration;
			}
			float t = elapsed / duration;
			if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) t = 1f - t;
			apply(EaseCurve.Evaluate(ease, t));
		}
	}

	public class Tweener : Tween
	{
		readonly Func<Action<float>> setup;

		internal Tweener(object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			this.duration = duration;
			this.setup = setup;
		}

		internal override Action<float> Startup() { return setup(); }
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static GameObject runner;

		internal static T Add<T>(T t) where T : Tween
		{
			if (runner == null)
			{
				runner = new GameObject("[DOTween]");
				runner.AddComponent<DOTweenComponent>();
				UnityEngine.Object.DontDestroyOnLoad(runner);
			}
			tweens.Add(t);
			return t;
		}

		internal static void Update(float dt)
		{
			foreach (Tween t in tweens.ToArray()) t.Step(dt);
			tweens.RemoveAll(t => !t.active);
		}

		/// Kills every tween (no callbacks); with destroy the runner object goes too (made again on the next tween).
		public static void Clear(bool destroy = false)
		{
			foreach (Tween t in tweens) t.active = false;
			tweens.Clear();
			if (destroy && runner != null)
			{
				UnityEngine.Object.Destroy(runner);
				runner = null;
			}
		}

		/// <summary>
		/// Only a tween's target is matched, since this stub has no SetId. The complete argument
		/// that DOTween takes is absent, so a killed tween never jumps to its end.
		/// </summary>
		public static int Kill(object targetOrId)
		{
			int n = 0;
			foreach (Tween t in tweens)
				if (t.active && Equals(t.target, targetOrId)) { t.active = false; n++; }
			return n;
		}

		public static int Pause(object targetOrId)
		{
			int n = 0;
			foreach (Tween t in tweens)
				if (t.active && t.playing && Equals(t.target, targetOrId)) { t.playing = false; n++; }
			return n;
		}

		public static bool IsTweening(object targetOrId)
		{
			foreach (Tween t in tweens)
				if (t.active && !t.TargetGone && Equals(t.target, targetOrId)) return true;
			return false;
		}
	}

	/// Steps all tweens once a frame.
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Update(Time.deltaTime); }
	}

	static class EaseCurve
	{
		internal static float Evaluate(Ease ease, float t)
		{
			if (ease == Ease.Linear) return t;
			if (ease == Ease.Unset) ease = Ease.OutQuad;
			int kind = ((int)ease - (int)Ease.InSine) % 3;   // 0 in, 1 out, 2 in-out
			int family = ((int)ease - (int)Ease.InSine) / 3;
			switch (kind)
			{
				case 0: return In(family, t);
				case 1: return 1f - In(family, 1f - t);
				default: return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
			}
		}

		// The "in" curve of each family: Sine, Quad, Cubic, Quart, Quint, Expo, Circ.
		static float In(int family, float t)
		{
			switch (family)
			{
				case 0: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
				case 5: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
				case 6: return 1f - Mathf.Sqrt(1f - t * t);
				default: return Mathf.Pow(t, family + 1);
			}
		}
	}
}
