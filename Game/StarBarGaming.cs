/*
 * Drives the in-game score bar. A preview fill, barWill, shows the score with pending points
 * added, a second fill shows the current score, and three stars light as ScoreManage thresholds
 * are passed. StartDymicProgress animates the fill from its last value up to the current score,
 * one step every 0.05 seconds, and shows a banner chosen by the score factor once until
 * HideBannerEffect. Start hooks the looping goal-star animation to TargetManage's EndPlay event,
 * and earning the first star replaces that animation with a static star.
 */
using UnityEngine;
using DG.Tweening;

public class StarBarGaming : MonoBehaviour
{
    public enum StarTypeE
    {
        None,
        Copper,
        Silver,
        Glod,
        NULL
    }

    /// <summary>
    /// Number of steps the animated fill is split into; see StartDymicProgress.
    /// </summary>
    const int TIMES = 50;
    public GameObject goalStarHint;
    public SpineAnimation goalStarAnim;
    public GameObject goalStarStatic;

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public tk2dClippedSprite barWill;
    public tk2dClippedSprite bar;

    public float totalLong = 278;
    public float beginOffset = 10;
    public float endOffset;

    /// <summary>
    /// Reused clip rects; only the width changes, as a 0 to 1 fraction of each sprite.
    /// </summary>
    private Rect rect_will = new Rect(0, 0, 0, 1);
    private Rect rect = new Rect(0, 0, 0, 1);
    private Color green = Color.green;
    private Color blue = Color.blue;
    private Color purple = new Color(1, 0, 1, 1);

    private float nowLong;
    private StarTypeE starType;
    public StarTypeE StarType
    {
        get { return starType; }
    }
    private Vector2 barpos;

    private float star1_Percent = 0.1f;
    private float star2_Percent = 0.6f;
    private float star3_Percent = 1;

    public Transform bannerEffect1;
    public Transform bannerEffect2;
    public Transform bannerEffect3;
    private Transform bannerEffect;

    /// <summary>
    /// Stops the banner from being chosen again until HideBannerEffect clears this flag.
    /// </summary>
    private bool bEffectShowed;

    /// <summary>
    /// _num is the score shown so far during the animated fill, and _times is the step added on
    /// each tick.
    /// </summary>
    private int _num;
    private int _times;
    // Use this for initialization
    void Start()
    {
        bar.gameObject.SetActive(false);

        ActiveStar(star1, false);
        ActiveStar(star2, false);
        ActiveStar(star3, false);

        SetStarPercent(star1_Percent, star2_Percent, star3_Percent);

        barWill.ClipRect = rect_will;
        bar.ClipRect = rect;

        goalStarStatic.SetActive(false);

        // The handler plays the goal-star loop when TargetManage raises EndPlay.
        TargetManage.Instance.EndPlay += new TargetManage.EndPlayDelegate(AcitiveGoalStarAnim);

        goalStarHint.SetActive(false);
    }

    void AcitiveGoalStarAnim()
    {
        goalStarAnim.setLoop(true);
        goalStarAnim.Play("std", true);
    }

    public void ShowGoalStarHint()
    {
        goalStarHint.SetActive(true);
        // Invoke calls HideGoalStarHint by name after 2 seconds.
        Invoke("HideGoalStarHint", 2);
    }

    void HideGoalStarHint()
    {
        goalStarHint.SetActive(false);
    }

    public void SetStarPercent(float start1percent, float start2percent, float start3percent)
    {
        star1_Percent = start1percent;
        star2_Percent = start2percent;
        star3_Percent = start3percent;

        // Positions here are relative to the bar's centre, so totalLong/2 is subtracted. The
        // defaults give -101.2 for the first star, 27.8 for the second, and 139 + endOffset for
        // the third.
        star1.transform.localPosition = new Vector3(totalLong * star1_Percent - totalLong/2 + beginOffset, 4, -3);
        star2.transform.localPosition = new Vector3(totalLong * star2_Percent - totalLong/2, 4, -3);
        star3.transform.localPosition = new Vector3(totalLong * star3_Percent - totalLong/2 + endOffset, 4, -3);
    }

    void ActiveStar(GameObject starObj, bool bActive)
    {
        tk2dSprite[] spriteList = starObj.transform.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite sprite in spriteList)
        {
            if (sprite.name.Contains("star"))
            {
                sprite.spriteId = sprite.GetSpriteIdByName(bActive ? "icon_sl07" : "icon_sl09");
            }
        }

        if (bActive)
        {
            Transform posLine = starObj.transform.Find("posLine");
            if (posLine != null)
            {
                posLine.gameObject.SetActive(false);
            }
        }
    }

    public void SetWillBarProgress(int score)
    {
        // Example: a current score of 800 plus 200 pending, out of 2000, gives 0.5. The result is
        // kept within 0 to 1.
        float nowPercent = (float)(ScoreManage.Instance.NowScore + score) / (float)ScoreManage.Instance.TotalScore;
        rect_will.width = Mathf.Max(0, nowPercent);
        rect_will.width = Mathf.Min(1, rect_will.width);
        barWill.ClipRect = rect_will;
    }

    /// <summary>
    /// 设置进度条程度
    /// </summary>
    /// <param name="nowScore">当前分数</param>
    /// <param name="totalScore">总分数</param>
    public void SetProgress(float nowScore, float totalScore)
    {
        // There is no 20-unit minimum here, so a zero score leaves the fill empty.
        rect.width = Mathf.Max(0, nowScore / totalScore);
        rect.width = Mathf.Min(1, rect.width);
        bar.ClipRect = rect;
        // Index 2 of SamsungScrores gates the first star and index 0 gates the third. Reaching the
        // first star also stops and hides the goal-star animation and shows its static version.
        // One call can award several stars.
        if ((int)starType < 1 && nowScore >= ScoreManage.Instance.SamsungScrores[2])
        {
            goalStarAnim.Stop();
            goalStarAnim.gameObject.SetActive(false);
            goalStarStatic.SetActive(true);
            starType = StarTypeE.Copper;
            ActiveStar(star1, true);

            EffectManage.Instance.PlaySplash(star1.transform.position);
        }
        if ((int)starType < 2 && nowScore >= ScoreManage.Instance.SamsungScrores[1])
        {
            starType = StarTypeE.Silver;
            ActiveStar(star2, true);

            EffectManage.Instance.PlaySplash(star2.transform.position);
        }
        if ((int)starType < 3 && nowScore >= ScoreManage.Instance.SamsungScrores[0])
        {
            starType = StarTypeE.Glod;
            ActiveStar(star3, true);

            EffectManage.Instance.PlaySplash(star3.transform.position);
        }
        if (!bar.gameObject.activeSelf)
            bar.gameObject.SetActive(true);
    }

    public void StartDymicProgress()
    {
        // This is integer division. A score of 1234 gives steps of 24, so about 52 ticks, roughly
        // 2.6 seconds; scores under 50 step by 1.
        _times = Mathf.Max(1, ScoreManage.Instance.NowScore / TIMES);
        InvokeRepeating("DymicSetProgress", 0, 0.05f);
        if (!bEffectShowed)
        {
            bEffectShowed = true;
            SetBannerEffect();
        }
    }
    void DymicSetProgress()
    {
        // _num is not reset when a new animation starts, so the fill continues from the last shown
        // value. The cap stops it from passing NowScore; with NowScore 0, the first tick shows 0
        // and stops.
        _num += _times;
        _num = _num > ScoreManage.Instance.NowScore ? ScoreManage.Instance.NowScore : _num;

        SetProgress(_num, ScoreManage.Instance.TotalScore);

        if (_num >= ScoreManage.Instance.NowScore)
        {
            CancelInvoke("DymicSetProgress");
        }
    }

    void SetBannerEffect()
    {
        // These are exact matches on scoreFactor. If none matches, bannerEffect keeps its previous
        // value, which is null until one has matched.
        if (ScoreManage.Instance.scoreFactor == 1.2f)
        {
            bannerEffect = bannerEffect1;
        }
        else if (ScoreManage.Instance.scoreFactor == 1.5f)
        {
            bannerEffect = bannerEffect2;
        }
        else if (ScoreManage.Instance.scoreFactor == 2.0f)
        {
            bannerEffect = bannerEffect3;
        }
        if (bannerEffect != null)
        {
            bannerEffect.gameObject.SetActive(true);
        }
    }
    public void HideBannerEffect()
    {
        if (bannerEffect != null)
        {
            bannerEffect.gameObject.SetActive(false);
        }
        bEffectShowed = false;
    }
}
