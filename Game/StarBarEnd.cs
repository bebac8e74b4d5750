/*
 * Shows end-of-level score progress with three stars. Here the bar is a sliced sprite whose width
 * is set directly to the score's share of totalLong, and its height comes from the size captured
 * in Start. Stars are placed by fractions of totalLong but are earned by comparing the raw score
 * with thresholds from ScoreManage. The earned rank only rises.
 */
using UnityEngine;

public class StarBarEnd : MonoBehaviour {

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
    public tk2dSlicedSprite bar;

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

    private float star1_Percent = 0.1f;
    private float star2_Percent = 0.6f;
    private float star3_Percent = 1;

    // Use this for initialization
    void Start () {
        // nowLong starts at the bar's authored width, and SetProgress overwrites it.
        nowLong = bar.dimensions.x;
        bar.gameObject.SetActive(false);

        ActiveStar(star1, false);
        ActiveStar(star2, false);
        ActiveStar(star3, false);

        SetStarPercent(star1_Percent, star2_Percent, star3_Percent);
            
        // barpos keeps the authored height, and SetProgress changes only x. SetProgress therefore
        // relies on Start having run first; otherwise the height would be zero.
        barpos = new Vector2(0, bar.dimensions.y);
	}

    public void SetStarPercent(float start1percent, float start2percent, float start3percent)
    {
        star1_Percent = start1percent;
        star2_Percent = start2percent;
        star3_Percent = start3percent;

        star1.transform.localPosition = new Vector3(totalLong * star1_Percent + beginOffset, 4, -2);
        star2.transform.localPosition = new Vector3(totalLong * star2_Percent, 4, -2);
        star3.transform.localPosition = new Vector3(totalLong * star3_Percent + endOffset, 4, -2);
    }

    void ActiveStar(GameObject starObj, bool bActive)
    {
        tk2dSprite[] spriteList = starObj.transform.GetComponentsInChildren<tk2dSprite>();
        foreach (tk2dSprite sprite in spriteList)
        {
            // Every child tk2dSprite is switched here, with no name filter.
            sprite.spriteId = sprite.GetSpriteIdByName(bActive ? "ui_star07" : "ui_star03");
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

    /// <summary>
    /// 设置进度条程度
    /// </summary>
    /// <param name="nowScore">当前分数</param>
    /// <param name="totalScore">总分数</param>
    public void SetProgress(float nowScore, float totalScore)
    {
        // Example: 1500 of 2000 with totalLong 278 gives 208.5. The width is then clamped to the
        // range 20 through totalLong.
        nowLong = nowScore / totalScore * totalLong;

        nowLong = nowLong < 20 ? 20 : nowLong;
        if (nowLong >= totalLong)
            nowLong = totalLong;

        barpos.x = nowLong;

        bar.dimensions = barpos;
        // Index 2 of SamsungScrores gates the first star and index 0 gates the third. The star
        // positions set by SetStarPercent play no part in earning. The checks run in order on the
        // updated starType, so one call can award several stars.
        if ((int)starType < 1 && nowScore >= ScoreManage.Instance.SamsungScrores[2])
        {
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
}
