/*
 * Breaks whatever occupies the grid cell under this object as it moves, once per cell entered.
 * Each frame while isPlaying, HitGrid maps the position to a cell and acts only when the cell
 * differs from the last one. It removes the cell's seal, then eliminates a sprite there, or else a
 * stone, or else one layer of mud. An assigned skill can spare some cells and marks kills as
 * active-skill kills.
 */
using UnityEngine;

public class MovingKilling : MonoBehaviour
{
    public bool isPlaying;

    VSkillBase skill;
    public VSkillBase Skill
    {
        get { return skill; }
        set { skill = value; }
    }

    GameObject hitObj;
    Transform thisTransform;

    Vector3 nowPos;

    GridsManage.RowAnCol index;
    GridsManage.RowAnCol lastIndex;

    // Use this for initialization
    void Start()
    {
        // Cached before Reset so that HitGrid can read the position every frame.
        thisTransform = transform;

        Reset();
    }

    /// <summary>
    /// -1,-1 marks "no cell yet", so the first cell entered after a reset counts as new.
    /// </summary>
    void Reset()
    {
        lastIndex.row = -1;
        lastIndex.col = -1;
    }

    void HitGrid()
    {

        // While stopped, the last cell is cleared so that restarting on the same cell hits it
        // again.
        if (isPlaying)
        {
            nowPos = thisTransform.position;
            index = GridsManage.Instance.GetRowAnColByPos(nowPos);

            if (!CheckIsSameIndex(index))
            {
                // The seal is removed on every new cell, whether or not it holds a sprite, stone
                // or mud.
                BoxManage.Instance.RemoveSeal(GridsManage.Instance.GetMapPos(index.row, index.col), index.row, index.col, true);

                hitObj = SpriteManage.Instance.appearBuffer.GetObj(index.row, index.col);
                // Skips a cell with no sprite and the cell holding this object itself; either case
                // falls through to stone and mud.
                if (hitObj != null && hitObj.GetInstanceID() != gameObject.GetInstanceID())
                {
                    VTSprite hitObjItem = hitObj.GetComponent<VTSprite>();

                    bool initLinked = true;
                    bool bomb = true;
                    // A lineable sprite is taken only when no skill is set, or when the skill
                    // allows the cell and the sprite is not the one the skill started from.
                    // Otherwise it is still eliminated, but with linking and bombing turned off.
                    // Non-lineable sprites always get true, true.
                    if (hitObjItem.isCanLined())
                    {
                        if (!skill || (skill.CanRemove(new Vector2(index.row, index.col)) && hitObjItem != skill.skillStartSprite))
                        {
                            SpriteManage.Instance.disappearBuffer.Put(hitObj);
                            SpriteManage.Instance.AppearedBufferRemove(hitObj);
                            EffectManage.Instance.PlayDisappearEffect(hitObjItem.Type, GridsManage.Instance.GetMapPos(hitObjItem.Row, hitObjItem.Col));
                        }
                        else
                        {
                            initLinked = false;
                            bomb = false;
                        }
                    }

                    VTSprite.KilledType kType = skill ? VTSprite.KilledType.ACTIVE_SKILL : VTSprite.KilledType.PASSIVE_SKILL;

                    hitObjItem.Eliminate(kType, initLinked, bomb);
                }
                else if (!StoneManage.Instance.RemoveStone(index.row, index.col))
                {
                    MudManage.Instance.RemoveMud(index.row, index.col);
                }
            }
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// Also records the new cell as the last one, so a repeated call with the same cell returns
    /// true.
    /// </summary>
    bool CheckIsSameIndex(GridsManage.RowAnCol index)
    {
        if (index.row == lastIndex.row && index.col == lastIndex.col)
        {
            return true;
        }
        else
        {
            lastIndex.row = index.row;
            lastIndex.col = index.col;
            return false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        HitGrid();
    }
}
