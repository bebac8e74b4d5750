/*
 * Tracks link-skill markers through four lists. Birth holds markers shown over sprites during
 * linking, floating holds raised markers, dispatch holds markers travelling to a target, and done
 * holds attached markers waiting to fire. A shown marker is floated, then all floating markers
 * move to float height, and the callback of the last one schedules the dispatch. The dispatch
 * picks random target sprites and keeps the board within maxSkillCountLimit. AddDoneFlag moves an
 * arrived marker from dispatch to done, and the two check methods raise the dispatch-finished and
 * play-finished events once the relevant lists are drained. Skills start either as a chain
 * spreading through overlapping skill ranges or all at once with staggered delays.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class LinkSkillFlagManage : MonoBehaviour
{
    public delegate void EndActionDelegate();                                       //播放完成的回调
    public event EndActionDelegate EndDisPatchEvent = null;                         //掉落完成的回调
    public event EndActionDelegate EndPlayEvent = null;                             //播放完成的回调

    /// <summary>
    /// Chooses the rule CheckSkillPlayComplete uses to decide that playing is over;
    /// SetPlaySkillPosList sets it to ByOther.
    /// </summary>
    public PlayMode playMode;
    /// <summary>
    /// Filled lazily by IsValidNum on the first query for a sprite type and reused on every later
    /// query.
    /// </summary>
    private Dictionary<LevelMapType, List<int>> triggerNumsMap = new Dictionary<LevelMapType, List<int>>();          //记录技能类型支持的触发数字

    /// <summary>
    /// The move methods remove a marker from the earlier list as they add it to the next, in the
    /// order birth, floating, dispatch, done.
    /// </summary>
    private List<LinkSkillFlag> birthFlagList = new List<LinkSkillFlag>();
    private List<LinkSkillFlag> floattingFlagList = new List<LinkSkillFlag>();
    private List<LinkSkillFlag> dispatchFlagList = new List<LinkSkillFlag>();
    private List<LinkSkillFlag> doneFlagList = new List<LinkSkillFlag>();

    private List<VTSprite> emitterlist = new List<VTSprite>();
    /// <summary>
    /// Grid positions already taken into the chain built by AddPlaySkillPos; checking it stops a
    /// position from being visited twice.
    /// </summary>
    private List<Vector2> playSkillPosList = new List<Vector2>();
    private List<LinkSkillFlag> playSkillList = new List<LinkSkillFlag>();
    /// <summary>
    /// When true, PlaySkill skips the two-step handling of covering sprites and starts the skill on
    /// the first call.
    /// </summary>
    public bool bCheckAndClearFlags4Success = false;
    /// <summary>
    /// Static one-shot switches read by DispatchFloattingFlags to place markers on fixed cells;
    /// each is reset to false once used.
    /// </summary>
    public static bool forTeachLink5 = false;
    public static bool forTeachLink8 = false;

    /// <summary>
    /// floatTime and floatDis are the duration and the upward y offset FloattingBirthFlag uses when
    /// it raises a marker.
    /// </summary>
    public float floatTime = 2f;
    public float floatDis = 50f;
    public float moveSpeed = 500f;

    /// <summary>
    /// When done plus floating markers exceed this number, the extra floating markers are dropped
    /// onto sprites that already hold a done marker.
    /// </summary>
    public int maxSkillCountLimit = 10;

    private static LinkSkillFlagManage inst = null;

    /// <summary>
    /// Records the object being constructed as the shared instance, so Instance returns whichever
    /// was constructed last.
    /// </summary>
    private LinkSkillFlagManage()
    {
        inst = this;
    }
    /// <summary>
    /// Drops every play-finished subscriber at once.
    /// </summary>
    public void ClearEndPlayEvent()
    {
        EndPlayEvent = null;
    }
    /// <summary>
    /// Null until an instance has been constructed.
    /// </summary>
    public static LinkSkillFlagManage Instance
    {
        get
        {
            return inst;
        }
    }

    //设置播放技能的位置列表
    public void SetPlaySkillPosList( LinkSkillFlag startFlag )
    {
        // Clearing the visited positions starts a fresh chain, so markers visited by an earlier
        // chain can be reached again.
        playMode = PlayMode.ByOther;
        playSkillPosList.Clear();
        AddPlaySkillPos(startFlag);
    }

    /// <summary>
    /// Marks a marker ready and recurses into every done marker found at a position in its skill
    /// range, so one trigger spreads through overlapping ranges. The marker's position is added
    /// before the recursion, which stops loops when two ranges contain each other.
    /// </summary>
    private void AddPlaySkillPos(LinkSkillFlag startFlag)
    {
        // Markers already at SkillStart or a later state are not pulled into the chain.
        if (startFlag == null || startFlag.State >= LinkSkillFlagState.SkillStart)
        {
            return;
        }
        if (playSkillPosList.Contains(startFlag.CurrPos))
        {
            return;
        }
        // A covering sprite needs two visits. The first only raises killCounter to 1 and leaves
        // the marker out of both the chain and the visited list. The second resets the counter to
        // 0 and continues, so a later chain starts again at the first visit.
        if (startFlag.LastAttachTarget.isCoverture())  //覆盖物需要两次处理 1次削减层次，2次才开始技能
        {
            if (startFlag.LastAttachTarget.killCounter == 0)
            {
                startFlag.LastAttachTarget.killCounter++;
                return;
            }
            else
            {
                startFlag.LastAttachTarget.killCounter = 0;
            }
        }

        VSkillBase skillObj = GetSkill(startFlag);
        if (skillObj != null && SpriteManage.Instance.IsValidType(startFlag.SkillType))
        {
        }

        startFlag.SetState(LinkSkillFlagState.SkillReady);
        playSkillPosList.Add(startFlag.CurrPos);

        // The range is computed once from the target's row and column and stored on the marker;
        // later calls reuse the stored list.
        List<Vector2> rangePosList = startFlag.SkillRange;
        if (rangePosList.Count == 0)
        {
            int row = startFlag.LastAttachTarget.Row;
            int col = startFlag.LastAttachTarget.Col;
            rangePosList = skillObj.SkillRangePosList(row, col);
            startFlag.SetSkillRange(rangePosList);
        }
        // Only positions holding a done marker continue the chain; the startFlag test keeps a
        // range that contains its own cell from recursing into itself.
        foreach (Vector2 aRange in rangePosList)
        {
            LinkSkillFlag aFlag = Instance.GetDoneFlag(aRange);
            if (aFlag != null && aFlag != startFlag)
            {
                AddPlaySkillPos(aFlag);
            }
        }
    }
    /// <summary>
    /// True when a done marker sits at pos or pos is already in the current chain. The done-marker
    /// test relies on Unity's object-to-bool conversion, which gives false for null or destroyed
    /// objects.
    /// </summary>
    private bool HasSkill(Vector2 pos)
    {
        if (GetDoneFlag(pos) ||
            playSkillPosList.Contains(pos))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    //是否有掉落过程中，等待播放的Flag
    public bool HasWillDispatchFlag()
    {
        // Markers still floating or travelling count as pending; done markers do not.
        if (floattingFlagList.Count > 0 ||
            dispatchFlagList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first shown marker for this sprite. Hidden markers are found only with
    /// bIncludeInactive, which lets CheckAndShowWillBirthFlag reuse a hidden marker instead of
    /// creating a second one.
    /// </summary>
    public LinkSkillFlag GetWillBirthFlag(VTSprite sprite, bool bIncludeInactive = false)
    {
        for (int i = 0; i < birthFlagList.Count; i++)
        {
            if (birthFlagList[i].BirthTarget == sprite)
            {
                if (bIncludeInactive)
                {
                    return birthFlagList[i];
                }
                else if (birthFlagList[i].gameObject.activeSelf)
                {
                    return birthFlagList[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Same search, keyed by the marker's grid position instead of its sprite.
    /// </summary>
    public LinkSkillFlag GetWillBirthFlag(Vector2 pos, bool bIncludeInactive = false)
    {
        for (int i = 0; i < birthFlagList.Count; i++)
        {
            if (birthFlagList[i].CurrPos == pos)
            {
                if (bIncludeInactive)
                {
                    return birthFlagList[i];
                }
                else if (birthFlagList[i].gameObject.activeSelf)
                {
                    return birthFlagList[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Looks up a done marker by its current target; the first match wins.
    /// </summary>
    public LinkSkillFlag GetDoneFlag(VTSprite sprite)
    {
        for (int i = 0; i < doneFlagList.Count; i++)
        {
            if (doneFlagList[i].LastAttachTarget == sprite)
            {
                return doneFlagList[i];
            }
        }
        return null;
    }
    public LinkSkillFlag GetDoneFlag(Vector2 pos)
    {
        for (int i = 0; i < doneFlagList.Count; i++)
        {
            if (doneFlagList[i].CurrPos == pos)
            {
                return doneFlagList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// A duplicate returns false and leaves the dispatch list unchanged.
    /// </summary>
    public bool AddDoneFlag(LinkSkillFlag flag)
    {
        if (!doneFlagList.Contains(flag))
        {
            doneFlagList.Add(flag);
            dispatchFlagList.Remove(flag);
            return true;
        }

        return false;
    }
    /// <summary>
    /// Sets the marker to SkillEnd before removing it, so any code still holding the marker sees it
    /// as finished.
    /// </summary>
    public bool RemoveDoneFlag(VTSprite sprite)
    {
        LinkSkillFlag aFlag = GetDoneFlag(sprite);
        if (aFlag != null)
        {
            aFlag.SetState(LinkSkillFlagState.SkillEnd);
            return RemoveDoneFlag(aFlag);
        }
        return false;
    }
    /// <summary>
    /// Returns the marker to the manager: it is cleared, reparented under this object and its
    /// effect is ended. If the marker is not in the done list, it returns false and does nothing
    /// else.
    /// </summary>
    public bool RemoveDoneFlag(LinkSkillFlag flag)
    {
        if (doneFlagList.Contains(flag))
        {
            doneFlagList.Remove(flag);
            flag.Clear();
            flag.transform.parent = this.transform;
            EffectManage.Instance.EndVLinkSkillEffect(flag.gameObject);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Checks num against the trigger numbers for the sprite's type, taken from the skill's grade
    /// on the first query. If no skill is found, nothing is cached and the type is looked up again
    /// on the next query.
    /// </summary>
    private bool IsValidNum(VTSprite sprite, int num)
    {
        List<int> numList;
        if (triggerNumsMap.ContainsKey(sprite.Type))
        {
            numList = triggerNumsMap[sprite.Type];
        }
        else
        {
            VSkillBase aSkill = SpriteManage.Instance.SelectSkillType(sprite.Type);
            if (aSkill != null)
            {
                numList = aSkill.GetTriggerNumListByGrade();
                triggerNumsMap.Add(sprite.Type, numList);
            }
            else
            {
                return false;
            }
        }

        if (!numList.Contains(num))
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Returns null and shows nothing when num is not a trigger number. Otherwise it reuses the
    /// sprite's hidden marker or creates one through EffectManage. The marker is placed 10 units
    /// toward negative z from the sprite. Its state is BirthHead if the sprite already holds a done
    /// marker, and WillBirth otherwise.
    /// </summary>
    public LinkSkillFlag CheckAndShowWillBirthFlag(VTSprite sprite, int num)
    {
        if (!IsValidNum(sprite, num))
        {
            return null;
        }
        LinkSkillFlag aFlag = GetWillBirthFlag(sprite, true);
        if (aFlag == null)
        {
            aFlag = EffectManage.Instance.PlayVLinkSkillEffect().GetComponent<LinkSkillFlag>();
            aFlag.Birth(sprite);
            birthFlagList.Add(aFlag);
        }
        else
        {
            aFlag.gameObject.SetActive(true);
        }

        Vector3 pos = sprite.transform.position;
        pos.z -= 10;
        aFlag.transform.position = pos;
        SoundManage.Instance.PlaySound("V_skillS1");
        if (GetDoneFlag(sprite))
        {
            aFlag.SetState(LinkSkillFlagState.BirthHead);
        }
        else
        {
            aFlag.SetState(LinkSkillFlagState.WillBirth);
        }
        return aFlag;
    }
    /// <summary>
    /// Hides the marker without removing it, so it can be shown again for the same sprite.
    /// </summary>
    public void CheckAndHideWillBirthFlag(VTSprite sprite)
    {
        LinkSkillFlag aFlag = GetWillBirthFlag(sprite);
        if (aFlag != null)
        {
            aFlag.gameObject.SetActive(false);
        }
    }

    //创建由技能生成的标记
    public LinkSkillFlag CreateFloattingFlag(LevelMapType type, Vector3 pos)
    {
        // Skips the birth stage: the new marker goes straight into the floating list with the
        // given type, offset 10 units toward negative z.
        LinkSkillFlag aFlag = EffectManage.Instance.PlayVLinkSkillEffect().GetComponent<LinkSkillFlag>();
        pos.z -= 10;
        aFlag.transform.position = pos;
        aFlag.SkillType = type;
        aFlag.SetState(LinkSkillFlagState.Floatting);
        floattingFlagList.Add(aFlag);
        return aFlag;
    }
    /// <summary>
    /// Raises a shown marker by floatDis over floatTime, moves it from the birth list to the
    /// floating list and pauses sprite play. It ignores a null marker, a marker not in the birth
    /// list, and a marker in any state other than the three birth states.
    /// </summary>
    public void FloattingBirthFlag(LinkSkillFlag flag)
    {
        if (flag == null)
        {
            return;
        }
        if (!birthFlagList.Contains(flag))
        {
            return;
        }
        if (flag.State != LinkSkillFlagState.WillBirth &&
            flag.State != LinkSkillFlagState.BirthTail &&
            flag.State != LinkSkillFlagState.BirthHead)
        {
            return;
        }
        Vector3 floatPos = flag.transform.position;
        floatPos.y += floatDis;
        flag.Float(floatPos, floatTime);
        birthFlagList.Remove(flag);
        floattingFlagList.Add(flag);
        SpriteManage.Instance.PausePlay();
    }
    /// <summary>
    /// Subscribers stay attached after the call; ClearEndPlayEvent removes them.
    /// </summary>
    public void StartEndPlayEvent()
    {
        if (EndPlayEvent != null)
        {
            Debug.Log("###########EndPlayEvent#########");
            EndPlayEvent();
        }
    }
    /// <summary>
    /// Called when a skill finishes. RemoveDoneFlag takes the marker out of the done list and
    /// returns it to the manager.
    /// </summary>
    public void SkillPlayEnd(LinkSkillFlag flag)
    {
        Instance.RemoveDoneFlag(flag);

        playSkillList.Remove(flag);
    }
    /// <summary>
    /// ByOther waits until every remaining done marker is back in Done state, and an empty list
    /// passes at once. BySelf waits until the done list is empty. Any other mode never raises the
    /// event.
    /// </summary>
    public void CheckSkillPlayComplete()
    {
        switch(playMode)
        {
            case PlayMode.ByOther:
                foreach (LinkSkillFlag item in doneFlagList)
                {
                    if (item.State != LinkSkillFlagState.Done)
                    {
                        return;
                    }
                }
                break;
            case PlayMode.BySelf:
                if (doneFlagList.Count > 0)
                {
                    return;
                }
                break;
            default:
                return;
        }
        

        if (EndPlayEvent != null)
        {
            StartEndPlayEvent();
        }
    }
    /// <summary>
    /// Raises EndDisPatchEvent only once nothing is floating or travelling; done markers do not
    /// hold it back.
    /// </summary>
    public void CheckDispatchComplete()
    {
        if (dispatchFlagList.Count > 0 ||
            floattingFlagList.Count > 0)
        {
            return;
        }

        if (EndDisPatchEvent != null)
        {
            EndDisPatchEvent();
        }
    }
    //是否有Floatting的标记
    public bool HasFloattingFalg()
    {
        return floattingFlagList.Count > 0;
    }

    //把生成的标记，移动到浮动的高度上去
    LinkSkillFlag lastFloatFlag = null;
    /// <summary>
    /// Only the marker at the final index is remembered in lastFloatFlag, and its arrival schedules
    /// the dispatch. If that marker is not in Floatting state, lastFloatFlag stays null and no
    /// dispatch is scheduled from here. Markers in other states are logged and left where they are.
    /// </summary>
    public void MoveFlagsToFloatPos()
    {
        if (floattingFlagList.Count == 0)
        {
            return;
        }
        lastFloatFlag = null;
        for (int i = 0, icount = floattingFlagList.Count; i < icount; i++)
        {
            LinkSkillFlag aFlag = floattingFlagList[i];
            if (aFlag.State == LinkSkillFlagState.Floatting)
            {
                if (i == icount - 1)
                {
                    lastFloatFlag = aFlag;
                }
                aFlag.MoveToFloatPos(EndMoveFlagsToFloatPos);
            }
            else
            {
                Debug.LogError("MoveFlagsToFloatPos: invalid flag state=" + aFlag.State);
            }
        }
    }
    /// <summary>
    /// Every moved marker calls back here. The call for lastFloatFlag runs DispatchFloattingFlags
    /// half a second later through Invoke, which looks the method up by name, so renaming that
    /// method means changing this string too.
    /// </summary>
    public void EndMoveFlagsToFloatPos( LinkSkillFlag flag )
    {
        if (lastFloatFlag == flag )
        {
            Invoke("DispatchFloattingFlags", 0.5f);
        }
    }
    
    //掉落，掉落地点需要根据技能发生点有关系，掉落地点不能相同，一个物体只能有一个Flag，一个物体只能有一个技能点
    public bool DispatchFloattingFlags()
    {
        // With nothing floating it returns false; otherwise markers are given targets and it
        // returns true.
        if (floattingFlagList.Count == 0)
        {
            return false;
        }

        // Candidate targets; each chosen sprite is removed, so two markers in one call never share
        // a target.
        List<GameObject> dispatchObjs = SpriteManage.Instance.GetAttachableSpritesList( LevelMapType.NULL );
        List<LinkSkillFlag> tempFlagList = new List<LinkSkillFlag>();

        // Tutorial placement at fixed grid cells. Each flag works for one dispatch only.
        // forTeachLink8 needs at least two floating markers. Markers the lesson does not place
        // (a full hero bar adds one) take the ordinary dispatch below.
        if (forTeachLink5)
        {
            GameObject dispatchObj = SpriteManage.Instance.appearBuffer.GetObj(5,3);
            LinkSkillFlag aFlag = floattingFlagList[0];
            aFlag.MoveTo(dispatchObj);
            tempFlagList.Add(aFlag);
            dispatchObjs.Remove(dispatchObj);
            forTeachLink5 = false;
        }
        else if (forTeachLink8)
        {
            GameObject dispatchObj = SpriteManage.Instance.appearBuffer.GetObj(4, 2);
            LinkSkillFlag aFlag = floattingFlagList[0];
            aFlag.MoveTo(dispatchObj);
            tempFlagList.Add(aFlag);

            dispatchObj = SpriteManage.Instance.appearBuffer.GetObj(4, 4);
            aFlag = floattingFlagList[1];
            aFlag.MoveTo(dispatchObj);
            tempFlagList.Add(aFlag);
            dispatchObjs.Remove(SpriteManage.Instance.appearBuffer.GetObj(4, 2));
            dispatchObjs.Remove(dispatchObj);
            forTeachLink8 = false;
        }
        {
            // This block runs after the tutorial branch as well. Example with a limit of 10, 8
            // done and 4 floating: surplusCount is 2, so the sprites of all 8 done markers become
            // candidates. Indexes 0 and 1 give 8 and 9, below 10, so those markers take free
            // sprites. Indexes 2 and 3 give 10 and 11, so those land on done-marker sprites. When
            // surplusCount is 0 or less, done plus index stays below the limit for every index, so
            // the empty list is never drawn from.
            int surplusCount = floattingFlagList.Count + doneFlagList.Count - maxSkillCountLimit;
            List<GameObject> attachSpriteList = new List<GameObject>();  //必覆盖物品列表，将被后续的点击所覆盖
            if (surplusCount > 0)
            {
                for( int i = 0; i < doneFlagList.Count; i++ )
                {
                    attachSpriteList.Add( doneFlagList[i].LastAttachTarget.gameObject );
                }
            }

            for (int i = 0; i < floattingFlagList.Count; i++)
            {
                LinkSkillFlag aFlag = floattingFlagList[i];
                if (aFlag.State == LinkSkillFlagState.Floatting)
                {
                    if (doneFlagList.Count + i >= maxSkillCountLimit)
                    {
                        // The integer Random.Range excludes its upper bound, so the index falls
                        // inside the list.
                        int randomPos = UnityEngine.Random.Range(0, attachSpriteList.Count);
                        aFlag.MoveTo(attachSpriteList[randomPos]);
                        attachSpriteList.Remove(attachSpriteList[randomPos]);
                        tempFlagList.Add(aFlag);
                    }
                    else
                    {
                        int randomPos = UnityEngine.Random.Range(0, dispatchObjs.Count);
                        aFlag.MoveTo(dispatchObjs[randomPos]);
                        dispatchObjs.Remove(dispatchObjs[randomPos]);
                        tempFlagList.Add(aFlag);
                    }
                    
                }
                else if (!tempFlagList.Contains(aFlag))
                {
                    // Markers already placed by the tutorial branch are in tempFlagList and are
                    // not logged.
                    Debug.LogError("stateDispatchFloattingFlags: invalid flag state=" + aFlag.State);
                }
            }
        }


        //移除不需要的旧的flag
        dispatchFlagList.Clear();
        // The dispatch list is replaced, not appended to: markers still travelling from an earlier
        // dispatch stop being tracked. Each placed marker moves from floating to dispatch, and
        // floating markers that were not placed stay floating.
        foreach (var item in tempFlagList)
        {
            floattingFlagList.Remove(item);
            dispatchFlagList.Add(item);
        }
        tempFlagList.Clear();
        dispatchObjs.Clear();


        // Shown markers left over from linking are dropped from tracking; this code does not hide
        // or destroy them.
        if (birthFlagList.Count > 0)
        {
            birthFlagList.Clear();
        } 

        return true;
    }

    /// <summary>
    /// Keeps a done marker attached when its sprite is replaced by another. It does nothing when
    /// from and to are the same or when from holds no done marker.
    /// </summary>
    public void ChangeDoneFlagTarget(VTSprite from, VTSprite to)
    {
        if (from == to)
        {
            return;
        }
        LinkSkillFlag aFlag = GetDoneFlag(from);
        if (aFlag != null)
        {
            aFlag.SetAttachTarget(to);
        }
    }

    //根据类型获取对应的脚本
    public VSkillBase GetSkill(LinkSkillFlag flag)
    {
        // Gets the skill component named after the marker's type from the marker's GameObject. On
        // first use it adds the component and sets its type before Init, so later calls reuse that
        // component. Unknown types log a warning and return null.
        VSkillBase component = null;
        switch (flag.SkillType)
        {
            case LevelMapType.Fanqie:
                component = flag.GetComponent("FanqieSkill") as VSkillBase;
                if (component == null)
                {
                    component = flag.gameObject.AddComponent("FanqieSkill") as VSkillBase;
                    component.type = flag.SkillType;
                    component.Init();
                }
                break;
            case LevelMapType.Tudou:
                component = flag.GetComponent("TudouSkill") as VSkillBase;
                if (component == null)
                {
                    component = flag.gameObject.AddComponent("TudouSkill") as VSkillBase;
                    component.type = flag.SkillType;
                    component.Init();
                }
                break;
            case LevelMapType.Luobo:
                component = flag.GetComponent("LuoboSkill") as VSkillBase;
                if (component == null)
                {
                    component = flag.gameObject.AddComponent("LuoboSkill") as VSkillBase;
                    component.type = flag.SkillType;
                    component.Init();
                }
                break;
            case LevelMapType.Yangcong:
                component = flag.GetComponent("YangcongSkill") as VSkillBase;
                if (component == null)
                {
                    component = flag.gameObject.AddComponent("YangcongSkill") as VSkillBase;
                    component.type = flag.SkillType;
                    component.Init();
                }
                break;
            case LevelMapType.Mogu:
                component = flag.GetComponent("MoguSkill") as VSkillBase;
                if (component == null)
                {
                    component = flag.gameObject.AddComponent("MoguSkill") as VSkillBase;
                    component.type = flag.SkillType;
                    component.Init();
                }
                break;
            case LevelMapType.Wandou:
                component = flag.GetComponent("WandouSkill") as VSkillBase;
                if (component == null)
                {
                    component = flag.gameObject.AddComponent("WandouSkill") as VSkillBase;
                    component.type = flag.SkillType;
                    component.Init();
                }
                break;
            case LevelMapType.Qiezi:
                component = flag.GetComponent("QieziSkill") as VSkillBase;
                if (component == null)
                {
                    component = flag.gameObject.AddComponent("QieziSkill") as VSkillBase;
                    component.type = flag.SkillType;
                    component.Init();
                }
                break; 
            case LevelMapType.Lajiao:
                component = flag.GetComponent("LajiaoSkill") as VSkillBase;
                if (component == null)
                {
                    component = flag.gameObject.AddComponent("LajiaoSkill") as VSkillBase;
                    component.type = flag.SkillType;
                    component.Init();
                }
                break; 
                
            default:
                Debug.LogWarning("heroType error ! " + flag.SkillType);
                break;
        }
        return component;
    }
    /// <summary>
    /// Any done marker also makes the later test true, so the result is true exactly when the
    /// floating, dispatch or done list is non-empty.
    /// </summary>
    public bool CheckUsableDoneFlags()
    {
        foreach( LinkSkillFlag aFlag in doneFlagList )
        {
            if(aFlag.State == LinkSkillFlagState.Done)
            {
                return true;
            }
        }
        if (floattingFlagList.Count > 0 ||
            dispatchFlagList.Count > 0 ||
            doneFlagList.Count > 0)
        {
            return true;
        }
        
        return false;
    }
    //播放
    public void PlayDoneSkills()
    {
        // Starts every done marker with a delay of 0.15 seconds per index; for example, index 3
        // starts after 0.45 seconds.
        if (doneFlagList.Count == 0)
        {
            return;
        }
        for( int i = 0; i < doneFlagList.Count; i++ )
        {
            PlaySkill(doneFlagList[i], i * 0.15f);
        }
    }
    public void ChangeDoneSkills()
    {
        if (doneFlagList.Count == 0)
        {
            return;
        }
        // Each pass turns the first done marker's sprite into a diamond and removes the marker,
        // which shrinks the list until the loop ends. The MoveDiamond coroutine then runs on this
        // component.
        while(true)
        {
            if (doneFlagList.Count > 0)
            {
                SpriteManage.Instance.ChangeDoneSpriteToDiamond(doneFlagList[0].LastAttachTarget);
                RemoveDoneFlag(doneFlagList[0]);
            }
            else
            {
                break;
            }
        }
        
        StartCoroutine(SpriteManage.Instance.MoveDiamond());
    }
    public bool PlaySkill(LinkSkillFlag flag, float delay = 0f)
    {
        // Returns false for a null marker or one at SkillEnd or a later state.
        if (flag == null
            ||flag.State >= LinkSkillFlagState.SkillEnd)
        {
            return false;
        }
        
        if (bCheckAndClearFlags4Success)
        {
            //有“冰”，变成空
        }
        else if (flag.LastAttachTarget.isCoverture() && flag.LastAttachTarget.killCounter == 0)      //覆盖物需要两次处理，2次才开始技能
        {
            flag.LastAttachTarget.killCounter++;
            return false;
        }
        
        VSkillBase skillObj = GetSkill(flag);
        if (skillObj != null && SpriteManage.Instance.IsValidType(flag.SkillType))
        {
        }

        
        flag.SetState(LinkSkillFlagState.SkillStart);
        // Uses the same stored range as AddPlaySkillPos. The range is saved on the marker before
        // PlaySkillNew runs with the given delay.
        List<Vector2> rangePosList = flag.SkillRange;
        if (rangePosList.Count == 0)
        {
            int row = flag.LastAttachTarget.Row;
            int col = flag.LastAttachTarget.Col;
            rangePosList = skillObj.SkillRangePosList(row, col);
            flag.SetSkillRange(rangePosList);
        }

        skillObj.PlaySkillNew(delay);
        return true;
    }
}
