/*
 * Supplies the game's default platform services: availability checks, payments, rewards, sharing,
 * ads, ranks and time. Most methods only log the platform name and method name, then return a
 * fixed value. pay, payOnce, CheckOrder, inputRewardKey, advertisement and share instead build a
 * LitJson message and pass it straight to PlatformMessageHandle.handle, which fakes a native reply
 * so the handler's notify callbacks fire without a device. The static constructor installs an
 * AndroidPlatformInterface as the shared instance, so getInstance callers get that subclass's
 * overrides in place of these defaults.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
public class PlatformInterface
{
    private static PlatformInterface instance = null;
    public PlatformInterface()
    {
    }
    /// <summary>
    /// Runs once before any static member is used, so getInstance never sees the null initial
    /// value.
    /// </summary>
    static PlatformInterface()
    {
        instance = new AndroidPlatformInterface();
    }
    public static PlatformInterface getInstance()
    {
        return instance;
    }
    /// <summary>
    /// getPlatform is virtual, so a subclass's own name prefixes these log lines.
    /// </summary>
    public virtual string print(string str)
    {
        Debug.Log(getPlatform() + ":" + str);
        return str;
    }
    public virtual string getPlatform()
    {
        return "PlatformInterface";
    }
    public virtual bool isPriceEnable(string price)
    {
        Debug.Log(getPlatform() + ":isPriceEnable");
        return true;
    }
    /// <summary>
    /// Fakes a finished payment in two steps. First it sends a check message carrying the given id,
    /// which handle turns into checkNotify(true, id, 1). Then it calls paynotify(false, order)
    /// directly. For pay(5, "A", 0) the callbacks run as checkNotify(true, 5, 1) and then
    /// paynotify(false, "A"). promotion is not read.
    /// </summary>
    public virtual void pay(int id, string order, int promotion)
    {
        Debug.Log(getPlatform() + ":pay");
         JsonData data=new  JsonData();
        data["action"]="check";
        data["className"]="checkListener";
        data["methodName"]="checkNotify";
        data["b"]="true";
        data["PayID"]=id;
        data["VegID"]="1";
        string json=data.ToJson();
        PlatformMessageHandle.getInstance().handle(json);
        PlatformMessageHandle.getInstance().paynotify(false, order);
    }
    /// <summary>
    /// Sends a pay message that handle routes to paynotify(true, id as text); order and promotion
    /// are not read.
    /// </summary>
    public virtual void payOnce(int id, string order, int promotion)
    {
        Debug.Log(getPlatform() + ":pay");
        JsonData data=new  JsonData();
        data["action"]="pay";
        data["className"]="PaymentListener";
        data["methodName"]="payNotify";
        data["b"]="true";
        // The key is spelled PayId here but PayID in check messages, and handle reads each
        // spelling for its own action, so renaming one breaks that lookup.
        data["PayId"]=id;
        string json=data.ToJson();
        PlatformMessageHandle.getInstance().handle(json);
     
    }
    /// <summary>
    /// Sends a check with PayID and VegID fixed at "1", giving checkNotify(true, 1, 1); handle only
    /// logs className, so its spelling has no effect.
    /// </summary>
    public virtual void CheckOrder()
    {
        Debug.Log(getPlatform() + ":CheckOrder");
        JsonData data=new  JsonData();
        data["action"]="check";
        data["className"]="CheckListener";
        data["methodName"]="checkNotify";
        data["b"]="true";
        data["PayID"]="1";
        data["VegID"]="1";
        string json=data.ToJson();
        PlatformMessageHandle.getInstance().handle(json);
    }
    /// <summary>
    /// Builds an order id from a new GUID with every hyphen removed, so the 36-character default
    /// form with four hyphens becomes 32 hex digits.
    /// </summary>
    public string getOrderID()
    {
        Debug.Log(getPlatform() + ":getOrderID");
        string id = Guid.NewGuid().ToString();
        while (id.Contains("-"))
        {
            id = id.Remove(id.IndexOf("-"), 1);
        }
        return id;
    }
    public virtual void checkOrder(string UUID)
    {
        Debug.Log(getPlatform() + ":checkOrder");
    }
    public virtual bool isRewardEnable()
    {
        Debug.Log(getPlatform() + ":isRewardEnable");
        return true;
    }
    public virtual void inputRewardKey()
    {
        Debug.Log(getPlatform() + ":inputRewardKey");
        JsonData data=new  JsonData();
        data["action"]="inputRewardKey";
        data["className"]="RewardListener";
        data["methodName"]="inputRewardNotify";
        data["arg0"]="true";
        // Passed unchanged to inputRewardNotify as arg1; arg0 "true" selects handle's true branch.
        data["arg1"]="0*0*4600";
        string json=data.ToJson();
        PlatformMessageHandle.getInstance().handle(json);
    }
    public virtual void collectUserData(String eventName, String[] params1)
    {
        Debug.Log(getPlatform() + ":collectUserData");
    }
    public virtual long getServerTime()
    {
        Debug.Log(getPlatform() + ":getServerTime");
        // A tick is 100 ns, so dividing the tick difference by 10000 gives milliseconds. One
        // second past the base is 10,000,000 ticks and returns 1000. The base is 1970-01-01 08:00
        // compared with the local DateTime.Now, so the result matches Unix milliseconds only on a
        // UTC+8 clock.
        return decimal.ToInt64(decimal.Divide(DateTime.Now.Ticks - new DateTime(1970, 1, 1, 8, 0, 0).Ticks, 10000));
    }
    public virtual int isAndgameSound()
    {
        return -1;
    }
    public virtual bool isMoreGame()
    {
        Debug.Log(getPlatform() + ":isMoreGame");
        return true;
    }
    public virtual void clickMoreGame()
    {
        Debug.Log(getPlatform() + ":clickMoreGame");
    }
    public virtual bool isChannelExit()
    {
        Debug.Log(getPlatform() + ":isChannelExit");
        return false;
    }
    public virtual void channelExit()
    {
        Debug.Log(getPlatform() + ":channelExit");
    }
    public virtual void advertise(int id)
    {
        Debug.Log(getPlatform() + ":advertise");
    }
    /// <summary>
    /// handle turns this message into ADNotify(true, "message"); advertise(id) above only logs.
    /// </summary>
    public virtual void advertisement()
    {
        Debug.Log(getPlatform() + ":advertisement");
          JsonData data=new  JsonData();
        data["action"]="advertisement";
        data["className"]="ADListener";
        data["methodName"]="inputADNotify";
        data["arg0"]="true";
        data["arg1"]="message";
        string json=data.ToJson();
        PlatformMessageHandle.getInstance().handle(json);
    }
    public virtual bool useWavRepaceOgg()
    {
        Debug.Log(getPlatform() + ":useWavRepaceOgg");
        return false;
    }
    public virtual bool useExitButton()
    {
        Debug.Log(getPlatform() + ":useExitButton");
        return true;
    }
    public virtual bool isRankEnable()
    {
        Debug.Log(getPlatform() + ":isRankEnable");
        return false;
    }
    public virtual void updateRank(int id, int score)
    {
        Debug.Log(getPlatform() + ":updateRank");
    }
    public virtual void showRank()
    {
        Debug.Log(getPlatform() + ":showRank");
    }
    /// <summary>
    /// methodName confirm makes handle call DialogNotify(true, "msg", "imgURL") from the fields set
    /// below.
    /// </summary>
    public virtual void share(string msg, string imgURL)
    {
        Debug.Log(getPlatform() + ":share");
        JsonData data=new  JsonData();
        data["action"]="share";
        data["className"]="DialogListener";
        data["methodName"]="confirm";
        data["msg"]="msg";
        data["imgURL"]="imgURL";
        string json=data.ToJson();
        PlatformMessageHandle.getInstance().handle(json);
    }
    public virtual bool isShareEnable()
    {
        Debug.Log(getPlatform() + ":isShareEnable");
        return false;
    }
    public virtual void login()
    {
        Debug.Log(getPlatform() + ":login");
    }
    public virtual void gameexit()
    {
        Debug.Log(getPlatform() + ":gameexit");
    }
    public virtual void activeTalkingDataAppcpa()
    {
        Debug.Log(getPlatform() + ":activeTalkingDataAppcpa");
    }
    public virtual void kaiwangye(string url)
    {
        Debug.Log(getPlatform() + ":kaiwangye");
    }
    public virtual bool isKaiwangyeEnable()
    {
        Debug.Log(getPlatform() + ":isKaiwangyeEnable");
        return false;
    }
    /// <summary>
    /// Returns an empty jagged array with Length 0, not null, so callers can loop over it without a
    /// check.
    /// </summary>
    public virtual int[][] getPrizeList(string index)
    {
        Debug.Log(getPlatform() + ":getPrizeList");
        int[][] a = {};
        return a;
    }
    public virtual void kaipinglun()
    {
        Debug.Log(getPlatform() + ":kaipinglun");
    }
    public virtual void buy360()
    {
        Debug.Log(getPlatform() + ":buy360");
    }
    public virtual void uploadChengjiu(int type, int index)
    {
        Debug.Log(getPlatform() + ":uploadChengjiu");
    }
    public virtual int getFunctionCode(int id, string[] param)
    {
        Debug.Log(getPlatform() + ":getFunctionCode");
        return 0;
    }
    public virtual void setNotification()
    {
        Debug.Log(getPlatform() + "setNotification");
    }
    public virtual int isDiamondShow()
    {
        Debug.Log(getPlatform() + ":isDiamondShow");
        return -1;
    }
    public virtual int isWxPaying()
    {
        return 0;
    }
}
