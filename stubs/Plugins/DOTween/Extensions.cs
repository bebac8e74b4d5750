// Stand-in for DOTween (DG.Tweening): the Transform shortcuts (DOMove, DOScale, DOPath, shakes, DOKill) and the chained settings
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		/// <summary>
		/// Here a change takes hold even on a running tween, whereas DOTween ignores SetLoops once
		/// the tween has started.
		/// </summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		static Tweener To(Transform target, float duration, Func<Action<float>> setup)
		{
			return DOTween.Add(new Tweener(target, duration, setup));
		}

		static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

		static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }

		static Vector3 Snap(Vector3 v, bool snapping)
		{
			return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(target, duration, () => { Vector3 s = target.position; return f => target.position = Snap(Lerp(s, endValue, f), snapping); });
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, duration, () =>
			{
				float s = target.position.y;
				return f => { Vector3 p = target.position; p.y = Snap(s + (endValue - s) * f, snapping); target.position = p; };
			});
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(target, duration, () => { Vector3 s = target.localPosition; return f => target.localPosition = Snap(Lerp(s, endValue, f), snapping); });
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return To(target, duration, () =>
			{
				float s = target.localPosition.x;
				return f => { Vector3 p = target.localPosition; p.x = Snap(s + (endValue - s) * f, snapping); target.localPosition = p; };
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, duration, () => { Vector3 s = target.localScale; return f => target.localScale = Lerp(s, endValue, f); });
		}

		/// Moves through the waypoints from the current position at an even speed along the straight segments.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
			PathMode pathMode = PathMode.Full3D, int resolution = 10)
		{
			// pathType, pathMode and resolution are ignored here. The waypoints are always joined
			// by straight segments, like DOTween's Linear path, and no orientation is applied.
			return To(target, duration, () =>
			{
				List<Vector3> pts = new List<Vector3> { target.position };
				pts.AddRange(path);
				float[] len = new float[pts.Count];
				for (int i = 1; i < pts.Count; i++) len[i] = len[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
				return f => target.position = PointAt(pts, len, f);
			});
		}

		static Vector3 PointAt(List<Vector3> pts, float[] len, float f)
		{
			float total = len[len.Length - 1];
			if (pts.Count == 1 || total <= 0f) return pts[pts.Count - 1];
			float d = f * total;
			for (int i = 1; i < pts.Count; i++)
			{
				if (d <= len[i] || i == pts.Count - 1)
				{
					float seg = len[i] - len[i - 1];
					return seg <= 0f ? pts[i] : Lerp(pts[i - 1], pts[i], (d - len[i - 1]) / seg);
				}
			}
			return pts[pts.Count - 1];
		}

		/// Shakes the local position around where it starts: vibrato shakes a second, each turning about 180
		/// degrees plus up to randomness degrees from the last, fading out, and back to the start at the end.
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
			float randomness = 90f, bool snapping = false)
		{
			return To(target, duration, () =>
			{
				Vector3 s = target.localPosition;
				Vector3[] offsets = ShakeOffsets(duration, strength, vibrato, randomness);
				return f => target.localPosition = Snap(s + ShakeAt(offsets, f), snapping);
			}).SetEase(Ease.Linear);
		}

		public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f)
		{
			return To(target, duration, () =>
			{
				Vector3 s = target.localScale;
				Vector3[] offsets = ShakeOffsets(duration, new Vector3(strength, strength, strength), vibrato, randomness);
				return f => target.localScale = s + ShakeAt(offsets, f);
			}).SetEase(Ease.Linear);
		}

		static Vector3[] ShakeOffsets(float duration, Vector3 strength, int vibrato, float randomness)
		{
			int n = Mathf.Max(2, (int)(vibrato * duration));
			Vector3[] offsets = new Vector3[n + 1];
			float angle = UnityEngine.Random.Range(0f, 360f);
			for (int i = 1; i < n; i++)
			{
				// The shake always fades out here; in DOTween, a fadeOut argument of false keeps
				// full strength.
				float decay = 1f - (float)(i - 1) / n;
				float rad = angle * Mathf.Deg2Rad;
				offsets[i] = new Vector3(Mathf.Cos(rad) * strength.x, Mathf.Sin(rad) * strength.y, Mathf.Cos(rad) * strength.z) * decay;
				angle = angle - 180f + UnityEngine.Random.Range(-randomness, randomness);
			}
			return offsets;   // the first and last offsets are zero
		}

		static Vector3 ShakeAt(Vector3[] offsets, float f)
		{
			float x = Mathf.Clamp01(f) * (offsets.Length - 1);
			int i = Mathf.Min((int)x, offsets.Length - 2);
			return Lerp(offsets[i], offsets[i + 1], x - i);
		}

		/// <summary>
		/// DOTween's complete argument is absent, so a killed tween stays where it is.
		/// </summary>
		public static int DOKill(this Component target) { return DOTween.Kill(target); }
	}
}
