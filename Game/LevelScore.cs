/*
 * Holds per-hero score settings read from a JSON table, along with the player's stored best score.
 * LevelMapScore builds one HeroScore for each row in InitDataByTable, and getHeroScore returns it
 * by id afterwards. Calling getHeroScore before initialisation fails because _data is still null.
 * The best score is kept apart from the table, in PlayerPrefs under one fixed key.
 */
using UnityEngine;
using System.Collections.Generic;
using System ;

/// <summary>
/// 英雄分数配置
/// </summary>
public class HeroScore
{
    /// <summary>
    /// id
    /// </summary>
    public int id;
    /// <summary>
    /// 每次Hero参与合掉动物/炸弹可以获得的分数
    /// </summary>
    public int leftStepToScoreByHero;
    /// <summary>
    /// 每次Hero使用技能获得的分数
    /// </summary>
    public int scoreBySkill;
    /// <summary>
    /// 每升级技能分数offset
    /// </summary>
    public int scoreBySkillLvOffset;
    /// <summary>
    /// Hero合成炸弹获得的分数
    /// </summary>
    public int[] scoreByLine;
    /// <summary>
    /// 每升一级技能分数偏移量
    /// </summary>
    public int scoreByLineOffset;

    /// <summary>
    /// Stores the values as given; scoreByLine keeps a reference to the caller's array rather than
    /// a copy.
    /// </summary>
    public HeroScore(int id, int leftStepToScoreByHero, int scoreBySkill, int scoreBySkillLvOffset, int[] scoreByLine, int scoreByLineOffset)
    {
        this.id = id;
        this.leftStepToScoreByHero = leftStepToScoreByHero;
        this.scoreBySkill = scoreBySkill;
        this.scoreBySkillLvOffset = scoreBySkillLvOffset;
        this.scoreByLine = scoreByLine;
        this.scoreByLineOffset = scoreByLineOffset;
    }
}
/// <summary>
/// 数据Level内的分数
/// </summary>
public class LevelMapScore
{

    private static LevelMapScore me;

    public static LevelMapScore Instance
    {
        get
        {
            if (me == null)
            {
                me = new LevelMapScore();
            }
            return me;
        }
    }

    /// <summary>
    /// 数据
    /// </summary>
    private Dictionary<int, HeroScore> _data;

    /// <summary>
    /// 通过表格初始化数据
    /// </summary>
    /// <param name="blnLoacle">如果为false将会使用服务器端的JSON</param>
    public void InitDataByTable(bool blnLoacle)
    {
        _data = new Dictionary<int, HeroScore>();
        Dictionary<string, object> temDic = null;
        if ( blnLoacle == false)
        {
            temDic = TJSONReader.Instance.ReadJsonFile( TJsonFilePath.JsonTables[18] );
        }
        else
        {
            temDic = TJSONReader.Instance.ReadJsonStreamingFile( TJsonFilePath.JsonTables[18] );
        }
        for ( int i = 0; i < temDic.Count - 1; i++ )
        {
            Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
            int id =int.Parse( (string)item["id"] );
            int leftStepToScoreByHero = int.Parse( (string)item["leftStepToScoreByHero"] );
            // The JSON field names here start with capitals, unlike the HeroScore fields they
            // fill.
            int ScoreBySkill = int.Parse( (string)item["ScoreBySkill"] );
            int ScoreBySkillLvOffset = int.Parse( (string)item["ScoreBySkillLvOffset"] );
            int ScoreByLineOffset = int.Parse( (string)item["ScoreByLineOffset"] );
            int[] ScoreByLine = StringToArray( (string)item["ScoreByLine"] );

            // A repeated id in the table makes Add throw ArgumentException, and the remaining rows
            // are not loaded.
            _data.Add(id, new HeroScore(id, leftStepToScoreByHero, ScoreBySkill, ScoreBySkillLvOffset, ScoreByLine, ScoreByLineOffset));
        }
    }

    /// <summary>
    /// Splits on '|' and parses each part, so "100|200|300" gives {100, 200, 300}. An empty string
    /// or a non-number part throws FormatException.
    /// </summary>
    private int[] StringToArray(String context)
    {
        string[] strArr = context.Split('|');
        return Array.ConvertAll<string, int>(strArr, delegate(string s) { return int.Parse(s); });
    }

    public HeroScore getHeroScore(int index)
    {
        return _data[index];
    }

    /// <summary>
    /// 获取最高分
    /// </summary>
    /// <returns></returns>
    public static int GetHightScore()
    {
        // Returns 0 when no best score has been saved yet.
        return PlayerPrefs.GetInt("hightScore", 0);
    }
    /// <summary>
    /// 设置最高分
    /// </summary>
    public static void SetHightScore(int num)
    {
        // Overwrites the stored value without comparing it to the old one, so a lower num replaces
        // a higher best.
        PlayerPrefs.SetInt("hightScore", num);
    }
}
