// Stand-in for the Spine runtime (Spine, Spine.Unity): tracks of named animations that run for a fixed length (no skeleton data here) and fire start/complete/end
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public readonly string Name;
		public readonly float Duration;

		public Animation(string name, float duration) { Name = name; Duration = duration; }
	}

	public class SkeletonData
	{
		/// There is no exported skeleton data: every animation asked for exists and lasts this long.
		public const float DefaultDuration = 1f;

		public readonly List<Animation> Animations = new List<Animation>();

		public Animation FindAnimation(string name)
		{
			foreach (Animation a in Animations)
				if (a.Name == name) return a;
			Animation created = new Animation(name, DefaultDuration);
			Animations.Add(created);
			return created;
		}
	}

	public class Skeleton
	{
		public readonly SkeletonData Data;
		public float R = 1f, G = 1f, B = 1f, A = 1f;

		public Skeleton(SkeletonData data) { Data = data; }

		/// Puts bones and slots back to the setup pose; with no bones or slots in the data there is none to move.
		public void SetToSetupPose() { }
	}

	public class TrackEntry
	{
		internal TrackEntry next;
		internal float lastTime = -1f;
		public float Time { get; internal set; }
		public float EndTime { get; internal set; }
		public float Delay { get; internal set; }
		public bool Loop { get; internal set; }
		public event AnimationState.CompleteDelegate Complete;

		internal void OnComplete(AnimationState state, int trackIndex, int loopCount)
		{
			if (Complete != null) Complete(state, trackIndex, loopCount);
		}
	}

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		public event StartEndDelegate Start;
		public event StartEndDelegate End;
		public event CompleteDelegate Complete;

		readonly SkeletonData data;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		public AnimationState(SkeletonData data) { this.data = data; }

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		public void ClearTrack(int trackIndex)
		{
			TrackEntry current = GetCurrent(trackIndex);
			if (current == null) return;
			tracks[trackIndex] = null;
			if (End != null) End(this, trackIndex);
		}

		internal void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
		}

		void SetCurrent(int index, TrackEntry entry)
		{
			while (tracks.Count <= index) tracks.Add(null);
			TrackEntry current = tracks[index];
			if (current != null)
			{
				tracks[index] = null;
				if (End != null) End(this, index);
			}
			tracks[index] = entry;
			if (Start != null) Start(this, index);
		}

		TrackEntry NewEntry(string animationName, bool loop)
		{
			Animation animation = data.FindAnimation(animationName);
			return new TrackEntry { Loop = loop, EndTime = animation.Duration };
		}

		/// Plays the animation now, dropping anything queued on the track.
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = NewEntry(animationName, loop);
			SetCurrent(trackIndex, entry);
			return entry;
		}

		/// Queues the animation after the last one on the track; delay 0 or less means when that one ends.
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = NewEntry(animationName, loop);
			TrackEntry last = GetCurrent(trackIndex);
			if (last != null)
			{
				while (last.next != null) last = last.next;
				last.next = entry;
			}
			else SetCurrent(trackIndex, entry);
			if (delay <= 0f) delay = last != null ? delay + last.EndTime : 0f;
			entry.Delay = delay;
			return entry;
		}

		/// Advances the tracks: Complete fires when an animation reaches its end (each loop, for looping ones);
		/// a queued entry takes over once its delay has passed; a finished one-shot clears.
		public void Update(float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry current = tracks[i];
				if (current == null) continue;
				float time = current.Time + delta, end = current.EndTime;
				current.Time = time;
				bool complete = end > 0f && (current.Loop ? (current.lastTime % end > time % end) : (current.lastTime < end && time >= end));
				if (complete) current.OnComplete(this, i, (int)(time / end));
				if (complete && Complete != null) Complete(this, i, (int)(time / end));
				TrackEntry next = current.next;
				if (next != null)
				{
					next.Time = current.lastTime - next.Delay;
					if (next.Time >= 0f) SetCurrent(i, next);
				}
				else if (!current.Loop && current.lastTime >= end && tracks[i] == current)
				{
					ClearTrack(i);
				}
			}
		}

		/// Poses the skeleton for the tracks' times (there are no bones to pose) and marks the times as applied.
		public void Apply()
		{
			foreach (TrackEntry current in tracks)
				if (current != null) current.lastTime = current.Time;
		}
	}
}

namespace Spine.Unity
{
	// The game imports this namespace; a namespace reaches another assembly only through a type declared in it.
	internal static class SkeletonExtensions { }
}

/// The skeleton component, in the global namespace as the game's files use it (some import no Spine namespace).
public class SkeletonAnimation : MonoBehaviour
{
	public Spine.AnimationState state;
	public Spine.Skeleton skeleton;
	public bool loop;
	public float timeScale = 1f;

	void Awake() { Reset(); }

	/// Makes the skeleton when there is none and puts it in its setup pose with empty tracks; the
	/// state's subscribers stay.
	public void Reset()
	{
		if (skeleton == null) skeleton = new Spine.Skeleton(new Spine.SkeletonData());
		if (state == null) state = new Spine.AnimationState(skeleton.Data);
		else state.ClearTracks();
		skeleton.SetToSetupPose();
	}

	void Update()
	{
		if (state == null) return;
		state.Update(Time.deltaTime * timeScale);
		state.Apply();
	}
}
