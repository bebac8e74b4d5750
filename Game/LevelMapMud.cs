/*
 * Loads a mud grid for each level id from a JSON table into an 8-by-7 int array and returns it by
 * id. InitDataByTable must be called first. Each row's "data" text is split into grid rows by '|'
 * and into cells by ','.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 标示泥土的坐标
/// </summary>
public class LevelMapMud
{

    private static LevelMapMud me;

    /// <summary>
    /// 数据
    /// </summary>
    private Dictionary<int, int[,]> _data;

    public static LevelMapMud Instance
    {
        get
        {
            if (me == null)
            {
                me = new LevelMapMud();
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
            temDic = TJSONReader.Instance.ReadJsonFile( TJsonFilePath.JsonTables[15] );
        }
        else
        {
            temDic = TJSONReader.Instance.ReadJsonStreamingFile( TJsonFilePath.JsonTables[15] );
        }
        for ( int i = 0; i < temDic.Count - 1; i++ )
        {
            Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
            int temId = int.Parse( (string)item["id"] );
            _data.Add(temId, StringToArray2( (string)item["data"] ));
        }
    }

    private int[,] StringToArray2(string context)
    {
        // The grid size is fixed at 8 by 7. Shorter text leaves the remaining cells at 0, and a
        // 9th row or an 8th value in a row throws IndexOutOfRangeException.
        int[,] result = new int[8, 7];
        //得到第一维数组
        string[] strArr = context.Split( '|' );
        for ( int i = 0; i < strArr.Length; i++ )
        {
            //得到第二维数组
            string[] twoArr = strArr[i].Split( ',' );
            for ( int j = 0; j < twoArr.Length; j++ )
            {
                // For "1,0,2|0,3", cells [0,0]=1, [0,2]=2 and [1,1]=3 are set, and all other cells
                // stay 0.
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
    public int[,] getLevelMapMudData( int bid )
    {
        // Every caller gets the same array instance, so writing into it changes the stored grid.
        return _data[bid];
    }
}
