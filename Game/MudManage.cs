/*
 * Builds and tracks a mud tile for each grid cell whose level value is nonzero, where the value
 * gives how many hits the mud takes. CreateGrids spawns the tiles, picks each one's sprite from
 * the value, asks the box layer to build when any mud exists, and then makes every negative value
 * positive. RemoveMud lowers a cell by one per hit and plays a break effect for the tier being
 * broken. It also reports silver or gold mud targets, and it reveals the box and hides the tile
 * once the count reaches zero.
 */
using UnityEngine;
using System.Collections;

public class MudManage : gribMap
{

    private static MudManage inst;

    /// <summary>
    /// Unity creates this component, and the constructor stores the newest instance as the shared
    /// one.
    /// </summary>
    private MudManage()
    {
        inst = this;
    }

    public static MudManage Instance
    {
        get
        {
            return inst;
        }
    }

    public BoxManage boxManage;

    public GameObject[,] mudMap;

    GameObject CreateMud(int row, int col)
    {
        GameObject tem = Instantiate(GridPb) as GameObject;

        tem.transform.parent = transform;
        // Columns run right from initPos by gribWide, rows run down by gribLongth, and the tile
        // sits gribZ in front.
        tem.transform.localPosition = new Vector3(initPos.x + col * gribWide, initPos.y - (row * gribLongth), initPos.z + gribZ);
        tem.name = "gribBG_" + row + "_" + col;

        return tem;
    }

    /// <summary>
    /// A tile that has been hidden after its last hit no longer counts as mud.
    /// </summary>
    public bool HasMud(int row, int col)
    {
        if (mudMap[row, col] != null && mudMap[row, col].activeSelf)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Leaves zeros untouched and flips negatives, so -2 becomes 2 and still takes two hits.
    /// </summary>
    void ReSetLevelDate()
    {
        for (int i = 0; i < rowNum; i++)
        {
            for (int j = 0; j < colNum; j++)
            {
                if (levelData[i, j] < 0)
                {
                    levelData[i, j] = -levelData[i, j];
                }
            }
        }
    }

    public override void CreateGrids()
    {
        bool hasMud = false;
        mudMap = new GameObject[rowNum, colNum];
        for (int i = 0; i < rowNum; i++)
        {
            for (int j = 0; j < colNum; j++)
            {
                // The sign is ignored here, so 2 and -2 both build a tile with the two-hit sprite.
                if (levelData[i, j] != 0)
                {
                    mudMap[i, j] = CreateMud(i, j);
                    SetSprite(mudMap[i, j].GetComponent<tk2dSprite>(), Mathf.Abs(levelData[i, j]));
                    hasMud = true;
                }
                else
                {
                    mudMap[i, j] = null;
                }
            }
        }
        // Boxes and the mud effect are built only when at least one tile exists.
        if (hasMud)
        {
            EffectManage.Instance.CreateMudEffect();
            boxManage.CreateBox();
        }
        ReSetLevelDate();
    }

    /// <summary>
    /// Returns 1 for the play_mud01 sprite, 2 for play_mud02, and 0 for any other sprite.
    /// </summary>
    int MudIndex(int row, int col)
    {
        int index = 0;
        if (mudMap[row, col].GetComponent<tk2dSprite>().spriteId == mudMap[row, col].GetComponent<tk2dSprite>().GetSpriteIdByName("play_mud01"))
        {
            index = 1;
        }

        if (mudMap[row, col].GetComponent<tk2dSprite>().spriteId == mudMap[row, col].GetComponent<tk2dSprite>().GetSpriteIdByName("play_mud02"))
        {
            index = 2;
        }
        return index;
    }

    /// <summary>
    /// Reads the sprite still shown, so the tier 1 silver path covers mud01 and the tier 2 gold
    /// path covers mud02. A target is reduced only if TargetManage reports one of that type.
    /// </summary>
    void PlayMudbrokenEffect(int row, int col)
    {
        int index = MudIndex(row, col);
        if (index == 1)
        {
            EffectManage.Instance.PlayMud01BrokenEffect(mudMap[row, col].transform.position);

            if (TargetManage.Instance.CheckMudTarget(LevelMapType.MudSilve) != null)
            {
                TargetManage.Instance.RemoveMudTarget(LevelMapType.MudSilve, 1, mudMap[row, col].transform.position);
            }

        }
        if (index == 2)
        {
            EffectManage.Instance.PlayMud02BrokenEffect(mudMap[row, col].transform.position);

            if (TargetManage.Instance.CheckMudTarget(LevelMapType.MudGlod) != null)
            {
                TargetManage.Instance.RemoveMudTarget(LevelMapType.MudGlod, 1, mudMap[row, col].transform.position);
            }
        }
    }

    /// <summary>
    /// Cells off the grid, or with no hits left, are ignored.
    /// </summary>
    bool IsCancelRemove(int row, int col)
    {
        if (row < 0 || row >= rowNum || col < 0 || col >= colNum)
        {
            return true;
        }

        if (levelData[row, col] <= 0)
        {
            return true;
        }

        return false;
    }

    public void RemoveMud(int row, int col)
    {
        if (IsCancelRemove(row, col))
        {
            return;
        }

        // The break effect runs before SetSprite, so it matches the tier just broken. For example,
        // a value of 2 drops to 1, mud01 plays its effect and counts silver, and the tile switches
        // to mud02. The next hit drops it to 0, mud02 plays its effect and counts gold.
        if (levelData[row, col] > 0 && mudMap[row, col] != null && mudMap[row, col].activeSelf)
        {
            levelData[row, col]--;
            PlayMudbrokenEffect(row, col);
            SetSprite(mudMap[row, col].GetComponent<tk2dSprite>(), levelData[row, col]);
        }
        // At zero the box shows at once, and the tile hides 0.2 s later through DeleteMud.
        if (levelData[row, col] == 0)
        {
            BoxManage.Instance.DisplayBox(row, col);
            int MudIdx = MudIndex(row, col);
            StartCoroutine(DeleteMud(mudMap[row, col], MudIdx));
        }
    }

    IEnumerator DeleteMud(GameObject obj, int mudIdx)
    {
        yield return new WaitForSeconds(0.2F);
        obj.SetActive(false);
    }

    /// <summary>
    /// 1 maps to play_mud02 and 2 to play_mud01; any other id, including 0, leaves the sprite as it
    /// is.
    /// </summary>
    void SetSprite(tk2dSprite mudSprite, int id)
    {
        switch (id)
        {
            case 1:
                mudSprite.spriteId = mudSprite.GetSpriteIdByName("play_mud02");
                break;
            case 2:
                mudSprite.spriteId = mudSprite.GetSpriteIdByName("play_mud01");
                break;
        }
    }
}
