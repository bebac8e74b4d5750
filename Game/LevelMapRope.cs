/*
 * Reads the rope layout of each level from a JSON table into a fixed 8-by-7 int grid keyed by id.
 * InitDataByTable has to run before getLevelMapRopeData. Each "data" string lists grid rows
 * separated by '|' and cell values separated by ','.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 标示绳子的坐标
/// </summary>
public class LevelMapRope
{

    private static LevelMapRope me;

    /// <summary>
    /// 数据
    /// </summary>
    private Dictionary<int, int[,]> _data;

    public static LevelMapRope Instance
    {
        get
        {
            if (me == null)
            {
                me = new LevelMapRope();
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
        _data = new Dictionary<int, int[,]>();
        Dictionary<string, object> temDic = null;
        if ( blnLoacle == false )
        {
            temDic = TJSONReader.Instance.ReadJsonFile( TJsonFilePath.JsonTables[16] );
        }
        else
        {
            temDic = TJSONReader.Instance.ReadJsonStreamingFile( TJsonFilePath.JsonTables[16] );
        }
        // The loop visits the string keys "0" through Count − 2; for example, it reads keys "0" to
        // "2" when the dictionary holds 4 entries.
        for ( int i = 0; i < temDic.Count - 1; i++ )
        {
            Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
            int temId = int.Parse( (string)item["id"] );
            _data.Add(temId, StringToArray2( (string)item["data"] ));
        }
    }

    private int[,] StringToArray2(string context)
    {
        // Text with more than 8 rows, or more than 7 values in a row, runs past the array and
        // throws. Missing cells keep 0.
        int[,] result = new int[8, 7];
        //得到第一维数组
        string[] strArr = context.Split( '|' );
        for ( int i = 0; i < strArr.Length; i++ )
        {
            //得到第二维数组
            string[] twoArr = strArr[i].Split( ',' );
            for ( int j = 0; j < twoArr.Length; j++ )
            {
                result[i, j] = int.Parse( twoArr[j] );
            }
        }
        return result;
    }

    /// <summary>
    /// 返回关卡地图数据
    /// </summary>
    /// <param name="bid"></param>
    /// <returns></returns>
    public int[,] getLevelMapRopeData( int bid )
    {
        // An unknown id throws KeyNotFoundException instead of returning null.
        return _data[bid];
    }
}
