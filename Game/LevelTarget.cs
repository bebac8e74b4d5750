/*
 * Describes the goals a level asks the player to clear, and loads them from a JSON table.
 * LevelMapTarget.InitDataByTable reads each row, fills one LevelTarget through the Create helpers,
 * and stores it by id for GetLevelTarget. Each helper leaves its array or object null when the
 * row's field holds the 0 placeholder, so readers of a LevelTarget must expect null for absent
 * goal kinds. LevelTargetToPlay has the same shape as LevelTarget but uses VTargetToPlay in place
 * of VTarget. CreateLevelTargetDisplayTime is a separate static lookup from a level number to a
 * float time.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 通过消除动物达成目标的数据结构
/// </summary>
public class VTarget
{
    /// <summary>
    /// 类型ID
    /// </summary>
    public int id;
    /// <summary>
    /// 动物要消除的数量
    /// </summary>
    public int deletNum;
}

/// <summary>
/// Filled from the "barrier" field as type,deletNum pairs; a single entry with type 0 means there
/// is no barrier goal.
/// </summary>
public class BarrierTarget
{
    /// <summary>
    /// 障碍物类型
    /// </summary>
    public int type;
    /// <summary>
    /// 障碍物要消除的数量
    /// </summary>
    public int deletNum;
}

/// <summary>
/// One instance is made for each '|'-separated number in the "sItem" field.
/// </summary>
public class BoxPieceTarget
{
    /// <summary>
    /// 可以打开宝箱的碎片类型
    /// </summary>
    public int typeId;
}

/// <summary>
/// Filled from the "mud" field. The first number of each pair is cast straight to LevelMapType, so
/// any int is accepted, even one that matches no named value.
/// </summary>
public class MudTarget
{
    /// <summary>
    /// 障碍物类型
    /// </summary>
    public LevelMapType type;
    /// <summary>
    /// 障碍物要消除的数量
    /// </summary>
    public int deletNum;
}

/// <summary>
/// Created only when the "score" field is positive; otherwise LevelTarget.scoreTarget stays null.
/// </summary>
public class ScoreTarget
{
    public int score;
}

/// <summary>
/// Any array or the scoreTarget field stays null when the row has no goal of that kind; scoreType
/// is always set.
/// </summary>
public class LevelTarget
{
    /// <summary>
    /// 动物类型
    /// </summary>
    public VTarget[] VTArr;
    /// <summary>
    /// 泥土类型
    /// </summary>
    public MudTarget[] MTArr;
    /// <summary>
    /// 障碍物类型
    /// </summary>
    public BarrierTarget[] BTArr;

    /// <summary>
    /// 碎片类型
    /// </summary>
    public BoxPieceTarget[] BPTArr;
    /// <summary>
    /// 分数
    /// </summary>
    public ScoreTarget scoreTarget;

    /// <summary>
    /// 分数类型
    /// </summary>
    public ScoreType scoreType;
}
/// <summary>
/// 通过消除动物达成目标的数据结构
/// </summary>
public class VTargetToPlay
{
    /// <summary>
    /// 类型
    /// </summary>
    public int type;
    /// <summary>
    /// 动物要消除的数量
    /// </summary>
    public int deletNum;
}

/// <summary>
/// 通过消除动物达成目标的行为
/// </summary>
public class LevelTargetToPlay
{
    /// <summary>
    /// 动物类型
    /// </summary>
    public VTargetToPlay[] VTArr;
    /// <summary>
    /// 障碍物类型
    /// </summary>
    public BarrierTarget[] BTArr;

    /// <summary>
    /// 碎片类型
    /// </summary>
    public BoxPieceTarget[] BPTArr;

    /// <summary>
    /// 泥土类型
    /// </summary>
    public MudTarget[] MTArr;
    /// <summary>
    /// 分数
    /// </summary>
    public ScoreTarget scoreTarget;

    /// <summary>
    /// 分数类型
    /// </summary>
    public ScoreType scoreType;
}

/// <summary>
/// The shared instance is created on first use of Instance. InitDataByTable must run before
/// GetLevelTarget.
/// </summary>
public class LevelMapTarget
{

    private static LevelMapTarget me;

    /// <summary>
    /// 数据
    /// </summary>
    private Dictionary<int, LevelTarget> _data;
    public static LevelMapTarget Instance
    {
        get
        {
            if (me == null)
            {
                me = new LevelMapTarget();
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
        // Each call rebuilds the dictionary, so calling it again replaces all goals.
        _data = new Dictionary<int, LevelTarget>();
        Dictionary<string, object> temDic = null;
        if ( blnLoacle == false )
        {
            temDic = TJSONReader.Instance.ReadJsonFile( TJsonFilePath.JsonTables[17] );
        }
        else
        {
            temDic = TJSONReader.Instance.ReadJsonStreamingFile( TJsonFilePath.JsonTables[17] );
        }
        // Keys "0" to Count − 2 are read; with 10 top-level entries, that is rows 0 to 8.
        for ( int i = 0; i < temDic.Count - 1; i++ )
        {
            // Each row value is cast to string before parsing, so a field that is not stored as a
            // string throws InvalidCastException here.
            Dictionary<string, object> item = (Dictionary<string, object>)temDic[i.ToString()];
            // id
            int id = int.Parse( (string)item["id"] );
            LevelTarget target = new LevelTarget();
            // Each helper fills only its own field of the same target, so their order does not
            // change the result.
            CreateVTarget( ref target, (string)item["fidandNum"] );
            CreateBoxPieceTarget( ref target, (string)item["sItem"] );
            CreateMudTarget( ref target, (string)item["mud"] );
            CreateBarrierTarget(ref target, (string)item["barrier"]);
            CreateScoreTarget( ref target, (string)item["score"] );

            // The int is cast to ScoreType with no range check, so a number outside the named
            // values still becomes a ScoreType.
            target.scoreType = (ScoreType)int.Parse( (string)item["scoreType"] );

            // A repeated id makes Add throw, and the remaining rows are not loaded.
            _data.Add(id, target);
        }
    }

    private void CreateVTarget(ref LevelTarget target, string jsondata)
    {
        string[] tempArr = jsondata.Split( '|' );
        int length = tempArr.Length;
        // A lone "0,0" entry means there is no animal goal and leaves VTArr null. An empty field
        // does not match this check and makes int.Parse throw in the loop.
        if ( length <= 0 || ( length == 1 && tempArr[0].Equals( "0,0" ) ) )
        {
            return;
        }

        // The array is sized by the number of '|' parts, so every part must be an id,count pair; a
        // part without a comma makes itemOpt[1] throw.
        target.VTArr = new VTarget[length];
        for ( int i = 0; i < length; i++ )
        {
            string[] itemOpt = tempArr[i].Split( ',' );
            target.VTArr[i] = new VTarget();
            // For "3,20|5,15" this gives two goals: id 3 with 20 to clear, and id 5 with 15.
            target.VTArr[i].id = int.Parse( itemOpt[0] );
            target.VTArr[i].deletNum = int.Parse( itemOpt[1] );
        }
    }

    private void CreateBarrierTarget(ref LevelTarget target, string jsondata)
    {
        string[] tempArr = jsondata.Split( '|' );
        int length = tempArr.Length;
        if(length <= 0)
        {
            return;
        }
        // Only the first number of a single entry is checked, so "0,5" also counts as no barrier
        // goal.
        if ( length == 1 && int.Parse( tempArr[0].Split( ',' )[0].Trim() ) == 0 )
        {
            return;
        }
        // From here every part must hold two comma-separated numbers; spaces around them are
        // trimmed before parsing.
        target.BTArr = new BarrierTarget[length];
        for ( int i = 0; i < length; i++ )
        {
            string[] itemOpt = tempArr[i].Split( ',' );
            target.BTArr[i] = new BarrierTarget();
            target.BTArr[i].type = int.Parse( itemOpt[0].Trim() );
            target.BTArr[i].deletNum = int.Parse( itemOpt[1].Trim() );
        }
    }

    private void CreateBoxPieceTarget(ref LevelTarget target, string jsondata)
    {
        string[] tempArr = jsondata.Split( '|' );
        int length = tempArr.Length;
        // A single "0" leaves BPTArr null; "2|4" gives two pieces, with typeId 2 and typeId 4.
        if ( length <= 0 || ( length == 1 && int.Parse( tempArr[0] ) == 0 ) )
        {
            return;
        }

        target.BPTArr = new BoxPieceTarget[length];
        for ( int i = 0; i < length; i++ )
        {
            target.BPTArr[i] = new BoxPieceTarget();
            // Each part is parsed whole, so a part like "2,1" throws FormatException.
            target.BPTArr[i].typeId = int.Parse( tempArr[i] );
        }
    }

    private void CreateMudTarget(ref LevelTarget target, string jsondata)
    {
        string[] tempArr = jsondata.Split( '|' );
        int length = tempArr.Length;
        if ( length <= 0 )
        {
            return;
        }

        // As with barriers, a single entry whose type is 0 means there is no mud goal, whatever
        // its count.
        if ( length == 1 && int.Parse( tempArr[0].Split( ',' )[0] ) == 0 )
        {
            return;
        }
        target.MTArr = new MudTarget[length];
        for ( int i = 0; i < length; i++ )
        {
            string[] itemOpt = tempArr[i].Split( ',' );
            target.MTArr[i] = new MudTarget();
            // Each part is type,deletNum; for example, "7,12" asks for 12 of LevelMapType value 7.
            target.MTArr[i].type = (LevelMapType)int.Parse( itemOpt[0] );
            target.MTArr[i].deletNum = int.Parse( itemOpt[1] );
        }
    }

    private void CreateScoreTarget(ref LevelTarget target, string jsondata)
    {
        // The field must be a plain integer. Zero or a negative value leaves scoreTarget null, so
        // "0" means no score goal, while "5000" sets a score of 5000.
        int temScore = int.Parse( jsondata );
        if(temScore <= 0)
        {
            return;
        }
        target.scoreTarget = new ScoreTarget();
        target.scoreTarget.score = temScore;
    }

    public LevelTarget GetLevelTarget(int tid)
    {
        // An unknown tid throws KeyNotFoundException.
        return _data[tid];
    }

    public static float CreateLevelTargetDisplayTime( int levelNum )
    {
        // Level -1 gets 0, levels 1 to 8 get 3, and levels 9 to 100 get 2. Any other number logs a
        // warning and also gets 2, so 0 and 101 both warn and return 2.
        switch(levelNum)
        {
            case -1:
                return 0;
            case 1:
                return 3f;
            case 2:
                return 3f;
            case 3:
                return 3f;
            case 4:
                return 3f;
            case 5:
                return 3f;
            case 6:
                return 3f;
            case 7:
                return 3f;
            case 8:
                return 3f;
            case 9:
                return 2f;
            case 10:
                return 2f;
            case 11:
                return 2f;
            case 12:
                return 2f;
            case 13:
                return 2f;
            case 14:
                return 2f;
            case 15:
                return 2f;
            case 16:
                return 2f;
            case 17:
                return 2f;
            case 18:
                return 2f;
            case 19:
                return 2f;
            case 20:
                return 2f;
            case 21:
                return 2f;
            case 22:
                return 2f;
            case 23:
                return 2f;
            case 24:
                return 2f;
            case 25:
                return 2f;
            case 26:
                return 2f;
            case 27:
                return 2f;
            case 28:
                return 2f;
            case 29:
                return 2f;
            case 30:
                return 2f;
            case 31:
                return 2f;
            case 32:
                return 2f;
            case 33:
                return 2f;
            case 34:
                return 2f;
            case 35:
                return 2f;
            case 36:
                return 2f;
            case 37:
                return 2f;
            case 38:
                return 2f;
            case 39:
                return 2f;
            case 40:
                return 2f;
            case 41:
                return 2f;
            case 42:
                return 2f;
            case 43:
                return 2f;
            case 44:
                return 2f;
            case 45:
                return 2f;
            case 46:
                return 2f;
            case 47:
                return 2f;
            case 48:
                return 2f;
            case 49:
                return 2f;
            case 50:
                return 2f;
            case 51:
                return 2f;
            case 52:
                return 2f;
            case 53:
                return 2f;
            case 54:
                return 2f;
            case 55:
                return 2f;
            case 56:
                return 2f;
            case 57:
                return 2f;
            case 58:
                return 2f;
            case 59:
                return 2f;
            case 60:
                return 2f;
            case 61:
                return 2f;
            case 62:
                return 2f;
            case 63:
                return 2f;
            case 64:
                return 2f;
            case 65:
                return 2f;
            case 66:
                return 2f;
            case 67:
                return 2f;
            case 68:
                return 2f;
            case 69:
                return 2f;
            case 70:
                return 2f;
            case 71:
                return 2f;
            case 72:
                return 2f;
            case 73:
                return 2f;
            case 74:
                return 2f;
            case 75:
                return 2f;
            case 76:
                return 2f;
            case 77:
                return 2f;
            case 78:
                return 2f;
            case 79:
                return 2f;
            case 80:
                return 2f;
            case 81:
                return 2f;
            case 82:
                return 2f;
            case 83:
                return 2f;
            case 84:
                return 2f;
            case 85:
                return 2f;
            case 86:
                return 2f;
            case 87:
                return 2f;
            case 88:
                return 2f;
            case 89:
                return 2f;
            case 90:
                return 2f;
            case 91:
                return 2f;
            case 92:
                return 2f;
            case 93:
                return 2f;
            case 94:
                return 2f;
            case 95:
                return 2f;
            case 96:
                return 2f;
            case 97:
                return 2f;
            case 98:
                return 2f;
            case 99:
                return 2f;
            case 100:
                return 2f;
            default:
                // The warning includes the unmatched number, so 150 logs "levelNum error 150".
                UnityEngine.Debug.LogWarning( "levelNum error " + levelNum );
                return 2;
        }
    }
}
