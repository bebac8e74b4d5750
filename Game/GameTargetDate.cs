/*
 * Keeps the targets of the currently selected level in static fields that every caller shares.
 * GetLevelTargets loads a level's targets from LevelMapData into SeltLevelTargetToPlay and counts
 * them. It then flattens the four target groups into two parallel arrays, one of encoded ids and
 * one of required counts, in the fixed order VTArr, MTArr, BTArr, BPTArr. The UI reads a single
 * target by its index in those arrays to get its icon name, count or kind. In score mode nothing
 * is flattened, the count is zero, and the arrays keep whatever an earlier call stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static class GameTargetDate
{
    /// <summary>
    /// Number of slots in the two parallel arrays below; set to zero in score mode.
    /// </summary>
    public static int oneSelectLevelTargetNums;
    /// <summary>
    /// Encoded target ids, with slot i paired to slot i of oneSelectLevelTargetNumsArr: below 100
    /// for role targets, 102, 104 and 400–500 for obstacles, 200 upward for box pieces, and 301/302
    /// for mud.
    /// </summary>
    public static int[] oneSelectLevelTargetIdsArr;
    public static int[] oneSelectLevelTargetNumsArr;
	/// <summary>
	/// Third entry of the level's star-score array; set only when that array has exactly three
	/// entries, otherwise the previous value remains.
	/// </summary>
	public static int oneSelectLevelTargetScore;

    public static LevelTargetToPlay SeltLevelTargetToPlay = new LevelTargetToPlay();

	/// <summary>
	/// Distinct vegetable types collected by GetTutorialPcArr; cleared and refilled on each call.
	/// </summary>
	private static List<LevelMapType> VegetableList = new List<LevelMapType>();

    //根据目标数组名称得到目标的对应图片名称
    public static string GetTargetIcoName(int arrIndex)
    {
        // arrIndex must lie within 0..oneSelectLevelTargetNums-1; an id that matches no branch
        // yields an empty string.
        int oneId = oneSelectLevelTargetIdsArr[arrIndex];
        string strName = string.Empty;

        if (oneId < 100)
        {
            if (oneId == 1)
            {
                strName = "sc_fanqie";
            }
            else if (oneId == 2)
            {
                strName = "sc_tuduo";
            }
            else if (oneId == 3)
            {
                strName = "sc_luobo";
            }
            else if (oneId == 4)
            {
                strName = "sc_yangcong";
            }
            else if (oneId == 5)
            {
                strName = "sc_mogu";
            }
            else if (oneId == 6)
            {
                strName = "sc_wanduo";
            }
            else if (oneId == 7)
            {
                strName = "sc_qiezi";
            }
            else if (oneId == 8)
            {
                strName = "sc_lajiao";
            }
        }
        else if (oneId < 200)
        {
            //障碍物100-200
            //障碍物
            if (oneId == 102)
            {
                strName = "UI_BTarget_ice";
            }
            else if (oneId == 104)
            {
                strName = "UI_BTarget_xiaoLanGuai";
            }
        }
        else if (oneId < 300)
        {
            // Box-piece ids come from GetOneBangZangType, e.g. typeId 3 becomes id 203 and icon
            // name UI_Treasure_203.
            strName = "UI_Treasure_" + oneId.ToString();
        }
        else if (oneId < 400)
        {
            //泥土
            if (oneId == 301)
            {
                strName = "UI_Mud01";
            }
            else if (oneId == 302)
            {
                strName = "UI_Mud02";
            }
        }
        else if ((oneId >= 400) && (oneId <= 500))
        {
            // Ids 400 through 500 inclusive take the first style name of the matching stone unit
            // from StoneData.
            StoneUnit stoneUnit = StoneData.Instance.getStoneUnit(oneId);
            strName = stoneUnit.styles[0];
        }

        return strName;
    }

    public static bool IsScoreTargetMode()
    {
        if (SeltLevelTargetToPlay.scoreType == ScoreType.Score)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool IsRoleTarget(int arrIndex)
    {
        // Any id below 100 counts as a role target, including 0.
        int oneId = oneSelectLevelTargetIdsArr[arrIndex];
        if (oneId < 100)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //根据目标数组名称得到目标的数量
    public static int GetOneTargetNumsName(int arrIndex)
    {
        // Same index as in oneSelectLevelTargetIdsArr; no range check beyond the array bounds.
        return oneSelectLevelTargetNumsArr[arrIndex];
    }




    //必须得到关卡的其他目标
    //进入选关界面后恢复的关卡目标数组数据
    //得到所有已解锁常规关卡的各种数据
    public static void GetLevelTargets(int currLvNo)
    {
			//重新刷新SeltLevelTargetToPlay中保存的数据

			LevelTarget seltLevelMapTarget = LevelMapData.Instance.CreateLevelTarget(currLvNo);

			// VTArr entries need converting to VTargetToPlay, while the other groups are assigned
			// as the same array objects held by the LevelTarget.
			int pcTNums = (seltLevelMapTarget.VTArr == null) ? 0 : seltLevelMapTarget.VTArr.Length;
			// Reset before the group lengths are summed below.
			oneSelectLevelTargetNums = 0;

			if (pcTNums == 0)
			{
				// VTArr is not assigned here, so only MTArr, BTArr and BPTArr can add to the total
				// in this branch.
				SeltLevelTargetToPlay = new LevelTargetToPlay()
				{
					BTArr = seltLevelMapTarget.BTArr,
					BPTArr = seltLevelMapTarget.BPTArr,
					MTArr = seltLevelMapTarget.MTArr,
					scoreTarget = seltLevelMapTarget.scoreTarget,
                    scoreType = seltLevelMapTarget.scoreType,
				};
			}
			else
			{
				SetTargetsWithPcTarget(seltLevelMapTarget, pcTNums);
			}

				// Only a three-entry array updates the target score, and the score taken is its
				// last entry.
				int[] starsArr = LevelMapData.Instance.CreateLevelSamsungScrores(currLvNo);
				if (starsArr!= null && starsArr.Length == 3)
				{
					oneSelectLevelTargetScore = starsArr[2];
				}


			// Score mode skips flattening: the count stays 0 and the id and count arrays are
			// neither resized nor rewritten.
			if (IsScoreTargetMode ())
			{
				oneSelectLevelTargetNums = 0;
			}
			else
			{
				// The total is the sum of the four group lengths, e.g. 2 VT + 1 MT + 1 BT + 0 BPT
				// gives 4 slots; the arrays must be sized before
				// SetOneSelectLevelTargetIdsAndNumsArr writes to them.
				if (SeltLevelTargetToPlay.VTArr != null && SeltLevelTargetToPlay.VTArr.Length > 0)
				{
					oneSelectLevelTargetNums += SeltLevelTargetToPlay.VTArr.Length;
				}
				if (SeltLevelTargetToPlay.MTArr != null && SeltLevelTargetToPlay.MTArr.Length > 0)
				{
					oneSelectLevelTargetNums += SeltLevelTargetToPlay.MTArr.Length;
				}
				if (SeltLevelTargetToPlay.BTArr != null && SeltLevelTargetToPlay.BTArr.Length > 0)
				{
					oneSelectLevelTargetNums += SeltLevelTargetToPlay.BTArr.Length;
				}
				if (SeltLevelTargetToPlay.BPTArr != null && SeltLevelTargetToPlay.BPTArr.Length > 0)
				{
					oneSelectLevelTargetNums += SeltLevelTargetToPlay.BPTArr.Length;
				}
				oneSelectLevelTargetIdsArr = new int[oneSelectLevelTargetNums];
				oneSelectLevelTargetNumsArr = new int[oneSelectLevelTargetNums];
				SetOneSelectLevelTargetIdsAndNumsArr ();
			}
    }

    public static void UpdateLevelTargets( int currLvNo)
    {
        // Rebuilds the targets and rewrites the flattened arrays only when the level has VTArr
        // entries. It neither recounts nor resizes, so it relies on an earlier GetLevelTargets
        // call having sized the arrays for this level.
        LevelTarget seltLevelMapTarget = LevelMapData.Instance.CreateLevelTarget(currLvNo);
        int pcTNums = (seltLevelMapTarget.VTArr == null) ? 0 : seltLevelMapTarget.VTArr.Length;
        if (pcTNums > 0)
        {
            SetTargetsWithPcTarget(seltLevelMapTarget, pcTNums);
            SetOneSelectLevelTargetIdsAndNumsArr();
        }

    }



    //得到本关是新手关卡的指引mapData数组
    private static void GetTutorialPcArr()
    {
        // Builds VegetableList for the current big level with the hero's type swapped in. If the
        // hero type is not among the level's vegetable types, the last listed type is replaced by
        // it, both in the map grid and in the list.
        int[,] mapArr = LevelMapData.Instance.CreateSpriteLevelMap(GameDate.bigLevelIndex);
        int[] levelVegetables = LevelMapData.Instance.GetLevelVegetablesType(GameDate.bigLevelIndex);

        int currHeroType = (int)HeroManage.Instance.HeroType;
        int exchageType = currHeroType;
        // Example: types [1,3,5] with hero 2 give exchageType 5; hero 3 breaks at index 1 and
        // leaves no swap; an empty list also leaves no swap.
        for (int i = 0; i < levelVegetables.Length; i++)
        {
            if (currHeroType == levelVegetables[i])
            {
                break;
            }
            else if ((i == (levelVegetables.Length - 1)) && currHeroType != levelVegetables[i])
            {
                exchageType = levelVegetables[i];
                break;
            }
        }

        if (exchageType != currHeroType)
        {
            int[,] temStyles = new int[8, 7];
            for (int row = 0; row < LevelMapData.mapRowNums; row++)
            {
                for (int col = 0; col < LevelMapData.mapColNums; col++)
                {
                    if (mapArr[row, col] == exchageType)
                    {
                        temStyles[row, col] = currHeroType;
                    }
                    else
                    {
                        temStyles[row, col] = mapArr[row, col];
                    }
                }
            }
            mapArr = temStyles;
        }

        // Map cells are scanned row by row first, so types on the board come before the remaining
        // level types in list order; values outside 1..99 are skipped and each type is added once.
        VegetableList.Clear();
        for (int i = 0; i < LevelMapData.mapRowNums; i++)
        {
            for (int j = 0; j < LevelMapData.mapColNums; j++)
            {
                if (mapArr[i, j] > 0 && mapArr[i, j] < 100 && !VegetableList.Contains((LevelMapType)mapArr[i, j]))
                {
                    VegetableList.Add((LevelMapType)mapArr[i, j]);
                }
            }
        }

        for (int i = 0; i < levelVegetables.Length; i++)
        {
            // When a swap happened, the last level type is replaced by the hero type, matching the
            // grid change above.
            if ((i == (levelVegetables.Length - 1)) && exchageType != currHeroType)
            {
                if (currHeroType > 0 && currHeroType < 100 && !VegetableList.Contains((LevelMapType)currHeroType))
                {
                    VegetableList.Add((LevelMapType)currHeroType);
                }

            }
            else if (levelVegetables[i] > 0 && levelVegetables[i] < 100 && !VegetableList.Contains((LevelMapType)levelVegetables[i]))
            {
                VegetableList.Add((LevelMapType)levelVegetables[i]);
            }
        }
    }


    private static void SetTargetsWithPcTarget(LevelTarget seltLevelMapTarget, int pcTNums)
    {
        // Copies each VTArr entry, renaming id to type; the other groups are reused as they are.
        VTargetToPlay[] pcArr = new VTargetToPlay[pcTNums];

        for (int i = 0; i < pcTNums; i++)
        {
            pcArr[i] = new VTargetToPlay()
            {
                type = seltLevelMapTarget.VTArr[i].id,
                deletNum = seltLevelMapTarget.VTArr[i].deletNum,
            };
        }

        SeltLevelTargetToPlay = new LevelTargetToPlay()
        {
            VTArr = pcArr,
            BTArr = seltLevelMapTarget.BTArr,
            BPTArr = seltLevelMapTarget.BPTArr,
            MTArr = seltLevelMapTarget.MTArr,
            scoreTarget = seltLevelMapTarget.scoreTarget,
            scoreType = seltLevelMapTarget.scoreType,
        };

    }

    private static int GetOneMudType(LevelMapType mudType)
    {
        // Maps the two mud kinds to 301 and 302; any other value yields 0.
        int returnId = 0;
        if (mudType == LevelMapType.MudSilve)
        {
            returnId = 301;
        }
        else if (mudType == LevelMapType.MudGlod)
        {
            returnId = 302;
        }

        return returnId;
    }

    //zhangAiWuEnumType
    private static int GetOneZhangAiWuType(int zhangAiWuEnumType)
    {
        // Every branch returns the input, so the id passes through unchanged.
        int returnId = zhangAiWuEnumType;

        //冰块范围100-200
        if (zhangAiWuEnumType == 102)
        {
            returnId = 102;
        }
        //石阻范围400-500
        else if ((zhangAiWuEnumType <= 500) && (zhangAiWuEnumType >= 400))
        {
            returnId = zhangAiWuEnumType;
        }
        //小懒虫
        else if (zhangAiWuEnumType == 104)
        {
            returnId = 104;
        }

        return returnId;
    }
    //BoxPieceTarget
    private static int GetOneBangZangType(int typeId_BoxPieceTarget)
    {
        // Box pieces occupy ids from 200 upward, e.g. typeId 5 becomes 205.
        return 200 + typeId_BoxPieceTarget;
    }



    private static void SetOneSelectLevelTargetIdsAndNumsArr()
    {
        // nextSlot is the next free slot. It continues across all four loops.
        int nextSlot = 0;

        // Groups are written in the order VT, MT, BT, BPT, which fixes each target's UI index;
        // e.g. with 2 VT and 1 MT, the mud target lands at slot 2.
        if (SeltLevelTargetToPlay.VTArr != null && SeltLevelTargetToPlay.VTArr.Length > 0)
        {
            int numsV = SeltLevelTargetToPlay.VTArr.Length;
            for (int i = 0; i < numsV; i++)
            {
                // Vegetable ids are the result of GameDate.GetOnePcType for the stored type.
                oneSelectLevelTargetIdsArr[nextSlot] = GameDate.GetOnePcType(((LevelMapType)SeltLevelTargetToPlay.VTArr[i].type));
                oneSelectLevelTargetNumsArr[nextSlot] = SeltLevelTargetToPlay.VTArr[i].deletNum;
                nextSlot++;
            }
        }
        if (SeltLevelTargetToPlay.MTArr != null && SeltLevelTargetToPlay.MTArr.Length > 0)
        {
            int numsM = SeltLevelTargetToPlay.MTArr.Length;
            for (int i = 0; i < numsM; i++)
            {
                oneSelectLevelTargetIdsArr[nextSlot] = GetOneMudType(SeltLevelTargetToPlay.MTArr[i].type);
                oneSelectLevelTargetNumsArr[nextSlot] = SeltLevelTargetToPlay.MTArr[i].deletNum;
                nextSlot++;
            }
        }

        if (SeltLevelTargetToPlay.BTArr != null && SeltLevelTargetToPlay.BTArr.Length > 0)
        {
            int numsB = SeltLevelTargetToPlay.BTArr.Length;
            for (int i = 0; i < numsB; i++)
            {
                oneSelectLevelTargetIdsArr[nextSlot] = GetOneZhangAiWuType(SeltLevelTargetToPlay.BTArr[i].type);
                oneSelectLevelTargetNumsArr[nextSlot] = SeltLevelTargetToPlay.BTArr[i].deletNum;
                nextSlot++;
            }
        }

        if (SeltLevelTargetToPlay.BPTArr != null && SeltLevelTargetToPlay.BPTArr.Length > 0)
        {
            int numsBP = SeltLevelTargetToPlay.BPTArr.Length;
            for (int i = 0; i < numsBP; i++)
            {
                oneSelectLevelTargetIdsArr[nextSlot] = GetOneBangZangType(SeltLevelTargetToPlay.BPTArr[i].typeId);
                // Box-piece targets carry no count, so each one requires exactly one.
                oneSelectLevelTargetNumsArr[nextSlot] = 1;
                nextSlot++;
            }
        }
    }


}
