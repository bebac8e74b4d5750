/*
 * Loads the gas settings of each level from a JSON table into a dictionary keyed by id, and
 * returns one GasUnit per id. The shared instance is created on first access to Instance.
 * InitDataByTable must run before getLevelMapGasData; until then _data is null. Each row's "data"
 * text becomes a Vector2 array through StringToVector2Array.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 标示占点的格子的坐标
/// </summary>
public class LevelMapGas {

    private static LevelMapGas me;

    /// <summary>
    /// 数据
    /// </summary>
    private Dictionary<int, GasUnit> _data;

    public static LevelMapGas Instance
    {
        get
        {
            if (me == null)
            {
                me = new LevelMapGas();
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
        // Each call starts a fresh dictionary, so initialising again drops earlier rows; a
        // repeated id within one table makes Add throw ArgumentException.
        _data = new Dictionary<int, GasUnit>();
        Dictionary<string, object> temDic = null;
        if ( blnLoacle == false )
        {
            temDic = TJSONReader.Instance.ReadJsonFile( TJsonFilePath.JsonTables[13] );
        }
        else
        {
            temDic = TJSONReader.Instance.ReadJsonStreamingFile( TJsonFilePath.JsonTables[13] );
        }
        // Rows are looked up by the string keys "0", "1", ... up to Count − 2, so a dictionary
        // with 5 top-level entries yields rows 0 to 3.
        for ( int i = 0; i < temDic.Count - 1; i++ )
        {
            Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
            int temId = int.Parse( (string)item["id"] );
            _data.Add(temId, new GasUnit(temId, 
					int.Parse( (string)item["stoneNumForStopGas"] ), 
					int.Parse( (string)item["maxNumToStone"] ), 
					int.Parse( (string)item["lineNumForPlayGas"] ), 
				StringToVector2Array( temId, (string)item["data"] )));
        }
    }

    private Vector2[] StringToVector2Array(int id, string context)
    {
        // Row id 0 gets an empty point list, and its data text is never parsed.
        if ( id == 0 )
        {
            return new Vector2[0];
        }

        string[] strArr = context.Split( '|' );
        Vector2[] result = new Vector2[strArr.Length];
        for ( int i = 0; i < strArr.Length; i++ )
        {
            string[] singleTwo = strArr[i].Split( ',' );
            // For "2,3|4,5" the result is (2,3) then (4,5); a part without a comma makes
            // singleTwo[1] throw.
            Vector2 singleV = new Vector2( float.Parse( singleTwo[0] ), float.Parse( singleTwo[1] ) );
            result[i] = singleV;
        }
        return result;
    }

    /// <summary>
    /// 返回关卡地图数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GasUnit getLevelMapGasData( int id )
    {
        return _data[id];
    }
}
