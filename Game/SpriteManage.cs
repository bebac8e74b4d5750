/*
 * Runs the board of a chain-matching level: turns the integer grid levelData into sprite objects,
 * lets the player drag a chain of adjacent same-type sprites, clears a released chain of three or
 * more one sprite per tick, refills empty cells by straight and diagonal falls, then decides
 * between failure, success and the next turn. Touch flows OnTouchDown → ManagerTouchDown, OnTouch
 * → ManagerTouching, OnTouchUp → TouchListClearn → RemoveOneByOne; the refill flows
 * StartDownSprites → DelayDownSprites → Down → EndMove → EndSkillFlagsDispatch. Shared state is
 * levelData, appearBuffer (objects by cell), disappearBuffer (recycled objects), touchList and the
 * reference-counted panels in touchPanMap; _Lock refuses input from release until the turn
 * resolves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TCheat;
using PathologicalGames;
using DG.Tweening;

public class SpriteManage : gribMap
{
	public delegate void HeroPlaySkillDelegate ();
	public event HeroPlaySkillDelegate HeroPlaySkillEvent;

    /// <summary>
    /// Play state of the board. StopPlay sets Stop, which makes IgnoreTouch refuse every touch;
    /// CallSpriteShakeIdle only starts the idle shake while the state is Playing.
    /// </summary>
    private enum PlayState
    {
        Playing,
        Stop,
        NULL,
    }
    
    public DG.Tweening.Ease easeType = Ease.Linear;
    /// <summary>
    /// Seconds ColDown waits before starting each falling sprite in a column, so the sprites of one
    /// column start one after another instead of all in the same frame.
    /// </summary>
    public float fallingDelta = 0.01f;

    /// <summary>
    /// Skill accessors for the other game scripts. Each returns the component that CreateVSKills
    /// added, and stays null for every vegetable type that is not in displayList for this level.
    /// </summary>
    public FanqieSkill FanqieSkill
    {
        get { return fanqieSkill; }
    }
    public TudouSkill TudouSkill
    {
        get { return tudouSkill; }
    }
    public LuoboSkill LuoboSkill
    {
        get { return luoboSkill; }
    }
    public MoguSkill MoguSkill
    {
        get { return moguSkill; }
    }
    public YangcongSkill YangcongSkill
    {
        get { return yangcongSkill; }
    }
    public QieziSkill QieziSkill
    {
        get { return qieziSkill; }
    }
    public WandouSkill WandouSkill
    {
        get { return wandouSkill; }
    }
    public LajiaoSkill LajiaoSkill
    {
        get { return lajiaoSkill; }
    }
    /// <summary>
    /// Type the current chain was started from; when the chain starts on a SkillBomb this holds the
    /// hero's type rather than SkillBomb.
    /// </summary>
    public LevelMapType TouchType
    {
        get { return firstType; }
    }
	/// <summary>
	/// Skill components, one per vegetable type, created only in CreateVSKills; SelectSkillType
	/// maps a LevelMapType to one of these, so a type missing from displayList yields a null skill.
	/// </summary>
	private FanqieSkill fanqieSkill;
	private TudouSkill tudouSkill;
	private LuoboSkill luoboSkill;
	private MoguSkill moguSkill;
	private YangcongSkill yangcongSkill;
	private QieziSkill qieziSkill;
	private WandouSkill wandouSkill;
	private LajiaoSkill lajiaoSkill;

    /// <summary>
    /// Camera used by every ScreenPointToRay; if it is null, IgnoreTouch and IgnoreTouchUp treat
    /// all input as ignored.
    /// </summary>
    private Camera viewCamera;
	/// <summary>
	/// Scratch ray and hit shared by IgnoreTouch and the touch handlers; IgnoreTouch overwrites
	/// them, which is why each handler casts its own ray again afterwards.
	/// </summary>
	private RaycastHit hitInfo;
	private Ray ray;
    /// <summary>
    /// Layer masks filled by CreateMask: VBMask limits the touch raycasts to board sprites,
    /// BlackBGMask detects the dark background used by IgnoreTouch and IsBlackBGCover.
    /// </summary>
    private int VBMask;
	private int BlackBGMask;

	public LineManage touchLine;

    /// <summary>
    /// Sprite shown by DspNoWay when the board has no possible chain or is wiped; FadeOut hides it
    /// again.
    /// </summary>
    public tk2dSprite noway;

    /// <summary>
    /// appearBuffer holds the live object in each cell; disappearBuffer collects removed objects so
    /// IsGameObjectInOneVertLine can reuse them instead of instantiating new ones.
    /// </summary>
    public AppearBuffer appearBuffer;
	public DisAppearBuffer disappearBuffer;

	/// <summary>
	/// touchList is the chain in drag order, its last element being the current end. touchPosList
	/// is a (row, col) snapshot taken at release by SetTouchPosList; bomb removals skip those cells
	/// and IsRemovingSprite reports true until EndMove clears it.
	/// </summary>
	public List<GameObject> touchList = new List<GameObject>();
	public List<Vector2> touchPosList = new List<Vector2>();

	/// <summary>
	/// Set in ManagerTouchDown; read by CheckType, scoring, skill lookup and the dimming in
	/// SetSelectedLighting.
	/// </summary>
	LevelMapType firstType;        // 起始类型
	/// <summary>
	/// When true, EndMove calls PlaySkillSecond instead of reporting the touch count and restarting
	/// the idle timer; no method here sets it.
	/// </summary>
	public bool isTenSkill;

    /// <summary>
    /// True only while a touch-down has started a chain, so OnTouchUp commits or cancels a chain
    /// only if one was begun.
    /// </summary>
    private bool isHitSprite;

    /// <summary>
    /// Ice fall probability for the level, read from LevelMapData in CreateIce.
    /// </summary>
    [HideInInspector]
    public int iceFallProbability;

	/// <summary>
	/// _Lock is the touch lock read through blnLook. isThreeLine marks that a committed chain is
	/// being cleared, so EndSkillFlagsDispatch asks HillManage to create gas once for that turn and
	/// then resets it.
	/// </summary>
	bool _Lock = false;
	bool isThreeLine = false;

	/// <summary>
	/// Added to through AddTouchCountNum; EndMove passes the total to LevelExcitation.Check and
	/// sets it back to zero.
	/// </summary>
	private int _touchCountNum = 0;		// 触屏次数计数器

	/// <summary>
	/// Seconds between rings of RadiateDisapper and between the steps of ToolBombTouchPanDisappear.
	/// </summary>
	public float rangeDeltaTime = 0.1f;

    /// <summary>
    /// Main camera position and forward direction cached in InitData; IsBlackBGCover casts along
    /// them each time the idle timer fires.
    /// </summary>
    private Vector3 cameraPos;
    private Vector3 cameraDir;

    private PlayState state = PlayState.Playing;
    /// <summary>
    /// Types shown in this level. Index 0 is the fallback: CreateRandomLevelMap forces it onto the
    /// board and a freshly instantiated refill sprite starts as that type.
    /// </summary>
    public List<LevelMapType> displayList = new List<LevelMapType>();

    /// <summary>
    /// Extra wait, in seconds, added to the next fall by DelayDownSprites, which then resets it to
    /// 0 so it applies once.
    /// </summary>
    public float BoxOpenTime { get; set; }

    /// <summary>
    /// Chain members that were in the ToolBomb state when added; SetBeforehand subtracts their
    /// count from the scored chain length.
    /// </summary>
    private List<VTSprite> toolBombList = new List<VTSprite>();
    /// <summary>
    /// Instance returns the SpriteManage whose constructor ran most recently; every other script
    /// reaches this board through it.
    /// </summary>
    private static SpriteManage inst;
    public static SpriteManage Instance
    {
        get
        {
            return inst;
        }
    }
    private SpriteManage()
    {
        inst = this;
    }
    /// <summary>
    /// Pool named TouchPanPool; CreateTouchPanEffectPool registers the panel prefab in it,
    /// GetTouchPan spawns from it and OnDestroy despawns everything.
    /// </summary>
    private SpawnPool spawnPool;

    /// <summary>
    /// Makes the power deduction in TouchListClearn happen at most once for this board, on the
    /// first committed chain.
    /// </summary>
    private bool bPowerSet = false;

    /// <summary>
    /// Y value at which new refill sprites are placed before they fall into the board.
    /// </summary>
    private float birthOffsetY = 1150f;

    /// <summary>
    /// deleteIndex is the cursor RemoveOneByOne advances, one chain element per tick.
    /// linkSkillCountInTouchLine counts done flags played in the current chain; each one delays the
    /// next skill by another 0.5 s, and a nonzero count keeps RemoveOneByOne from scheduling the
    /// fall itself.
    /// </summary>
    private int deleteIndex = 0;
    private int linkSkillCountInTouchLine = 0;

    /// <summary>
    /// Time of the last box opening as set by other scripts; 0 means none, and DelayDownSprites
    /// resets it to 0 after using it.
    /// </summary>
    public float lastOpenBoxTime;
    /// <summary>
    /// Passed by reference to every StartMove in ColDown; PlayDownSound plays the fall sound only
    /// if some move set it to true.
    /// </summary>
    private bool _flag;

    /// <summary>
    /// Set when RadiateDisapper runs; while true, ToolBombTouchPanDisappear does not schedule its
    /// own fall. EndSkillFlagsDispatch clears it on the normal continue branch.
    /// </summary>
    public bool FullBombPlayed;
    /// <summary>
    /// Result of the last CheckRope: whether a rope separates the hovered cell from the chain's
    /// last cell; a false value blocks both chain growth and range display in ManagerTouching.
    /// </summary>
    private bool isConectForRope = true;
    /// <summary>
    /// Reset to 1 for every column in FallingVert and incremented each time
    /// IsGameObjectInOneVertLine produces a new sprite.
    /// </summary>
    private int numNew = 1;

    // for touchPan
    public int touchPanRow;
    /// <summary>
    /// Row and column of the centre of the last panel pattern drawn by the Display* methods.
    /// </summary>
    public int touchPanCol;
    /// <summary>
    /// touchPanIndexList is filled by RemoveTouchPan with the cells whose panels were active, and
    /// the TouchPanDisappear* methods clear exactly those cells. touchPanMap keeps one panel per
    /// cell, created on first use by GetTouchPan and reused afterwards.
    /// </summary>
    public List<Vector2> touchPanIndexList = new List<Vector2>();
    public Dictionary<Vector2, TouchPan> touchPanMap = new Dictionary<Vector2, TouchPan>();
    /// <summary>
    /// Panel prefab; CreateTouchPanEffectPool renames it so its pool name matches the name
    /// GetTouchPan spawns.
    /// </summary>
    public GameObject touchPanObj;
    /// <summary>
    /// Set by hero, tool and panel removals; the next EndSkillFlagsDispatch then skips
    /// CheckXiaoLanGuai once and clears the flag.
    /// </summary>
    private bool isKilledByHeroOrTool = false;
    private bool bXiaoLanGuaiRemoved = false;

    /// <summary>
    /// Cells holding 999 whose board-wide range is displayed. RemoveOneByOne does not schedule a
    /// fall while this list or ToolBombPanMap has entries.
    /// </summary>
    private List<Vector2> FullBombPanList = new List<Vector2>();

    /// <summary>
    /// Scratch key for FullBombPanList; SetFullBombTouchPanVisible writes it, and RadiateDisapper
    /// tests the value last written here before it runs.
    /// </summary>
    Vector2 centerFBomb = Vector2.zero;

    Vector2 center = Vector2.zero;
    /// <summary>
    /// For each tool bomb cell, the panels it added, so hiding its range reduces exactly those
    /// panels and no others.
    /// </summary>
    private Dictionary<Vector2, List<TouchPan>> ToolBombPanMap = new Dictionary<Vector2, List<TouchPan>>();

    /// <summary>
    /// Routes both touch and left-mouse gestures to the same three handlers. Pair with EndTouch,
    /// which OnDestroy calls, so the static gesture events drop their reference to this board.
    /// </summary>
    public void StartTouch()
    {
        IT_Gesture.onTouchE += OnTouch;          // events are used to subscribe to the Gesture events
        IT_Gesture.onTouchUpE += OnTouchUp;
        IT_Gesture.onTouchDownE += OnTouchDown;

        IT_Gesture.onMouse1E += OnTouch;
        IT_Gesture.onMouse1UpE += OnTouchUp;
        IT_Gesture.onMouse1DownE += OnTouchDown;
    }
    public void EndTouch()
    {
        IT_Gesture.onTouchE -= OnTouch;          // events are used to subscribe to the Gesture events
        IT_Gesture.onTouchUpE -= OnTouchUp;
        IT_Gesture.onTouchDownE -= OnTouchDown;

        IT_Gesture.onMouse1E -= OnTouch;
        IT_Gesture.onMouse1UpE -= OnTouchUp;
        IT_Gesture.onMouse1DownE -= OnTouchDown;
    }
    public override void Start()
    {
        // Order matters: CreateLevelData fills displayList and the random cells before CreateGrids
        // builds objects from levelData, CreateIce and CreateXiaoLanGuai need the objects in
        // appearBuffer, CreateVSKills needs displayList, and the panel pool must exist before any
        // range is shown.
        InitData();
        CreateMask();
        CreateHill();
        CreateLevelData();
        CreateGrids();          // walk 做完关卡配置数据macth 3 之后需要先调用CreateLevelData
		CreateIce();
        CreateXiaoLanGuai();
        CreateVLinkSkill();
        CreateVSKills();
        CreateTouchPanEffectPool();

        // 统计游戏关卡开始
        BuriedPoint.CollectStartStagePoint(levelIndex);
        AfterTargetBoardToPlay();
    }
    
    private void OnDestroy()
    {
        // Despawns every pooled panel before the board goes away and removes the gesture
        // subscriptions.
        spawnPool.DespawnAll();
        EndTouch();
    }
	// 在目标板出现之后才允许玩游戏
	void AfterTargetBoardToPlay()
	{
		if (LevelMapData.Instance.CreateLevelType (GridsManage.Instance.levelIndex) == LevelType.ActivetyPlay_01) {
			BeginPlay ();
		} else 
		{
			TargetManage.Instance.EndPlay += BeginPlay;

		}
	}
    public void BeginPlay()
    {
        // CheckLessThreeLined runs before UnLock so a board without any possible chain is
        // reshuffled before the player can touch it.
        StartTouch();
        StartTimerForIdle();
        CheckLessThreeLined();
        UnLock();
        state = PlayState.Playing;
    }
    public void StopPlay()
    {
        // Sets Stop and locks input; PausePlay does the same and ResumePlay reverses both, but
        // neither restarts the idle timer.
        state = PlayState.Stop;
        Lock();
    }
    public void PausePlay()
    {
        StopPlay();
    }
    public void ResumePlay()
    {
        state = PlayState.Playing;
        UnLock();
    }
	// 初始化游戏的一些必要信息
	void InitData(){
        // Also hooks UnLock to LevelExcitation's handler, so that component can give touch control
        // back.
        Input.multiTouchEnabled = false;        // 不允许多点触控
        viewCamera = tk2dCamera.Instance.ScreenCamera;
        cameraPos = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
        cameraDir = GameObject.FindGameObjectWithTag("MainCamera").transform.forward;
        LevelExcitation.Instance.handler += UnLock;
	}

    void CreateHill()
    {
        // Passes the grid as it stands at this point; levelData is still in its configured form,
        // because CreateLevelData runs afterwards.
        HillManage.Instance.InitData(levelIndex, levelData);
    }
    void CreateMask()
    {
        // Layer masks as used by Physics.Raycast; a layer name that does not exist gives a mask of
        // 0, which hits nothing.
        VBMask = LayerMask.GetMask("VB");
		BlackBGMask = LayerMask.GetMask ("BlackBG");
    }
    void CreateLevelData()
    {
        // Starts the level's drop data first, because both display setters read arrDisplayTypes
        // and CreateRandomLevelMap draws from GetRandomVeg.
        LevelDropData.StartNewLevel(levelIndex);

        //设置展示出来的蔬菜类型
        if (LevelMapData.Instance.StateType == StageType.Teach)
        {
            SetVegetableDisplayForTeach();
        }
        else {
            SetVegetableDisplay();
        }
        CreateRandomLevelMap();
		// When a debug manager is present it may rebuild the grid after the random fill.
		if (DebugManage.Instance != null) {
            DebugManage.Instance.ReCreateLevelMap();
        }
    }

	// 创建冰冻
	void CreateIce()
	{
		// Ice is placed on cells listed for the start; the fall probability is stored for later
		// use.
		SetIceToVegetables ();
		CreateIceEffectByData ();
        iceFallProbability = LevelMapData.Instance.CreateLeveMapIceProb(levelIndex);
	}

    void CreateXiaoLanGuai()
    {
        SetXiaoLanGuaiToVegetables();
    }

	void CreateIceEffectByData()
	{		
        Vector2[] arrIces = LevelMapData.Instance.CreateLeveMapIcePosition(levelIndex);
        int iceProbMax = LevelMapData.Instance.CreateLeveMapIceProb(levelIndex);

        // The ice-breaking effect is created only if the level has starting ice or a positive ice
        // probability; otherwise it is never needed.
        if (arrIces.Length > 0 || iceProbMax > 0)
        {
            EffectManage.Instance.CreateIceBrokenEffect();
        }

	}

    void CreateTouchPanEffect()
    {
        // Replaces touchPanObj with an inactive instance parented to this board at local origin.
        this.touchPanObj = Instantiate(touchPanObj) as GameObject;
        this.touchPanObj.transform.parent = this.transform;
        this.touchPanObj.transform.localPosition = Vector3.zero;
        this.touchPanObj.name = "touchSelectedEffect";
        this.touchPanObj.SetActive(false);
    }
    void CreateTouchPanEffectPool()
    {
        // The pool named TouchPanPool must already exist in PoolManager.Pools before Start runs.
        spawnPool = PoolManager.Pools["TouchPanPool"];

        // GetTouchPan spawns by this exact name, so the prefab pool must carry it.
        this.touchPanObj.name = "touchSelectedEffect";
        PrefabPool _prefabPool = new PrefabPool(this.touchPanObj.transform);
        _prefabPool.preloadAmount = 50;        // 预加载数量由20 --> 50
        _prefabPool.limitInstances = true;
        _prefabPool.limitFIFO = false;
        _prefabPool.limitAmount = 200;         // Should this prefab have a instance limit
        _prefabPool.cullDespawned = true;
        _prefabPool.cullAbove = 100;           // Only at excess of this #, begin culling instances
        _prefabPool.cullDelay = 60;            // How many seconds minimum to leave instances un-used
        _prefabPool.cullMaxPerPass = 5;        // How many instances can be culled in one frame

        // The options list entry and CreatePrefabPool together register and preload the prefab in
        // the pool.
        spawnPool._perPrefabPoolOptions.Add(_prefabPool);
        spawnPool.CreatePrefabPool(_prefabPool);
    }

	// 当数据 < 100 的时候认为是蔬菜
    public bool IsVegetablesData(int type)
    {
        // Codes 1 through 99 are vegetables; 0, 100 and anything larger are not, so for example
        // 100 (the random-fill marker in CreateRandomLevelMap) returns false.
        if (0 < type && type < 100)
        {
            return true;
        }
        return false;
    }


	// 初始化冰层，glass
	void SetIceToVegetables()
	{
		// 获取冰的位置数据
		Vector2[] arrIces = LevelMapData.Instance.CreateLeveMapIcePosition (levelIndex);

		if (arrIces.Length == 0) {
			Debug.Log ("no ice at start");
			return;
		}
		// Matches ice entries in row-major order: count only advances when the scan reaches the
		// cell named by arrIces[count], so entries must be listed in the same order as this loop.
		// Example: (1,2) then (3,0) both get ice; listed as (3,0) then (1,2), only (3,0) does,
		// since (1,2) was already passed.
		int count = 0;		// 序号
		// 设置冰冻
		for (int i = 0; i < rowNum; ++i) {
			for (int j = 0; j < colNum; ++j) {
                // A listed cell whose code is not a vegetable never matches, and the entries after
                // it are then never reached either.
                if (IsVegetablesData (levelData [i, j])  && count < arrIces.Length && (int)arrIces [count].x == i  && (int)arrIces [count].y == j) {
					appearBuffer.GetObj (i, j).GetComponent<VTSprite> ().StartIce ();
					// 已经设置过了就没必要继续设置了
					count ++;
				
				}
			
			}
		}
	
	}

    // 初始化小懒怪
    void SetXiaoLanGuaiToVegetables()
    {
        // 获取小懒怪的位置数据
        Vector2[] arrXls = LevelMapData.Instance.GetBlueMonsterDataPos(levelIndex);

        if (arrXls.Length == 0)
        {
            return;
        }
        // Same row-major matching as SetIceToVegetables, with additional skips for empty cells,
        // cells whose object is not in the Normal state and objects at x <= 0; a skipped listed
        // cell holds back every later entry.
        int count = 0;      // 序号
        bool isFirst = true;       // 第一个大嘴怪速度慢

        for (int i = 0; i < rowNum; ++i)
        {
            for (int j = 0; j < colNum; ++j)
            {
                GameObject sprite = appearBuffer.IsHave(i, j);

                if (sprite == null)
                    continue;
                if (sprite.transform.position.x <= 0)
                    continue;
                if (sprite.GetComponent<VTSprite>().CurrentState != VTSprite.VTState.Normal)
                    continue;
                if (count >= arrXls.Length)
                    continue;
                if ((int)arrXls[count].x != i)
                    continue;
                if ((int)arrXls[count].y != j)
                    continue;
                
                // Only the first placed entry (count 0) starts with isFirst true; all later ones
                // get false.
                if (count > 0)
                    isFirst = false;
                StartCoroutine(appearBuffer.GetObj(i, j).GetComponent<VTSprite>().StartXiaoLanGuai(isFirst));
                count++;
            }
        }
    }

    void CreateRandomLevelMap()
    {
        // First pass: every cell holding 100 receives a random vegetable code from the level's
        // drop data.
        for (int i = 0; i < rowNum; ++i) {
			for (int j = 0; j < colNum; ++j) {
                if (levelData[i, j] != 100)
                    continue;
                levelData[i, j] = LevelDropData.instance.GetRandomVeg();
			}
		}

        // Second pass, row-major: the first vegetable cell whose type is not displayed is
        // overwritten with displayList[0] and the method returns; meeting a cell already equal to
        // displayList[0] also returns. Example: displayList {Tudou, Fanqie} and a first vegetable
        // of an undisplayed type becomes Tudou; if the first vegetable is Fanqie the scan goes on.
        for (int i = 0; i < rowNum; ++i) {
            for (int j = 0; j < colNum; ++j) {
                if (!IsVegetablesData(levelData[i, j]))
                    continue;
                
                if (!displayList.Contains((LevelMapType)levelData[i, j]))
                {
                    levelData[i, j] = (int)displayList[0];
                    return;
                }
                
                if (levelData[i, j] == (int)displayList[0])
                    return;   // 已有关/ 修关类型蔬果
            }
        }
    }

    void AddHeroToDisplay()
    {
        // Appends the hero type the player uses in game to displayList.
        LevelMapType type = (LevelMapType)GameDate.GetUsePcTypeInGame();
        this.displayList.Add(type);
    }

	void SetVegetableDisplayForTeach()
	{
		// Keeps only vegetable codes and skips duplicates, preserving the order of
		// arrDisplayTypes.
		for (int i = 0; i < LevelDropData.instance.arrDisplayTypes.Length; i++)
		{
			if (IsVegetablesData(LevelDropData.instance.arrDisplayTypes[i])
				&& !displayList.Contains((LevelMapType)LevelDropData.instance.arrDisplayTypes[i]))
            {
                displayList.Add((LevelMapType)LevelDropData.instance.arrDisplayTypes[i]);
            }
		}
    }
    void SetVegetableDisplay()
    {
        int[] arrDispTypes = LevelDropData.instance.arrDisplayTypes;

        // Copies every display code unfiltered, duplicates and non-vegetable codes included;
        // CreateVSKills handles the bomb codes in its switch.
        for (int i = 0; i < arrDispTypes.Length; i++)
        {
            displayList.Add((LevelMapType)arrDispTypes[i]);
        }
        
        LevelTargetToPlay targetPlaying = GameTargetDate.SeltLevelTargetToPlay;
    }

    public void RemoveTouchPan(bool isTouchUp = false)
    {
        // Clears the saved index list first, so after this call it holds only the panels that were
        // active now.
        this.TouchBoardSavedClear();
        foreach (var item in touchPanMap)
        {
            // Every active panel has its count reset, its cell recorded for the TouchPanDisappear*
            // methods, and is hidden.
            if (item.Value.gameObject.activeSelf)
            {
                item.Value.ClearTouchPanCount();
                this.touchPanIndexList.Add(item.Key);
                item.Value.gameObject.SetActive(false);
                // On touch-up the night lighting is left alone; otherwise each cell goes back to
                // darkness, except sprites in the chain; an empty cell is passed on to the stone
                // and box managers.
                if (!isTouchUp)
                {
                    GameObject childObj = appearBuffer.GetObj(item.Value.Row, item.Value.Col);
                    if (childObj != null)
                    {
                        if (!touchList.Contains(childObj))
                        {
                            childObj.GetComponent<VTSprite>().BackToNight();
                        }
                    }
                    else
                    {
                        StoneManage.Instance.BackToNight(item.Value.Row, item.Value.Col);
                        BoxManage.Instance.BackToNight(item.Value.Row, item.Value.Col);
                    }
                }
            }
        }
    }
    private void CreateVLinkSkill()
    {
        // EndSkillFlagsDispatch and StartDownSprites are driven by LinkSkillFlagManage's events,
        // which is how the turn continues after link skills finish.
        EffectManage.Instance.CreateVLinkSkillEffect();
        LinkSkillFlagManage.Instance.EndDisPatchEvent += EndSkillFlagsDispatch;

        LinkSkillFlagManage.Instance.EndPlayEvent += StartDownSprites;
    }
    void CreateVSKills()
    {
        // Adds a skill component only for displayed types. SkillBomb and ToolBomb skip the effect
        // creation through continue; FullBomb and every other type still get their disappear and
        // skill effects created.
        for (int i = 0; i < displayList.Count; i++)
        {
            switch (displayList[i])
            {
                case LevelMapType.Fanqie:
                    fanqieSkill = this.gameObject.AddComponent<FanqieSkill>();
                    fanqieSkill.Init();
                    break;
                case LevelMapType.Tudou:
                    tudouSkill = this.gameObject.AddComponent<TudouSkill>();
                    tudouSkill.Init();
                    break;
                case LevelMapType.Luobo:
                    luoboSkill = this.gameObject.AddComponent<LuoboSkill>();
                    luoboSkill.Init();
                    break;
                case LevelMapType.Mogu:
                    moguSkill = this.gameObject.AddComponent<MoguSkill>();
                    moguSkill.Init();
                    break;
                case LevelMapType.Yangcong:
                    yangcongSkill = this.gameObject.AddComponent<YangcongSkill>();
                    yangcongSkill.Init();
                    break;
                case LevelMapType.Qiezi:
                    qieziSkill = this.gameObject.AddComponent<QieziSkill>();
                    qieziSkill.Init();
                    break;
                case LevelMapType.Wandou:
                    wandouSkill = this.gameObject.AddComponent<WandouSkill>();
                    wandouSkill.Init();
                    break;
                case LevelMapType.Lajiao:
                    lajiaoSkill = this.gameObject.AddComponent<LajiaoSkill>();
                    lajiaoSkill.Init();
                    break;
                case LevelMapType.SkillBomb:
                case LevelMapType.ToolBomb:
                    continue;
                case LevelMapType.FullBomb:
                    break;
            }
            EffectManage.Instance.CreateDisappearEffet(this.displayList[i]);
            EffectManage.Instance.CreateDisappearEffetBySkill(this.displayList[i]);
            EffectManage.Instance.CreateEffetBySkill(this.displayList[i]);
        }
    }

	private void InitSpritesBuffer()
	{
        // Both buffers are replaced, so any objects they held before are no longer tracked.
        disappearBuffer = new DisAppearBuffer(this.levelData, this.initPos, this.gribLongth);
        appearBuffer = new AppearBuffer(rowNum, colNum);
    }

	// 动态创建精灵
    public override void CreateGrids()
    {
        // Builds one object per vegetable or 999 cell. Cells holding 888 get no object here; their
        // code is replaced by the hero's type.
        InitSpritesBuffer();

        for (var i = 0; i < this.rowNum; i++)
        {
            for (var j = 0; j < this.colNum; j++)
            {
                // 炸弹
                if (levelData[i, j] == 888)
                {
                    levelData[i, j] = (int)HeroManage.Instance.HeroType;
                }
                else if (IsVegetablesData(levelData[i, j]) || levelData[i, j] == 999)       // 此处用来判断蔬菜类型
                {
                    GameObject go = Instantiate(this.GridPb) as GameObject;

                    // x grows with the column and y falls with the row: row 2, col 3 sits at
                    // (initPos.x + 3 * gribWide, initPos.y − 2 * gribLongth).
                    Vector3 mapPos = new Vector3(initPos.x + j * gribWide, initPos.y - i * gribLongth, initPos.z + gribZ);
                    go.transform.parent = this.transform;
                    go.transform.localPosition = mapPos;
                    // Animation set, cell index and type must be set before the object is stored,
                    // because later lookups read Row, Col and Type from its VTSprite.
                    go.GetComponent<VTSprite>().CreateAnimation(displayList);
                    // 设置行列
                    go.GetComponent<VTSprite>().SetIndex(i, j);
					//set sprite 
					go.GetComponent<VTSprite>().ChangeType((LevelMapType)levelData[i,j],false);
					// 设置消失的那条线
					go.GetComponent<VTSprite>().DownAppearLine = disappearBuffer.initPosArr[j].y + gribLongth * 0.5f;

                    go.GetComponent<VTSprite>().GribZ = mapPos.z;

                    // Row and column are concatenated without a separator, so (1,12) and (11,2)
                    // get the same name; IgnoreTouch only checks that the name contains sprite.
                    go.name = "sprite_" + i + j;

					// 放置在游戏精灵缓冲中
					appearBuffer.Add(i, j, go);
                }

            }
        }
    }

    bool IgnoreTouchUp(Vector2 pos)
    {
        // Release handling skips the Stop-state, success and raycast checks of IgnoreTouch, so a
        // chain can still be ended when play has stopped, though not while the board is locked.
        if (viewCamera == null)
        {
            return true;
        }

        // 防止多点触控
        if (IT_Gesture.GetTouch(1).fingerId != 0)
            return true;

        if (blnLook())
            return true;


        return false;
    }
    bool IgnoreTouch(Vector2 pos)
    {
        // Checks in order: no camera, second finger, level already won, Stop state, lock; then
        // what the ray hits.
        if (viewCamera == null)
        {
            return true;
        }
        
        // 防止多点触控
        if (IT_Gesture.GetTouch (1).fingerId != 0)
            return true;
        
	
		if (TargetManage.Instance.isSuccess)
		{
			return true;
		}        
		if (state == PlayState.Stop)
        {
            return true;
        }

        if (blnLook())
            return true;

		// 道具使用取消掉技能的触击事件
		ray = viewCamera.ScreenPointToRay(pos);

		// First cast uses all layers and looks only at the nearest hit: board sprites and UIMask
		// objects are accepted and the teach button is refused.
		if (Physics.Raycast (ray, out hitInfo, Mathf.Infinity))
        {
            string hitName = hitInfo.transform.gameObject.name;

            if (hitName.Contains("sprite"))
			{
				return false;
			}
            if (hitName.Contains("UIMask"))
            {
                return false;
            }
            if (hitName.Contains("TeachButtton"))
            {
                return true;
            }
                
		}

		// If the ray reaches the dark background layer, input is refused unless the hero is in
		// use.
		if (Physics.Raycast (ray, out hitInfo, Mathf.Infinity, BlackBGMask)) {
            if (HeroManage.Instance.isUsing)
            {
                return false;
            }

            return true;
        }

		return false;
    }


	#region 对触击材质板进行操作

    void OnTouchDown(Vector2 pos)
    {
        // A chain already in progress ignores a new touch-down, so only one chain exists at a
        // time.
        if (touchList.Count > 0)
            return;
        
        if (IgnoreTouch(pos))
            return;
        
        ray = viewCamera.ScreenPointToRay((Vector3)pos);
        // 超远射击  
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, this.VBMask))
        {
            GameObject gameObj = hitInfo.transform.gameObject;

            ManagerTouchDown(gameObj);
        }
    }

    //获取触击点筛子坐标
    void OnTouch(Vector2 pos)
    {
        
        if (IgnoreTouch(pos))
            return;
		// 道具使用取消掉技能的触击事件
        ray = viewCamera.ScreenPointToRay((Vector3)pos);
        
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity,this.VBMask))
        {
            GameObject gameObj = hitInfo.transform.gameObject;
			ManagerTouching( gameObj );
        }
    }

    // 触击移起
    private void OnTouchUp(Vector2 pos)
    {
        // Hides all panels but keeps night lighting; then commits or cancels the chain only if a
        // touch-down had started one.
        if (IgnoreTouchUp(pos))
            return;

        RemoveTouchPan(true);

		if (isHitSprite) {
            TouchListClearn();
            isHitSprite = false;
		}
		
	}

    private void ManagerTouchDown(GameObject hitObj)
    {
        // During a teach step that uses row/column finger positions, only cells on the finger path
        // can start a chain.
        VTSprite hitSprite = hitObj.GetComponent<VTSprite>();

        // 教学指引
        if (TeachManage.Instance.CurrTeach != null
            && TeachManage.Instance.CurrTeach.fgPosType == FingerPosType.RowCol
            && !TeachManage.Instance.CurrTeach.fingerPath.Contains(new Vector3(hitSprite.Row, hitSprite.Col, 0)))
            return;
		isHitSprite = false;
		// Codes above 100 other than SkillBomb cannot start a chain; neither can a vegetable whose
		// isCanLined is false.
		if ((int)hitSprite.Type > 100 && hitSprite.Type != LevelMapType.SkillBomb)          // 非蔬菜,只有同一个型号的蔬菜才可以继续触击
		{
			isHitSprite = false;
		} else
        {
            if (hitSprite.isCanLined())
            {
                isHitSprite = true;
                firstType = hitSprite.Type;

                // A chain started on a SkillBomb continues with sprites of the hero's type.
                if (firstType == LevelMapType.SkillBomb)
                {
                    firstType = HeroManage.Instance.HeroType;
                }

                // Stops the idle shake, starts the list (which shows the score hint), begins the
                // drawn line and dims every sprite of another type.
                StopTimerForIdle();
                TouchListStart(hitSprite.gameObject);
                touchLine.StartDrawLine(hitSprite);
                SetSelectedLighting(true);
            }
		}
    }

    //判断参数物体在触摸链中的状态
    bool CheckType(VTSprite sprite)
    {
        // Same type always matches; a SkillBomb matches when the chain is of the hero's type; a
        // ToolBomb matches any chain that already has two or more members.
        if (sprite.Type == firstType)
        {
            return true;
        }
        if (sprite.Type == LevelMapType.SkillBomb && firstType == HeroManage.Instance.HeroType)
        {
            return true;
        }
        if (touchList.Count >= 2 && sprite.Type == LevelMapType.ToolBomb)
        {
            return true;
        }
        return false;
    }

    private void ManagerTouching(GameObject hitObj)
    {
		// Each drag hit first updates isConectForRope against the chain's end, then either extends
		// the chain, backs it up by one when the hit is the second-to-last member, or ignores it,
		// and finally refreshes range panels and the score hint.
		VTSprite hitSprite = hitObj.GetComponent<VTSprite>();

        #region 教学

        if (!TeachManage.Instance.CheckTeachingSpriteForPass (hitSprite))
            return;

        #endregion

		CheckRope (hitSprite.Row, hitSprite.Col);

		// Done flag already sitting on the hovered sprite, if any; it can be replaced below by the
		// flag carried forward from the previous end.
		LinkSkillFlag sourceFlag = LinkSkillFlagManage.Instance.GetDoneFlag (hitSprite);

		bool isSame = IsSame(hitObj);

		// Accepted hits have a matching type, touch the current end (the 8 neighbours), are not
		// the end itself and do not close a loop; the second-to-last member passes IsLoop, which
		// is what allows backing up.
		if(CheckType(hitSprite)  && IsAdjacent(hitObj, LastTouchObj()) && !isSame && !IsLoop(hitObj))
		{

            if (isConectForRope && hitSprite.isCanLined())
            {
                bool isLast = IsLast(hitObj);

                if (isLast == false)
                {
                    // A ToolBomb is remembered once so SetBeforehand can leave it out of the
                    // scored length.
                    if (hitSprite.CurrentState == VTSprite.VTState.ToolBomb && !toolBombList.Contains(hitSprite))
                    {
                        toolBombList.Add(hitSprite);
                    }


					// 设置线条播节点
					GameObject tempObj = LastTouchObj ();

					// When extending from a sprite that holds a done flag onto one without a flag,
					// the flag moves to the new end: its range is hidden, its target changed and
					// its will-birth flag set to BirthTail, and sourceFlag now refers to it for
					// the range display below.
					if (tempObj != null && IsValidType(firstType))
					{
						VTSprite tempSprite = tempObj.GetComponent<VTSprite>();

						LinkSkillFlag doneFlag = LinkSkillFlagManage.Instance.GetDoneFlag (tempSprite);
                        LinkSkillFlag willFlag = LinkSkillFlagManage.Instance.GetWillBirthFlag(tempSprite, false);

                        if (doneFlag != null && sourceFlag == null)
                        {
                            HideLineSkillTouchPan(doneFlag);
							// 更新节点对象
							LinkSkillFlagManage.Instance.ChangeDoneFlagTarget (tempSprite, hitSprite);
                            tempSprite.PlayLineAnimation(false);
                            
                            sourceFlag = doneFlag;
                            if (willFlag != null)
                            {
                                willFlag.SetState(LinkSkillFlagState.BirthTail);
                            }
						}
					}

                    TouchListAdd(hitSprite.gameObject);
					touchLine.AddLinePoint (hitSprite);
					// After the add, LinkSkillFlagManage may show a will-birth flag depending on
					// the new chain length.
					if (IsValidType(firstType))
						LinkSkillFlagManage.Instance.CheckAndShowWillBirthFlag(hitSprite, touchList.Count);

				} else
				{
					// Backing up: if the end's done flag had been moved and the hovered sprite has
					// no flag, the flag moves back onto the hovered sprite and its will-birth flag
					// is hidden; a ToolBomb-listed end is turned back into ToolBomb type.
					GameObject tempObj = LastTouchObj ();
					VTSprite tempSprite = tempObj.GetComponent<VTSprite>();
					if (tempObj != null && IsValidType(firstType))
					{
						LinkSkillFlag doneFlag = LinkSkillFlagManage.Instance.GetDoneFlag (tempSprite);
                        if (doneFlag != null)
                        {
                            HideLineSkillTouchPan(doneFlag);
                        
                            if (doneFlag.TargetChanged() && sourceFlag == null)
                            {
                                LinkSkillFlagManage.Instance.ChangeDoneFlagTarget(tempSprite, hitSprite);

                                if (toolBombList.Contains(tempSprite))
                                {
                                    tempSprite.ChangeType(LevelMapType.ToolBomb);
                                }
                                sourceFlag = doneFlag;

                                LinkSkillFlag willFlag = LinkSkillFlagManage.Instance.GetWillBirthFlag(hitSprite, false);
                                if (willFlag != null)
                                {
                                    willFlag.SetVisible(false);
                                }
                            }
                        }
					}

                    // The removed end leaves toolBombList, a ToolBomb end's range is hidden and
                    // its will-birth flag removed before it leaves touchList and the line.
                    if (toolBombList.Contains(tempSprite))
                    {
                        toolBombList.Remove(tempSprite);
                    }
                    if (tempSprite.Type == LevelMapType.ToolBomb)
                    {
                        SetToolBombTouchPanVisible(tempSprite.Row, tempSprite.Col, false);
                    }

					LinkSkillFlagManage.Instance.CheckAndHideWillBirthFlag(tempSprite);
					TouchListRemoveLast ();
					touchLine.RemoveLastLine ();
				}
			}

		}

        // Runs on every accepted or repeated hit next to the end: hovering a SkillBomb shows its
        // carried flag's range, hovering a ToolBomb shows its 3x3 range; both guard against
        // showing twice.
        if (isConectForRope && CheckType(hitSprite) && IsAdjacent(hitObj, LastTouchObj()))
        {
            if (hitSprite.Type == LevelMapType.SkillBomb && IsValidType(firstType))
            {
                // bomb
                if (sourceFlag != null)
                {
                    ShowLineSkillTouchPan(sourceFlag);
                }
            } else if (hitSprite.Type == LevelMapType.ToolBomb){
                SetToolBombTouchPanVisible(hitSprite.Row, hitSprite.Col, true);
            }
            // The hint is only refreshed when the hovered object changed, not on every drag event
            // over the same sprite.
            if (!isSame)
            {
                // ui hint - 1
                SetBeforehand();
            }
        }
        
    }

    public bool IsValidType(LevelMapType type)
    {
        // Decides by firstType's unlock state alone; the type argument only matters in the second
        // test, for big level indexes above 10000 where it equals the hero type.
        if (GameDate.GetIsOnePcUnlock(firstType))
        {
            return true;
        }
        if (GameDate.bigLevelIndex > 10000 && HeroManage.Instance.HeroType == type)
        {
            return true;
        }

        return false;
    }

    void SetBeforehand()
    {
        // hint - part 1 : score factor
        ScoreManage.Instance.SetScoreFactor(touchList.Count);

        // hint - part 2 : will add score
        int currCombNum = touchList.Count;
        currCombNum = Mathf.Max(3, currCombNum);

        // Hint score = int(score × factor) × (chain length − tool bombs) + panel score. Example:
        // score 10, factor 1.5, five members of which one is a ToolBomb: 15 × 4 = 60, plus the
        // score of the highlighted panels.
        int addScore = (int)(GetScoreByType(firstType) * ScoreManage.Instance.scoreFactor);
        addScore *= touchList.Count - toolBombList.Count;

        int panScore = GetTouchPanScore();

        ScoreManage.Instance.SetWillAddScore(addScore + panScore);
        TargetManage.Instance.SetWillAddScore(addScore + panScore);

        // hint - part 3 : bar filling
        if (firstType == HeroManage.Instance.HeroType)
        {
            HeroManage.Instance.SetWillBarProgress(touchList.Count);
        }
    }

	private void CheckRope( int row, int col )
	{
		// With an empty chain the previous result is kept.
		if( touchList.Count >= 1 )
		{
			isConectForRope = RopeManage.Instance.IsConect( row, col, touchList[ touchList.Count - 1 ].GetComponent<VTSprite>().Row, touchList[ touchList.Count - 1 ].GetComponent<VTSprite>().Col );
		}
	}

    private bool CheckBarier(int row, int col)
    {
        // Asks BarrierManage whether the cell connects to the chain's end; an empty chain always
        // connects.
        if (touchList.Count >= 1)
        {
            return BarrierManage.Instance.IsConect(row, col, touchList[touchList.Count - 1].GetComponent<VTSprite>().Row, touchList[touchList.Count - 1].GetComponent<VTSprite>().Col);
        }
        return true;
    }
    /// <summary>
    /// 获取触控列表中最后一个GameObject
    /// </summary>
    /// <returns>The touch Data</returns>
    GameObject LastTouchObj()
    {
        // Returns null for an empty chain, which IsAdjacent treats as not adjacent.
        if (touchList.Count <= 0)
        {
            return null;
        }
        return touchList[touchList.Count - 1];
    }
    /// <summary>
    /// 判断那是否是触控列表最后的第二个
    /// </summary>
    /// <returns><c>true</c>, if last was ised, <c>false</c> otherwise.</returns>
    /// <param name="obj">Object.</param>
    bool IsLast(GameObject obj)
    {
        // True when obj is the element just before the end, which is the cell a backward drag
        // returns to.
        if (touchList.Count > 1 && touchList[touchList.Count - 2] == obj)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断那是否是构成回路
    /// </summary>
    /// <returns><c>true</c>, if loop was ised, <c>false</c> otherwise.</returns>
    /// <param name="obj">Object.</param>
    bool IsLoop(GameObject obj)
    {
        // Needs more than two members; a member other than the second-to-last means the drag
        // crossed back onto its own chain.
        if (touchList.Count > 2 && obj != touchList[touchList.Count - 2] && isExit(obj))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断是否是相同物体（是否重复触击一个相同的物体）
    /// </summary>
    /// <returns><c>true</c>, if same was ised, <c>false</c> otherwise.</returns>
    /// <param name="obj">Object.</param>
    bool IsSame(GameObject obj)
    {
        // Compares against the current end only.
        if (LastTouchObj() == obj)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断物体在触控列表中是否存在（是否已触击）
    /// </summary>
    /// <returns><c>true</c>, if exit was ised, <c>false</c> otherwise.</returns>
    /// <param name="obj">Object.</param>
    bool isExit(GameObject obj)
    {
        // Linear search of the whole chain.
        for (int i = 0; i < touchList.Count; ++i)
        {
            if (touchList[i] == obj)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 判断两物体是否是相邻（相邻的左右上下，不分对角）
    /// </summary>
    /// <returns><c>true</c>, if adjacent was ised, <c>false</c> otherwise.</returns>
    /// <param name="obj">Object.</param>
    /// <param name="lastObj">Last object.</param>
    bool IsAdjacent(GameObject obj, GameObject lastObj)
    {
        // Accepts all eight neighbours, diagonals included, and the cell itself: (2,3) and (3,4)
        // are adjacent, (2,3) and (4,3) are not. A null argument gives false.
        if (obj == null || lastObj == null)
        {
            return false;
        }
        int row = obj.GetComponent<VTSprite>().Row;
        int col = obj.GetComponent<VTSprite>().Col;
        int lastRow = lastObj.GetComponent<VTSprite>().Row;
        int lastCol = lastObj.GetComponent<VTSprite>().Col;
        if (Mathf.Abs(lastRow - row) <= 1 && Mathf.Abs(lastCol - col) <= 1)
        {
            return true;
        }
        return false;
    }

	private void SetSelectedLighting(bool bLight)
	{
		// true dims every board object whose type differs from firstType; false restores every
		// object, including those not dimmed.
		for (int i = 0; i < rowNum; i ++) {
			for (int j = 0; j < colNum; j ++) {
				GameObject obj = appearBuffer.GetObj(i, j);
				if (obj != null)
                {
					if (bLight) {
						if (obj.GetComponent<VTSprite>().Type != firstType) {
							obj.GetComponent<VTSprite>().ToDim();
						}
					} else {
						obj.GetComponent<VTSprite>().ToNormal();
					}
				}
			}
		}
	}
    // 触控释放
    private void SetReleased()
    {
        // Returns every chain member to its standing animation.
        for (int i = 0; i < touchList.Count; ++i)
        {
            touchList[i].GetComponent<VTSprite>().PlayStandAnimation();
        }
    }

    private void TouchListStart(GameObject obj)
    {
		// The list is cleared before the first member is added, so a new chain never keeps an old
		// one's members.
		touchList.Clear ();
		TouchListAddBegin (obj);
        // 设置欧黑尤、瓜藤等游戏物体的操作回合预显示
        SetBeforehand();
    }
    private void TouchListAddBegin(GameObject obj)
    {
        // The first member plays the first-touch animation; later members play the line animation
        // in TouchListAdd.
        obj.GetComponent<VTSprite>().PlayFirstTouch();
		touchList.Add(obj);
    }
    private void TouchListAdd(GameObject obj)
    {
		touchList.Add(obj);
        obj.GetComponent<VTSprite>().PlayLineAnimation(true);
    }
    private void TouchListRemoveLast()
    {
		// Only the end is removed; an empty list just logs a warning.
		GameObject obj = LastTouchObj ();
        if (obj != null)
        {
            obj.GetComponent<VTSprite>().PlayStandAnimation();
            touchList.Remove(obj);
        }
		else
		{
			Debug.LogWarning("obj == null");
		}
    }

	float offsetRemoveByLinedTime()
	{
		// Picks the per-sprite removal interval by chain length: 12 or more, 9 to 11, 6 to 8,
		// otherwise the base value. A chain of 10 uses time_oneRemoveByLined9.
		float secRemoveByLined = DataTween.time_oneRemoveByLined;
		
		if( touchList.Count >= 12 )
		{
			secRemoveByLined = DataTween.time_oneRemoveByLined12;
		}
		else if( touchList.Count >= 9 )
		{
			secRemoveByLined = DataTween.time_oneRemoveByLined9;
		}
		else if( touchList.Count >= 6 )
		{
			secRemoveByLined = DataTween.time_oneRemoveByLined6;
		}

		return secRemoveByLined;
	}

	// 移除谈笑列表的精灵
	private void TouchListClearn()
    {
		// Chains of three or more, while the game is not over, are committed; anything shorter
		// goes through TouchCancel.
		int num = touchList.Count;

        //连线大于3显示粒子动画
		if (num >= 3 && !FailureManage.Instance.bGameOver)		// touchList
        {
            Lock();         // 必须在此之前Lock()否则会进入倒计时失去触控权限

            // Boxes touched by the chain open and one step is used before the removal starts.
            BoxManage.Instance.OpenBoxesList(touchList);
            FailureManage.Instance.SubStep();
            // While a teach step is not finished the chain is undone instead of removed;
            // CancelTouchLine also unlocks input.
            if (!TeachManage.Instance.FinishPlayingTeach())
            {
                CancelTouchLine();
            }
            else
            {
                isThreeLine = true;
                deleteIndex = 0;

                // Positions and skill targets are captured before removal, since RemoveOneByOne
                // takes sprites out of the buffers one tick at a time.
                SetTouchPosList();
                SetSkillPosList();
                InvokeRepeating("RemoveOneByOne", 0.001f, offsetRemoveByLinedTime());
            }
			
			touchLine.ClearnLine ();
    		SetReleased();

			// Power is deducted once per board, and only when no infinite-power time remains.
			if (!bPowerSet && GameDate.GetLastUsefulTimeForInfinitePower() <= 0) {
				int newCurrPower = GameDate.GetCurrPower () - GameDate.GetSubPowerNumInGameByThePlayingBigLvNo ();
				GameDate.SetCurrPower (newCurrPower);
				GameDate.SetStoreWholeTimeForLastRecoverPowerInGameReadyScene ();
				bPowerSet = true;
            }
        }
        else 
		{		// 取消触控点
            TouchCancel ();
		}
    }

    // 取消触控点，恢复游戏精灵状态
    public void TouchCancel()
    {
        // Undoes every effect of an unfinished chain: lighting, flag moves, tool bomb ranges, line
        // and all score and bar previews; the idle timer restarts.
        SetSelectedLighting (false);
        CancelTouchLine();
        StartTimerForIdle();
        ClearBombTouchPan();
        toolBombList.Clear();
        touchLine.ClearnLine();
        ScoreManage.Instance.SetCombHintVisible(false);
        // hint - local data: clear will add score and hero filling
        ScoreManage.Instance.SetWillAddScore(0);
        TargetManage.Instance.SetWillAddScore(0);
        HeroManage.Instance.SetWillBarProgress(0);

		SetReleased ();
    }
    void CancelTouchLine()
    {
        // A done flag moved during the drag goes back to the sprite it was first attached to, and
        // every range still showing is hidden.
        isThreeLine = false;
        GameObject tempObj = LastTouchObj();
        if( tempObj != null )
        {
            VTSprite tempSprite = tempObj.GetComponent<VTSprite>();
            LinkSkillFlag doneFlag = LinkSkillFlagManage.Instance.GetDoneFlag (tempSprite);
            if( doneFlag != null && doneFlag.TargetChanged() )
            {
                HideLineSkillTouchPan(doneFlag);
                LinkSkillFlagManage.Instance.ChangeDoneFlagTarget(tempSprite, doneFlag.FirstAttachTarget);
            }
        }
        for (int i = 0; i < touchList.Count; ++i)
        {
            VTSprite sprite = touchList[i].GetComponent<VTSprite>();
            sprite.PlayStandAnimation();
            LinkSkillFlag doneFlag = LinkSkillFlagManage.Instance.GetDoneFlag(sprite);
            if (doneFlag != null && doneFlag.State == LinkSkillFlagState.RangeShowing)
            {
                HideLineSkillTouchPan(doneFlag);
            }

            LinkSkillFlagManage.Instance.CheckAndHideWillBirthFlag(sprite);
        }
		
		// The chain is emptied and input unlocked, so the player can start again.
		touchList.Clear();

        #region DOTween

        UnLock();
        #endregion
    }

    void RemoveOneByOne()
    {
        // One chain member per repeating tick, in drag order; when the cursor passes the end the
        // repetition is cancelled.
        if (deleteIndex < touchList.Count)
        {
            VTSprite currSprite = touchList[deleteIndex].GetComponent<VTSprite>();
            LinkSkillFlag birthFlag = LinkSkillFlagManage.Instance.GetWillBirthFlag(currSprite, false);

            // A will-birth flag on this member floats off; for Qiezi its direction is computed
            // from the previous member to this one.
            if (birthFlag != null)
            {
                LinkSkillFlagManage.Instance.FloattingBirthFlag(birthFlag);
                if (currSprite.Type == LevelMapType.Qiezi)
                {
                    VTSprite lastSprite = touchList[deleteIndex - 1].GetComponent<VTSprite>();
                    birthFlag.SkillDirection = qieziSkill.CalculateDirection(lastSprite.Row, lastSprite.Col, currSprite.Row, currSprite.Col);
                }
            }

            LinkSkillFlag doneFlag = LinkSkillFlagManage.Instance.GetDoneFlag(currSprite);
            // A member carrying a done flag plays that skill, delayed 0.5 s more for each skill
            // already played in this chain, and clears around itself; other members still present
            // in the buffer are recycled, removed and eliminated with their effect.
            if ((bool)doneFlag)
            {
                LinkSkillFlagManage.Instance.PlaySkill(doneFlag, linkSkillCountInTouchLine * .5f);

                linkSkillCountInTouchLine++;
                touchList[deleteIndex].GetComponent<VTSprite>().RemoveObjsAroundByLine();
            }
            else if ((bool)appearBuffer.IsHave(currSprite.Row, currSprite.Col))
            {
                disappearBuffer.Put(touchList[deleteIndex]);
                AppearedBufferRemove(touchList[deleteIndex]);
                EffectManage.Instance.PlayDisappearEffect(touchList[deleteIndex].GetComponent<VTSprite>().Type, GridsManage.Instance.GetMapPos(touchList[deleteIndex].GetComponent<VTSprite>().Row, touchList[deleteIndex].GetComponent<VTSprite>().Col));
                touchList[deleteIndex].GetComponent<VTSprite>().Eliminate(VTSprite.KilledType.ByLine, true, true);
            }

            // Each removed member adds to the hero's grow bar for the chain's type.
            HeroManage.Instance.AddGrowBar(firstType);
            deleteIndex++;
        }
        else
        {
            CancelInvoke("RemoveOneByOne");
            // When skills played, the counter resets and the fall is left to LinkSkillFlagManage's
            // EndPlayEvent; otherwise the fall starts after 0.5 s unless a bomb range is still
            // pending, whose own coroutine schedules it.
            if (linkSkillCountInTouchLine > 0)
            {
                linkSkillCountInTouchLine = 0;
            }
            else if (FullBombPanList.Count == 0 && ToolBombPanMap.Count == 0)
            {
                Invoke("StartDownSprites", .5f);
            }
			
        }
    }

	void SetSkillPosList()
	{
		// Records the play positions of done flags on chain members that have not started yet.
		foreach( var tSprite in touchList )
		{
			
			LinkSkillFlag doneFlag = LinkSkillFlagManage.Instance.GetDoneFlag(tSprite.GetComponent<VTSprite>());

			if( doneFlag != null && doneFlag.State != LinkSkillFlagState.SkillStart )
			{
				LinkSkillFlagManage.Instance.SetPlaySkillPosList(doneFlag);
			}
		}
	}

	void SetTouchPosList()
	{
		// Stores each member as (row, col) in Vector2 x and y.
		this.touchPosList.Clear ();
		foreach (var item in touchList) 
		{
			int r = item.GetComponent<VTSprite>().Row;
			int c = item.GetComponent<VTSprite>().Col;

			this.touchPosList.Add(new Vector2((float)r, (float)c));
		}

	}

	public bool IsRemovingSprite()
	{
		// True from chain release until EndMove clears touchPosList.
		return touchPosList.Count > 0;
	}

    // 创建英雄技能
    public bool PlaySkillByLine(int index)
    {
		// Plays the chain-type skill only when its component exists and that type is unlocked;
		// returns whether it played.
		VSkillBase skillFirst = SelectSkillType(firstType);

        if (skillFirst != null && GameDate.GetIsOnePcUnlock(firstType))
        {
            skillFirst.PlaySkill(index);
            return true;
        }
        return false;
    }
    // 释放10个物体技能
    public void PlaySkillSecond()
    {
        // Plays the second attack of the chain type's skill, if the component exists.
        VSkillBase skillFirst = SelectSkillType(firstType);
        if (skillFirst != null)
        {
            skillFirst.PlaySkillSecondAttack();
        }
    }
    /// <summary>
    /// ADs the disappear buff.
    /// 去除游戏物体的索引操作和对应的坐标操作
    /// </summary>
    /// <param name="obj.">Object..</param>
    public void AppearedBufferRemove(GameObject obj)
    {
		//无法消除和不可移动物体不许从游戏缓冲中删除（冰层，玻璃和冰层下的精灵）
		if (obj.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.FullBomb || obj.GetComponent<VTSprite>().isCanLined())
		{
			// Only objects in the FullBomb state or lineable ones leave the buffer; others, such
			// as frozen sprites, stay in their cell.
			int row = obj.GetComponent<VTSprite>().Row;
			int col = obj.GetComponent<VTSprite>().Col;
			//判断游戏缓冲中的精灵是否存在
			if( appearBuffer.IsHave(row, col) )
			{
				appearBuffer.Remove(row, col);
			}
		}
    }

	// 动画移动结束
	IEnumerator EndMove()
	{
		// Runs after the fall has been started by Down; after the wait it clears all chain and
		// bomb bookkeeping.
		yield return new WaitForSeconds (0.6f);
        // 触控列表清空一定要放在移动之后，因为此时有消除判断，需要用到触控列表
        touchList.Clear();
        touchPosList.Clear();

        ToolBombPanMap.Clear();
        FullBombPanList.Clear();

        toolBombList.Clear();
        
        ScoreManage.Instance.SetCombHintVisible(false);
        ScoreManage.Instance.bar.HideBannerEffect();

        // A ten-type skill ends the turn with PlaySkillSecond; otherwise Mogu panels are cleared,
        // the touch count is reported and reset, and the idle timer restarts.
        if (isTenSkill)
        {
            PlaySkillSecond();
        }
        else
        {
            if (firstType == LevelMapType.Mogu)
            {
                moguSkill.ClearTouchPanList();
            }
            LevelExcitation.Instance.Check(this._touchCountNum);
            //clearn
            _touchCountNum = 0;
            StartTimerForIdle();
        }
        //检查技能标志是否全部播放完毕
        if (LinkSkillFlagManage.Instance.HasFloattingFalg())
        {
            yield return new WaitForSeconds(0.3f);
            HeroManage.Instance.PlaySkill01(HeroManage.Instance.HeroType);
            yield return new WaitForSeconds(0.3f);
            //播放技能标志悬浮至图标的动画
            LinkSkillFlagManage.Instance.MoveFlagsToFloatPos();
        }
		else
		{
            EndSkillFlagsDispatch();
		}
		
    }


    // 判断游戏缓冲列表中是否存在三个列表
    public void CheckLessThreeLined()
    {
        // ThreeList returning null means no chain of three exists on the board.
        if (appearBuffer.ThreeList(levelData) == null)
        {
            // The first ResetMapForNoThree only decides whether a reshuffle is possible; ReSet
            // runs in both branches, and the reshuffle the player sees is done again in
            // LaterSetMap, 2.45 s later (2.0 s plus 0.45 s).
            appearBuffer.SaveBak();
            // 不存在的时候就z重置蔬菜位置
            if (!appearBuffer.ResetMapForNoThree(levelData))
            {
                appearBuffer.ReSet();
                FailureManage.Instance.GameOver(1.0f);
                return;
            }
                
            
            // 游戏结束过程中也会调用此方法,此时游戏结束方法会正常重置游戏缓冲,一旦发生被残留的游戏物体乱写通关界面的问题
            appearBuffer.ReSet();
            // The hero is disabled while the "no way" sprite shows and re-enabled by LaterSetMap.
            HeroManage.Instance.DisableHero();
            DspNoWay();
            Invoke("PlayMapResetEffect", 2.0f);
        }
    }

	/// <summary>
	/// 播放地图重置动画对应的音频
	/// </summary>
	public void PlayMapResetEffect()
	{
		// Plays the reset effect, then reshuffles 0.45 s later.
		EffectManage.Instance.PlayMapResetEffect ();

		Invoke ("LaterSetMap", 0.45f);

	}
    private void LaterSetMap()
    {
        appearBuffer.ResetMapForNoThree(levelData);
        HeroManage.Instance.EnableHero();
    }

	// 1无法继续游戏时消除所有游戏物体
	public void AddDisSpriteBuffer()
	{
		// Recycles and eliminates every object on the board, empties the buffer, shows the "no
		// way" sprite and refills after 1 s.
		for (int i = 0; i < rowNum; ++i)
		{
			for (int j = 0; j < colNum; ++j)
			{
				GameObject go = appearBuffer.GetObj(i, j);
				if (go != null) 
				{
					disappearBuffer.Put (go);
					go.GetComponent<VTSprite> ().Eliminate (VTSprite.KilledType.ByLine, true, true);
				}

			}
		}
		appearBuffer.RemoteAll();
        DspNoWay();
        Invoke("StartDownSprites", 1.0f);
	}
    /// <summary>
    /// Shows the sprite fully opaque and fades it out over 1.5 s, after which it is deactivated.
    /// </summary>
    void DspNoWay()
    {
        noway.gameObject.SetActive(true);
        StartCoroutine(FadeOut(1.5f));
    }
    IEnumerator FadeIn(float fadeLength)
    {
        // Alpha rises with elapsed time over fadeLength; InverseLerp clamps, so halfway gives 0.5
        // and any later frame 1.
        float time = 0.0f;
        noway.color = new Color(1, 1, 1, 0);
        while (time < fadeLength)
        {
            time += Time.deltaTime;
            noway.color = new Color(1, 1, 1, Mathf.InverseLerp(0.0f, 1.0f, time / fadeLength));
            yield return 0;
        }
    }

    // Call StartCoroutine( FadeOut() ) to fade out
    IEnumerator FadeOut(float fadeLength)
    {
        // Alpha equals 1 − time/fadeLength, clamped to 0..1: with fadeLength 1.5, after 0.75 s
        // alpha is 0.5.
        float time = 0.0f;
        noway.color = new Color(1, 1, 1, 1);
        while (time < fadeLength)
        {
            time += Time.deltaTime;
            noway.color = new Color(1, 1, 1, Mathf.InverseLerp(1.0f, 0.0f, time / fadeLength));
            yield return 0;
        }
        noway.gameObject.SetActive(false);
    }
    void HideNoWay()
    {
        // Only fades if the sprite is showing.
        if (noway.gameObject.activeSelf)
        {
            StartCoroutine(FadeOut(1.0f));
        }
    }

	// 1游戏物体移动
	public void StartDownSprites()
	{
        // Entry point for every refill, used by Invoke, events and other scripts.
        StartCoroutine(DelayDownSprites());
	}

    IEnumerator DelayDownSprites()
    {
        float delayTime = 0;

        // Box wait is taken and consumed. With a box opened at lastOpenBoxTime 10, BoxOpenTime 1.2
        // and now 10.5: elapsed 0.5 < 1.2, so delay = 1.2 − 0.5 + 0.7 = 1.4 s. At now 12 the delay
        // is 0; without a box time the delay is BoxOpenTime.
        delayTime += BoxOpenTime;
        BoxOpenTime = 0;

        float nowDownTime = Time.time;
        float realDelay = nowDownTime - lastOpenBoxTime;
        if (lastOpenBoxTime != 0)
        {
            if (realDelay >= delayTime)
            {
                delayTime = 0;
            }
            else
            {
                delayTime = delayTime - realDelay;
                delayTime += 0.7f;
            }

            lastOpenBoxTime = 0;
        }

        yield return new WaitForSeconds(delayTime);

        HideNoWay();
        SetSelectedLighting(false);
        // Planning repeats until a pass moves nothing: straight falls first, then diagonal slides,
        // because a slide can open a cell that a straight fall fills on the next pass.
        do
        {
            isMove = false;
            FallingVert();
            FallingSide();
        } while (isMove);

        // Planning only set paths and indexes; Down starts the actual movement.
        Down();

        StartCoroutine("EndMove");

    }
    // 移动堆栈
    bool isMove = true;
    /// <summary>
    /// 判断指定行列的物体是否可以移动
    /// 游戏物体数据和bomb
    /// </summary>
    /// <returns><c>true</c>, if move was caned, <c>false</c> otherwise.</returns>
    /// <param name="row">Row.</param>
    /// <param name="col">Col.</param>
    public bool CanMove(int row, int col)
    {
		// 检查游戏精灵数据中指定行列是否存在低于100的数据(游戏精灵类型)
		if (IsVEInLevel (row, col))
        {
            // A cell can hold a falling object if its code is a vegetable (1..99) or one of 999,
            // 1000 and 998; no bounds check is done.
            return true;
        }
        else if (IsMovableBomb(row, col))
        {
            return true;
        }
		return false;
    }
	//判断 row， col处是否在游戏精灵数据中
	private bool IsVEInLevel(int row, int col)
	{
        // Reads levelData directly, so row and col must be in range.
        if (IsVegetablesData(levelData[row, col]))
        {
            return true;
        }
        return false;
	}

    /// <summary>
    /// 判断width, height处是否包含可移动的炸弹
    /// </summary>
    /// <returns><c>true</c>, if movable_bomb was ised, <c>false</c> otherwise.</returns>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    public bool IsMovableBomb(int row, int col)
    {
        // Exactly the three codes 999, 1000 and 998.
        if (levelData[row, col] == 999 || levelData[row, col] == 1000 || levelData[row, col] == 998)
        {
            return true;
        }
        return false;
    }

    public bool IsStoneBox(int row, int col)
    {
        // Codes 401 to 499; 400 and 500 are excluded.
        if (levelData[row, col] > 400 && levelData[row, col] < 500)
        {
            return true;
        }
        return false;
    }
	/// <summary>
	/// 获取第一个游戏精灵索引在游戏数据中的下标
	/// </summary>
	/// <returns>The start row.</returns>
	/// <param name="col">Col.</param>
	int GetStartRow(int col)
	{
		// Returns the first row from the top whose code is not 0, or −1 when the whole column is
		// 0. Example: codes 0,0,5 down the column give 2.
		int row = 0;
		while (levelData[row, col] == 0)
		{
			row++;
            if (row > rowNum - 1) {
                return -1;
            }
		}
		return row;
	}

    /// <summary>
    /// Searches upward from row for an object to drop into the empty cell below it; returns null
    /// when something blocks the way, otherwise an existing object taken out of the buffer, or a
    /// new or recycled one placed above the column.
    /// </summary>
    GameObject IsGameObjectInOneVertLine(int row, int col)
    {
        // 两种情况，1 在游戏缓冲中存在，2 已经消除所以游戏缓冲中不存在
        // 第二种情况需要在消散列表中查找
        GameObject newGo = null;
        // Called with row −1 for an empty top cell: the loop then does not run and a new object is
        // produced.
        for (int i = row; i >= 0; i--)
        {
            // Codes 201 to 298 block the column.
            if (levelData[i, col] > 200 && levelData[i, col] < 299)
            {
                return null;
            }
            if (CanMove(i, col))
            {
                newGo = appearBuffer.IsHave(i, col);

				// A missing rope connection between cell i and the cell below it blocks the fall.
				if (IsInRowAndCol (i, col) && IsInRowAndCol(i + 1, col) && !RopeManage.Instance.IsConect(i, col, i+1, col))
				{
					return null;
				}
                if (newGo != null)
                {
                    // An object that cannot move blocks the fall; otherwise it leaves its cell and
                    // will be moved by MoveObj.
                    if (!newGo.GetComponent<VTSprite>().isCanMove())
                    {
                        return null;
                    }
                    appearBuffer.Remove(i, col);
                    // Code 1000 in the supplier's old cell becomes the hero's type once the object
                    // leaves.
                    if (Instance.levelData[i, col] == 1000)
                    {
                        Instance.levelData[i, col] = (int)HeroManage.Instance.HeroType;
                    }
                    return newGo;
                }
            }else if (i > GridsManage.Instance.GetTopByLevel(col))
            {
                return null;
            }
            // Codes 400 to 500 and the codes 102 and 111 also block, whether or not they are
            // movable.
            if ((levelData[i, col] >= 400 && levelData[i, col] <= 500) || levelData[i, col] == 102 || levelData[i, col] == 111)
            {
                return null;
            }
        }
		// A rope at the column's top cell stops new objects from entering.
		int startRow = GetStartRow (col);
		if ( IsInRowAndCol (startRow, col) && RopeManage.Instance.IsTopRope (startRow, col)) 
		{
			return null;
		}
        if (newGo == null)
        {
            // Reuses a recycled object first; only when none is left is a new one instantiated
            // with displayList[0] and hidden.
            newGo = disappearBuffer.Get();
            if (newGo == null)
            {
                newGo = Instantiate(this.GridPb) as GameObject;
                newGo.transform.parent = this.transform;
                newGo.GetComponent<VTSprite>().CreateAnimation(displayList);
				newGo.GetComponent<VTSprite>().SetIndex(row, col);
				newGo.GetComponent<VTSprite>().ChangeType(displayList[0], true);
				newGo.GetComponent<VTSprite>().HideAnimation();

                newGo.name = "sprite_" + row + col;
            }
			// New objects start at the column's spawn x, at height birthOffsetY, and get that
			// point as the first of their move path.
			newGo.transform.position = disappearBuffer.initPosArr[col];
            // 从上方落下的高度
            newGo.transform.SetPositionY(birthOffsetY);
            newGo.GetComponent<VTSprite>().SetMovePath(newGo.transform.position);
			// 数据初始化，设置下降的位置
			newGo.GetComponent<VTSprite>().DownAppearLine = disappearBuffer.initPosArr[col].y + gribLongth * 0.5f;
			newGo.GetComponent<VTSprite> ().SwitchSate ();
            numNew ++;
        }
        return newGo;
    }

    void FallingVert()
    {
        GameObject obj = null;
        // Columns are handled left to right, each from the bottom row up, so lower empty cells are
        // filled first.
        for (int i = 0; i < colNum; i++)
        {
            numNew = 1;
			for (int j = rowNum - 1; j >= 0; j--)
            {
                if (CanMove(j, i))      // 检查数据中对应的i j处是否可以移动
                {
                    obj = appearBuffer.IsHave(j, i);
                    if (obj == null)    // 检查游戏缓冲中对应的i j处是否存在
                    {
                        // obj[，]中index处不存在对象
                        GameObject newObj = IsGameObjectInOneVertLine(j - 1, i);

						// With no supplier, a cell below the column's top level is skipped and the
						// scan goes on upward; at or above the top the column is done.
						if (newObj != null)
                        {
                            MoveObj(newObj, j, i);
                        }
                        else
                        {
                            // 纵向消除的游戏精灵高度为大物体的高度，如果当前的j大于getTopByLevel说明列表已经到小物体范围，这时再继续垂直操作就理解为小于版物体范围
                            if (j > GridsManage.Instance.GetTopByLevel(i))
                            {
                                continue;
                            }
                            break;
                        }
                    }
                }
            }

        }
    }

    bool IsLeftUpObj(int row, int col)
    {
        // Slides the up-left object into (row, col) when no rope separates them and the object can
        // move; the object leaves its old cell, which a later pass may fill.
        GameObject obj = appearBuffer.IsHave(row - 1, col - 1);
        
		if (IsInRowAndCol (row, col) && IsInRowAndCol(row - 1, col - 1) && !RopeManage.Instance.IsConect(row, col, row - 1, col - 1))
		{
			return false;
		}

        if (obj != null && obj.GetComponent<VTSprite>().isCanMove())
        {
            appearBuffer.Remove(row - 1, col - 1);
            MoveObj(obj, row, col);
            return true;
        }

        return false;
    }

    bool IsRightUpObj(int row, int col)
    {
        // Mirror of IsLeftUpObj for the up-right neighbour.
        GameObject obj = appearBuffer.IsHave(row - 1, col + 1);
		if (IsInRowAndCol (row, col) && IsInRowAndCol(row - 1, col + 1) && !RopeManage.Instance.IsConect(row, col, row - 1, col + 1))
		{
			return false;
		}
        if (obj != null && obj.GetComponent<VTSprite>().isCanMove())
        {
            appearBuffer.Remove(row - 1, col + 1);
            MoveObj(obj, row, col);
            return true;
        }
        return false;
    }

    //游戏物体下落方法
    void MoveObj(GameObject obj, int row, int col)
    {
        // Adds the target to the object's path, stores it in the buffer at (row, col), writes its
        // type into levelData and sets isMove so another planning pass runs.
        if (obj != null)
        {
            Vector3 target = GridsManage.Instance.GetMapPos(row, col);
            //确保obj不处于边界中，-1024是屏幕中的x边界
            if (obj.transform.GetLocalPositionX() == -1024)
            {
                // 分别表示，x不变，
                Vector3 start = new Vector3(target.x, birthOffsetY, target.z);
                // An object parked at local x −1024 is first placed above its target at height
                // birthOffsetY, so it drops straight in from there.
                obj.GetComponent<VTSprite>().transform.localPosition = start;
            }
            //设置下坠点
            obj.GetComponent<VTSprite>().SetMovePath(target);
            obj.GetComponent<VTSprite>().SetIndex(row, col);
            appearBuffer.Add(row, col, obj);
            isMove = true;

			// 设置数据中row col的新类型
			Instance.levelData[row, col] = (int)obj.GetComponent<VTSprite>().Type;
        }

    }

    void FallingSide()
    {
        // Left-up is tried before right-up for each empty movable cell; a cell that gets neither
        // stays empty until the next pass.
        GameObject obj = null;

        for (int i = 0; i < colNum; i++)
        {
            for (int j = rowNum - 1; j >= 0; j--)
            {
                // 数据格中指定行列是否存在蔬菜类型数据
                if (CanMove(j, i))
                {
                    obj = appearBuffer.IsHave(j, i);
                    // 游戏缓冲中指定行列是否存在游戏物体
                    if (obj == null)
                    {
                        if (IsLeftUpObj(j, i))      // 检查数据中左上四个方位是否含有指定数据类型
                        {
                            continue;
                        }
                        else if (IsRightUpObj(j, i))
                        {
                            continue;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Down and create a new, for each have to move GameObjece  
    /// </summary>
    void Down()
    {
        // Starts one coroutine per column, right to left, and plays the fall sound after 0.6 s if
        // any object actually started moving.
        _flag = false;
        for (int colindex = colNum - 1; colindex >= 0; colindex--)
            StartCoroutine(ColDown(colindex));
        Invoke("PlayDownSound", 0.6f);             //播放下落音效
    }
    IEnumerator ColDown(int col)
    {
        for (int i = rowNum - 1; i >= 0; i--)
        {
            GameObject obj = appearBuffer.IsHave(i, col);
            // Bottom-up within the column; each object with a path waits fallingDelta first, so
            // with 0.01 and five movers the last starts about 0.05 s after the first. Each move
            // takes 0.35 s with InCirc easing.
            if (CanMove(i, col) && obj != null && obj.GetComponent<VTSprite>().PathCount() > 0)
            {
                yield return new WaitForSeconds(fallingDelta);
                obj.GetComponent<VTSprite>().StartMove(null, ref _flag, 0.35f, Ease.InCirc);
            }
        }
    }
    private void PlayDownSound()
    {
        // Plays only when some StartMove set the shared flag.
        if (_flag) SoundManage.Instance.PlaySound("V_downS1");
    }

    /// <summary>
    /// 判断指定的数组元素是否已越界
    /// </summary>
    /// <returns><c>true</c>, if int ow calcor was ised, <c>false</c> otherwise.</returns>
    /// <param name="row">Row.</param>
    /// <param name="col">Col.</param>
    public bool IsInRowAndCol(int row, int col)
    {
        // True for 0 ≤ row < rowNum and 0 ≤ col < colNum; every grid index helper relies on it.
        if ( row < 0 || row >= rowNum || col < 0 || col >= colNum)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 判断行列处的游戏精灵类型是否可以作为炸弹元素
    /// 大于200 小于299 关卡类型游戏物体
    /// 888英雄技能
    /// </summary>
    /// <returns><c>true</c>, if level date removable_bomb was ised, <c>false</c> otherwise.</returns>
    /// <param name="row">Row.</param>
    /// <param name="col">Col.</param>
    public bool IsLevelDateRemovable_bomb(int row, int col)
    {
        //0~99
        if (!IsLevelDateVSprite(row, col))
        {
            // Cells failing the in-range vegetable test (1..99) return false, so the result is
            // true only for those cells.
            return false;
        }
        //200~299
        if (levelData[row, col] > 200 && levelData[row, col] < 299)
        {
            return false;
        }
        if (levelData[row, col] == 888 || levelData[row, col] == 0)
        {
            return false;
        }
        return true;
    }
	/// <summary>
	/// 判断指定行列的游戏精灵类型是否符合游戏蔬菜精灵的类型范围（1-99）
	/// </summary>
	/// <returns><c>true</c>, if level date F was ised, <c>false</c> otherwise.</returns>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	public bool IsLevelDateVSprite(int row, int col)
	{
		// Bounds are checked before levelData is read, so out-of-range cells return false.
		if (IsInRowAndCol (row, col) && IsVegetablesData(levelData [row, col]))
		{
			return true;
		}
		return false;

	}

	public bool IsInLevelData(int row, int col)
	{
		// True for any in-range cell with a positive code, including obstacles.
		if (IsInRowAndCol (row, col) && levelData [row, col] > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Displays the touch plate_bomb.
	/// 将游戏物体显示在屏幕上
	/// </summary>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	public void DisplayTouchPlateToBomb(int row, int col)
	{
		// Bomb, radar and hero all show the same 3x3 pattern; only the hero may keep earlier
		// panels.
		DisplayTouchPanForBombRadar (row, col);
	}
	public void DisplayTouchPlateToRadar(int row, int col)
	{
		DisplayTouchPanForBombRadar (row, col);
	}
	public void DisplayTouchPlateToHero(int row, int col, bool isForScoreToSkill = false)
	{
		DisplayTouchPanForBombRadar (row, col, isForScoreToSkill);
	}

    public void SetFullBombTouchPanVisible(int row, int col, bool bVisible)
    {
        // Only cells holding 999 are handled.
        if (!IsInRowAndCol(row, col))
        {
            return;
        }

        if (levelData[row, col] != 999)
        {
            return;
        }

        centerFBomb.x = row;
        centerFBomb.y = col;

        // The centre is listed before the board scan, so when the scan reaches this same 999 cell
        // the Contains check returns early; this also stops endless recursion between several 999
        // cells.
        if (bVisible)
        {
            if (FullBombPanList.Contains(centerFBomb))
            {
                return;
            }
            FullBombPanList.Add(centerFBomb);
        }
        else
        {
            if (!FullBombPanList.Contains(centerFBomb))
            {
                return;
            }
            FullBombPanList.Remove(centerFBomb);
        }
        
        // Every positive cell on the board gains or loses one panel count, and other 999 cells,
        // 1000 cells and done flags in range are shown or hidden with it.
        Vector2 temp = new Vector2(-1, -1);
        for (int i = 0; i < rowNum; ++i)
        {
            for (int j = 0; j < colNum; ++j)
            {
                if (IsInLevelData(i, j))
                {
                    if (bVisible)
                    {
                        AddTouchPan(i, j);
                    }else
                    {
                        ReduceTouchPan(i, j);
                    }
                    if (levelData[i, j] == 999)
                    {
                        SetFullBombTouchPanVisible(i, j, bVisible);
                    }
                    if (levelData[i, j] == 1000)
                    {
                        SetToolBombTouchPanVisible(i, j, bVisible);
                    }
                    
                    temp.x = i;
                    temp.y = j;
                    LinkSkillFlag flag = LinkSkillFlagManage.Instance.GetDoneFlag(temp);
                    if (flag != null)
                    {
                        if (bVisible)
                        {
                            ShowLineSkillTouchPan(flag);
                        }
                        else
                        {
                            HideLineSkillTouchPan(flag);
                        }
                    }
                }
            }
        }
    }
    
    void SetToolBombTouchPanVisible(int row, int col, bool bVisible)
    {
        center.x = row;
        center.y = col;
        Vector2 temp = new Vector2(-1, -1);
        if (bVisible)
        {
            // A cell already in the map returns early, which stops recursion between neighbouring
            // tool bombs.
            if (ToolBombPanMap.ContainsKey(center))
            {
                return;
            }
            List<TouchPan> list = new List<TouchPan>();
            ToolBombPanMap.Add(center, list);

            // Covers the cell itself and its eight neighbours, clipped to the board; each panel
            // added is stored in the list for this centre.
            List<RowCol> targets = GetAroundObjs(new RowCol(row, col), 1, true);
            for (int i = 0; i < targets.Count; ++i)
            {
                if (IsInLevelData(targets[i].row, targets[i].col))
                {
                    TouchPan pan = AddTouchPan(targets[i].row, targets[i].col);
                    list.Add(pan);
                    if (levelData[targets[i].row, targets[i].col] == 999)
                    {
                        SetFullBombTouchPanVisible(targets[i].row, targets[i].col, bVisible);
                    }
                    if (levelData[targets[i].row, targets[i].col] == 1000)
                    {
                        SetToolBombTouchPanVisible(targets[i].row, targets[i].col, bVisible);
                    }
                    if (levelData[targets[i].row, targets[i].col] == 998)
                    {
                        temp.x = targets[i].row;
                        temp.y = targets[i].col;
                        LinkSkillFlag flag = LinkSkillFlagManage.Instance.GetDoneFlag(temp);
                        if (flag != null)
                        {
                            ShowLineSkillTouchPan(flag);
                        }
                    }
                }
            }

        }
        else
        {
            if (!ToolBombPanMap.ContainsKey(center))
            {
                return;
            }

            // The entry is removed before the loop, so a recursive hide that reaches this centre
            // returns at once; the recorded panels are reduced and chained ranges hidden.
            List<TouchPan> list = ToolBombPanMap[center];
            ToolBombPanMap.Remove(center);

            for (int i = 0; i < list.Count; ++i)
            {
                TouchPan pan = list[i];
                if (pan != null)
                {
                    ReduceTouchPan(list[i].Row, list[i].Col);
                    if (levelData[list[i].Row, list[i].Col] == 999)
                    {
                        SetFullBombTouchPanVisible(list[i].Row, list[i].Col, false);
                    }
                    if (levelData[list[i].Row, list[i].Col] == 1000)
                    {
                        SetToolBombTouchPanVisible(list[i].Row, list[i].Col, false);
                    }
                    if (levelData[list[i].Row, list[i].Col] == 998)
                    {
                        temp.x = list[i].Row;
                        temp.y = list[i].Col;
                        LinkSkillFlag flag = LinkSkillFlagManage.Instance.GetDoneFlag(temp);
                        if (flag != null)
                        {
                            HideLineSkillTouchPan(flag);
                        }
                    }
                }
            }
            list.Clear();
        }
    }

    public IEnumerator ToolBombTouchPanDisappear(int row, int col)
    {
        bool hasSkillBomb = false;
        Vector2 owner = new Vector2(row, col);
        // Cells without a shown range just yield once; the fall check at the end still runs.
        if (!ToolBombPanMap.ContainsKey(owner))
        {
            yield return null;
        }else
        {
            yield return new WaitForSeconds(this.rangeDeltaTime);
            // The panel list is copied and the entry removed before removal starts, so the empty
            // map check at the end counts only the other bombs.
            List<TouchPan> _touchPanList = new List<TouchPan>();
            _touchPanList.AddRange(ToolBombPanMap[owner]);
            ToolBombPanMap[owner].Clear();
            ToolBombPanMap.Remove(owner);
            
            Vector3 tmpPos = Vector3.zero;
            for (int i = 0; i < _touchPanList.Count; ++i)
            {
                if (_touchPanList[i] == null)
                {
                    continue;
                }
                int newRow = _touchPanList[i].Row;
                int newCol = _touchPanList[i].Col;
                tmpPos.x = newRow;
                tmpPos.y = newCol;
                // Chain cells and the bomb's own cell are skipped, as they are removed elsewhere.
                if (touchPosList.Contains(tmpPos))
                {
                    continue;
                }
                if (newRow == row && newCol == col)
                {
                    continue;
                }
                ReduceTouchPan(newRow, newCol);
                // A cell with a done flag keeps its flag: the sprite is eliminated by tool without
                // removing it, and hasSkillBomb stops this method from starting the fall.
                if (LinkSkillFlagManage.Instance.GetDoneFlag(tmpPos) != null)
                {
                    hasSkillBomb = true;
                    GameObject removingObj = appearBuffer.IsHave(newRow, newCol);
                    if (removingObj != null)
                    {
                        removingObj.GetComponent<VTSprite>().Eliminate(VTSprite.KilledType.ByTool, false, false);
                    }
                }else
                {
                    CheckPalyBombEffect(newRow, newCol);
                    RemoveSprite(newRow, newCol, true, VTSprite.KilledType.ByTool);
                    if (i == 0)
                    {
                        yield return new WaitForSeconds(this.rangeDeltaTime);
                    }
                }
            }
        }
        
        // The fall starts after 0.75 s only when no other tool bomb range remains, no skill flag
        // was hit and no full bomb has played.
        if (ToolBombPanMap.Count == 0 && !hasSkillBomb && !FullBombPlayed)
        {
            Invoke("StartDownSprites", .75f);
        }
    }
    public void RemoveBombPanFromMap(Vector2 owner)
    {
        // owner must be a key in the map, as the Dictionary indexer throws otherwise.
        ToolBombPanMap[owner].Clear();
        ToolBombPanMap.Remove(owner);
    }
    public void ClearBombTouchPan()
    {
        // Forgets every tool bomb range without reducing panel counts.
        ToolBombPanMap.Clear();
    }

	// 显示高亮板子
	/// <summary>
	/// Displays the touch plane. left_up right_up ... use the RowCol  
	/// </summary>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	public void DisplayTouchPanForBombRadar(int row, int col, bool isForScoreToSkill = false)
	{
		// The 3x3 around (row, col), clipped to positive cells: at (0,0) only (0,0), (0,1), (1,0)
		// and (1,1) can be added.
		int newRow = 0;
		int newCol = 0;
		touchPanRow = row;
		touchPanCol = col;
        // When isForScoreToSkill is true earlier panels stay, so panel counts add up.
        if (!isForScoreToSkill)
        {
            RemoveTouchPan ();// 去掉所有的高亮面板
        }
        for (int i = 0; i < 9; i++)
		{
			switch (i) {
			case 0:			// left_up
				newRow = row - 1;
				newCol = col - 1;
				break;
			case 1:			// up
				newRow = row - 1;
				newCol = col;
				break;
			case 2:			// right_up
				newRow = row - 1;
				newCol = col + 1;
				break;
			case 3:			// left
				newRow = row;
				newCol = col - 1;
				break;
			case 4:			// center
				newRow = row;
				newCol = col;
				break;
			case 5:			// right
				newRow = row;
				newCol = col + 1;
				break;
			case 6:			// left_down
				newRow = row + 1;
				newCol = col - 1;
				break;
			case 7:			// down
				newRow = row + 1;
				newCol = col;
				break;
			case 8:			// right_down
				newRow = row + 1;
				newCol = col + 1;
				break;
			}

            if (IsInLevelData(newRow, newCol))
            {
                AddTouchPan(newRow, newCol);
            }

		}
	}

    public void DisplayTouchPanVertical(int row, int col, bool isScoreToSkill = false)
    {
        touchPanRow = row;
        touchPanCol = col;
        if (!isScoreToSkill)
        {
            RemoveTouchPan ();
        }
        
        // Every positive cell of the column.
        for (int i = 0; i < rowNum; ++i)
        {
            if (IsInLevelData(i, touchPanCol))
            {
                AddTouchPan(i, touchPanCol);
            }
        }
    }
    public void DisplayTouchPan2Vertical(int row, int col, bool isScoreToSkill = false)
    {
        touchPanRow = row;
        touchPanCol = col;
        if (!isScoreToSkill)
        {
            RemoveTouchPan ();
        }
        
        int count = 0;
        // Every positive cell of the column and of the column to its right.
        for (int i = 0; i < rowNum; ++i)
        {
            if (IsInLevelData(i, touchPanCol))
            {
                AddTouchPan(i, touchPanCol);
            }
            if (IsInLevelData(i, touchPanCol + 1))
            {
                AddTouchPan(i, touchPanCol + 1);
            }
        }
    }
    public void DisplayTouchPanHorizontal(int row, int col)
    {
        touchPanRow = row;
        touchPanCol = col;
        // Always clears earlier panels first, then covers the whole row.
        RemoveTouchPan();
        for (int i = 0; i < colNum; ++i)
        {
            if (IsInLevelData(touchPanRow, i))
            {
                AddTouchPan(touchPanRow, i);
            }
        }
    }
	/// <summary>
	/// Displays the touch plate_OneHeart.
	/// </summary>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	public void DisplayTouchPanHeart(int row, int col, bool isScoreToSkill = false)
	{
		// Ten cells around the centre, which itself is not included. For (4,4): (2,3), (2,5),
		// (3,2), (3,4), (3,6), (4,2), (4,6), (5,3), (5,5) and (6,4).
		int newRow = 0;
		int newCol = 0;
		touchPanRow = row;
		touchPanCol = col;
        if (!isScoreToSkill)
        {
            RemoveTouchPan();
        }
        for (int i = 0; i < 10; i++)
		{
			switch (i) {
			case 0:
				newRow = row - 2;
				newCol = col - 1;
				break;
			case 1:
				newRow = row - 2;
				newCol = col + 1;
				break;
			case 2:
				newRow = row - 1;
				newCol = col - 2;
				break;
			case 3:
				newRow = row - 1;
				newCol = col;
				break;
			case 4:
				newRow = row - 1;
				newCol = col + 2;
				break;
			case 5:
				newRow = row;
				newCol = col - 2;
				break;
			case 6:
				newRow = row;
				newCol = col + 2;
				break;
			case 7:
				newRow = row + 1;
				newCol = col - 1;
				break;
			case 8:
				newRow = row + 1;
				newCol = col + 1;
				break;
                
            case 9:         // down
                newRow = row + 2;
                newCol = col;
                break;
			}

            if (IsInLevelData(newRow, newCol))
            {
                AddTouchPan(newRow, newCol);
            }
		}
	}
    
    public void DisplayTouchPanForMogu(int row, int col, bool isScoreToSkill = false)
    {
        touchPanRow = row;
        touchPanCol = col;
        if (!isScoreToSkill)
        {
            RemoveTouchPan ();
        }
        
        int count = 0;
        // The 5x5 square around the centre without its four corners: 21 cells before clipping.
        for (int i = row - 2; i <= row + 2; ++i)
        {
            for (int j = col - 2; j <= col + 2; ++j)
            {
                bool isCanRemove = true;
                if (i == row - 2 && j == col - 2)
                {
                    isCanRemove = false;
                }
                if (i == row - 2 && j == col + 2)
                {
                    isCanRemove = false;
                }
                if (i == row + 2 && j == col - 2)
                {
                    isCanRemove = false;
                }
                if (i == row + 2 && j == col + 2)
                {
                    isCanRemove = false;
                }
                if (isCanRemove && IsInLevelData(i, j))
                {
                    AddTouchPan(i, j);
                    count ++;
                }
            }
        }
    }

    public void DisplayTouchPanForWandou(int row, int col)
    {
        // An X of 13 cells: the centre and its diagonals at distances 1, 2 and 3 in all four
        // directions.
        int newRow = 0;
        int newCol = 0;
        touchPanRow = row;
        touchPanCol = col;
        RemoveTouchPan();
        for (int i = 0; i < 13; i++)
        {
            switch (i) {
                case 0:
                    newRow = row - 2;
                    newCol = col - 2;
                    break;
                case 1:
                    newRow = row - 2;
                    newCol = col + 2;
                    break;
                case 2:
                    newRow = row - 1;
                    newCol = col - 1;
                    break;
                case 3:
                    newRow = row - 1;
                    newCol = col + 1;
                    break;
                case 4:			// center
                    newRow = row;
                    newCol = col;
                    break;
                case 5:
                    newRow = row + 1;
                    newCol = col - 1;
                    break;
                case 6:
                    newRow = row + 1;
                    newCol = col + 1;
                    break;
                case 7:
                    newRow = row + 2;
                    newCol = col - 2;
                    break;
                case 8:
                    newRow = row + 2;
                    newCol = col + 2;
                    break;
                case 9:
                    newRow = row + 3;
                    newCol = col - 3;
                    break;
                case 10:
                    newRow = row + 3;
                    newCol = col + 3;
                    break;
                case 11:
                    newRow = row - 3;
                    newCol = col - 3;
                    break;
                case 12:
                    newRow = row - 3;
                    newCol = col + 3;
                    break;

            }


            if (IsInLevelData(newRow, newCol))
            {
                AddTouchPan(newRow, newCol);
            }

        }
    }
    public void DisplayTouchPanForQiezi(int row, int col)
    {
        touchPanRow = row;
        touchPanCol = col;
        RemoveTouchPan();
        
        int count = 0;
        // The 5x5 square minus twelve listed cells leaves a diamond of 13: one cell in rows ±2,
        // three in rows ±1 and five in the centre row.
        for (int i = row - 2; i <= row + 2; ++i)
        {
            for (int j = col - 2; j <= col + 2; ++j)
            {
                bool isCanRemove = true;
                if (i == row - 2 && j == col - 2)
                {
                    isCanRemove = false;
                }
                if (i == row - 2 && j == col - 1)
                {
                    isCanRemove = false;
                }
                if (i == row - 2 && j == col + 1)
                {
                    isCanRemove = false;
                }
                if (i == row - 2 && j == col + 2)
                {
                    isCanRemove = false;
                }
                if (i == row - 1 && j == col - 2)
                {
                    isCanRemove = false;
                }
                if (i == row - 1 && j == col + 2)
                {
                    isCanRemove = false;
                }
                if (i == row + 1 && j == col - 2)
                {
                    isCanRemove = false;
                }
                if (i == row + 1 && j == col + 2)
                {
                    isCanRemove = false;
                }
                if (i == row + 2 && j == col - 2)
                {
                    isCanRemove = false;
                }
                if (i == row + 2 && j == col - 1)
                {
                    isCanRemove = false;
                }
                if (i == row + 2 && j == col + 1)
                {
                    isCanRemove = false;
                }
                if (i == row + 2 && j == col + 2)
                {
                    isCanRemove = false;
                }
                if (isCanRemove &&IsInLevelData(i, j))
                {
                    AddTouchPan(i, j);
                    count ++;
                }
            }
        }

    }
	TouchPan GetTouchPan(int row, int col)
	{
		// Panels exist only for in-range cells with a positive code; others get null.
		if (IsInRowAndCol (row, col) && IsInLevelData (row, col)) {
			TouchPan pan;

			Vector2 currPos = new Vector2 ((float)row, (float)col);
			if (touchPanMap.ContainsKey (currPos))
            {
				pan = touchPanMap [currPos];
			} else
            {
				Vector3 temp = GridsManage.Instance.GetMapPos (row, col);
                // New panels sit at the cell's map position, with z 0.5 less than the night mask's
                // offset.
                temp = new Vector3(temp.x, temp.y, NightManage.Instance.BlackMaskOffsetZ() - .5f);
                Transform tsTp = spawnPool.Spawn("touchSelectedEffect");
                GameObject tpgo = tsTp.gameObject;
                tpgo.transform.localPosition = temp;

				pan = tpgo.GetComponent<TouchPan>();
				pan.SetRowCol (row, col);
				// The panel is kept for the cell and reused by later calls.
				touchPanMap [currPos] = pan;
			}
			return pan;
		}
		return null;
	}

    public TouchPan ReduceTouchPan(int row, int col)
    {
        // Out-of-range and hill cells return null and are not counted.
        if (!IsInRowAndCol(row, col))
        {
            return null;
        }

        if (HillManage.Instance.HasHill(GridsManage.Instance.GetMapPos(row, col)))
        {
            return null;
        }
        TouchPan pan = GetTouchPan(row, col);
        if (pan)
        {
            pan.ReduceTouchPanCount();
        }

        // While a bomb, radar or hero is being aimed, night lighting is left as it is.
        if (BombTool.Instance.IsUsing || RadarTool.Instance.IsUsing || HeroManage.Instance.isUsing)
        {
            return pan;
        }
        // 恢复夜间模式
        if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
        {
            // In night levels the cell goes dark again, except a chain member; an empty cell is
            // passed to the stone and box managers.
            GameObject obj = appearBuffer.GetObj(row, col);
            if (obj != null)
            {
                if (!touchList.Contains(obj))
                {
                    obj.GetComponent<VTSprite>().BackToNight();
                }
            }
            else
            {
                StoneManage.Instance.BackToNight(row, col);
                BoxManage.Instance.BackToNight(row, col);
            }
        }
        return pan;
    }

    public TouchPan AddTouchPan(int row, int col)
    {
        // Hills and barriers get no panel; neither does a vegetable cell with no object and no
        // mud.
        if (!IsInRowAndCol(row, col))
        {
            return null;
        }

        if (HillManage.Instance.HasHill(GridsManage.Instance.GetMapPos(row, col)))
        {
            return null;
        }

        if (BarrierManage.Instance.HasBarrier(row, col))
        {
            return null;
        }

        var obj = appearBuffer.GetObj(row, col);
        if (IsVegetablesData(levelData[row, col]) && obj == null && !MudManage.Instance.HasMud(row, col))
        {
            return null;
        }

        TouchPan pan = GetTouchPan(row, col);
        if (pan)
        {
            pan.AddTouchPanCount();
        }
        // Adding any panel cancels the night fire tip.
        NightManage.Instance.CancelFireTip();
        if (BombTool.Instance.IsUsing || RadarTool.Instance.IsUsing || HeroManage.Instance.isUsing)
        {
            return pan;
        }
        // 夜间模式
        if (GridsManage.Instance.CurrentLevelType == LevelType.Night)
        {

            if (obj != null)
            {
                obj.GetComponent<VTSprite>().LightToNight();
            }
            else
            {
                StoneManage.Instance.LightToNight(row, col);
                BoxManage.Instance.LightToNight(row, col);
            }

        }
        return pan;
    }


	// 1再bomb和rad 被释放后将面板上的游戏物体消除
	public void TouchPanDisappear(VTSprite.KilledType killType = VTSprite.KilledType.BySkill)
	{
        // Works on touchPanIndexList, which RemoveTouchPan fills, so a RemoveTouchPan call must
        // come first. Lineable sprites are recycled and eliminated with effect; other sprites are
        // eliminated in place; empty cells lose a stone, or else mud.
        isKilledByHeroOrTool = true;
		for (int i = 0; i < touchPanIndexList.Count; ++i)
		{
			int row = (int)touchPanIndexList [i].x;
			int col = (int)touchPanIndexList [i].y;
            BoxManage.Instance.RemoveSeal(GridsManage.Instance.GetMapPos(row, col), row, col, true, false);
			// 在触控面板中通过当前的带消失缓冲进行移除游戏物体
			GameObject obj = appearBuffer.IsHave (row, col);
			if (obj != null)
			{
                if (!obj.GetComponent<VTSprite>().isCanLined())
                {
                    obj.GetComponent<VTSprite>().Eliminate(killType, true, true);
                }
                else
                {
                    disappearBuffer.Put(obj);
                    AppearedBufferRemove(obj);
                    EffectManage.Instance.PlayDisappearEffect(obj.GetComponent<VTSprite>().Type, GridsManage.Instance.GetMapPos(row, col));
                    obj.GetComponent<VTSprite>().Eliminate(killType, true, true);
                }
			} else {		// Teach
                if (!StoneManage.Instance.RemoveStone(row, col, 0, false, false))
                {
                    MudManage.Instance.RemoveMud(row, col);
                }
			}
		}
        
        TouchBoardSavedClear();
	}
    void TouchPanDisappearForFanqie()
    {
        TouchPanDisappear();
    }

    void TouchPanDisappearForMogu()
    {
        // Removes seals first; only Normal-state sprites are recycled, but every sprite in the
        // range is eliminated by skill.
        for (int i = 0; i < touchPanIndexList.Count; ++i)
        {
            int row = (int)touchPanIndexList[i].x;
            int col = (int)touchPanIndexList[i].y;
            BoxManage.Instance.RemoveSeal(GridsManage.Instance.GetMapPos(row, col), row, col, true, false);
            // 在触控面板中通过当前的带消失缓冲进行移除游戏物体
            GameObject obj = appearBuffer.IsHave(row, col);
            if (obj != null)
            {
                if (obj.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.Normal)
                {
                    disappearBuffer.Put(obj);
                    AppearedBufferRemove(obj);
                }
                obj.GetComponent<VTSprite>().Eliminate(VTSprite.KilledType.BySkill, true, true);
            }
            else
            {		// Teach
                
                if (!StoneManage.Instance.RemoveStone(row, col, 0, false, false))
                {
                    MudManage.Instance.RemoveMud(row, col);
                }
            }
        }
        
        TouchBoardSavedClear();
    }
    void TouchPanDisappearForWandou()
    {
        TouchPanDisappear();
    }
	// 将面板上的游戏物体替换成竖线消除精灵
    public IEnumerator TouchPanChangeToQiezi(float time, bool isScoreToSkill = false)
    {
        // After the delay, every lineable sprite in the saved range turns into Qiezi type; with
        // isScoreToSkill the range is kept for TouchPanChangeToQieziToSkill one second later,
        // otherwise it is cleared now.
        isKilledByHeroOrTool = true;
        yield return new WaitForSeconds(time);
		for (int i = 0; i < touchPanIndexList.Count; ++i)
		{
			int row = (int)touchPanIndexList [i].x;
			int col = (int)touchPanIndexList [i].y;

			// 在触控面板中通过当前的带消失缓冲进行移除游戏物体
			GameObject obj = appearBuffer.IsHave (row, col);

			if (obj != null)
			{
                EffectManage.Instance.PlayDisappearEffect(obj.GetComponent<VTSprite>().Type, GridsManage.Instance.GetMapPos(row, col));
				
                if (obj.GetComponent<VTSprite>().isCanLined())
                {
                    //变身会变成竖线特效
                    obj.GetComponent<VTSprite>().ChangeType(LevelMapType.Qiezi);
                }
			}
		}
        if (isScoreToSkill)
        {
            Invoke("TouchPanChangeToQieziToSkill", 1.0f);
        }
        else
        {
            TouchBoardSavedClear();
        }
    }
    void TouchPanChangeToQieziToSkill()
    {
        // Recycles, removes and eliminates every object in the saved range, then clears the range.
        for (int i = 0; i < touchPanIndexList.Count; ++i)
        {
            int row = (int)touchPanIndexList[i].x;
            int col = (int)touchPanIndexList[i].y;
            
            // 在触控面板中通过当前的带消失缓冲进行移除游戏物体
            GameObject obj = appearBuffer.IsHave(row, col);
            
            if (obj != null)
            {
                disappearBuffer.Put(obj);
                EffectManage.Instance.PlayDisappearEffect(obj.GetComponent<VTSprite>().Type, GridsManage.Instance.GetMapPos(row, col));
                AppearedBufferRemove(obj);
                obj.GetComponent<VTSprite>().Eliminate(VTSprite.KilledType.BySkill, true, true);
            }
        }
        
        TouchBoardSavedClear();
    }
    void TouchPanDisappearForYangcong()
    {
        // Same steps as the Mogu variant: seals removed, Normal sprites recycled, all sprites
        // eliminated by skill, empty cells passed to stones and mud.
        for (int i = 0; i < touchPanIndexList.Count; ++i)
        {
            int row = (int)touchPanIndexList[i].x;
            int col = (int)touchPanIndexList[i].y;
            BoxManage.Instance.RemoveSeal(GridsManage.Instance.GetMapPos(row, col), row, col, true, false);
            // 在触控面板中通过当前的带消失缓冲进行移除游戏物体
            GameObject obj = appearBuffer.IsHave(row, col);
            if (obj != null)
            {
                if (obj.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.Normal)
                {
                    disappearBuffer.Put(obj);
                    AppearedBufferRemove(obj);
                }
                obj.GetComponent<VTSprite>().Eliminate(VTSprite.KilledType.BySkill, true, true);
            }
            else
            {		// Teach
                
                if (!StoneManage.Instance.RemoveStone(row, col, 0, false, false))
                {
                    MudManage.Instance.RemoveMud(row, col);
                }
            }
        }
        
        TouchBoardSavedClear();
    }

    public void TouchPanDisappearForLajiao()
    {
        // Like the Yangcong variant, but sprites play the fire death instead of Eliminate.
        for (int i = 0; i < touchPanIndexList.Count; ++i)
        {
            int row = (int)touchPanIndexList[i].x;
            int col = (int)touchPanIndexList[i].y;
            BoxManage.Instance.RemoveSeal(GridsManage.Instance.GetMapPos(row, col), row, col, true, false);
            // 在触控面板中通过当前的带消失缓冲进行移除游戏物体
            GameObject obj = appearBuffer.IsHave(row, col);
            if (obj != null)
            {
                if (obj.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.Normal)
                {
                    disappearBuffer.Put(obj);
                    AppearedBufferRemove(obj);
                }
                obj.GetComponent<VTSprite>().PlayDeathByFire();
            }
            else
            {		// Teach
                
                if (!StoneManage.Instance.RemoveStone(row, col, 0, false, false))
                {
                    MudManage.Instance.RemoveMud(row, col);
                }
            }
        }
        
        TouchBoardSavedClear();
    }
    void ShowLineSkillTouchPan(LinkSkillFlag flag)
    {
        // The RangeShowing state is set first, so a recursive call for the same flag returns at
        // once and its panels are counted only once.
        if (flag == null || flag.State == LinkSkillFlagState.RangeShowing)
        {
            return;
        }

        flag.SetState(LinkSkillFlagState.RangeShowing);

        VSkillBase skillBase = LinkSkillFlagManage.Instance.GetSkill(flag);

        if (skillBase == null)
            return;
        
        List<Vector2> rangePosList = flag.SkillRange;
        // The range is recomputed from the flag's current target when it was empty or the target
        // moved, and stored on the flag.
        if (rangePosList.Count == 0 || flag.TargetChanged() )
        {
            int r = flag.LastAttachTarget.Row;
            int c = flag.LastAttachTarget.Col;
            rangePosList = skillBase.SkillRangePosList(r, c);
            flag.SetSkillRange(rangePosList);
        }

        foreach (var item in rangePosList)
        {

            LinkSkillFlag doneFlag = LinkSkillFlagManage.Instance.GetDoneFlag(item);
            LinkSkillFlag willFlag = LinkSkillFlagManage.Instance.GetWillBirthFlag(item);

            TouchPan pan = AddTouchPan((int)item.x, (int)item.y);
            if (pan == null)
                continue;

            // Panels on cells that hold a flag are counted but not made visible here.
            if (doneFlag || willFlag)
            {
            }
            else
            {
                pan.SetPanVisible(true);
            }

            // A done flag of a non-SkillBomb target whose panel count is 1 is not chained further.
            if (doneFlag != null && doneFlag.LastAttachTarget.CurrentState != VTSprite.VTState.SkillBomb && pan.count == 1)
            {
                // 显示颜色总数为2 ， 1 是因为最初添加,后续不需要显示animation
                continue;
            }
            // Other done flags, 999 cells and 1000 cells inside the range show their own ranges
            // too.
            if (doneFlag != null && doneFlag != flag)
            {
                ShowLineSkillTouchPan(doneFlag);
            }
            if (levelData[(int)item.x, (int)item.y] == 999)
            {
                SetFullBombTouchPanVisible((int)item.x, (int)item.y, true);
            }
            if (levelData[(int)item.x, (int)item.y] == 1000)
            {
                SetToolBombTouchPanVisible((int)item.x, (int)item.y, true);
            }
        }
    }
    public void HideLineSkillTouchPan(LinkSkillFlag flag)
    {
        // Only a flag in RangeShowing is hidden; its state becomes Done before the panels are
        // reduced.
        if (flag.State != LinkSkillFlagState.RangeShowing)
        {
            return;
        }

        flag.SetState(LinkSkillFlagState.Done);

        VSkillBase skillBase = LinkSkillFlagManage.Instance.GetSkill(flag);

        if (skillBase == null)
            return;
        
        List<Vector2> rangePosList = flag.SkillRange;
        if (rangePosList.Count == 0 || flag.TargetChanged() )
        {
            int r = flag.LastAttachTarget.Row;
            int c = flag.LastAttachTarget.Col;
            rangePosList = skillBase.SkillRangePosList(r, c);
            flag.SetSkillRange(rangePosList);
        }
        
        foreach (var item in rangePosList)
        {
			LinkSkillFlag doneFlag = LinkSkillFlagManage.Instance.GetDoneFlag(item);
			LinkSkillFlag willFlag = LinkSkillFlagManage.Instance.GetWillBirthFlag(item);

            TouchPan pan = ReduceTouchPan((int)item.x, (int)item.y);
            if (pan == null)
                continue;

			// A panel under the flag's own target stays visible when no will-birth flag is there.
			if (doneFlag == flag && doneFlag != null && willFlag == null)
			{
				pan.SetPanVisible( true );
			}

			if (doneFlag != null && doneFlag.LastAttachTarget.CurrentState != VTSprite.VTState.SkillBomb && pan.count == 1)
			{
				// 显示颜色总数为2 ， 1 是因为最初添加,后续不需要显示animation
				continue;
			}

            // Flags attached to chain members keep their ranges; other flags in range are hidden
            // too.
            if (doneFlag != null && doneFlag != flag && !touchList.Contains(doneFlag.LastAttachTarget.gameObject))
            {
                this.HideLineSkillTouchPan(doneFlag);
            }
            if (levelData[(int)item.x, (int)item.y] == 999)
            {
                SetFullBombTouchPanVisible((int)item.x, (int)item.y, false);
            }
            if (levelData[(int)item.x, (int)item.y] == 1000)
            {
                SetToolBombTouchPanVisible((int)item.x, (int)item.y, false);
            }

        }
    }
	void DisplayLineSkillTouchPan(int row, int col, int num)
	{
        // Delegates to the chain type's skill, if its component exists.
        VSkillBase skill = SelectSkillType(firstType);

		if (skill != null)
		{
            skill.DisplayLinkSkillSelectedBoard(row, col, num);
        }
    }

#endregion

    /// <summary>
    /// Up to two target positions chosen by SaveradarTarget; both playback methods empty it.
    /// </summary>
    public List<Vector3> radarTargetPosList = new List<Vector3>();
    public void SaveradarTarget()
    {
        // Returns when two targets are already stored.
        if (radarTargetPosList.Count >= 2)
        {
            return;
        }

        List<Vector3> box26PosList = new List<Vector3>();
        for (int i = 0; i < rowNum; ++i)
        {
            for (int j = 0; j < colNum; ++j)
            {
                Vector3 currPos = GridsManage.Instance.GetMapPos(i, j);


                if (BoxManage.Instance.Check2(new Vector2(currPos.x, currPos.y)))
                {
                    box26PosList.Add(currPos);
                }
            }
        }

        // With two or fewer candidates all are taken; otherwise two are drawn at random without
        // repeats.
        if (box26PosList.Count <= 2)
        {
            radarTargetPosList.AddRange(box26PosList);
            return;
        }

        for (int i = 0; i < 2; ++i)
        {
            int index = UnityEngine.Random.Range(0, box26PosList.Count);
            radarTargetPosList.Add(box26PosList[index]);
            box26PosList.Remove(box26PosList[index]);
        }
    }
    public void PlayRadarAnimationScaning(Vector3 pos)
    {
        // Each stored target plays the found effect; with none, the no-target effect plays at pos.
        if (radarTargetPosList.Count > 0)
        {
            for (int i = 0; i < radarTargetPosList.Count; ++i)
            {
                EffectManage.Instance.PlayRadarFindTargetEffect(radarTargetPosList[i]);
            }
        }
        else
        {
            EffectManage.Instance.PlayRadarNoTargetEffect(pos);
        }
        radarTargetPosList.Clear();
    }
    public void PlayRadarAnimationTarget()
    {
        // Marks each stored target, then empties the list.
        for (int i = 0; i < radarTargetPosList.Count; ++i)
        {
            EffectManage.Instance.PlayScoreToSkillRedPoint(radarTargetPosList[i]);
        }
        radarTargetPosList.Clear();
    }

	// 移除烟雾障碍
	public void RemoveSmoking(int row, int col)
	{
		// 确定四个方向的需要下的机精灵
		int newRow = 0;
		// Checks the four orthogonal neighbours and stops smoking on those in the Gasing state.
		int newCol = 0;

		for (int i = 0; i < 4; i++) {
			switch (i) {
			case 0:			// up
				newRow = row - 1;
				newCol = col;
				break;
			case 1:			// down
                newRow = row + 1;
                newCol = col;
				break;
			case 2:			// right
                newRow = row;
                newCol = col + 1;
				break;
			case 3:			// left
                newRow = row;
                newCol = col - 1;
				break;
			}
            if (IsInRowAndCol(newRow, newCol))
            {
                GameObject go = appearBuffer.IsHave(newRow, newCol);
                if (go != null && (go.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.Gasing) )
                {
                    go.GetComponent<VTSprite>().StopSmoking(true);
                }
            }
			
		}
        
	}
    // 移除冰冻障碍
    public void RemoveFreezing(int row, int col)
    {
        // 确定四个方向的需要下的机精灵
        int newRow = 0;
        // Checks the four orthogonal neighbours; a Freezing one thaws only if RopeManage reports a
        // rope for the direction code paired with it.
        int newCol = 0;
        int ropeCode = 0;
        
        for (int i = 0; i < 4; i++) {
            switch (i) {
                case 0:			// up
                    newRow = row - 1;
                    newCol = col;
                    ropeCode = 4;
                    break;
                case 1:			// down
                    newRow = row + 1;
                    newCol = col;
                    ropeCode = 2;
                    break;
                case 2:			// right
                    newRow = row;
                    newCol = col + 1;
                    ropeCode = 1;
                    break;
                case 3:			// left
                    newRow = row;
                    newCol = col - 1;
                    ropeCode = 3;
                    break;
            }
            if (IsInRowAndCol(newRow, newCol))
            {
                GameObject go = appearBuffer.IsHave(newRow, newCol);
                if (go != null && go.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.Freezing && RopeManage.Instance.isHaveRope(newRow, newCol, ropeCode) )
                {
                    go.GetComponent<VTSprite>().StopFreezing();
                }
            }
            
        }
	}
    #region 英雄技能

    /// <summary>
    /// Ends the skill flags dispatch.
    /// </summary>
    public void EndSkillFlagsDispatch()
    {
        // A turn ended by hero or tool skips the new-monster check once.
        if (!isKilledByHeroOrTool)
        {
            CheckXiaoLanGuai();
        }
        else
        {
            isKilledByHeroOrTool = false;
        }
        bool isSmoking = false;
        // Gas is created once per committed chain, and its result lengthens the delays below.
        if (isThreeLine)
        {
            isSmoking = HillManage.Instance.CreateGas();
            isThreeLine = false;
        }
        
        //判断失败
		if (FailureManage.Instance.bGameOver && !TargetManage.Instance.isSuccess) {
            // Failure: game over after 3.5 s with gas, otherwise 1.0 s.
            float delayTime = .5f;
            if (isSmoking)
            {
                delayTime = 3.5f;
            }else
            {
                delayTime = 1.0f;
            }
			FailureManage.Instance.GameOver (delayTime);
            FailureManage.Instance.bGameOver = false;
        } 
        //判断成功
		else if (TargetManage.Instance.isSuccess) {
            float delayTime = 0.5f;
            // First success check: usable done flags are played after 3.5 s with gas or 1.5 s
            // without; with none, success is signalled after 0.5 s.
            if (!LinkSkillFlagManage.Instance.bCheckAndClearFlags4Success)
            {
                LinkSkillFlagManage.Instance.bCheckAndClearFlags4Success = true;
                if (LinkSkillFlagManage.Instance.CheckUsableDoneFlags())
                {
                    NightManage.Instance.HideBlack();
                    #region 3.5延迟config
                    delayTime = isSmoking ? 3.5f : 1.5f;
                    #endregion
                    Invoke("PlayDoneFlags", delayTime);
                }else
                {
                    TargetManage.Instance.SuccessEvent(delayTime);
                }
            }else
            {
                // Later success checks: after self-played flags success is signalled at once and
                // the play mode reset; otherwise the success panel shows after 1 s.
                if (LinkSkillFlagManage.Instance.playMode == PlayMode.BySelf)
                {
                    // 手动播放Flags成功直接回显
                    TargetManage.Instance.SuccessEvent(delayTime);
                    LinkSkillFlagManage.Instance.playMode = PlayMode.None;
                }else
                {
                    TargetManage.Instance.DelayDspSuccessPan(1.0f);
                }
            }
		}
        //无障通过
        else{
            #region 3.5延迟config
            // Normal turn: re-check for a possible chain, resume and enable buttons after 3.8 s
            // with gas or 0.3 s without.
            Invoke("CheckLessThreeLined", isSmoking ? 3.8f : .3f);
            Invoke("ResumePlay", isSmoking ? 3.8f : .3f);
            Invoke("EnableButtons", isSmoking ? 3.8f : .3f);
            #endregion
            TargetManage.Instance.CheckAndShowStarGoalHint();
            FullBombPlayed = false;
        }
    }
    private void EnableButtons()
    {
        // Re-enables the hero, tool and pause buttons together.
        HeroManage.Instance.EnableHero();
        ToolsManage.Instance.EnableToolsButton();
		PauseButton.Instance.EnablePauseButton ();
	}
	
    void PlayDoneFlags()
    {
        // Marks the flags as played by this board, which the next success check reads.
        LinkSkillFlagManage.Instance.playMode = PlayMode.BySelf;
        LinkSkillFlagManage.Instance.ChangeDoneSkills();
    }
    
    /// <summary>
    /// Set by RemoveXiaoLanGuai; CheckXiaoLanGuai reads and resets it every turn.
    /// </summary>
    public bool XiaoLanGuaiRemoved
    {
        get { return bXiaoLanGuaiRemoved; }
        set { bXiaoLanGuaiRemoved = value; }
    }
    void CheckXiaoLanGuai()
    {
        // A new monster is added only in turns where none was removed.
        if (!bXiaoLanGuaiRemoved)
        {
            AddXiaoLanGuai();
        }
        bXiaoLanGuaiRemoved = false;
    }
    public void RemoveXiaoLanGuai(int row, int col)
    {
        // 确定四个方向的需要下的机精灵
        int newRow = 0;
        // Checks the four orthogonal neighbours; a removed monster marks the turn.
        int newCol = 0;
        
        for (int i = 0; i < 4; i++) {
            switch (i) {
                case 0:			// up
                    newRow = row - 1;
                    newCol = col;
                    break;
                case 1:			// down
                    newRow = row + 1;
                    newCol = col;
                    break;
                case 2:			// right
                    newRow = row;
                    newCol = col + 1;
                    break;
                case 3:			// left
                    newRow = row;
                    newCol = col - 1;
                    break;
            }
            if (IsInRowAndCol(newRow, newCol))
            {
                GameObject go = appearBuffer.IsHave(newRow, newCol);
                if (go != null && go.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.XiaoLanGuai)
                {
                    bool isRemove = go.GetComponent<VTSprite>().StopXiaoLanGuai();
                    if (isRemove)
                    {
                        XiaoLanGuaiRemoved = true;
                    }
                }
            }
            
        }
    }
    private void AddXiaoLanGuai()
    {
        // Scans from the bottom row up; the first Normal vegetable found converts when target 104
        // is in the level's targets, play pauses and the method returns, so at most one is added.
        for (int i = rowNum-1; i >= 0; --i)
        {
			for (int j = 0; j < colNum; ++j)
            {
                if (IsVegetablesData(levelData [i, j]))
                {
                    GameObject currObj = appearBuffer.IsHave(i, j);
                    if (currObj != null && currObj.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.Normal)
                    {
                        if (TargetManage.Instance.CheckBarrierTarget(104) != null)
                        {
                            if (currObj.GetComponent<VTSprite>().Row == i && currObj.GetComponent<VTSprite>().Col == j)
                            {
                                PausePlay ();

                                TargetManage.Instance.AddBarrierTarget(104, 1,currObj.transform.localPosition);
                                StartCoroutine(currObj.GetComponent<VTSprite>().StartXiaoLanGuai(true, .5f));
                                return;
                            }
						}
					}
				}
			}
		}

    }

    // 一旦参数为none则在所有游戏物体中进行搜索，反之在指定类型中进行搜索
    public List<GameObject> GetAttachableSpritesList(LevelMapType type=LevelMapType.NULL)
    {
        // Collects every buffered object with x > 0 that is lineable and not a ToolBomb; the type
        // argument is not used.
        List<GameObject> goList = new List<GameObject>();
        for (int i = 0; i < rowNum; ++i)
        {
			for (int j = 0; j < colNum; ++j)
            {
                GameObject currObj = appearBuffer.IsHave(i, j);
                if (currObj != null)
                {
                    if (currObj.transform.position.x > 0
                        && currObj.GetComponent<VTSprite>().isCanLined()
                        && currObj.GetComponent<VTSprite>().CurrentState != VTSprite.VTState.ToolBomb)
                    {
                        goList.Add(currObj);
                    }
                }
            }
        }
        return goList;
    }

    public GameObject GetRandomSprite()
    {
        // Random pick from the attachable list, or null when it is empty.
        List<GameObject> goList = Instance.GetAttachableSpritesList();
        if (goList.Count > 0)
        {
            int rndIdx = UnityEngine.Random.Range(0, goList.Count);
            return goList[rndIdx];
        }
        return null;
    }

    public void SakeAllSprite()
    {
        // Shakes every object in a movable cell.
        for (int i = 0; i < rowNum; ++i)
        {
			for (int j = 0; j < colNum; ++j)
            {
                GameObject obj = appearBuffer.IsHave(i, j);
                if (CanMove(i, j) && obj != null)
                {
                    obj.GetComponent<VTSprite>().PlayShake();
                }
            }
        }
    }

	// 切换提取英雄技能
	public VSkillBase SelectSkillType(LevelMapType type)
	{
		// Only the eight vegetable types map to a skill; any other type logs a warning and returns
		// null.
		VSkillBase skill = null;
		switch (type) 
		{
            case LevelMapType.Fanqie:
                skill = fanqieSkill;
                break;
            case LevelMapType.Tudou:
                skill = tudouSkill;
                break;
            case LevelMapType.Luobo:
                skill = luoboSkill;
                break;
            case LevelMapType.Yangcong:
                skill = yangcongSkill;
                break;
            case LevelMapType.Mogu:
                skill = moguSkill;
                break;
            case LevelMapType.Wandou:
                skill = wandouSkill;
                break;
            case LevelMapType.Qiezi:
                skill = qieziSkill;
                break;
            case LevelMapType.Lajiao:
                skill = lajiaoSkill;
                break;
			default:
                Debug.LogWarning("heroType error ! " + type);
                break;
		}
		return skill;
	}

    public void HeroSkillSelectBoard(LevelMapType heroType, int row, int col)
    {
        // Prepares the hero skill's selection at (row, col) if the component exists.
        VSkillBase skill = SelectSkillType(heroType);
        if (skill != null)
        {
            skill.ReadyHeroSkill(row, col);
        }
    }

	// 只有Hero技能时调用
	public void HeroSkillPlay( LevelMapType heroType )
	{
        
        // Plays the hero skill, schedules its removals and fall, then finishes the teach step.
        VSkillBase skill = SelectSkillType(heroType);
		if (skill != null)
		{
            skill.PlayHeroSkill();
            KilledByHero(heroType);
            TeachManage.Instance.FinishPlayingTeach();
        }
	}

    /// <summary>
    /// Schedules removal and fall per hero type: Fanqie 0.5 s then 1 s, Yangcong 1.5 s then 2.5 s,
    /// Mogu 0.3 s then 1 s, Wandou 1.5 s then 2 s, Lajiao 1 s then 2.2 s. Luobo only schedules the
    /// fall, Qiezi only the conversion, and Tudou nothing.
    /// </summary>
    public void KilledByHero(LevelMapType heroType) {
        isKilledByHeroOrTool = true;
        switch (heroType)
        {
            case LevelMapType.Fanqie:
                Invoke("TouchPanDisappearForFanqie", .5f);
                Invoke("StartDownSprites", 1f);
                break;
            case LevelMapType.Tudou:
                break;
            case LevelMapType.Luobo:
                Invoke("StartDownSprites", 1f);
                break;
            case LevelMapType.Yangcong:
                Invoke("TouchPanDisappearForYangcong", 1.5f);
                Invoke("StartDownSprites", 2.5f);
                break;
            case LevelMapType.Mogu:
                Invoke("TouchPanDisappearForMogu", 0.3f);
                Invoke("StartDownSprites", 1f);
                break;
            case LevelMapType.Wandou:
                Invoke("TouchPanDisappearForWandou", 1.5f);
                Invoke("StartDownSprites", 2f);
                break;
            case LevelMapType.Qiezi:
                StartCoroutine(TouchPanChangeToQiezi(1.5f, false));
                break;
            case LevelMapType.Lajiao:
                Invoke("TouchPanDisappearForLajiao", 1f);
                Invoke("StartDownSprites", 2.2f);
                break;
            default:
                Debug.LogWarning("heroType error ! " + heroType);
                break;
        }
    }
    #endregion

    
    /// <summary>
    /// 添加触控次数
    /// </summary>
    /// <param name="num">Number.</param>
    public void AddTouchCountNum(int num)
    {
        // Adds num to the count reported in EndMove.
        this._touchCountNum += num;
    }

    public void AddTouchCountNum()
    {
        this._touchCountNum++;
    }
    //锁住触控权限
    public void Lock()
    {
        // Lock, blnLook and UnLock share one flag; IgnoreTouch and IgnoreTouchUp refuse input
        // while it is set.
        _Lock = true;
    }
    public bool blnLook()
    {
        return _Lock;
    }
    //解锁触控权限
    public void UnLock()
    {
        _Lock = false;
    }
    /// <summary>
    /// 开启20s不进行任何的触控操作角色空闲动作
    /// </summary>
    public void StartTimerForIdle()
    {
        // Restarts the repeating idle check, so the interval counts from the last call.
        StopTimerForIdle();
        InvokeRepeating("CallSpriteShakeIdle", DataTween.VSprite_call_idle_shake_time, DataTween.VSprite_call_idle_shake_time);
    }

    bool IsBlackBGCover()
    {
        // True when a ray along the cached camera direction hits the dark background.
        if (Physics.Raycast(this.cameraPos, this.cameraDir, Mathf.Infinity, BlackBGMask))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Last list returned by ThreeList; StopTimerForIdle stops the shake on these sprites.
    /// </summary>
    List<GameObject> idleShakeList = null;
    private void CallSpriteShakeIdle()
    {
        // Shakes only while playing, when a chain exists and the background is not darkened.
        idleShakeList = appearBuffer.ThreeList(levelData);
        if (this.state == PlayState.Playing && idleShakeList != null && !IsBlackBGCover())
        {
            StartCoroutine("PlayIdelAnimation");
        }
    }

    IEnumerator PlayIdelAnimation()
    {
        // Shakes each listed sprite in row-major board order, 0.5 s apart; a list of three sprites
        // takes about 1.5 s.
        for (int i = 0; i < rowNum; ++i)
        {
            for (int j = 0; j < colNum; ++j)
            {
                for (int k = 0; k < idleShakeList.Count; ++k)
                {
                    if (i == idleShakeList[k].GetComponent<VTSprite>().Row && j == idleShakeList[k].GetComponent<VTSprite>().Col)
                    {
                        idleShakeList[k].GetComponent<VTSprite>().PlayShakeForIdle();
                        yield return new WaitForSeconds(.5f);
                        break;
                    }
                }
            }
        }
    }
    
    public void StopTimerForIdle()
    {
        // StopCoroutine by name stops PlayIdelAnimation only because it was started by name.
        CancelInvoke("CallSpriteShakeIdle");
        StopCoroutine("PlayIdelAnimation");
        if (idleShakeList != null)
        {
            for (int i = 0; i < idleShakeList.Count; ++i)
            {
                idleShakeList[i].GetComponent<VTSprite>().StopShakeForIdle();
            }
        }
    }
    //判断是否有被选中的对象
    public bool IsHaveSelected()
    {
        // True while panels are saved for a pending removal.
        if (Instance.touchPanIndexList.Count > 0)
        {
            return true;
        }
        return false;
    }
	#region 游戏控制外题相关方法

	/// <summary>
	/// 用来判断当前锁指定位置的游戏精灵，播放爆炸效果，永远爆炸后的物体将落下的或则被切换的精灵使用
	/// </summary>
	/// <returns><c>true</c>, if play bomb effect was ised, <c>false</c> otherwise.</returns>
	/// <param name="row">Row.</param>
	/// <param name="col">Col.</param>
	public bool CheckPalyBombEffect(int row, int col)
	{
		// Chain cells get no effect. Code 111 always plays the effect; stone boxes and movable
		// cells with an object do; so does code 103 with an object.
		if (touchPosList.Contains (new Vector2 (row, col)))
		{
			return false;
		}

		if (levelData [row, col] == 111) {
			//对石柱播放爆炸特效
			EffectManage.Instance.PlayBomb (GridsManage.Instance.GetMapPos (row, col));
			return true;
		} else if (IsStoneBox (row, col) || CanMove (row, col) && appearBuffer.IsHave (row, col)) {
			// 对蔬菜播放爆炸特效
			EffectManage.Instance.PlayBomb (GridsManage.Instance.GetMapPos (row, col));
			return true;
		} else if (appearBuffer.IsHave (row, col) && levelData [row, col] == 103) {
            //铁框特效引起铁框爆炸
            EffectManage.Instance.PlayBomb(GridsManage.Instance.GetMapPos(row, col));
            return true;
		}

		return false;

	}

	// 移除目标精灵逻辑，行数、列数、是否播放特效、消失类型
	// 可以从消除面板移除，也可以直接消除
    public GameObject RemoveSprite(int row, int col, bool isEffect = true, VTSprite.KilledType typeByKilled = VTSprite.KilledType.ByLine, bool bRemoveDoneFlag = true, bool bDisppear = true)
    {
        // FullBomb and skill kills also remove seals with effect and all four rope codes. Lineable
        // or FullBomb-state sprites are recycled and removed; other sprites are eliminated in
        // place; an empty cell loses a stone, else mud. Returns the object that was in the cell,
        // or null.
        bool isRopeEffect = false;
        if (typeByKilled == VTSprite.KilledType.ByFullBomb || typeByKilled == VTSprite.KilledType.BySkill)
        {
            isRopeEffect = true;
        }
        BoxManage.Instance.RemoveSeal(GridsManage.Instance.GetMapPos(row,col), row, col, true, isRopeEffect);
        if (isRopeEffect)
        {
            RopeManage.Instance.RemoveRope(row, col, -1, true);
            RopeManage.Instance.RemoveRope(row, col, -2, true);
            RopeManage.Instance.RemoveRope(row, col, -3, true);
            RopeManage.Instance.RemoveRope(row, col, -4, true);
        }
        //判断(行 列)处是否存在缓冲物体
        GameObject currGo = appearBuffer.IsHave(row, col);
        if (currGo != null)
        {
            if (currGo.GetComponent<VTSprite>().isCanLined() || currGo.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.FullBomb)
            {
                disappearBuffer.Put(currGo);
                AppearedBufferRemove(currGo);
                if (isEffect)
                {
                    EffectManage.Instance.PlayDisappearEffect(currGo.GetComponent<VTSprite>().Type, GridsManage.Instance.GetMapPos(row, col));
                }
                currGo.GetComponent<VTSprite>().Eliminate(typeByKilled, bRemoveDoneFlag, bDisppear);
            }
            else
            {
                currGo.GetComponent<VTSprite>().Eliminate(typeByKilled, true, true);
            }
            
        }
        else
        {
            // 炸毁石头
            if (!StoneManage.Instance.RemoveStone(row, col, 0, isRopeEffect, false))
            {
                MudManage.Instance.RemoveMud(row, col);
            }
        }
        return currGo;
    }
	//清除触控板保存的行数和列数
	public void TouchBoardSavedClear()
	{
		// Empties the saved panel cells so later removals cannot repeat them.
		touchPanIndexList.Clear ();
	}

	//对某个会显特效调用要判断是否含游戏精灵，播放特效（）
	public	IEnumerator RadiateDisapper(int row, int col)
	{
        // Runs only when centerFBomb is listed and (row, col) is on the board; otherwise it yields
        // once.
        if (!FullBombPanList.Contains(centerFBomb) || !IsInRowAndCol(row, col))
        {
            yield return null;
        }else
        {
            levelData[row, col] = (int)HeroManage.Instance.HeroType;
            // Ring count is the largest distance to an edge: on a 9x9 board at (2,6), max(2,7)=7
            // and max(6,3)=6, so rings 0 to 7.
            int countRow = Mathf.Max(row, rowNum - row);
            int countCol = Mathf.Max(col, colNum - col);
            int count = Mathf.Max(countRow, countCol);
            RowCol center = new RowCol(row, col);
            
            Vector3 tmpPos = Vector3.zero;
            LinkSkillFlagManage.Instance.ClearEndPlayEvent();
            FullBombPanList.Clear();
            FullBombPlayed = true;
            for (int i = 0; i <= count; ++i)
            {
                
                // Each ring is the square outline at distance i, without the centre; ring 0 is
                // empty. Chain cells are skipped, and the wait between rings spreads the blast
                // outward.
                List<RowCol> targets = GetAroundObjs(center, i);
                for (int j = 0; j < targets.Count; ++j)
                {
                    int newRow = targets[j].row;
                    int newCol = targets[j].col;
                    if (!IsInRowAndCol(newRow, newCol))
                    {
                        continue;
                    }

                    tmpPos.x = newRow;
                    tmpPos.y = newCol;
                    if (touchPosList.Contains(tmpPos))
                    {
                        continue;
                    }

                    if (newRow == row && newCol == col)
                    {
                        continue;
                    }

                    // 播放爆炸效果
                    CheckPalyBombEffect(newRow, newCol);
                    // 移除精灵
                    RemoveSprite(newRow, newCol, true, VTSprite.KilledType.ByFullBomb);
                }
                #region 改为根据每层的元素个数递加延时时间
                
                yield return new WaitForSeconds(this.rangeDeltaTime);
                #endregion
            }
            centerFBomb.x = row;
            centerFBomb.y = col;
            if (FullBombPanList.Contains(centerFBomb))
            {
                FullBombPanList.Remove(centerFBomb);
                
            }
            // With no other full bomb listed, the fall starts after 0.5 s.
            if (FullBombPanList.Count == 0)
            {
                Invoke("StartDownSprites", 0.5f);
            }
        }
	}
    #endregion
    
    #region 消除范围选取
    public List<Vector2> GetSameRowObjs(Vector2 center,
                                        int radiusIdx,
                                        bool containsSelf = true)
    {
        // Self and i steps left and right along the row; no bounds check. For (3,4) and radius 2:
        // (3,4), (3,3), (3,5), (3,2), (3,6).
        List<Vector2> nodeList = new List<Vector2>();
        if (radiusIdx < 0)
        {
            
        }else if (radiusIdx == 0)
        {
            if (containsSelf)
            {
                nodeList.Add(center);
            }
                
        }else
        {
            if (containsSelf)
            {
                nodeList.Add(center);
            }
            for (int i = 1; i <= radiusIdx; ++i)
            {
                nodeList.Add(new Vector2(center.x, (int)center.y - i));
                nodeList.Add(new Vector2(center.x, (int)center.y + i));
            }
        }
        return nodeList;
	}
    public List<Vector2> GetSameColObjs(Vector2 center,
                                        int radiusIdx,
                                        bool containsSelf = true)
    {
        // Self and i steps up and down the column; no bounds check.
        List<Vector2> nodeList = new List<Vector2>();
        if (radiusIdx < 0)
        {
            
        }else if (radiusIdx == 0)
        {
            if (containsSelf)
            {
                nodeList.Add(center);
            }
        }else
        {
            if (containsSelf)
            {
                nodeList.Add(center);
            }
            for (int i = 1; i <= radiusIdx; ++i)
            {
                nodeList.Add(new Vector2((int)center.x - i, center.y));
                nodeList.Add(new Vector2((int)center.x + i, center.y));
            }
        }
        return nodeList;
	}
    public List<Vector2> GetObjsAsX(Vector2 center,
                                   int radiusIdx,
                                   bool containsSelf = true)
    {
        // Self and the four diagonals at each distance up to the radius; no bounds check.
        List<Vector2> nodeList = new List<Vector2>();
        if (radiusIdx < 0)
        {
            
        }else if (radiusIdx == 0)
        {
            if (containsSelf)
            {
                nodeList.Add(center);
            }
        }else
        {
            if (containsSelf)
            {
                nodeList.Add(center);
            }
            for (int i = 1; i <= radiusIdx; ++i)
            {
                nodeList.Add(new Vector2(center.x - i, center.y - i));
                nodeList.Add(new Vector2(center.x + i, center.y + i));
                nodeList.Add(new Vector2(center.x + i, center.y - i));
                nodeList.Add(new Vector2(center.x - i, center.y + i));
            }
        }
        return nodeList;
    }
    // 横--坚 -- 叉
    public List<Vector2> GetObjsAsRange(Vector2 center,
                                   int rangeNum,
                                   bool containsSelf = true)
    {
        // Grows by thresholds: 4 adds the orthogonal neighbours, 8 adds the diagonals, 12 adds the
        // cells two steps away in line. rangeNum 9 gives 9 cells; 1 to 3 give only the centre.
        List<Vector2> nodeList = new List<Vector2>();
        if (rangeNum < 0)
        {
            
        }else if (rangeNum == 0)
        {
            if (containsSelf)
            {
                nodeList.Add(center);
            }
        }else
        {
            if (containsSelf)
            {
                nodeList.Add(center);
            }
            if (rangeNum >= 4)
            {
                nodeList.AddRange(GetSameRowObjs(center, 1, false));
                nodeList.AddRange(GetSameColObjs(center, 1, false));
                if (rangeNum >= 8)
                {
                    nodeList.AddRange(GetObjsAsX(center, 1, false));
                }
                if (rangeNum >= 12)
                {
                    nodeList.Add(new Vector2((int)center.x - 2, center.y));
                    nodeList.Add(new Vector2((int)center.x + 2, center.y));
                    nodeList.Add(new Vector2(center.x, (int)center.y - 2));
                    nodeList.Add(new Vector2(center.x, (int)center.y + 2));
                }
            }
        }
        return nodeList;
    }

    List<RowCol> GetAroundObjs(RowCol center, int diameterIdx, bool containsSelf = false)
    {
        // The square outline at distance d, clipped to the board: 8d cells when fully inside, so
        // d=1 gives 8 and d=2 gives 16.
        List<RowCol> nodeList = new List<RowCol>();
        if (diameterIdx < 0)
        {
            
        }else if (diameterIdx == 0)
        {
            if (containsSelf)
            {
                nodeList.Add(center);
            }
        }else
        {
            // Side length of the outline: 2d+1, so 5 for d=2.
            int _diaCount = (diameterIdx + 1) * 2 - 1;
            RowCol _leftUp = new RowCol(center.row - diameterIdx, center.col - diameterIdx);
            RowCol _rightDown = new RowCol(center.row + diameterIdx, center.col + diameterIdx);
            if (containsSelf)
            {
                nodeList.Add(center);
            }
            // Top and bottom rows take every position; the left and right sides skip the two ends,
            // which the rows already added.
            for (int i = 0; i < _diaCount; ++i)
            {
                if (IsInRowAndCol(_leftUp.row, _leftUp.col + i))
                {
                    nodeList.Add(new RowCol(_leftUp.row, _leftUp.col + i));
                }
                if (i > 0 && i < _diaCount - 1 && IsInRowAndCol(_leftUp.row + i, _leftUp.col))
                {
                    nodeList.Add(new RowCol(_leftUp.row + i, _leftUp.col));
                }
                if (IsInRowAndCol(_rightDown.row, _rightDown.col - i))
                {
                    nodeList.Add(new RowCol(_rightDown.row, _rightDown.col - i));
                }
                if (i > 0 && i < _diaCount - 1 && IsInRowAndCol(_rightDown.row - i, _rightDown.col))
                {
                    nodeList.Add(new RowCol(_rightDown.row - i, _rightDown.col));
                }
            }
        }
        
        return nodeList;
    }
    
    #endregion

    #region Diamond
    /// <summary>
    /// Diamonds waiting for MoveDiamond to send them to the bag.
    /// </summary>
    List<GameObject> diamondList = new List<GameObject>();
    public void ChangeDoneSpriteToDiamond(VTSprite sprite)
    {
        if (sprite == null)
        {
            return;
        }
        // Creates a gem item at the sprite's position, recycles the sprite and plays its disappear
        // animation.
        GameObject diamond = BoxManage.Instance.CreateBoxItem();
        diamond.GetComponent<BoxItem>().SetNum(1);
        diamond.GetComponent<tk2dSprite>().spriteId = diamond.GetComponent<tk2dSprite>().GetSpriteIdByName("icon_gem01");
        diamond.transform.position = sprite.transform.position;
        diamond.transform.SetLocalPositionZ(-4);
        disappearBuffer.Put(sprite.gameObject);
        AppearedBufferRemove(sprite.gameObject);
        sprite.DisAppear();
        diamondList.Add(diamond);
    }
    public IEnumerator MoveDiamond()
    {
        #region 改1秒延时
        
        // After 1 s every diamond moves to the bag, only the last one shaking it; the fall follows
        // 1.5 s later.
        yield return new WaitForSeconds(1.0f);
        #endregion
        GameObject obj = null;
        bool bShakeJN = false;
        for (int i = 0; i < diamondList.Count; ++i)
        {
            if (i == diamondList.Count - 1)
            {
                bShakeJN = true;
            }
            MoveToJN(diamondList[i], bShakeJN, PropBaseDataClass.PropID.gemStone);
        }
        diamondList.Clear();
        Invoke("StartDownSprites", 1.5f);
    }
    #endregion
    /// <summary>
    /// Nutrient items waiting for MoveYangeFen.
    /// </summary>
    List<GameObject> yangfenList = new List<GameObject>();
    /// <param name="fromRowCol">From row col.</param>
    public void ChangeSpriteToYangfen(Vector3 fromPos, Vector2 fromRowCol)
    {
        // fromRowCol holds row in x and column in y; an empty cell does nothing.
        GameObject before = appearBuffer.GetObj((int)fromRowCol.x, (int)fromRowCol.y);
        if (before == null)
        {
            return;
        }
        
        GameObject yangfen = BoxManage.Instance.CreateBoxItem();
        yangfen.GetComponent<BoxItem>().SetNum(1);
        yangfen.GetComponent<tk2dSprite>().spriteId
            = yangfen.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Nutrient_0");
        yangfen.transform.position = before.transform.position;
        yangfen.transform.SetLocalPositionZ(-4);
        disappearBuffer.Put(before);
        AppearedBufferRemove(before);
        
        // tween动画，压扁消失
        before.GetComponent<VTSprite>().DisAppear();
        yangfenList.Add(yangfen);
    }
    
    public IEnumerator MoveYangeFen()
    {
        #region 改1秒延时
        
        // Same timing as MoveDiamond, adding nutrient items instead of gems.
        yield return new WaitForSeconds(1.0f);
        #endregion
        GameObject obj = null;
        bool bShakeJN = false;
        for (int i = 0; i < yangfenList.Count; ++i)
        {
			if (i == yangfenList.Count - 1) {
				bShakeJN = true;
			}
            MoveToJN(yangfenList[i], bShakeJN, PropBaseDataClass.PropID.FanqieYF);
        }
        yangfenList.Clear();
        Invoke("StartDownSprites", 1.5f);
    }
	//移动到金囊
	void MoveToJN(GameObject obj, bool bShakeJN, PropBaseDataClass.PropID type)
	{
		// Scales the item to zero over 1.5 s while moving it to the bag in 1 s; on arrival it adds
		// the item, shakes the bag if asked, and destroys the item.
		Vector3 pos = jinnang.Instance.gameObject.transform.GetPositionBySetZ(-10f);
		Vector3 mapPosInScreen = TreasureBox.GetDisplayPos(obj.transform.position, pos);
        obj.transform.DOScale(Vector3.zero, 1.5f);

		obj.transform.DOMove(pos, 1f).onComplete = () => 
		{
			if (bShakeJN) {
				JInnangManage.Instance.ShakeJN ();	
			}
			
			JInnangManage.Instance.Add(type);
			
			obj.transform.parent = jinnang.Instance.gameObject.transform;
			obj.SetActive (false);
			BoxManage.Instance.DestroyBoxItem (obj.transform);
		};
	}
	#region 分数转换
	
	/// <summary>
	/// 显示并添加分数
	/// </summary>
	public IEnumerator DspNum( Vector3 pos, LevelMapType type, bool bByFactor = false, float delay = 0.5f) {
        #region delay 0.0 --> 0.5
        
        // Waits, then shows and adds the type's score, multiplied by the score factor when
        // bByFactor is set.
        yield return new WaitForSeconds(delay);
        #endregion

        //获取当前触击板元素所对应的分数
		int scoreNum = GetScoreByType (type);

        if (bByFactor)
        {
            JumpNumManage.Instance.DisplayNum((int)(scoreNum * ScoreManage.Instance.scoreFactor), pos);
            ScoreManage.Instance.AddScore((int)(scoreNum * ScoreManage.Instance.scoreFactor), 1.2f);
        }else
        {
            JumpNumManage.Instance.DisplayNum(scoreNum, pos);
            ScoreManage.Instance.AddScore(scoreNum, 1.2f);
        }
	}

    /// <summary>
    /// 获取消除的分数
    /// </summary>
    /// <param name="type">Sprite type.</param>
    int GetScoreByType(LevelMapType type) {
        // SkillBomb scores as the chain type, and non-vegetable types score 0; the value depends
        // on the current chain length.
        if (type == LevelMapType.SkillBomb)
        {
            type = firstType;
        }

        if (!IsVegetablesData((int)type)) {
            return 0;
        }
        
        int scoreNum = LevelMapData.Instance.CreateScoreByLine (touchList.Count, type);

		return scoreNum;
    }

    private int GetTouchPanScore()
    {
        // Sums the scores of objects under active panels, leaving out stone boxes and chain
        // members.
        int scoreNum = 0;
        int row = 0;
        int col = 0;
        foreach (var item in this.touchPanMap)
        {
            row = (int)item.Key.x;
            col = (int)item.Key.y;
            if (IsStoneBox(row, col))
            {
                continue;
            }
            if (item.Value.gameObject.activeSelf)
            {
                GameObject obj = appearBuffer.GetObj(row, col);
                if (obj != null && !touchList.Contains(obj))
                {
                    scoreNum += GetScoreByType(obj.GetComponent<VTSprite>().Type);
                }
            }
        }
        return scoreNum;
    }

	#endregion
    /// <summary>
    /// Gets the tool bomb count.
    /// 获取工具炸弹的总数
    /// </summary>
    /// <returns>The tool bomb count.</returns>
    public int GetToolBombCount()
    {
        // Counts board objects currently in the ToolBomb state.
        int count = 0;
        for (int i = 0; i < rowNum; ++i)
        {
            for (int j = 0; j < colNum; ++j)
            {
                GameObject obj = appearBuffer.IsHave(i, j);
                if (obj != null && obj.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.ToolBomb)
                {
                    count ++;
                }
            }
        }
        return count;
    }

}
