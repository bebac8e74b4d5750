/*
 * Controls a main-menu button that shows an hour-long countdown from the item bag's open time
 * while that offer is unpurchased and StarItemBagMenu allows the button. UpdateOpenState shows or
 * hides the timer and tip; Init finds the digit sprites once. Update then redraws the timer each
 * second and, on expiry, hides it and the main menu's limitTimePropLiBaoBtn.
 */
using UnityEngine;
using System;

public class StarItemBagBtn : MonoBehaviour {
    private const string NUM_SPRITE_PREFIX = "number4_";
    private const float UPDATE_TIME = 1f;

    private numsDsp numMinute;
    private tk2dSprite[] numSecond;
    private DateTime dateTarget;

    bool isInit;
    bool isShow;
	// Use this for initialization
	void Start () {
        UpdateOpenState();
	}

    /// <summary>
    /// Runs once, on the first OpenTime; the one-hour target is fixed then and not reread on later
    /// calls.
    /// </summary>
    void Init()
    {
        if (isInit)
        {
            return;
        }
        numMinute = transform.Find("time/numMinute").GetComponent<numsDsp>();
        numSecond = new tk2dSprite[2];
        for (int i = 0; i < 2; i++)
        {
            numSecond[i] = transform.Find("time/numSecond/num" + (i + 1).ToString()).GetComponent<tk2dSprite>();
        }
        dateTarget = StarItemBagMenu.LoadOpenTime().AddHours(1);
        isInit = true;
    }

    public void UpdateOpenState()
    {
        // The timer shows only while the "staritembag_purchased" flag is 0 and
        // StarItemBagMenu.CanShowBtn allows it; the tip follows CanShowTip.
        if (PlayerPrefs.GetInt("staritembag_purchased", 0) == 0 && StarItemBagMenu.CanShowBtn())
        {
            OpenTime();
            transform.Find("newTip_mailBtn").gameObject.SetActive(StarItemBagMenu.CanShowTip());
        }
        else
        {
            CloseTime();
        }
    }

    private void OpenTime()
    {
        isShow = true;
        transform.Find("time").gameObject.SetActive(true);
        Init();
    }
    private void CloseTime()
    {
        isShow = false;
        transform.Find("time").gameObject.SetActive(false);
    }

    private float lastUpdate;
	void Update () {
        if (Time.time - lastUpdate >= UPDATE_TIME)
        {
            lastUpdate = Time.time;
            if (isInit && isShow)
            {
                // Once the hour has passed, the timer hides and the main menu's offer button is
                // deactivated; otherwise minutes and two second digits are redrawn, 9 s showing as
                // 0 9.
                TimeSpan span = dateTarget - DateTime.Now;
                if (span.TotalSeconds < 0)
                {
                    CloseTime();
                    mainMenu.Instance.limitTimePropLiBaoBtn.SetActive(false);
                }
                else
                {
                    int minute = span.Minutes;
                    int second = span.Seconds;
                    numMinute.SetNumsArr(minute);
                    numSecond[0].SetSprite(NUM_SPRITE_PREFIX + Mathf.Clamp(second / 10, 0, 5).ToString());
                    numSecond[1].SetSprite(NUM_SPRITE_PREFIX + (second % 10).ToString());
                }
            }
        }
	}



}
