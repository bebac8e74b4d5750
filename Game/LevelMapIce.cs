/*
 * Loads the ice positions of each level from a JSON table and returns them by id as Vector2
 * arrays. InitDataByTable must run before getLevelMapIceData, and an unknown id throws
 * KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 标示冰的位置
/// </summary>
public class LevelMapIce
{

    private static LevelMapIce me;

    /// <summary>
    /// 数据
    /// </summary>
    private Dictionary<int, Vector2[]> _data;

    public static LevelMapIce Instance
    {
        get
        {
            if (me == null)
            {
                me = new LevelMapIce();
            }
            return me;
        }
    }

    /// <summary>
    /// 通过表格初始化数据
    /// </summary>
    /// <param name="blnLoacle">如果为false将会使用服务器端的JSON</param>
    public void InitDataByTable(bool blnLoacle)
    {
        _data = new Dictionary<int, Vector2[]>();
        Dictionary<string, object> temDic = null;
        if ( blnLoacle == false )
        {
            temDic = TJSONReader.Instance.ReadJsonFile( TJsonFilePath.JsonTables[14] );
        }
        else
        {
            temDic = TJSONReader.Instance.ReadJsonStreamingFile( TJsonFilePath.JsonTables[14] );
        }
        // Reads the rows keyed "0" to Count − 2. The "num" field only decides whether "data" is
        // parsed at all.
        for ( int i = 0; i < temDic.Count - 1; i++ )
        {
            Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
            _data.Add(int.Parse( (string)item["id"] ), StringToVector2Array( int.Parse( (string)item["num"] ), (string)item["data"] ));
        }
    }

    private Vector2[] StringToVector2Array(int count, string context)
    {
        // A count of 0 gives an empty array, whatever the data text holds.
        if ( count == 0 )
        {
            return new Vector2[0];
        }

        string[] strArr = context.Split( '|' );
        // The given count is replaced by the number of '|'-separated pairs, so "1,2|3,4" yields
        // two points even if num said 5.
        count = strArr.Length;
        Vector2[] result = new Vector2[count];
        for ( int i = 0; i < count; i++ )
        {
            string[] singleTwo = strArr[i].Split( ',' );
            // Each pair must be "x,y"; a part without a comma or with a non-number throws while
            // parsing.
            Vector2 singleV = new Vector2( float.Parse( singleTwo[0] ), float.Parse( singleTwo[1] ) );
            result[i] = singleV;
        }
        return result;
    }

    /// <summary>
    /// 返回关卡地图数据
    /// </summary>
    /// <param name="bid"></param>
    /// <returns></returns>
    public Vector2[] getLevelMapIceData( int bid )
    {
        // Returns the stored array itself, so changes a caller makes to it show up in later
        // lookups.
        return _data[bid];
    }
}
