/*
 * Draws a horizontal score bar with three star markers. Start hides the fill, resets each star to
 * its unlit sprite and places the stars along the bar. SetProgress then clips the fill to the
 * score's share of the bar and lights each star, in order, once the fill reaches that star's
 * fraction of totalLong. The reached rank is kept in starType and only rises.
 */
using UnityEngine;

public class StarBar : MonoBehaviour
{
    public enum StarTypeE
    {
        None,
        Copper,
        Silver,
        Glod,
        NULL
    }

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public tk2dClippedSprite bar;

    /// <summary>
    /// Full bar width in local units; both the star x positions and the fill ratio are scaled by
    /// it.
    /// </summary>
    public float totalLong = 278;
    public float beginOffset = 10;
    public float endOffset;

    private float nowLong;
    private StarTypeE starType;
    public StarTypeE StarType
    {
        get { return starType; }
    }
    private Vector2 barpos;

    /// <summary>
    /// Fractions of totalLong at which each star sits and is earned. Start applies these defaults,
    /// and SetStarPercent can replace them.
    /// </summary>
    private float star1_Percent = 0.1f;
    private float star2_Percent = 0.6f;
    private float star3_Percent = 1;

    // Use this for initialization
    void Start()
    {
        bar.gameObject.SetActive(false);

        ActiveStar(star1, false);
        ActiveStar(star2, false);
        ActiveStar(star3, false);

        SetStarPercent(star1_Percent, star2_Percent, star3_Percent);
    }

    public void SetStarPercent(float start1percent, float start2percent, float start3percent)
    {
        star1_Percent = start1percent;
        star2_Percent = start2percent;
        star3_Percent = start3percent;

        // With the defaults, the first star sits at 278 × 0.1 + 10 = 37.8, the second at 166.8,
        // and the third at 278 + endOffset.
        star1.transform.localPosition = new Vector3(totalLong * star1_Percent + beginOffset, 4, -2);
        star2.transform.localPosition = new Vector3(totalLong * star2_Percent, 4, -2);
        star3.transform.localPosition = new Vector3(totalLong * star3_Percent + endOffset, 4, -2);
    }

    void ActiveStar(GameObject starObj, bool bActive)
    {
        tk2dSprite[] spriteList = starObj.transform.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite sprite in spriteList)
        {
            // Only child sprites whose name contains "star" are switched, so other child sprites
            // keep their frame.
            if (sprite.name.Contains("star"))
            {
                sprite.spriteId = sprite.GetSpriteIdByName(bActive ? "icon_sl07" : "icon_sl09");
            }
        }

        // Lighting a star hides its posLine child if it has one; turning a star off does not show
        // it again.
        if (bActive)
        {
            Transform posLine = starObj.transform.Find("posLine");
            if (posLine != null)
            {
                posLine.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置进度条程度
    /// </summary>
    /// <param name="nowScore">当前分数</param>
    /// <param name="totalScore">总分数</param>
    public void SetProgress(float nowScore, float totalScore)
    {
        // Example: 500 of 2000 with totalLong 278 gives 69.5. The length is then clamped to at
        // least 20 and at most totalLong.
        nowLong = nowScore / totalScore * totalLong;

        nowLong = nowLong < 20 ? 20 : nowLong;
        if (nowLong >= totalLong)
            nowLong = totalLong;

        barpos.x = nowLong;
        bar.ClipRect = new Rect(0, 0, nowLong / totalLong, 1);
        // Lengths are compared as truncated thousandths, so a full bar of 278 × 1 reaches 278000
        // exactly for the last star. Each check reads the starType set by the one before, so a
        // single call can light several stars, and a star is never lit twice.
        if ((int)starType < 1 && (int)(nowLong * 1000) >= (int)(totalLong * star1_Percent * 1000))
        {
            starType = StarTypeE.Copper;
            ActiveStar(star1, true);

            EffectManage.Instance.PlaySplash(star1.transform.position);
        }
        if ((int)starType < 2 && (int)(nowLong * 1000) >= (int)(totalLong * star2_Percent * 1000))
        {
            starType = StarTypeE.Silver;
            ActiveStar(star2, true);

            EffectManage.Instance.PlaySplash(star2.transform.position);
        }
        if ((int)starType < 3 && (int)(nowLong * 1000) >= (int)(totalLong * star3_Percent * 1000))
        {
            starType = StarTypeE.Glod;
            ActiveStar(star3, true);

            EffectManage.Instance.PlaySplash(star3.transform.position);
        }
        // The fill stays hidden until the first SetProgress call.
        if (!bar.gameObject.activeSelf)
            bar.gameObject.SetActive(true);
    }
}
