/*
 * Holds one shared, lazily created table of prop definitions, keyed by item id. InitDataByTable
 * reads JSON table 7 from the normal or the streaming path, parses each row into a PropClass and
 * fills a fresh dictionary. getPropData returns null for an unknown id. InitDataByTable must run
 * before getPropData, otherwise the dictionary is still null and the lookup throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropBaseDataClass
{
    /// <summary>
    /// The alias members reuse existing values, so ToString on such a value may print either name,
    /// and a switch cannot list both names of the same value.
    /// </summary>
    public enum PropID
    {
        gemStone = 0,
        FanqieYF = 1,
        TudouYF = 2,
        LuoboYF = 3,
        YangcongYF = 4,
        MoguYF = 5,
        WandouYF = 6,
        QieziYF = 7,
        LajiaoYF = 8,
        radar = 401,
        bomb = 402,
        stepNum = 403,
        changePosition = 404,
        torch = 405,
        raderSP = 501,
        bombSP = 502,
        stepNumSP = 503,
        changePositionSP = 504,
        torchSP = 505,
        bigYF = 601,
        smallYF = 602,
        allYf = 100,
        fakeCoin = 200,
        power_1 = 1001,
        power_2 = 1002,
        power_3 = 1003,
        powerLimit = 1100,
        NULL = 1101,
        // Other names of the same ids: none is the gem total (BagControls), the gold keys are the
        // power prizes of the nine-box game (num × 3, 5, 10 power) and moreKey its power-limit prize.
        none = gemStone,
        goldKey_1 = power_1,
        goldKey_2 = power_2,
        goldKey_3 = power_3,
        moreKey = powerLimit
    }
    public enum PropType
    {
        gemstone = 0,   //宝石类
        nutrient = 1,   //营养
        battleProp = 400,     //道具类
        SP = 500,   //特殊道具类
        power = 1000,
        NULL = 1001,
        none = gemstone,    // BagControls: the gem group
        gem = gemstone,
        gold = 2    //金币类: no prop of the table is of it
    }


    private static PropBaseDataClass me;

    Dictionary<int, PropClass> battlePropData;

    /// <summary>
    /// Creating the instance loads nothing; the table stays empty until InitDataByTable is called.
    /// </summary>
    public static PropBaseDataClass Instance
    {
        get
        {
            if (me == null)
            {
                me = new PropBaseDataClass();
            }
            return me;
        }
    }


    /// <summary>
    /// Each call replaces the whole dictionary. blnLoacle picks ReadJsonStreamingFile over
    /// ReadJsonFile.
    /// </summary>
    public void InitDataByTable(bool blnLoacle)
    {
        battlePropData = new Dictionary<int, PropClass>();
        Dictionary<string, object> json;
        if (!blnLoacle)
            json = TJSONReader.Instance.ReadJsonFile(TJsonFilePath.JsonTables[7]);
        else
            json = TJSONReader.Instance.ReadJsonStreamingFile(TJsonFilePath.JsonTables[7]);
        // Rows are read under the keys "0", "1" and so on, up to json.Count - 2. With 5 top-level
        // entries, rows "0" to "3" are read. A missing row key throws KeyNotFoundException.
        for (int i = 0; i < json.Count - 1; i++)
        {
            Dictionary<string, object> info_data = json[i.ToString()] as Dictionary<string, object>;
            int temid;
            temid = int.Parse((string)info_data["itemid"]);
            // Every field must be stored as a string: the (string) casts throw
            // InvalidCastException on other JSON types, and int.Parse throws FormatException. A
            // repeated itemid makes Add throw ArgumentException.
            battlePropData.Add(temid, new PropClass(
                temid,
                int.Parse((string)info_data["type"]),
                int.Parse((string)info_data["LimitShow"]),
                int.Parse((string)info_data["LimitOwn"]),
                (string)info_data["name"],
                (string)info_data["des"],
                (string)info_data["icon"],
                (string)info_data["nameRes1"]
                    ));
        }
    }

    public PropClass getPropData(int PropId)
    {
        if (!battlePropData.ContainsKey(PropId))
        {
            return null;
        }
        return battlePropData[PropId];
    }
}



/// <summary>
/// One parsed table row. The getters only read the public fields, which callers can still overwrite
/// directly.
/// </summary>
public class PropClass
{
    public int _id;
    public int _type;
    public int _limitShow;
    public int _limitOwn;
    public string _PropName;
    public string _PropDescribe;
    public string _iconName;
    public string _nameResource;
    /// <summary>
    /// The constructor's arguments follow the row columns type, LimitShow, LimitOwn, name, des,
    /// icon and nameRes1.
    /// </summary>
    public PropClass(int id, int type, int LimitShow, int LimitOwn, string Propname, string propDescribe, string iconname, string nameresouce)
    {
        _id = id;
        _type = type;
        _limitShow = LimitShow;
        _PropName = Propname;
        _PropDescribe = propDescribe;
        _iconName = iconname;
        _nameResource = nameresouce;
        _limitOwn = LimitOwn;
    }

    public int PropBaseData_ID
    {
        get { return _id; }
    }
    public int PropBaseData_type
    {
        get { return _type; }
    }
    public int PropBaseData_limitShow
    {
        get { return _limitShow; }
    }
    public int PropBaseData_limitOwn
    {
        get { return _limitOwn; }
    }
    public string PropBaseData_PropName
    {
        get { return _PropName; }
    }
    public string PropBaseData_PropDescribe
    {
        get { return _PropDescribe; }
    }
    public string PropBaseData_iconName
    {
        get { return _iconName; }
    }
    public string PropBaseData_nameResource
    {
        get { return _nameResource; }
    }
}
