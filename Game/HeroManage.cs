using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroManage : MonoBehaviour
{
    public GameObject HeroDock;
    public GameObject board;
    public GameObject dragingEffect;
    public GameObject readyEffect;
    public GameObject addOneEffect;

    private Camera	viewCamera;
    public RaycastHit hitInfo;
    public Ray		ray;
    private int		touchMask;

    private HeroAnimatorControl _heroAC;
    public tk2dClippedSprite energyBar_will;
	public tk2dClippedSprite energyBar;
    public bool isUsing = false;
    private int total = 300;
    private int current = 0;

    private LevelMapType type;
    private static	HeroManage	inst;
	public int offsetForTeach = 0;
	public Transform screenAnimatePos;
    public int TotalHeroEnergy
    {
        get { return total; }
    }

    public int NowHeroEnergy
    {
        get { return current; }
    }

    public LevelMapType HeroType
    {
        get { SetType(); return type; }
    }

    public int HeroLvL
    {
        get { return GameDate.GetOnePcLv((int)HeroType); }
    }

    public static	HeroManage	Instance
    {
        get
        {
            return	inst;
        }
    }

    private	HeroManage()
    {
        inst	= this;
    }

    void	Start ()
    {
        SetType();
        CreateHero(type);
        ResetProgressBar(energyBar);
        ResetProgressBar(energyBar_will);
        EffectManage.Instance.CreateEffetByHero(type);
        CreateEffect();
        CreateTouchMaskLay();
        CreateTouchCamera();
        CreateTotalPower();
    }

    void OnDestroy()
    {
        EndTouch();
    }

    private void SetType()
    {
        if (GameDate.bigLevelIndex > 10000 && GameDate.bigLevelIndex < 20000)
        {
            switch (GameDate.bigLevelIndex)
            {
                case 10005:
                    type = LevelMapType.Mogu;
                    break;
                case 10007:
                    type = LevelMapType.Qiezi;
                    break;
                case 10008:
                    type = LevelMapType.Lajiao;
                    break;
            }
        }
        else
        {
            type = (LevelMapType)GameDate.GetUsePcTypeInGame();
        }
    }


    private void CreateTouchCamera()
    {
        #if UNITY_IPHONE || UNITY_ANDROID
        viewCamera = tk2dCamera.Instance.ScreenCamera;
        #else
        viewCamera = tk2dCamera.Instance.UnityCamera;
        #endif
    }

    private void CreateTouchMaskLay()
    {
        touchMask = LayerMask.GetMask("HeroDock");
    }

    private void CreateHero(LevelMapType type)
    {
		string prefabName;
		string heroName;
		Vector3 initPos;

        switch (type)
        {
            case LevelMapType.Fanqie:
                prefabName = "3D/Prefab/fanqie";
                heroName = "FanqieHero";
                initPos = new Vector3(5, -55f, -60);
                break;

            case LevelMapType.Tudou:
                prefabName = "3D/Prefab/tudou";
                heroName = "TudouHero";
                initPos = new Vector3(5, -55f, -60);
                break;

            case LevelMapType.Luobo:
                prefabName = "3D/Prefab/luobo";
                heroName = "LuoboHero";
                initPos = new Vector3(5, -55f, -60);
                break;

            case LevelMapType.Yangcong:
                prefabName = "3D/Prefab/yangcong";
                heroName = "YangcongHero";
                initPos = new Vector3(5, -55f, -60);
                break;

            case LevelMapType.Mogu:
                prefabName = "3D/Prefab/mogu";
                heroName = "MoguHero";
                initPos = new Vector3(5, -55f, -60);
                break;

            case LevelMapType.Wandou:
                prefabName = "3D/Prefab/wandou";
                heroName = "WandouHero";
                initPos = new Vector3(5, -55f, -60);
                break;

            case LevelMapType.Qiezi:
                prefabName = "3D/Prefab/qiezi";
                heroName = "QieziHero";
                initPos = new Vector3(5, -55f, -60);
                break;

            case LevelMapType.Lajiao:
                prefabName = "3D/Prefab/lajiao";
                heroName = "LajiaoHero";
                initPos = new Vector3(5, -55f, -60);
                break;

            default:
                prefabName = "3D/Prefab/fanqie";
                heroName = "ErrorHero";
                initPos = new Vector3(5, -55f, -60);
                break;
        }
        GameObject hero = (GameObject)Instantiate(Resources.Load(prefabName));
        hero.transform.parent = HeroDock.transform;
        hero.transform.localPosition = initPos;
        hero.transform.localEulerAngles = new Vector3(10f, 170f, 0f);
        hero.name = heroName;
        _heroAC = hero.GetComponent<HeroAnimatorControl>();
    }

    private void CreateEffect()
    {
        dragingEffect = (GameObject)Instantiate(dragingEffect);
        dragingEffect.transform.parent = HeroDock.transform;
        dragingEffect.transform.localPosition = Vector3.zero;
        dragingEffect.SetActive(false);
        readyEffect = (GameObject)Instantiate(readyEffect);
        readyEffect.transform.parent = board.transform;
        readyEffect.transform.localPosition = new Vector3(82f, -86f, -5f);
        readyEffect.SetActive(false);
        addOneEffect = (GameObject)Instantiate(addOneEffect);
        addOneEffect.transform.parent = board.transform;
        addOneEffect.transform.localPosition = new Vector3(82f, -84f, -5f);
    }

    private void CreateTotalPower()
    {
        RoleUnit unit = RoleBaseData.Instance.getRoleUnit((int)type);
        total = unit.skilltrrige[GameDate.GetOnePcLv((int)type) -1];
    }

    public void EnableHero()
    {
        HeroDock.GetComponent<BoxCollider>().enabled = true;
    }

    public void DisableHero()
    {
        HeroDock.GetComponent<BoxCollider>().enabled = false;
    }

    public void SetWillBarProgress(float value)
    {
        SetEnergyProgressBar(energyBar_will, (current + value) / total);
    }

    private void ResetProgressBar(tk2dClippedSprite bar)
    {
        bar.ClipRect = new Rect(0, 0, 1, 0);
    }

    private void ForceFullProgressBar(tk2dClippedSprite bar)
    {
        bar.ClipRect = new Rect(0, 0, 1, 1);
    }

    private void SetEnergyProgressBar(tk2dClippedSprite bar, float value)
    {
        bar.ClipRect = new Rect(0, 0, 1, value);
    }

    public void StartTouch()
    {
        IT_Gesture.onDraggingStartE += OnDragStart;
        IT_Gesture.onDraggingE += OnDrag;
        IT_Gesture.onDraggingEndE += OnDragEnd;
    }

    public void EndTouch()
    {
        IT_Gesture.onDraggingStartE -= OnDragStart;
        IT_Gesture.onDraggingE -= OnDrag;
        IT_Gesture.onDraggingEndE -= OnDragEnd;
    }


    private void PlayAddOneEffect()
    {
        ParticleSystem[] subPs = addOneEffect.GetComponentsInChildren<ParticleSystem>();
        if (!subPs[0].isPlaying)
        {
            for (int i = 0; i < subPs.Length; i++)
            {
                subPs[i].Play();
            }
        }
    }

    private void PlayFullingEffect()
    {
        EffectManage.Instance.PlayHeroFlashEffect(readyEffect.transform.position);
		LinkSkillFlagManage.Instance.CreateFloattingFlag(type, HeroDock.transform.position);
		Invoke ("PlayReadyEffect", 1.25f);
		Invoke ("StopFullingEffect", 1.75f);
    }
	
	private void PlayReadyEffect(){
		readyEffect.SetActive(true);
        ParticleSystem[] subPs = readyEffect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < subPs.Length; i++)
        {
            subPs[i].Play();
        }
	}

    private void StopFullingEffect()
    {
        ParticleSystem[] subPs = readyEffect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < subPs.Length; i++)
        {
            subPs[i].Stop();
        }
        readyEffect.SetActive(false);
    }

    private void PlayTouchDragingEffect(Vector3 pos)
    {
        if (!dragingEffect.activeSelf)
        {
            dragingEffect.SetActive(true);
        }
        dragingEffect.transform.position = new Vector3(pos.x, pos.y, -10);

        ParticleSystem[] subPs = dragingEffect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < subPs.Length; i++)
        {
            subPs[i].Play();
        }
    }

    private void StopTouchDragingEffect()
    {
        ParticleSystem[] subPs = dragingEffect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < subPs.Length; i++)
        {
            subPs[i].Stop();
        }
        dragingEffect.SetActive(false);
    }

    public void PlaySkill01(LevelMapType type)
    {
        if (this.type == type)
        {
            _heroAC.PlaySkill1();
        }
    }

    public void PlaySkill02(LevelMapType type)
    {
        if (this.type == type)
        {
            _heroAC.PlaySkill2();
        }
    }

    public void PlaySkill03(LevelMapType type)
    {
        if (this.type == type)
        {
            _heroAC.PlayHH();
        }
    }

    private void PlayHeroFullAnimate()
    {
        _heroAC.PlayHH();
        SoundManage.Instance.PlaySound("V_energyS2");
    }

    private void AddUpValue()
    {
        current++;
		if(offsetForTeach > 0)
		{
			AddForTeach ();	
		}
		
		if(DebugManage.Instance!=null)
		{
			DebugManage.Instance.ReCreateLevelMap();	
		}
    }

	private void AddForTeach()
	{
		current += offsetForTeach;
	}
	
    private void GrowBar()
    {
        SetEnergyProgressBar(energyBar, (float)current / (float)total);
        SoundManage.Instance.PlaySound("V_energyS1");
    }

    public void AddGrowBar(LevelMapType type)
    {
        if (this.type == type)
        {
            if (current >= total)
            {
                return;
            }
            AddUpValue();
            if (current < total)
            {
                GrowBar();
                PlayAddOneEffect();
            }
            else
            {
                ReadyTask();
                Reset();
            }
        }
    }

    private void ReadyTask()
    {
        ForceFullProgressBar(energyBar);
        PlayFullingEffect();
        PlayHeroFullAnimate();
        EndTouch();
        StartTouch();
    }

    public void Reset()
    {
        current = 0;
        ResetProgressBar(energyBar);
        ResetProgressBar(energyBar_will);
    }

    private void RunTask()
    {
        SpriteManage.Instance.HeroSkillPlay(HeroType);
    }

    private void StopTask()
    {
        isUsing = false;
        StopTouchDragingEffect();
    }

    public void TaskFinished()
    {
        StopTask();
        EndTouch();
        Reset();
        StopFullingEffect();
        SpriteMangeTouchUnLockTimeByHeroType();
    }

    public void CancelTask()
    {
        StopTask();
        SpriteManage.Instance.ResumePlay();
        if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
        {
            NightManage.Instance.ClearFirePos();
        }
    }

    public void SetVgbSelectedBoardPos(Vector2 pos)
    {
        if (GridsManage.Instance.IsPosInLeveDatalGrid(viewCamera.ScreenToWorldPoint(pos)))
        {
            GridsManage.RowAnCol rowAndCol = GridsManage.Instance.GetRowAnColByPos(viewCamera.ScreenToWorldPoint(pos));
            if (saveLast.row != rowAndCol.row || saveLast.col != rowAndCol.col)
            {
                saveLast = rowAndCol;
                SpriteManage.Instance.HeroSkillSelectBoard(HeroType, rowAndCol.row, rowAndCol.col);
            }
        }
        else
        {
            ResetLastTouch();
            SpriteManage.Instance.RemoveTouchPan(false);
        }
    }
    
    private void ResetLastTouch()
	{
		saveLast.row = -1;
		saveLast.col = -1;
	}

    public void OnDragStart(DragInfo info)
    {
        if (IsCancelDrag())
        {
            return;
        }
        ray = viewCamera.ScreenPointToRay(info.pos);
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, touchMask))
        {
            if (!SpriteManage.Instance.blnLook())
            {
                isUsing = true;
                SpriteManage.Instance.PausePlay();
                SpriteManage.Instance.TouchBoardSavedClear();
            }
        }
    }

    public void OnDrag(DragInfo info)
    {
        if (IsCancelDrag())
        {
            return;
        }
        if (isUsing)
        {
            SetVgbSelectedBoardPos(info.pos);
            PlayTouchDragingEffect(viewCamera.ScreenToWorldPoint(info.pos));
            if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
            {
                NightManage.Instance.SetFirePos(info.pos);
            }
        }
    }

    private bool IsCancelDrag()
    {
        return CheckTeaching();
    }

    private bool CheckTeaching()
    {
        TeachInfo teachInfo = TeachManage.Instance.CurrTeach;
        if (teachInfo != null)
        {
            if (!teachInfo.keyword.Contains("heroPowerDrag"))
            {
                return true;
            }
        }
        return false;
    }

    private Vector2 saveObj = Vector3.zero;
    private GridsManage.RowAnCol saveLast;

    public void OnDragEnd(DragInfo info)
    {
        if (IsCancelDrag())
        {
            return;
        }
        if (isUsing)
        {
            SpriteManage.Instance.RemoveTouchPan(false);
            if (SpriteManage.Instance.IsHaveSelected())
            {
                RunTask();
                TaskFinished();
            }
            else
            {
                CancelTask();
            }
        }
		NightManage.Instance.StartFireTip(2,12);
    }

    private void SpriteMangeTouchUnLockTimeByHeroType()
    {
        float unlockTime = 2f;
        switch (type)
        {
            case LevelMapType.Fanqie:
                unlockTime = 2f;
                break;
            case LevelMapType.Tudou:
                unlockTime = 2f;
                break;
            case LevelMapType.Luobo:
                unlockTime = 2f;
                break;
            case LevelMapType.Yangcong:
                unlockTime = 2f;
                break;
            case LevelMapType.Mogu:
                unlockTime = 2f;
                break;
            case LevelMapType.Wandou:
                unlockTime = 2f;
                break;
            case LevelMapType.Qiezi:
                unlockTime = 2f;
                break;
            case LevelMapType.Lajiao:
                unlockTime = 2f;
                break;
            default:
                UnityEngine.Debug.LogWarning("type error " + type);
                break;
        }
        Invoke("SpriteManageTouchUnlock", unlockTime);
    }

    private void SpriteManageTouchUnlock()
    {
        SpriteManage.Instance.ResumePlay();
    }

    private Action dspSuccess;

    private List<Vector2> removeList = new List<Vector2>();

    public void PlayHeroSkillBySteps(Action callBack, List<Vector2> indexList)
    {
        dspSuccess = callBack;
        removeList = indexList;

        switch (type)
        {
            case LevelMapType.Fanqie:
                StartCoroutine(PlayFanqieHeroSkill());
                break;
            case LevelMapType.Tudou:
                StartCoroutine(PlayTudouHeroSkill());
                break;
            case LevelMapType.Luobo:
                StartCoroutine(PlayLuoboHeroSkill());
                break;
            case LevelMapType.Yangcong:
                StartCoroutine(PlayYangcongHeroSkill());
                break;
            case LevelMapType.Mogu:
                StartCoroutine(PlayMoguHeroSkill());
                break;
            case LevelMapType.Wandou:
                StartCoroutine(PlayWandouHeroSkill());
                break;
            case LevelMapType.Qiezi:
                StartCoroutine(PlayQieziHeroSkill());
                break;
            case LevelMapType.Lajiao:
                StartCoroutine(PlayLajiaoHeroSkill());
                break;
            default:
                UnityEngine.Debug.LogWarning("type error " + type);
                break;
        }
    }

    private void DisplaySuccessBoard()
    {
        if (dspSuccess != null)
        {
            dspSuccess.Invoke();
        }
    }

    private void DeletePos(LevelMapType type)
    {
        for (int i = 0; i < removeList.Count; i++)
        {
            Vector2 temp = removeList[i];
            switch (type)
            {
                case LevelMapType.Fanqie:
                    SpriteManage.Instance.FanqieSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, false);
                    break;
                case LevelMapType.Yangcong:
                    SpriteManage.Instance.YangcongSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, false);
					break;
                case LevelMapType.Mogu:
                    SpriteManage.Instance.MoguSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, false);
					break;
				case LevelMapType.Qiezi:
                    SpriteManage.Instance.QieziSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, false);
					break;
				case LevelMapType.Wandou:
                    SpriteManage.Instance.WandouSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, false);
					break;
            }
			
			foreach (TouchPan obj in SpriteManage.Instance.touchPanMap.Values)
			{
				if (obj.gameObject.activeSelf)
				{
					Vector2 pos = new Vector2(obj.Row, obj.Col);
					if (removeList.Contains(pos))
					{
						removeList.Remove(pos);
					}
				}
			}
			
            if (!removeList.Contains(temp))
                removeList.Insert(0, temp);
        }
    }

    private IEnumerator PlayFanqieHeroSkill()
    {
        DeletePos(LevelMapType.Fanqie);

        int i = 0;
        while (i < removeList.Count)
        {
            Vector2 index = removeList[i];
			SpriteManage.Instance.FanqieSkill.ReadyHeroSkill((int)index.x, (int)index.y, true);
            SpriteManage.Instance.FanqieSkill.PlayHeroSkill();
            SpriteManage.Instance.RemoveTouchPan(false);
            yield return new WaitForSeconds(0.75f);
            SpriteManage.Instance.TouchPanDisappear(VTSprite.KilledType.BySkill);
            i++;
        }
        SpriteManage.Instance.KilledByHero(LevelMapType.Fanqie);
		
        Invoke("DisplaySuccessBoard", 3f);
    }

    private void DeletePosForTudou()
    {
        for (int i = 0; i < removeList.Count; i++)
        {
            Vector2 temp = removeList[i];
            for (int j = i + 1; j < removeList.Count; j++)
            {
                if (temp.y == removeList[j].y)
                {
                    removeList.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    private IEnumerator PlayTudouHeroSkill()
    {
        DeletePosForTudou();

        int i = 0;
        while (i < removeList.Count)
        {
            SpriteManage.Instance.touchPanCol = (int)removeList[i].y;
            SpriteManage.Instance.TudouSkill.PlayHeroSkill();
            yield return new WaitForSeconds(0.5f);
            i++;
        }
        SpriteManage.Instance.RemoveTouchPan(false);
        SpriteManage.Instance.KilledByHero(LevelMapType.Tudou);
		
        Invoke("DisplaySuccessBoard", 3f);
    }

    private void DeletePosForLuobo()
    {
        for (int i = 0; i < removeList.Count; i++)
        {
            Vector2 temp = removeList[i];
            for (int j = i + 1; j < removeList.Count; j++)
            {
                if (temp.x == removeList[j].x)
                {
                    removeList.RemoveAt(j);
                    j--;
                }
            }
        }
    }

    private IEnumerator PlayLuoboHeroSkill()
    {
        DeletePosForLuobo();

        int i = 0;
        while (i < removeList.Count)
        {
            SpriteManage.Instance.touchPanRow = (int)removeList[i].x;
            SpriteManage.Instance.LuoboSkill.PlayHeroSkill();
            yield return new WaitForSeconds(0.5f);
            i++;
        }
        SpriteManage.Instance.RemoveTouchPan(false);
        SpriteManage.Instance.KilledByHero(LevelMapType.Luobo);
		
        Invoke("DisplaySuccessBoard", 3f);
    }

    private IEnumerator PlayYangcongHeroSkill()
    {
        DeletePos(LevelMapType.Yangcong);

        int i = 0;
        while (i < removeList.Count)
        {
            SpriteManage.Instance.YangcongSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, false);
            SpriteManage.Instance.YangcongSkill.PlayHeroSkill();
            StartCoroutine(YangcongKill());
            yield return new WaitForSeconds(1f);
            i++;
        }
        yield return new WaitForSeconds(2f);
        SpriteManage.Instance.StartDownSprites();
		
        Invoke("DisplaySuccessBoard", 2f);
    }

    private IEnumerator YangcongKill()
    {
        SpriteManage.Instance.RemoveTouchPan(false);
        yield return new WaitForSeconds(1f);
        SpriteManage.Instance.TouchPanDisappear(VTSprite.KilledType.BySkill);
    }

    private IEnumerator PlayMoguHeroSkill()
    {
        DeletePos(LevelMapType.Mogu);

        int i = 0;
        while (i < removeList.Count)
        {
            SpriteManage.Instance.MoguSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, false);
            SpriteManage.Instance.MoguSkill.PlayHeroSkill();
            SpriteManage.Instance.RemoveTouchPan(false);
            yield return new WaitForSeconds(0.85f);
            SpriteManage.Instance.TouchPanDisappear(VTSprite.KilledType.BySkill);
            i++;
        }
        yield return new WaitForSeconds(1f);
        SpriteManage.Instance.StartDownSprites();
		
        Invoke("DisplaySuccessBoard", 3f);
    }

    private IEnumerator PlayWandouHeroSkill()
    {
        DeletePos(LevelMapType.Wandou);

        int i = 0;
        while (i < removeList.Count)
        {
            SpriteManage.Instance.WandouSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, true);
            SpriteManage.Instance.WandouSkill.PlayHeroSkill();
            StartCoroutine(WandouKill());
            yield return new WaitForSeconds(2f);
            i++;
        }
        yield return new WaitForSeconds(1f);
        SpriteManage.Instance.StartDownSprites();
		
        Invoke("DisplaySuccessBoard", 3f);
    }

    private IEnumerator WandouKill()
    {
        SpriteManage.Instance.RemoveTouchPan(false);
        yield return new WaitForSeconds(1f);
        SpriteManage.Instance.TouchPanDisappear(VTSprite.KilledType.BySkill);
    }

    private IEnumerator PlayQieziHeroSkill()
    {
        DeletePos(LevelMapType.Qiezi);

        int i = 0;
        while (i < removeList.Count)
        {
            SpriteManage.Instance.QieziSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, false);
            SpriteManage.Instance.QieziSkill.PlayHeroSkill();
            SpriteManage.Instance.RemoveTouchPan(false);
			StartCoroutine(SpriteManage.Instance.TouchPanChangeToQiezi(0f, true));
            yield return new WaitForSeconds(1.5f);
            i++;
        }
        yield return new WaitForSeconds(1f);
        SpriteManage.Instance.StartDownSprites();
		
        Invoke("DisplaySuccessBoard", 3f);
    }

    private void DeletePosForLajiao()
    {
        for (int i = 0; i < removeList.Count; i++)
        {
            saveObj = removeList[i];
            removeList.RemoveAll(delegate(Vector2 index)
            {
                return saveObj.y == index.y;
            });
            removeList.Add(saveObj);
        }
        removeList.Sort(delegate(Vector2 a, Vector2 b)
        {
            return a.y == b.y ? 0 : a.y > b.y ? 1 : -1;
        });

        for (int i = 0; i < removeList.Count; i++)
        {
            saveObj = removeList[i];
            removeList.RemoveAll(delegate(Vector2 index)
            {
                return saveObj.y == index.y - 1;
            });
        }
    }

    private IEnumerator PlayLajiaoHeroSkill()
    {
        DeletePosForLajiao();
        int i = 0;
        while (i < removeList.Count)
        {
            SpriteManage.Instance.LajiaoSkill.ReadyHeroSkill((int)removeList[i].x, (int)removeList[i].y, true);
            SpriteManage.Instance.touchPanCol = (int)removeList[i].y;
            SpriteManage.Instance.LajiaoSkill.PlayHeroSkill();
            i++;
        }
        yield return new WaitForSeconds(0.8f);
		SpriteManage.Instance.RemoveTouchPan(false);

        SpriteManage.Instance.TouchPanDisappearForLajiao();
        yield return new WaitForSeconds(2f);
        SpriteManage.Instance.StartDownSprites();
		
        Invoke("DisplaySuccessBoard", 3f);
    }
}
