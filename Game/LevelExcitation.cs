/*
 * Plays a three-tier reward effect when a number reaches a threshold. Check picks the highest tier
 * met, shows that tier's object, runs its animation for a fixed time and plays its clip if sound
 * is on. _context, _ac, _animators, _times and _Num are parallel arrays indexed by TYPE.
 */
#region using
using UnityEngine;
using System.Collections;
#endregion

public class LevelExcitation : MonoBehaviour {
    #region Delegates

    public delegate void EventHandlers();

    #endregion

    #region Enum

    private enum TYPE {
        NICE,
        GREAT,
        PERFECT
    }
    #endregion

    #region Event

    public event EventHandlers handler;

    #endregion

    [SerializeField]
    AudioSource _as;

    [SerializeField]
    Transform[] _context;

    [SerializeField]
    AudioClip[] _ac;

    public Animator[] _animators;

    /// <summary>
    /// Seconds each tier's "effect" flag stays set before the object is hidden.
    /// </summary>
    public float[] _times = { 1.1670f, 1.1670f, 1.5f};

    /// <summary>
    /// Ascending thresholds for the three tiers, and Check relies on this order.
    /// </summary>
    public int[] _Num = { 8, 12, 15 };

    private static LevelExcitation me;

    void Awake() {
        me = this;
    }

    public static LevelExcitation Instance {
        get {
            return me;
        }
    }

    private void PlayAudio(TYPE type) {
        if (GameDate.GetSound()) {
            // The clip plays only when GameDate.GetSound() is true.
            _as.PlayOneShot(_ac[(int)type]);
        }
    }

    private IEnumerator PlayEffect(TYPE type) {
        // Sets the animator flag, waits the tier's time, then clears the flag and hides the tier's
        // object.
        _animators[(int)type].SetBool("effect",true);
        yield return new WaitForSeconds(_times[(int)type]);
        _animators[(int)type].SetBool("effect", false);
        _context[(int)type].gameObject.SetActive(false);        
    }

    public bool Check(int num) {

        int index = -1;
        // Checks from the highest tier down. Example: 13 meets 12 but not 15, so it picks index 1
        // (GREAT). Anything below 8 returns false with no effect.
        if (num >= _Num[2]) {
            index = 2;
        } else if(num >= _Num[1]) {
            index = 1;
        } else if (num >= _Num[0]) {
            index = 0;
        }

        if (index != -1) {
            _context[index].gameObject.SetActive(true);
            StartCoroutine(PlayEffect((TYPE)index));
            PlayAudio((TYPE)index);
            return true;
        }

        return false;
    }
}
