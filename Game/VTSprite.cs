/*
 * Controls one piece on the game grid as a Unity component: its type, its row and column, and a
 * state (Normal, a cover such as ice, gas, gas stone or XiaoLanGuai, or one of three bomb kinds),
 * with visuals drawn by a spine-based SpriteAnimation child. Eliminate is the main entry point:
 * depending on the kill kind and the state, it strips a cover, sets off a bomb through
 * SpriteManage, or shows a score number, then updates targets, mud and achievements and parks the
 * piece off-grid through DisAppear. A fall works by queueing points with SetMovePath; StartMove
 * then tweens along them with DOTween, and MoveEnd clears the path and plays the landing.
 * ChangeType and the bomb branches write SpriteManage.levelData at this piece's row and column, so
 * SetIndex must run before them. On night levels LightToNight pulls the piece in front of the dark
 * mask while it is touched, and BackToNight restores GribZ.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class VTSprite : MonoBehaviour 
{
	/// <summary>
	/// Stays null until CreateAnimation runs; ChangeType, ToDim, the colour methods and every Play
	/// method use it without a check, so CreateAnimation must be called first.
	/// </summary>
	private SpriteAnimation spiritAnimation;

	public tk2dClippedSprite bombSprite;
	public tk2dClippedSprite clippedSprite;
	public tk2dClippedSprite iceSprite;
	public tk2dClippedSprite xaoLanGuaiSprite;
	public tk2dClippedSprite linkSkillFlagGuiderSprite;
    //用于记录能消除的物品需要点击的次数
    public int killCounter = 0;

	public enum KilledType
	{
		/// <summary>
		/// Only ByLine clears the neighbouring stones, ice, gas, XiaoLanGuai and ropes in
		/// Eliminate; the other four kinds share one branch.
		/// </summary>
		ByLine,
		BySkill,
		ByLinkSkill,
		ByTool,
        ByFullBomb,
		NULL,
		// Sweeps of a moving skill effect (MovingKilling): with a link skill (ACTIVE) or the hero's
		// own (PASSIVE). Both are skill kills and are eliminated as BySkill.
		ACTIVE_SKILL = BySkill,
		PASSIVE_SKILL = BySkill
	}

	/// <summary>
	/// Freezing, Gasing, GasStone and XiaoLanGuai are the covers that isCoverture reports;
	/// ToolBomb, FullBomb and SkillBomb mirror the levelData codes read in
	/// SetBombStateForGasingCover.
	/// </summary>
	public enum VTState
	{
		Normal,
		Freezing,//冻结
		Gasing,//毒气
		GasStone,
		XiaoLanGuai,
		ToolBomb,
		FullBomb,
		SkillBomb,
		None,
	}
	private VTState currentState = VTState.Normal;
	public VTState CurrentState 
	{
		// Setting the state has no side effects; callers such as StartIce and StopFreezing show or
		// hide the overlay sprites themselves.
		set { currentState = value;}
		get { return currentState;}
	}

	/// <summary>
	/// Written by ChangeType and SwitchSate, and reset to NULL in DisAppear; outside code only
	/// reads it through Type.
	/// </summary>
	LevelMapType type;
	int row;
	int col;
    public LevelMapType Type 
    { 
        get 
        { 
            return type; 
        } 
    }
    public int Row
    {
        set { row = value; }
        get { return row; }
    }
    public int Col
    {
        set { col = value; }
        get { return col; }
    }

	/// <summary>
	/// The resting depth that BackToNight, DisAppear and PlayStandAnimation put the piece back to.
	/// </summary>
	float gribZ;
	public float GribZ
	{
		set{gribZ = value;}
		get{return gribZ;}
	}

	Transform thisTransform;

	float spriteSizeY;
	float downAppearLine;

	//读关卡的时候消除的位置
	public float DownAppearLine
	{
		// The stored value is 2 less than the one assigned, so setting 10 and reading it back
		// gives 8.
		set{ downAppearLine = value-2;}
		get{ return downAppearLine;}
	}


	/// <summary>
	/// Set by ChangeType; while it is true, StartMove stops the animation's tweens first. MoveEnd
	/// clears it.
	/// </summary>
	bool isNew = false;
	/// <summary>
	/// Given by StartMove and called once with this GameObject when the path tween completes.
	/// </summary>
	System.Action<GameObject> MoveEndCallback;
	/// <summary>
	/// Waypoints for the next fall, added by SetMovePath and cleared in MoveEnd once the tween
	/// finishes.
	/// </summary>
	List<Vector3> paths;

	bool isMove = false;

	/// <summary>
	/// Captured in PlayDeathByFire so that PlaySmoke, one second later, puts the smoke where the
	/// burn started.
	/// </summary>
	Vector3 smokePos;
	
	void Awake()
	{
		thisTransform = transform;

		spriteSizeY = GridsManage.Instance.GridLongth;
        // Reciprocal of the cell length, so PlayingClipSprite can turn a world distance into a
        // clip fraction; for example, a cell length of 2 gives 0.5.
        dy03 = 1/spriteSizeY;
	}

	public void Start()
	{
		// Gives the ice and XiaoLanGuai overlays different fixed depths, with XiaoLanGuai one unit
		// further along negative z than the ice.
		iceSprite.gameObject.transform.localPosition = new Vector3(0, 0, -1);
		xaoLanGuaiSprite.gameObject.transform.localPosition = new Vector3(0, 0, -2);
		clippedSprite.gameObject.SetActive(false);

		if(currentState == VTState.Normal )
		{
			PlayStandAnimation();
		}

		// SetMovePath may already have created and filled the list before Start, so it is only
		// created when missing, which keeps those points.
		if(paths == null)
		{
			paths = new List<Vector3>();
		}
	}

	public void OnDestroy()
	{
		// DOTween.Clear affects every tween and DOTween's pools, not only this piece's tweens.
		DOTween.Clear();
	}


	/// <summary>
	/// Loads the spine prefab under this transform and builds animations for the given types.
	/// ToolBomb and SkillBomb are always added, because ChangeType can turn any piece into either
	/// one. The caller's list is changed in place.
	/// </summary>
	public void CreateAnimation(List<LevelMapType> allList)
	{
		GameObject animScene = GameObject.Instantiate(Resources.Load("spinePrefabs/VTSptAnim"), Vector3.zero, Quaternion.identity) as GameObject;
		animScene.transform.parent = this.transform;
		animScene.AddComponent<SpriteAnimation>();
		// The Contains checks keep the list free of duplicates even when the caller already
		// included the bomb types.
		if (!allList.Contains(LevelMapType.ToolBomb))
		{
		    allList.Add(LevelMapType.ToolBomb);
		}
		if (!allList.Contains(LevelMapType.SkillBomb))
		{
            allList.Add(LevelMapType.SkillBomb);
		}
		animScene.GetComponent<SpriteAnimation>().CreateAnimations(allList);
		animScene.transform.localPosition = Vector3.zero;
        animScene.transform.localScale *= 0.9f;
        animScene.name = "spineAnimation";
        spiritAnimation = animScene.GetComponent<SpriteAnimation>();
	}

	public void ToDim()
	{
		spiritAnimation.Dim();
	}

	public void ToNormal()
	{
		spiritAnimation.Std();
	}
	public void SetIndex(int row, int col)
	{
		this.Row = row;
		this.Col = col;
		
	}
	
	/// <summary>
	/// The animation component picks its visuals from this type; ChangeType calls it through
	/// SetType for every type except FullBomb.
	/// </summary>
	public void SetAnimation(LevelMapType type)
	{
		spiritAnimation.Type = type ;
	}

	public void SetClipSprite(LevelMapType type)
	{
	}

	void SetType()
	{
		SetClipSprite(type);
		
		SetAnimation(type);
	}


	/// <summary>
	/// The defaults are a line kill that also removes the link-skill done flag and hides the piece.
	/// Cover states return early, so the piece stays on the board and the shared steps after the
	/// switch are skipped.
	/// </summary>
	public void Eliminate(KilledType killedType = KilledType.ByLine, bool bRemoveDoneFlag = true, bool bDisppear = true)
	{
		switch (killedType)
		{
		case KilledType.ByLine:
			// Neighbours are cleared before this piece's own state is handled, so covers around a
			// line react even when this piece is a bomb.
			RemoveObjsAroundByLine();
            // A ToolBomb in a line detonates, then the piece and its levelData cell become the
            // hero's type in the Normal state. Execution then continues to the shared steps below.
            if (currentState == VTState.ToolBomb)
            {
                StartCoroutine(SpriteManage.Instance.ToolBombTouchPanDisappear(row, col));
                EffectManage.Instance.PlayBomb(GridsManage.Instance.GetMapPos(Row, Col));
                ChangeType(HeroManage.Instance.HeroType, true);
                SpriteManage.Instance.levelData[row, col] = (int)HeroManage.Instance.HeroType;
                this.currentState = VTState.Normal;
            }
            else
            {
                // A line piece always reports true for touch-list membership here, while the other
                // kinds check SpriteManage.touchList.
                StartCoroutine(SpriteManage.Instance.DspNum(this.transform.position, this.type,true,0.5f));

            }
			break;
		case KilledType.BySkill:
        case KilledType.ByLinkSkill:
        case KilledType.ByTool:
        case KilledType.ByFullBomb:
			if (currentState == VTState.Normal)
			{
			    StartCoroutine(SpriteManage.Instance.DspNum(this.transform.position, this.type, SpriteManage.Instance.touchList.Contains(this.gameObject), 0.5f));
			}
			else
			{
				// Each cover branch below returns, so the target, mud, achievement, DisAppear and
				// flag steps after the switch never run for a covered piece.
				if (CurrentState == VTState.Freezing)
				{
					StopFreezing();
				    // Only BySkill (which includes its aliases) and ByFullBomb also remove the
				    // piece; ByLinkSkill and ByTool only break the ice.
				    if (killedType == KilledType.ByFullBomb || killedType == KilledType.BySkill)
				    {
						SpriteManage.Instance.RemoveSprite(row,col,true,KilledType.ByFullBomb);
				    }
					return;
				}
				else if (CurrentState == VTState.Gasing)
				{
				    StopSmoking(true);
				    if (killedType == KilledType.ByFullBomb || killedType == KilledType.BySkill)
				    {
                        SpriteManage.Instance.RemoveSprite(row,col,true,KilledType.ByFullBomb);
				    }
                    else if (SpriteManage.Instance.IsMovableBomb(row,col))
                    {
                        if (killCounter == 0)
                        {
                            killCounter++;
                        }
                        else
                        {
                            SpriteManage.Instance.RemoveSprite(row, col, true, KilledType.ByTool);
                            killCounter = 0;
                        }
                    }
                    else 
					{
						// Any other kill kind leaves the piece in place in the Normal state.
						CurrentState = VTState.Normal;
					}
					return;
				}
				else if (CurrentState == VTState.GasStone)
				{
					// Follows the same pattern as the gas branch, but StopGasStone also releases
					// the stone through HillManage.
					StopGasStone();
				    if (killedType == KilledType.ByFullBomb || killedType == KilledType.BySkill)
				    {
						SpriteManage.Instance.RemoveSprite(row,col,true,KilledType.ByFullBomb);
				    }
                    else if (SpriteManage.Instance.IsMovableBomb(row, col))
                    {
                        if (killCounter == 0)
                        {
                            killCounter++;
                        }
                        else
                        {
                            SpriteManage.Instance.RemoveSprite(row, col, true, KilledType.ByTool);
                            killCounter = 0;
                        }
                    }
                    else 
					{
						CurrentState = VTState.Normal;
					}
					return;
				}
				else if (CurrentState == VTState.XiaoLanGuai)
				{
				    // StopXiaoLanGuai returns true only when a barrier target 104 existed and was
				    // counted down; SpriteManage records that removal.
				    bool isRemove = StopXiaoLanGuai();
				    if (isRemove)
				    {
				        SpriteManage.Instance.XiaoLanGuaiRemoved = true;
				    }
				    if (killedType == KilledType.ByFullBomb || killedType == KilledType.BySkill)
				    {
                        SpriteManage.Instance.RemoveSprite(row, col, true, KilledType.ByFullBomb);
				    }
                    else if (SpriteManage.Instance.IsMovableBomb(row, col))
                    {
                        if (killCounter == 0)
                        {
                            killCounter++;
                        }
                        else
                        {
                            SpriteManage.Instance.RemoveSprite(row, col, true, KilledType.ByTool);
                            killCounter = 0;
                        }
                    }
                    else 
					{
						CurrentState = VTState.Normal;
					}
					return;
				}
                else if (currentState == VTState.FullBomb || currentState == VTState.ToolBomb || currentState == VTState.SkillBomb)
				{
					if (currentState == VTState.FullBomb)
					{
					    StartCoroutine(SpriteManage.Instance.RadiateDisapper(Row, Col));
						EffectManage.Instance.PlayBomb(GridsManage.Instance.GetMapPos(Row,Col));
					}
					else if(currentState == VTState.ToolBomb)
					{
                        StartCoroutine(SpriteManage.Instance.ToolBombTouchPanDisappear(Row, Col));
                        EffectManage.Instance.PlayBomb(GridsManage.Instance.GetMapPos(Row, Col));
					}
					else if(currentState == VTState.SkillBomb)
					{
					    // Unless the hit comes from a full bomb, a done link-skill flag with a
					    // State below 10 plays its skill and returns at once, leaving type, state
					    // and levelData unchanged.
					    if (killedType != KilledType.ByFullBomb)
					    {
					        LinkSkillFlag doneFlag = LinkSkillFlagManage.Instance.GetDoneFlag(this);
					        if (doneFlag != null && (int)doneFlag.State < 10)
                            {
                                LinkSkillFlagManage.Instance.SetPlaySkillPosList(doneFlag);
                                LinkSkillFlagManage.Instance.PlaySkill(doneFlag);
                                return;
                            }
					    }
					    StartCoroutine(SpriteManage.Instance.DspNum(this.transform.position, this.type, SpriteManage.Instance.touchList.Contains(this.gameObject), 0.5f));
					}
					ChangeType(HeroManage.Instance.HeroType, true);
					this.currentState = VTState.Normal;
					SpriteManage.Instance.levelData[row,col] = (int)HeroManage.Instance.HeroType;
				}
			
			}
			break;	
		}

        // The type checked here is the hero's type when a bomb branch has just called ChangeType.
        // A matching vegetable target is counted down by one and the TargetScore flying effect is
        // turned off; otherwise the effect is turned on.
        if (TargetManage.Instance.CheckVegetableTarget(type) != null)
        {
            TargetManage.Instance.RemoveVegetableTarget(type, 1, this.transform.position);
            TargetScore.bFlayEffect = false;
        }
        else
        {
            TargetScore.bFlayEffect = true;
        }

		MudManage.Instance.RemoveMud(Row,Col);
		AchievementManage.Instance.KillVESprite(type);

		// Pauses this piece's own tween, so a piece that is still falling stops before it is
		// hidden.
		if(DOTween.IsTweening(thisTransform))
		{
			DOTween.Pause(thisTransform);
		}
		// With bDisppear false the piece stays where it is, and the caller is responsible for
		// hiding it.
		if (bDisppear)
		{
		    DisAppear();
		}
		// Runs once for each Eliminate call that reaches the shared steps; cover hits and
		// skill-flag triggers don't count.
		SpriteManage.Instance.AddTouchCountNum();
		if (bRemoveDoneFlag)
		{
		    LinkSkillFlagManage.Instance.RemoveDoneFlag(this);
		}
	}

	/// <summary>
	/// Reuses the piece rather than destroying it: it clears the counter and type, restores full
	/// colour, and moves x to -1024 while keeping y and taking z from GribZ.
	/// </summary>
	public void DisAppear()
	{
        killCounter = 0;
		type = LevelMapType.NULL;
		Released();
		SoundManage.Instance.PlaySound("V_popS1");

		if(currentState == VTState.Normal )
		{
			PlayStandAnimation();
		}

		thisTransform.localPosition = new Vector3(-1024, 
		                                          thisTransform.localPosition.y,
		                                          GribZ);	
		
		BackToNight();
	}

	public void RemoveObjsAroundByLine()
	{
		RemoveStonesAround();
		RemoveIcesAround();
        RemoveGasAround();
        RemoveXiaoLanGuaiAround();
        RemoveRopeAround();
	}

	void RemoveRopeAround()
	{
		RopeManage.Instance.RemoveRope(Row,Col,-1);
        RopeManage.Instance.RemoveRope(Row, Col, -2);
        RopeManage.Instance.RemoveRope(Row, Col, -3);
        RopeManage.Instance.RemoveRope(Row, Col, -4);
	}

	void RemoveStonesAround()
	{
        // Each of the four orthogonal neighbours is passed with its own code and false.
        StoneManage.Instance.RemoveStone(Row + 1, Col, 4, false);
        StoneManage.Instance.RemoveStone(Row - 1, Col, 2, false);
        StoneManage.Instance.RemoveStone(Row, Col + 1, 3, false);
        StoneManage.Instance.RemoveStone(Row, Col - 1, 1, false);
	}

	void RemoveIcesAround()
	{
        SpriteManage.Instance.RemoveFreezing(Row,Col);
	}

    void RemoveXiaoLanGuaiAround()
    {
        SpriteManage.Instance.RemoveXiaoLanGuai(Row, Col);
    }

	void RemoveGasAround()
	{
		SpriteManage.Instance.RemoveSmoking(Row,Col);
	}


	/// <summary>
	/// Only Normal, SkillBomb and ToolBomb pieces can join a line; FullBomb and every cover state
	/// cannot.
	/// </summary>
	public  bool isCanLined()
	{
		if (currentState == VTState.Normal)
		{
			return true;
		}
        else if (currentState == VTState.SkillBomb)
        {
            return true;
        }
        else if (currentState == VTState.ToolBomb)
        {
            return true;
        }
		return false;
	}
	/// <summary>
	/// Only ice and gas stone pin a piece in place; gas and XiaoLanGuai covers still fall.
	/// </summary>
	public  bool isCanMove()
	{
		if (currentState == VTState.GasStone || 
		    currentState == VTState.Freezing)
		{
			return false;
		}
		return true;
	}

	public bool isCoverture()
	{
		if (currentState == VTState.Freezing)
		{
			return true;
		}
		else if(currentState == VTState.Gasing)
		{
			return true;
		}
		else if (currentState == VTState.GasStone)
		{
			return true;
		}
		else if(currentState == VTState.XiaoLanGuai)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public  bool IsBarrierByLineRemove()
	{
		// Both ends of the range count, so type values 400 and 500 are both barriers.
		if ((int)type >= 400 && (int)type <= 500)//地图上的阻碍物
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Draws a random vegetable type for a newly dropped piece. When DebugManage exists, its choice
	/// replaces the random one. The piece is marked new and may arrive frozen.
	/// </summary>
	public void SwitchSate()
	{
        type = (LevelMapType)LevelDropData.instance.GetRandomVeg();
	    if (DebugManage.Instance != null)
	    {
	        type = DebugManage.Instance.ResetSpriteDownType();
	    }
		ChangeType(type,true); 
		CreateIce();
	}

    void CreateIce()
    {
        // Random.Range with integers returns 0 to 99, so a probability of 30 freezes on 30 of the
        // 100 values; 100 or more always freezes.
        if (SpriteManage.Instance.iceFallProbability > 0 && UnityEngine.Random.Range(0, 100) < SpriteManage.Instance.iceFallProbability)
        {
                IceReadyDown();
        }
    }

    void IceReadyDown()
    {
        StartIce();
        // The full clip rect shows the whole ice overlay.
        iceSprite.ClipRect = new Rect(0f, 0f, 1f, 1f);
    }

	/// <summary>
	/// Shows the ice and sets the state; levelData is not touched.
	/// </summary>
	public void StartIce()
	{
		iceSprite.gameObject.SetActive(true);
		this.CurrentState = VTState.Freezing;
	}

	public void EnableLinkSkillFlagGuider(bool bEnable)
	{
		linkSkillFlagGuiderSprite.gameObject.SetActive(bEnable);
	}

    /// <summary>
    /// Waits for the delay, then sets the state and builds the XiaoLanGuai animation only when
    /// SpriteAnimation has none for that type yet.
    /// </summary>
    public IEnumerator StartXiaoLanGuai(bool bPlaySound = true, float delay = 0f)
    {
		yield return new WaitForSeconds(delay);
        this.CurrentState = VTState.XiaoLanGuai;

        if (spiritAnimation.GetAnimByType(LevelMapType.XiaoLanGuai) == null)
        {
            List<LevelMapType> list = new List<LevelMapType>();
            list.Add(LevelMapType.XiaoLanGuai);
            spiritAnimation.CreateAnimations(list);
        }

		PlayAttachLinkSkillAnimation();
		spiritAnimation.XiaoLanGuaiSkill(bPlaySound);
    }


	/// <summary>
	/// Acts only while the state is GasStone; if levelData holds a bomb code for this cell, the
	/// bomb state comes back instead of Normal.
	/// </summary>
	public void StopGasStone()
	{
		if(CurrentState == VTState.GasStone)
		{
		    if (!SetBombStateForGasingCover())
		    {
                CurrentState = VTState.Normal;
		    }
			HillManage.Instance.StopStone(gameObject);
			BackToNight();
		}
	}


	/// <summary>
	/// Acts only while the state is Gasing, and restores a bomb state the same way; the gas effect
	/// stops half a second later through StopSmokingEffect.
	/// </summary>
	public void StopSmoking(bool isOver = true)
	{
		if(CurrentState == VTState.Gasing)
		{
		    if (!SetBombStateForGasingCover())
		    {
		        CurrentState = VTState.Normal;

		    }
		  
			StartCoroutine(StopSmokingEffect(isOver));
			BackToNight();
		}
    }


    /// <summary>
    /// Maps the levelData code for this cell back to a bomb state: 999 gives FullBomb, 1000 gives
    /// ToolBomb and 998 gives SkillBomb. Any other value returns false and leaves the state
    /// unchanged.
    /// </summary>
    bool SetBombStateForGasingCover()
    {
        if (SpriteManage.Instance.levelData[row, col] == 999)
        {
            CurrentState = VTState.FullBomb;
            return true;
        }
        else if (SpriteManage.Instance.levelData[row, col] == 1000)
        {
            CurrentState = VTState.ToolBomb;
            return true;
        }
        else if (SpriteManage.Instance.levelData[row, col] == 998)
        {
            CurrentState = VTState.SkillBomb;
            return true;
        }

        return false;
    }


	IEnumerator StopSmokingEffect(bool isOver=true)
	{
		yield return new WaitForSeconds(0.5f);
		EffectManage.Instance.StopGas(thisTransform.position,isOver);
	}


	/// <summary>
	/// Unlike the other cover stops, this always returns to Normal and never checks levelData for a
	/// bomb. It also counts down barrier target 102 when that target exists.
	/// </summary>
	public void StopFreezing()
	{
		if (CurrentState == VTState.Freezing)
		{
			iceSprite.gameObject.SetActive(false);
			CurrentState = VTState.Normal;

			EffectManage.Instance.PlayIceBrokenEffect(thisTransform.position);
			if (TargetManage.Instance.CheckBarrierTarget(102) != null)
			{
				TargetManage.Instance.RemoveBarrierTarget(102, 1, this.transform.position);
			}
			BackToNight();
		}
	}

    /// <summary>
    /// Returns true only when barrier target 104 exists, in which case it is counted down and the
    /// death animation plays.
    /// </summary>
    public bool StopXiaoLanGuai()
    {
        bool isRemove = false;
        if (CurrentState == VTState.XiaoLanGuai)
        {
            xaoLanGuaiSprite.gameObject.SetActive(false);
			if (!SetBombStateForGasingCover())
			{
				CurrentState = VTState.Normal;
			}
            if (TargetManage.Instance.CheckBarrierTarget(104) != null)
            {
                isRemove = true;
                TargetManage.Instance.RemoveBarrierTarget(104, 1, this.transform.position);
                spiritAnimation.XiaoLanGuaiDeath();
            }
			
            BackToNight();

        }
        return isRemove;
    }

	/// <summary>
	/// Stores the new type and new-flag and updates the state. All three bomb types also write
	/// levelData; other types leave levelData alone.
	/// </summary>
	public void ChangeType(LevelMapType type, bool isNew = false)
	{
		this.type = type;
		this.isNew = isNew;
		// The done flag is looked up before the type changes, so a flag found here follows the
		// piece to its new type, or is dropped for ToolBomb.
		var mLinkSkillFlag = LinkSkillFlagManage.Instance.GetDoneFlag(this);
		if(type == LevelMapType.FullBomb)
		{	
			// A FullBomb is drawn by the static bombSprite, with the spine child turned off.
			bombSprite.gameObject.SetActive(true);
			spiritAnimation.gameObject.SetActive(false);
			CurrentState = VTState.FullBomb;
			SpriteManage.Instance.levelData[row,col] = (int)type;
		}
		else
		{
			bombSprite.gameObject.SetActive(false);
			spiritAnimation.gameObject.SetActive(true);
			SetType();

			if (type == LevelMapType.SkillBomb)
			{
				CurrentState = VTState.SkillBomb;
                SpriteManage.Instance.levelData[row, col] = (int)type;
			}
            else if (type == LevelMapType.ToolBomb)
            {
				if (mLinkSkillFlag != null)
				{
					LinkSkillFlagManage.Instance.RemoveDoneFlag(mLinkSkillFlag);
				}
				CurrentState = VTState.ToolBomb;
                SpriteManage.Instance.levelData[row, col] = (int)type;
            }
        else
			{
				// Only bomb states fall back to Normal, so a covered piece that changes type keeps
				// its cover.
				if(currentState == VTState.FullBomb || currentState == VTState.ToolBomb || currentState == VTState.SkillBomb)
				{
					currentState = VTState.Normal;
				}
				if (mLinkSkillFlag != null)
				{
				    mLinkSkillFlag.ChangeType(type);
				}
				
			}
		}
	}
	
	public void Selected()
	{
		// Sets the clip sprite's colour, not the spine animation's colour that Unselected and
		// Released change.
		clippedSprite.color = new Color(1,1,1,1);
	}

	public void Unselected()
	{
		// Greys the animation to half brightness; Released sets it back to white.
		spiritAnimation.SetColor(new Color(0.5f,0.5f,0.5f));
	}

	public void Released()
	{
		spiritAnimation.SetColor(new Color(1,1,1));
	}

	public void PlayShake()
	{
		// Shakes the animation child for one second with strength 5 on x and y only (none on z),
		// vibrato 30 and randomness 90; AppearAnimation cancels it and recentres the child.
		spiritAnimation.transform.DOShakePosition(1,new Vector3(5f,5f,0), 30, 90f, false);
	}



    public void PlayShakeForIdle()
    {
        spiritAnimation.Std2();
    }

    public void StopShakeForIdle()
    {
        spiritAnimation.Std();
    }

    /// <summary>
    /// Scratch values for PlayingClipSprite; dy03 is set once in Awake.
    /// </summary>
    private float dy01;
    private float dy02;
    private float dy03;

	public void PlayFirstTouch()
	{
		SoundManage.Instance.PlaySound("V_LineS1");
		spiritAnimation.Line();
		LightToNight();
	}

	public void LightToNight()
	{
		// No change is made while the bomb tool, the radar tool or the hero is in use.
		if (BombTool.Instance.IsUsing || RadarTool.Instance.IsUsing || HeroManage.Instance.isUsing)
		{
            return;
		}
		if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
		{
			// Puts the piece 0.2 below the night mask's z and cancels the fire tip.
			thisTransform.localPosition = new Vector3(thisTransform.localPosition.x, 
			                                          thisTransform.localPosition.y,
			                                          NightManage.Instance.BlackMaskOffsetZ() -0.2f);
            NightManage.Instance.CancelFireTip();
		}
	}

	public void BackToNight()
	{
		if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
		{
			thisTransform.localPosition = new Vector3(thisTransform.localPosition.x, 
			                                          thisTransform.localPosition.y,
			                                          GribZ);		
		}
	}

    public void PlayLineAnimation(bool bPlaySound = true)
	{
        if (bPlaySound)
        {
            // Touch counts 1 to 8 pick V_LineS1 to V_LineS8. Above 8, a count of exactly 10 plays
            // V_skillS1, while 9 or 11 and above repeat V_LineS8. A count of 0 plays nothing.
            switch (SpriteManage.Instance.touchList.Count)
            {
                case 1:
                    SoundManage.Instance.PlaySound("V_LineS1");
                    break;
                case 2:
                    SoundManage.Instance.PlaySound("V_LineS2");
                    break;
                case 3:
                    SoundManage.Instance.PlaySound("V_LineS3");
                    break;
                case 4:
                    SoundManage.Instance.PlaySound("V_LineS4");
                    break;
                case 5:
                    SoundManage.Instance.PlaySound("V_LineS5");
                    break;
                case 6:
                    SoundManage.Instance.PlaySound("V_LineS6");
                    break;
                case 7:
                    SoundManage.Instance.PlaySound("V_LineS7");
                    break;
                case 8:
                    SoundManage.Instance.PlaySound("V_LineS8");
                    break;

            }
            if (SpriteManage.Instance.touchList.Count > 8)
            {
                if (SpriteManage.Instance.touchList.Count == 10)
                {
                    SoundManage.Instance.PlaySound("V_skillS1");
                }
                else
                {
                    SoundManage.Instance.PlaySound("V_LineS8");
                }
            }
        }

		spiritAnimation.Line();
		LightToNight();
	}




	public void PlayStandAnimation()
	{

		spiritAnimation.Std();

		// On night levels the piece is put back at GribZ depth.
		if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
		{
			thisTransform.localPosition = new Vector3(thisTransform.position.x, 
			                                          thisTransform.position.y,
			                                          GribZ);	
		}
	
	}

	public void PlayHitGroundAnimation()
	{
		spiritAnimation.Down();
	}

	public void PlaySkillAnimation()
	{ 
		// Moves the piece to local z of -10 while the skill animation plays.
		thisTransform.SetLocalPositionZ(-10);
		spiritAnimation.Skill();
	}

    public void PlayAttachLinkSkillAnimation()
    {
        spiritAnimation.Std2();
    }

	public void PlayDeathByFire()
	{        
        // A Normal piece burns first: one second later it is eliminated as BySkill and the smoke
        // plays at the saved position. Other states are eliminated as BySkill at once, which for a
        // cover only strips the cover.
        if (CurrentState == VTState.Normal)
        {
            spiritAnimation.DeathByFire();

            smokePos = thisTransform.localPosition;
            Invoke("AfterFire", 1f);
            Invoke("PlaySmoke", 1f);
        }
        else
        {
            this.Eliminate(KilledType.BySkill);
        }
	}

	void AfterFire()
	{
        this.Eliminate(KilledType.BySkill);
	}

	void PlaySmoke()
	{
		HideAnimation();
		EffectManage.Instance.PlaySmokeEffect(smokePos);
	}

	public void StartPlayClipSprite()
	{
		clippedSprite.gameObject.SetActive(true);
		// The clip rect starts one full height down (y = -1), and frozen pieces give the ice the
		// same offset.
		clippedSprite.ClipRect = new Rect(0,-1f,1f,1f);
		if(CurrentState == VTState.Freezing)
		{
			iceSprite.ClipRect = new Rect(0,-1f,1f,1f);
		}
	}

    void PlayingClipSprite()
    {
        if (!clippedSprite.gameObject.activeSelf)
        {
            clippedSprite.gameObject.SetActive(true);
        }
        // The clip only changes while the piece's y lies within half a cell of downAppearLine. For
        // example, with a cell length of 1, a line of 3 and a y of 3, dy01 is 3.5 and dy02 is
        // -2.5, both checks are 0.5, and y = -0.5. The offset moves from 0 at the lower edge of
        // that band to -1 at the upper edge.
        position_y = thisTransform.position.y;
        dy01 = downAppearLine + spriteSizeY * 0.5f;
        dy02 = spriteSizeY * 0.5f - downAppearLine;
        if (dy01 - position_y > 0f && position_y + dy02 > 0f)
        {
            y = -(position_y + dy02) * dy03;
            clippedSprite.ClipRect = new Rect(0, y, 1, 1);
            if (CurrentState == VTState.Freezing)
            {
                iceSprite.ClipRect = new Rect(0, y, 1, 1);
            }
        }
    }

	void StopPlayClipSprite()
	{
		// Resets the clip to the full sprite and hides it; frozen pieces get the full ice rect
		// again.
		clippedSprite.ClipRect = new Rect(0,0,1,1f);
		clippedSprite.gameObject.SetActive(false);
		if(CurrentState == VTState.Freezing)
		{
			iceSprite.ClipRect =  new Rect(0,0,1,1f);;
		}
	}




	public void HideAnimation()
	{
		// Only kills DOTween tweens on the animation child; it changes no visibility.
		spiritAnimation.transform.DOKill();
	}


	void AppearAnimation()
	{	
		spiritAnimation.transform.DOKill();
        // Recentres the child, undoing any offset left by a shake.
        spiritAnimation.gameObject.transform.localPosition = Vector3.zero;
	}
	
	// 计算路径的长度
	float CalcPahDistance()
	{	
		// A single point gives its distance from the current position. Several points give the sum
		// of their segments without the leg from the current position to the first point; for
		// example, (0,0,0), (0,3,0) and (4,3,0) give 3 + 4 = 7.
		if(paths == null || paths.Count == 0)
		{
			return 0;
		}
		else
		{
			float distance = 0;

			if(paths.Count == 1)
			{
				distance = Vector3.Distance(paths[0],transform.position);
			}
			else
			{
				for(int i = 1; i < paths.Count; i ++)
				{
					distance += Vector3.Distance(paths[i-1],paths[i]);
				}
			}
        
			return distance;
		}
	}
	/// <summary>
	/// Appends a waypoint, creating the list if Start has not done so yet.
	/// </summary>
	public void SetMovePath(Vector3 pos)
	{
		if(paths == null)
		{
			paths = new List<Vector3>();
		}	
		
		paths.Add(pos);	
	}

	public int  PathCount()
	{
		if(paths == null)
		{
			return 0;
		}	
		
		return paths.Count;	
	}


	public void StartMove(System.Action<GameObject> callback, ref bool _flag, float moveTime = 0.35f, 
	                      Ease ease = Ease.InCirc)
	{
		// With no points, nothing happens and _flag is left as it was; otherwise _flag is set to
		// true before the tween starts.
		if(paths.Count > 0)
		{
			isMove = true;
			MoveEndCallback = callback;
			
			if(isNew)
			{
				HideAnimation();
			}
			_flag = true;
			// The ease always comes from SpriteManage.Instance.easeType, which replaces the
			// argument.
			ease = SpriteManage.Instance.easeType;
			// Runs a linear path over moveTime seconds with no rotation toward the path, and calls
			// MoveEnd on completion.
			transform.DOPath(paths.ToArray(), moveTime, PathType.Linear, PathMode.Ignore, 10).SetEase(ease).OnComplete(MoveEnd);
		}	
	}

	public void MoveEnd()
	{	
		// Clearing the path first means the next fall starts from an empty list.
		paths.Clear();
		
		AppearAnimation();
		// FullBomb and covered pieces land without the hit-ground animation.
		if (this.CurrentState == VTState.Normal
			|| this.CurrentState == VTState.SkillBomb
			|| this.CurrentState == VTState.ToolBomb)
		{
		    PlayHitGroundAnimation();
		}
	
		if(MoveEndCallback != null)
		{
			MoveEndCallback(gameObject);
		}

		// Row and column are joined without a separator; for example, row 3, column 5 gives
		// "sprite_35".
		gameObject.name = "sprite_"+Row+""+Col;
		isNew = false;
		isMove = false;
	    // Any skill range stored on this piece's done flag is cleared after every landing.
	    var mLinkSkillFlag = LinkSkillFlagManage.Instance.GetDoneFlag(this);
        if (mLinkSkillFlag != null)
        {
            mLinkSkillFlag.SkillRange.Clear();
        }
	}
    
    void LateUpdate()
    {
        if (isMove && isNew)
        {
           
        }
   }
	/// <summary>
	/// Scratch values written in PlayingClipSprite on each call.
	/// </summary>
	private float y;
	private float position_y;

}
