/*
 * Holds the fixed reward tables for map pickups, keyed by a 1-based product id, along with
 * PlayerPrefs-backed flags for four ore slots. Product groups are either single int constants or
 * small arrays. The Is... helpers test membership in a group by a linear scan.
 * AddOneOreOrTreasureReward reads the amount at id - 1 and sends it to a nutrient, gem or prop
 * total, chosen by group. GetOreOrTIcoName picks a sprite name by the same groups. A stored index
 * and four taken signs persist between runs, and the reset method clears the signs and sets the
 * index to -1.
 */
using UnityEngine;

/// <summary>
/// Static reward tables. A product id is a 1-based position in productNumsArr_whole, and every
/// group below refers to products by that id.
/// </summary>
public static class OreDate
{
    /// <summary>
    /// This is the number of gems charged to open a chest. It is a plain static field rather than a
    /// const, so any assignment changes the price for every later read in the session.
    /// </summary>
    public static int treasureOpenPrice = 5;

    /// <summary>
    /// Ids run 1 to 35 in order, so id n sits at index n - 1.
    /// </summary>
    public static int[] productIdArr_whole = new int[]{
        1,2,3,4,5,6,7,8,9,10,
        11,12,13,14,15,16,17,18,19,20,
        21,22,23,24,25,26,27,28,29,30,
        31,32,33,34,35
    };//35
    /// <summary>
    /// Reward amount per product id, read at index id - 1. It must stay the same length as
    /// productIdArr_whole. For example, id 10 grants 10 gems.
    /// </summary>
    public static int[] productNumsArr_whole = new int[]{
        3,2,2,1,1,1,3,5,8,10,
        1,2,3,3,10,1,2,3,4,5,
        1,2,3,4,5,1,2,3,4,5,
        1,2,3,4,5
    };//35

    /// <summary>
    /// These are the single nutrient ids 1 to 5. AddOneOreOrTreasureReward and GetOreOrTIcoName
    /// compare against these values, so changing one also changes which amount slot it reads. For
    /// example, id 3 reads productNumsArr_whole[2], which holds 2.
    /// </summary>
    public static int productIdArr_FanqieYf = 1;
    public static int productIdArr_TudouYf = 2;
    public static int productIdArr_YangcongYf = 3;
    public static int productIdArr_LuoboYf = 4;
    public static int productIdArr_WandouYf = 5;
    /// <summary>
    /// Gem ids 6 to 10 grant 1, 3, 5, 8 and 10 gems.
    /// </summary>
    public static int[] productIdArr_gem = new int[] { 6, 7, 8, 9, 10 };
    /// <summary>
    /// Ids 11 to 13 read indexes 10 to 12, so they grant 1, 2 and 3 nutrients.
    /// </summary>
    public static int productIdArr_LajiaoYf = 11;
    public static int productIdArr_MoguYf = 12;
    public static int productIdArr_QieziYf = 13;
    /// <summary>
    /// This group overlaps the bag ids (14, 15), the bomb ids (16 to 20) and the radar-like ids (21
    /// to 25).
    /// </summary>
    public static int[] productIdArr_treasure = new int[] { 14, 15, 16, 17, 18, 19, 20 ,21,22,23,24,25};

    //other box rewards
    public static int productIdArr_smallBagYf = 14;
    /// <summary>
    /// Bag rewards call their own grant methods, so their counts in productNumsArr_whole (3 and 10)
    /// are not passed on.
    /// </summary>
    public static int productIdArr_bigBagYf = 15;

    //other props
    public static int[] productIdArr_bomb = new int[] { 16, 17, 18, 19, 20 };
    /// <summary>
    /// Radar-like ids 21 to 25 read indexes 20 to 24, so they grant 1 to 5. Their membership test
    /// is independent of productIdArr_treasure, which lists the same ids.
    /// </summary>
    public static int[] productIdArr_leiDa = new int[] { 21, 22, 23, 24, 25 };
    /// <summary>
    /// Ids 26 to 30 read indexes 25 to 29, which hold 1 to 5.
    /// </summary>
    public static int[] productIdArr_addStepsForOne = new int[] { 26, 27, 28, 29, 30 };
    /// <summary>
    /// Ids 31 to 35 are the last five ids, so this group ends at the final slot of
    /// productNumsArr_whole.
    /// </summary>
    public static int[] productIdArr_heroPosTransProp = new int[] { 31, 32, 33, 34, 35 };

//------------------------------------------------------------//
    public static int[] oreUpdateArrIdArr = {
		1,2,3,4,
		5,6,7,8,
		9,10,11,12,
		13,14,15,16,
		17,18,19,20,
		21,22,23,24,
		25,26,27,28,
		29,30,31,32,
		33,34,35,36,
		37,38,39,40,
		41,42,43,44,
		45,46,47,48
	};

    /// <summary>
    /// 48 rows of four values, the same row count as oreUpdateArrIdArr and
    /// oreUpdateArrProductIdArr.
    /// </summary>
    public static int[,] oreUpdateArrPosArr = new int [,]{
		{0,2,4,6},{0,1,8,9},{1,3,5,7},{0,4,5,9},{1,2,3,4},{3,5,2,4},
		{10,11,12,13},{11,12,13,14},{10,14,16,18},{11,13,15,17},{17,18,16,19},{10,14,19,15},
		{20,21,22,23},{24,25,26,27},{28,29,20,21},{22,23,24,25},{20,22,24,26},{21,23,25,27},
		{30,31,32,33},{34,35,36,37},{38,39,30,31},{32,33,34,35},{36,37,38,39},{31,33,35,37},
		{40,41,42,43},{44,45,46,47},{48,49,40,41},{42,43,44,45},{46,47,48,49},{41,43,45,47},
		{50,51,52,53},{54,55,56,57},{58,59,50,51},{52,53,54,55},{56,57,58,59},{51,53,55,57},
		{60,67,62,61},{68,69,64,65},{66,60,68,69},{65,63,60,64},{64,67,65,60},{61,65,62,69},
		{70,79,71,76},{77,78,79,75},{71,77,79,74},{78,79,74,76},{71,76,72,74},{75,73,76,79}
	};

    /// <summary>
    /// Every entry is used as a product id, so it must stay within 1 to 35.
    /// </summary>
    public static int[,] oreUpdateArrProductIdArr = new int [,]{
		{10,20,5,15},{1,2,3,4},{5,6,7,8},{9,10,11,12},{14,16,18,20},{1,2,3,4},{1,2,3,4},{1,2,3,4},//0-7
		{3,6,9,12},{6,12,16,21},{1,3,6,11},{2,6,9,14},{6,11,21,16},{25,1,2,3},{16,6,2,20},{1,2,5,19},{3,2,1,14},{1,1,1,1},{1,1,5,2},{5,3,6,5},
        {16,14,9,14},{21,16,16,3},{13,15,3,16},{18,21,16,3},{25,10,15,1},{18,21,3,14},{3,25,16,21},{12,17,1,2},{13,11,24,16},{6,1,23,22},{15,3,5,14},{3,1,6,4},{18,6,5,21},{25,22,15,5},{6,19,20,21},{20,6,1,3},
        {10,33,5,15},{1,2,3,4},{5,6,27,8},{9,30,11,12},{14,26,28,25},{1,2,3,4},{15,3,5,14},{3,1,6,4},{18,6,5,16},{35,32,25,5},{6,33,34,31},{29,6,1,3}
	};
//--------------------------------------------------------//

    public static int GetLastStoreOreUpdateArrIndex()
    {
        // If the key was never saved, this returns 0.
        return PlayerPrefs.GetInt("lastStoreOreUpdateArrIndex_dx");
    }

    /// <summary>
    /// The stored value is read back unchanged by GetLastStoreOreUpdateArrIndex. Nothing here
    /// checks it against the 48 rows of the update tables.
    /// </summary>
    public static void SetLastStoreOreUpdateArrIndex(int theOreUpdateArrIndex)
    {
        // PlayerPrefs.SetInt writes to memory. Unity saves it to disk on a normal quit or on
        // PlayerPrefs.Save.
        PlayerPrefs.SetInt("lastStoreOreUpdateArrIndex_dx", theOreUpdateArrIndex);
    }

    /// <summary>
    /// All four taken signs are cleared and the stored index is reset to -1 together.
    /// </summary>
    public static void ResetFourHasTakenUpdateOreSign()
    {
        SetHasTakenUpdateOre1Sign(false);
        SetHasTakenUpdateOre2Sign(false);
        SetHasTakenUpdateOre3Sign(false);
        // The index -1 set below differs from the 0 that GetLastStoreOreUpdateArrIndex returns for
        // a missing key, so a reset state can be told apart from a never-saved one.
        SetHasTakenUpdateOre4Sign(false);

        //try to update new ores and ore pos.
        SetLastStoreOreUpdateArrIndex(-1);
    }

    /// <summary>
    /// Each of the four Get/Set pairs owns one key that differs only by its digit. Any nonzero
    /// stored value reads as taken, not only 1.
    /// </summary>
    public static bool GetHasTakenUpdateOre1Sign()
    {
        // A missing key reads as 0, which means not taken.
        return PlayerPrefs.GetInt("hasTakenUpdateOre1Sign_dx", 0) == 0 ? false : true;
    }

    public static void SetHasTakenUpdateOre1Sign(bool hasTakenSign)
    {
        // True is stored as 1 and false as 0, the two values the getter distinguishes.
        int theHasTakenInt = hasTakenSign == false ? 0 : 1;
        PlayerPrefs.SetInt("hasTakenUpdateOre1Sign_dx", theHasTakenInt);
    }

    public static bool GetHasTakenUpdateOre2Sign()
    {
        // Slot 2 has its own key, so taking slot 1 leaves this flag unchanged.
        return PlayerPrefs.GetInt("hasTakenUpdateOre2Sign_dx", 0) == 0 ? false : true;
    }

    public static void SetHasTakenUpdateOre2Sign(bool hasTakenSign)
    {
        int theHasTakenInt = hasTakenSign == false ? 0 : 1;
        PlayerPrefs.SetInt("hasTakenUpdateOre2Sign_dx", theHasTakenInt);
    }

    public static bool GetHasTakenUpdateOre3Sign()
    {
        return PlayerPrefs.GetInt("hasTakenUpdateOre3Sign_dx", 0) == 0 ? false : true;
    }

    public static void SetHasTakenUpdateOre3Sign(bool hasTakenSign)
    {
        int theHasTakenInt = hasTakenSign == false ? 0 : 1;
        PlayerPrefs.SetInt("hasTakenUpdateOre3Sign_dx", theHasTakenInt);
    }

    /// <summary>
    /// This is the last of the four slot flags. ResetFourHasTakenUpdateOreSign clears it together
    /// with slots 1 to 3.
    /// </summary>
    public static bool GetHasTakenUpdateOre4Sign()
    {
        return PlayerPrefs.GetInt("hasTakenUpdateOre4Sign_dx", 0) == 0 ? false : true;
    }

    public static void SetHasTakenUpdateOre4Sign(bool hasTakenSign)
    {
        int theHasTakenInt = hasTakenSign == false ? 0 : 1;
        PlayerPrefs.SetInt("hasTakenUpdateOre4Sign_dx", theHasTakenInt);
    }

    //---------------------------------------------//
    public static string GetOreOrTIcoName(int oreProductId, bool isGetTreasureKindIcoName = false)
    {
        // Passing false returns the chest icon whatever the id.
        if (isGetTreasureKindIcoName == false)
        {
            return "play_kd_treasure";
        }

        // All nutrient ids and both bag ids share one icon.
        if (oreProductId == productIdArr_FanqieYf)
        {
            return "UI_Nutrient_0";
        }
        if (oreProductId == productIdArr_TudouYf)
        {
            return "UI_Nutrient_0";
        }
        if (oreProductId == productIdArr_LuoboYf)
        {
            return "UI_Nutrient_0";
        }
        if (oreProductId == productIdArr_YangcongYf)
        {
            return "UI_Nutrient_0";
        }
        if (oreProductId == productIdArr_WandouYf)
        {
            return "UI_Nutrient_0";
        }
        if (oreProductId == productIdArr_LajiaoYf)
        {
            return "UI_Nutrient_0";
        }
        if (oreProductId == productIdArr_MoguYf)
        {
            return "UI_Nutrient_0";
        }
        if (oreProductId == productIdArr_QieziYf)
        {
            return "UI_Nutrient_0";
        }
        // The bag ids 14 and 15 are matched here, so a bag never reaches the prop checks below.
        if (oreProductId == productIdArr_smallBagYf)
        {
            return "UI_Nutrient_0";
        }
        if (oreProductId == productIdArr_bigBagYf)
        {
            return "UI_Nutrient_0";
        }
        // Prop icons follow the PropID values 401 to 404. Bomb uses 402 and radar uses 401.
        if (IsBombOre(oreProductId))
        {
            return "UI_Prop_402";
        }
        if (IsLeiDaOre(oreProductId))
        {
            return "UI_Prop_401";
        }
        if (IsPropForAddStepsForOne(oreProductId))
        {
            // Ids 26 to 30 map to 403, the value of PropID.stepNum.
            return "UI_Prop_403";
        }
        if (IsPropForHeroPosTrans(oreProductId))
        {
            // Ids 31 to 35 map to 404, the value of PropID.changePosition.
            return "UI_Prop_404";
        }
        if (IsPropForTorch(oreProductId))
        {
            return "UI_Prop_405";
        }


        // Gem ids, and any id that no check above matches, fall through to the gem icon.
        return "icon_gem01";
    }
    //---------------------------------------------//
    public static bool IsSmallYfBagOre(int oreProductId)
    {
        // This is true only for 14. The ternary just yields the comparison's own value.
        return oreProductId == productIdArr_smallBagYf ? true : false;
    }
    //---------------------------------------------//
    public static bool IsBigYfBagOre(int oreProductId)
    {
        // This is true only for 15, the big bag id.
        return oreProductId == productIdArr_bigBagYf ? true : false;
    }
    //---------------------------------------------//
    public static bool IsGemOre(int oreProductId)
    {
        bool isBelongGemOre = false;

        // A linear scan over five ids. Keep the array free of ids used by other groups.
        for (int i = 0; i < productIdArr_gem.Length; i++)
        {
            // For example, id 8 matches at i = 2 and the loop stops. Id 11 checks all five entries
            // and returns false.
            if (oreProductId == productIdArr_gem[i])
            {
                isBelongGemOre = true;
                break;
            }
        }

        return isBelongGemOre;
    }

    /// <summary>
    /// This uses the same scan pattern over ids 16 to 20. The local keeps its gem-named identifier,
    /// but the result is bomb membership.
    /// </summary>
    public static bool IsBombOre(int oreProductId)
    {
        bool isBelongGemOre = false;

        for (int i = 0; i < productIdArr_bomb.Length; i++)
        {
            // Id 16 matches at i = 0. Any id outside 16 to 20 runs all five comparisons and stays
            // false.
            if (oreProductId == productIdArr_bomb[i])
            {
                isBelongGemOre = true;
                break;
            }
        }

        return isBelongGemOre;
    }

    /// <summary>
    /// This scans ids 21 to 25. The bomb and radar arrays are disjoint, so at most one of the two
    /// checks is true for any id.
    /// </summary>
    public static bool IsLeiDaOre(int oreProductId)
    {
        bool isBelongGemOre = false;

        for (int i = 0; i < productIdArr_leiDa.Length; i++)
        {
            if (oreProductId == productIdArr_leiDa[i])
            {
                isBelongGemOre = true;
                break;
            }
        }

        return isBelongGemOre;
    }

    /// <summary>
    /// This scans ids 26 to 30, the add-steps group.
    /// </summary>
    public static bool IsPropForAddStepsForOne(int oreProductId)
    {
        bool isBelongGemOre = false;

        for (int i = 0; i < productIdArr_addStepsForOne.Length; i++)
        {
            if (oreProductId == productIdArr_addStepsForOne[i])
            {
                isBelongGemOre = true;
                break;
            }
        }

        return isBelongGemOre;
    }


    /// <summary>
    /// This scans ids 31 to 35, the last group in the table.
    /// </summary>
    public static bool IsPropForHeroPosTrans(int oreProductId)
    {
        bool isBelongGemOre = false;

        for (int i = 0; i < productIdArr_heroPosTransProp.Length; i++)
        {
            if (oreProductId == productIdArr_heroPosTransProp[i])
            {
                isBelongGemOre = true;
                break;
            }
        }

        return isBelongGemOre;
    }

    public static bool IsPropForTorch(int oreProductId)
    {
        bool isBelongGemOre = false;

        return isBelongGemOre;
    }
    //---------------------------------------------//
    public static void AddOneOreOrTreasureReward(int oreProductId)
    {
        // An id of 0 or above 35 throws here, before any reward is granted.
        int tempId = oreProductId - 1;
        // For example, id 9 reads index 8, which holds 8.
        int tempOreOrTreasureNums = productNumsArr_whole[tempId];

        // The branches are tried in order, and every id from 1 to 35 matches exactly one of them.
        // Each nutrient and bag branch also refreshes the nutrient display through
        // mainMenu.Instance. The gem and prop branches do not.
        if (oreProductId == productIdArr_FanqieYf)
        {
            // Id 1 reads index 0, which holds 3, so 3 FanqieYF are added.
            GameDate.UpdateOneYangFenTotalNums(VTYangFenType.FanqieYF, tempOreOrTreasureNums);

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        else if (oreProductId == productIdArr_TudouYf)
        {
            GameDate.UpdateOneYangFenTotalNums(VTYangFenType.TudouYF, tempOreOrTreasureNums);

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        else if (oreProductId == productIdArr_YangcongYf)
        {
            GameDate.UpdateOneYangFenTotalNums(VTYangFenType.YangcongYF, tempOreOrTreasureNums);

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        else if (oreProductId == productIdArr_LuoboYf)
        {
            GameDate.UpdateOneYangFenTotalNums(VTYangFenType.LuoboYF, tempOreOrTreasureNums);

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        else if (oreProductId == productIdArr_WandouYf)
        {
            GameDate.UpdateOneYangFenTotalNums(VTYangFenType.WandouYF, tempOreOrTreasureNums);

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        else if (IsGemOre(oreProductId))//is gems
        {
            // The gem total is read, increased and written back, with no upper limit.
            int temp = BagControls.getBagData(PropBaseDataClass.PropID.gemStone) + tempOreOrTreasureNums;
            BagControls.setBagData(PropBaseDataClass.PropID.gemStone, temp);
        }
        else if (oreProductId == productIdArr_LajiaoYf)
        {
            GameDate.UpdateOneYangFenTotalNums(VTYangFenType.LajiaoYF, tempOreOrTreasureNums);

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        else if (oreProductId == productIdArr_MoguYf)
        {
            GameDate.UpdateOneYangFenTotalNums(VTYangFenType.MoguYF, tempOreOrTreasureNums);

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        else if (oreProductId == productIdArr_QieziYf)
        {
            GameDate.UpdateOneYangFenTotalNums(VTYangFenType.QieziYF, tempOreOrTreasureNums);

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        //-----//
        else if (oreProductId == productIdArr_smallBagYf)
        {
            GameDate.GetOneSmallBagYf();

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        else if (oreProductId == productIdArr_bigBagYf)
        {
            GameDate.GetOneBigBagYf();

            mainMenu.Instance.UpdateTotalNutrientInBigLvScene();
        }
        //---//
        else if (IsBombOre(oreProductId))
        {
            // The bomb total is read, increased and written back. For example, id 18 reads index
            // 17, which holds 3, so 3 bombs are added.
            int temp = GameDate.GetTotalBombNums() + tempOreOrTreasureNums;
            GameDate.SetTotalBombNums(temp);
        }
        else if (IsLeiDaOre(oreProductId))
        {
            // For example, id 25 reads index 24, which holds 5, so 5 are added to the radar-like
            // total.
            int temp = GameDate.GetTotalLeiDaNums() + tempOreOrTreasureNums;
            GameDate.SetTotalLeiDaNums(temp);
        }
        else if (IsPropForAddStepsForOne(oreProductId))
        {
            // Unlike the bomb and radar branches, this passes only the increase to a GameDate
            // update method and does not read the current total here.
            GameDate.UpdateTotalPropNumsForAddStepsForOne(tempOreOrTreasureNums);
        }
        else if (IsPropForHeroPosTrans(oreProductId))
        {
            // For example, id 33 reads index 32, which holds 3, and passes that increase on.
            GameDate.UpdateTotalPropNumsForHeroPosTrans(tempOreOrTreasureNums);
        }
        else if (IsPropForTorch(oreProductId))
        {
            GameDate.UpdateTotalPropNumsForTorch(tempOreOrTreasureNums);
        }
    }
}
