/*
 * Wraps a Spine SkeletonAnimation on the same GameObject so callers can start, chain, stop and
 * query animations on track 0 and tint the skeleton. The component is cached in Awake, and the
 * Play and PlayCallBack variants fetch it again if they run before Awake. Each play call replaces
 * whatever is on track 0. The callback variants play their clip once and hook its Complete event
 * to start a follow-up clip or run an action.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class SpineAnimation : MonoBehaviour
{

    private SkeletonAnimation _animation;

    void Awake()
    {

        _animation = GetComponent<SkeletonAnimation>();
    }

    /// <summary>
    /// Unless isReset is false, the skeleton returns to its setup pose first, so bones posed by the
    /// previous clip don't carry over into the new one.
    /// </summary>
    public void Play(string anim, bool loop, bool isReset = true)
    {
        if (isReset)
        {
            Reset();
        }
        _animation.state.SetAnimation(0, anim, loop);
    }

    /// <summary>
    /// Takes the loop flag from the SkeletonAnimation component, which setLoop changes.
    /// </summary>
    public void Play(string anim, bool isReset = true)
    {
      
        if (_animation == null)
        {

            _animation = GetComponent<SkeletonAnimation>();

        }
       
        Play(anim, _animation.loop, isReset);
    }

    public void PlayCallBack(string anim, string callBackAnim, bool callBackAnimLoop = false, bool isReset = true, bool CallBackisReset = false)
    {
        if (_animation == null)
        {

            _animation = GetComponent<SkeletonAnimation>();

        }

        if (isReset)
        {
            // This is the component's own Reset, not the wrapper below, which rebuilds only when
            // the skeleton is null.
            _animation.Reset();
        }
        // Attached to anim's own entry before it starts. anim always plays without looping, so
        // Complete fires once at its end.
        TrackEntry entry = _animation.state.SetAnimation(0, anim, false);
        entry.Complete += delegate
        {
            if (CallBackisReset) { _animation.Reset(); }
            _animation.state.SetAnimation(0, callBackAnim, callBackAnimLoop);
        };
    }

    public void PlayCallBackAction(string anim, System.Action callbackAction, bool callBackAnimLoop = false, bool isReset = true, bool CallBackisReset = false)
    {
        if (_animation == null)
        {

            _animation = GetComponent<SkeletonAnimation>();

        }

        if (isReset)
        {
            _animation.Reset();
        }
        TrackEntry entry = _animation.state.SetAnimation(0, anim, false);
        entry.Complete += delegate
        {
            if (CallBackisReset) { _animation.Reset(); }
            callbackAction();
        };
    }

    public void setLoop(bool loop)
    {
        _animation.loop = loop;
    }

    public void Pause()
    {
    }

    public void Stop()
    {
        _animation.state.ClearTrack(0);
    }

    public int GetClipCount()
    {
        return _animation.skeleton.Data.Animations.Count;
    }

    public void Reset()
    {
        // Rebuilds the component only when it has no skeleton yet, so the setup-pose call below
        // has a skeleton to act on.
        if (_animation.skeleton == null)
        {
            _animation.Reset();
        }
        _animation.skeleton.SetToSetupPose();
    }

    public float GetPercentage()
    {
        TrackEntry entry = _animation.state.GetCurrent(0);
        if (entry == null)
        {
            return 1;
        }
        // Returns seconds into the current loop, not a fraction: Time 3.5 with EndTime 2 gives
        // 1.5. With nothing on track 0 it returns 1.
        return entry.Time % entry.EndTime;
    }

    public int GetLoopTimes(int index)
    {
        TrackEntry entry = _animation.state.GetCurrent(0);
        if (entry == null)
        {
            return -1;
        }
        // Counts finished loops by whole division: Time 5 with EndTime 2 gives 2. With nothing on
        // track 0 it returns -1.
        return (int)(entry.Time / entry.EndTime);
    }

    public float GetCurrentClipLength() 
    {
        // Reads the track 0 entry without a check, so an animation must be set there.
        return _animation.state.GetCurrent(0).EndTime;
    }

    public Spine.AnimationState GetState()
    {
        
        return _animation.state; 
    }

    public void ChangeColor(float r, float g, float b, float a)
    {
        _animation.skeleton.R = r;
        _animation.skeleton.G = g;
        _animation.skeleton.B = b;
        _animation.skeleton.A = a;
    }

    public void ResetColor()
    {
        // A value of 1 on every channel removes any tint set by ChangeColor.
        _animation.skeleton.R = 1f;
        _animation.skeleton.G = 1f;
        _animation.skeleton.B = 1f;
        _animation.skeleton.A = 1f;
    }
}
