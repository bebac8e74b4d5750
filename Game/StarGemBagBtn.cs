/*
 * Drives the countdown on the star gem bag button. Start records the open time, then
 * UpdateOpenState shows or hides the timer and the new-item tip. Init runs only once and caches
 * the digit sprites, with the target set 7 days after the saved open time. Update refreshes the
 * display about once a second. When the time runs out, it hides the timer and the main menu's gem
 * button.
 */
using UnityEngine;
using System;

public class StarGemBagBtn : MonoBehaviour
{
    private const string NUM_SPRITE_PREFIX = "number4_";
    private const float UPDATE_TIME = 1;
    private numsDsp numHour;
    private tk2dSprite[] numMinute;
    private tk2dSprite[] numSecond;
    private bool isShow;
    private bool isInit;
    private DateTime dateTarget;
    private float lastUpdate;

    void Start()
    {
        StarGemBagMenu.SetOpenTime();
        UpdateOpenState();
    }

    public void UpdateOpenState()
    {
        if (StarGemBagMenu.CanShowBtn())
        {
            OpenTime();
            transform.Find("newTip_mailBtn").gameObject.SetActive(StarGemBagMenu.CanShowTip());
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
        // Only the timer is hidden; the newTip_mailBtn child keeps its last state.
        transform.Find("time").gameObject.SetActive(false);
    }

    private void Init()
    {
        if (isInit)
        {
            return;
        }
        numHour = transform.Find("time/numHour").GetComponent<numsDsp>();
        numMinute = new tk2dSprite[2];
        numSecond = new tk2dSprite[2];
        for (int i = 0; i < 2; i++)
        {
            numMinute[i] = transform.Find("time/numMinute/num" + (i + 1)).GetComponent<tk2dSprite>();
            numSecond[i] = transform.Find("time/numSecond/num" + (i + 1)).GetComponent<tk2dSprite>();
        }
        // Because isInit is never reset, the target stays fixed even if UpdateOpenState runs again
        // later.
        dateTarget = StarGemBagMenu.LoadOpenTime().AddDays(7);
        isInit = true;
    }
    
    void Update()
    {
        // lastUpdate starts at 0, so the first refresh happens once Time.time reaches 1 second.
        if (Time.time - lastUpdate >= UPDATE_TIME)
        {
            lastUpdate = Time.time;
            if (isInit && isShow)
            {
                TimeSpan ts = dateTarget - System.DateTime.Now;
                if(ts.TotalSeconds < 0)
                {
                    CloseTime();
                    mainMenu.Instance.gemGetBtn.SetActive(false);
                }
                else
                {
                    // Hours are total hours, not hours within a day. With 1 day 2 h 5 min 9 s
                    // left, hour is 26, the minute sprites are number4_0 and number4_5, and the
                    // second sprites are number4_0 and number4_9. The clamp keeps each tens digit
                    // between 0 and 5.
                    int hour = (int)ts.TotalHours;
                    int minute = ts.Minutes;
                    int second = ts.Seconds;
                    numHour.SetNumsArr(hour);
                    numMinute[0].SetSprite(NUM_SPRITE_PREFIX + Mathf.Clamp(minute / 10, 0, 5));
                    numMinute[1].SetSprite(NUM_SPRITE_PREFIX + minute % 10);
                    numSecond[0].SetSprite(NUM_SPRITE_PREFIX + Mathf.Clamp(second / 10, 0, 5));
                    numSecond[1].SetSprite(NUM_SPRITE_PREFIX + second % 10);
                }
            }
        }
    }
}
