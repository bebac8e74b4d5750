/*
 * Tracks the level score and the combo display, and drives the StarBarGaming progress bar. Start
 * loads the maximum score and three star thresholds for the current level and sets up the combo
 * animation and effect children under combHintPos. Other code then adds to NowScore through the
 * Get/Add methods, each of which updates the bar. SetScoreFactor picks a score multiplier and
 * combo visuals from a link count, and SetCombHintVisible shows or hides them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreManage:MonoBehaviour {
    public StarBarGaming bar;

    private int totalScore;
    public int TotalScore { get { return totalScore; } }

    /// <summary>
    /// Star thresholds for the level. Start divides each by element 0, so element 0 is the one
    /// drawn at the full end of the bar.
    /// </summary>
    private int[] samsungScrores;
    public int[] SamsungScrores { get { return samsungScrores; } }
    [HideInInspector]
    public int NowScore;

    public Transform combHintPos;
    SpineAnimation combAnim;
    Transform combEffect1;
    Transform combEffect2;
    Transform combEffect3;
    Transform lastEffect;

    string combName = string.Empty;
    public float scoreFactor = 1f;
    static ScoreManage inst;
    public static ScoreManage Instance { get { return inst; } }
    /// <summary>
    /// The singleton is set when Unity constructs the component, so Instance points at the most
    /// recently constructed ScoreManage.
    /// </summary>
    ScoreManage() { inst = this; }

    public bool starGoalHintShowed = false;

    void Start()
    {
        totalScore = LevelMapData.Instance.CreateLevelMaxScrore(GameDate.bigLevelIndex);
        samsungScrores = LevelMapData.Instance.CreateLevelSamsungScrores(GameDate.bigLevelIndex);
        // Star markers are placed as fractions of threshold 0. For thresholds {3000, 2000, 1000},
        // the markers sit at 1/3, 2/3 and 1.
        bar.SetStarPercent((float)samsungScrores[2] / (float)samsungScrores[0], (float)samsungScrores[1] / (float)samsungScrores[0], (float)samsungScrores[0] / (float)samsungScrores[0]);

        EffectManage.Instance.CreateScroeEffect();

        bar.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(150f, 50);
        // If the prefab fails to load, combAnim stays null and SetCombHintVisible then does
        // nothing.
        GameObject combObj = Instantiate(Resources.Load("spinePrefabs/sclm_combo")) as GameObject;
        if(combObj!=null)
        {
            combObj.transform.parent = combHintPos;
            combObj.transform.localPosition = Vector3.zero;
            combAnim = combObj.GetComponent<SpineAnimation>();
            combObj.SetActive(false);
        }
       
        // These children must exist under combHintPos. A missing one stays null, and that tier
        // then shows no effect.
        combEffect1 = combHintPos.Find("SX_combo_01y");
        combEffect2 = combHintPos.Find("SX_combo_02y");
        combEffect3 = combHintPos.Find("SX_combo_03y");

    }

    string lastPlayedName = string.Empty;

    /// <summary>
    /// Tiers by link count: 12+ gives ×2, 9–11 gives ×1.5, 6–8 gives ×1.2, and anything lower gives
    /// ×1 with no combo. For example, linkCount 10 sets 1.5 and "combo22".
    /// </summary>
    public void SetScoreFactor(int linkCount)
    {
        Transform effect = null;
        if(linkCount >= 12)
        {
            scoreFactor = 2;
            combName = "combo32";
            effect = combEffect3;
        }
        else if(linkCount >= 9)
        {
            scoreFactor = 1.5f;
            combName = "combo22";
            effect = combEffect2;
        }
        else if(linkCount >= 6)
        {
            scoreFactor = 1.2f;
            combName = "combo12";
            effect = combEffect1;
        }
        else
        {
            scoreFactor = 1;
            combName = string.Empty;
        }
        // Switching tiers hides the previous tier's effect. The new one is only shown by
        // SetCombHintVisible when the combo name changes.
        if(lastEffect != null && effect != lastEffect )
        {
            lastEffect.gameObject.SetActive(false);
        }
        lastEffect = effect;

        SetCombHintVisible(linkCount >= 6 ? true : false);
    }

    /// <summary>
    /// Does nothing until Start has loaded the combo animation.
    /// </summary>
    public void SetCombHintVisible(bool bVisible)
    {
        if(combAnim == null)
        {
            return;
        }
        
        combAnim.gameObject.SetActive(bVisible);
        if(bVisible)
        {
            // Replays only when the combo tier differs from the one last played, so repeated calls
            // at the same tier do not restart the animation.
            if (lastPlayedName != combName)
            {
                // The second argument is the name minus its last character, so "combo22" becomes
                // "combo2".
                combAnim.PlayCallBack(combName,combName.Substring(0,combName.Length-1));
                lastPlayedName = combName;
                if(lastEffect != null)
                {
                    lastEffect.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // Clearing the name means the next show replays the animation even at the same tier.
            lastPlayedName = string.Empty;
            if(lastEffect != null && lastEffect.gameObject.activeSelf)
            {
                lastEffect.gameObject.SetActive(false);
                lastEffect = null;
            }
        }
    }

    void DspTestNum(int num)
    {
    }
    public int GetBounsScore()
    {
        // Each of these getters adds the computed score to NowScore, sets the bar directly to
        // NowScore out of totalScore, and returns the amount added.
        int score = LevelMapData.Instance.CreateBounsScore(HeroManage.Instance.HeroType);
        NowScore += score;
        bar.SetProgress(NowScore, totalScore);
        return score;
    }

    public int GetScoreByStepAndHero()
    {
        int score = LevelMapData.Instance.CreateScoreByLine(0,HeroManage.Instance.HeroType);
        // The per-line score is multiplied by 5 before it is added.
        score *= 5;
        NowScore += score;
        bar.SetProgress(NowScore, totalScore);
        return score;
    }

    /// <summary>
    /// Coroutine: after the delay, the star goal hint is shown only if the level target has not
    /// been reached yet.
    /// </summary>
    public IEnumerator ShowStarGoalHint(float delay = 0)
    {
        yield return new WaitForSeconds(delay);
        if(!TargetManage.Instance.isSuccess)
        {
            bar.ShowGoalStarHint();
            starGoalHintShowed = true;
        }
    }

    public void SetWillAddScore(int willAddScore)
    {
        bar.SetWillBarProgress(willAddScore);
    }

    /// <summary>
    /// Adds to NowScore but leaves the bar to animate through StartDymicProgress instead of
    /// SetProgress. delayTime is not read.
    /// </summary>
    public void AddScore( int num, float delayTime = 1.2f)
    {
        NowScore += num;
        bar.StartDymicProgress();
    }

    void SetBarPosDelay()
    {
        bar.SetProgress(NowScore, totalScore);
    }

    public static void ActiveStar( GameObject starObj)
    {
        // Sets every tk2dSprite under starObj, including the root, to the "ui_star07" sprite.
        tk2dSprite[] temSpriteArr= starObj.transform.GetComponentsInChildren<tk2dSprite>();
        foreach(tk2dSprite temSprite  in  temSpriteArr)
        {
            temSprite.spriteId = temSprite.GetSpriteIdByName("ui_star07");//高亮星星
        }
    
    }

    public void AddStepScore()
    {
        switch (HeroManage.Instance.HeroType)
        {
            // Bonus per remaining step depends on the hero type. For example, Tudou with 4 steps
            // left adds 1200 × 4 = 4800.
            case LevelMapType.Fanqie: NowScore += 1050 * FailureManage.Instance.RemainNum; break;
            case LevelMapType.Tudou: NowScore += 1200 * FailureManage.Instance.RemainNum; break;
            case LevelMapType.Luobo: NowScore += 1500 * FailureManage.Instance.RemainNum; break;
            case LevelMapType.Yangcong: NowScore += 1350 * FailureManage.Instance.RemainNum; break;
            case LevelMapType.Mogu: NowScore += 2400 * FailureManage.Instance.RemainNum; break;
            case LevelMapType.Wandou: NowScore += 1650 * FailureManage.Instance.RemainNum; break;
            case LevelMapType.Qiezi: NowScore += 2250 * FailureManage.Instance.RemainNum; break;
            case LevelMapType.Lajiao: NowScore += 1500 * FailureManage.Instance.RemainNum; break;
            // An unlisted hero type logs a warning and returns without touching NowScore or the
            // bar.
            default: Debug.LogWarning("type error!"); return;
        }
        bar.SetProgress(NowScore, totalScore);
    }
}
