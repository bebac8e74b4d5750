/*
 * Counts items collected during a level, shows the running total as a badge and lays the items out
 * in four board slots when the board is opened. Add increments one counter per prop ID, recomputes
 * _count and redraws the badge digits. Opening the board locks the sprites and the buttons, then
 * DisplayJinang rebuilds numList in a fixed index order and fills slots for nonzero counts.
 * AddPiecesToBag reads that same list to credit the bag, so it reflects the state as of the last
 * display. The eight seed counters share a single slot that shows their total.
 */
#region using

using UnityEngine;
using System.Collections.Generic;

#endregion

public class JInnangManage : MonoBehaviour
{
    #region Variables

    #region Static variables

    // Reference to the single instance of this class
    private static JInnangManage inst;

    #endregion

    #region Public variables

    /// <summary>
    /// Parent object of the board, shown by JinnangButtonPress and hidden by CloseButtonPress.
    /// </summary>
    public GameObject DisplayBoard;
    public tk2dSprite  piece01;
    public tk2dSprite  piece02;
    public tk2dSprite  piece03;
    public tk2dSprite  piece04;
    /// <summary>
    /// Each slot has an icon, an "x" sprite and two digit sprites: num01 holds the tens digit, or
    /// the only digit for values under 10, and num02 holds the units digit.
    /// </summary>
    public tk2dSprite  piece01_x; // exp: n32
    public tk2dSprite  piece01_num01;
    public tk2dSprite  piece01_num02;
    public tk2dSprite  piece02_x; // exp: n32
    public tk2dSprite  piece02_num01;
    public tk2dSprite  piece02_num02;
    public tk2dSprite  piece03_x; // exp: n32
    public tk2dSprite  piece03_num01;
    public tk2dSprite  piece03_num02;
    public tk2dSprite  piece04_x; // exp: n32
    public tk2dSprite  piece04_num01;
    public tk2dSprite  piece04_num02;


    #endregion

    #region Private variables

    //种子数量
    int numFanqie;

    int numTudou;

    int numLoubo;

    int numYangcong;

    int numMogu;

    int numWandou;

    int numQiezi;

    int numLajiao;

    //其他道具
    int numBomb;

    int numRadar;

    int numExchange;

    int numAddStep;
	
	int numTorch;
		
	int numFakeCoin01;

    int numGemStone;

    /// <summary>
    /// Snapshot of the counters in a fixed order (indices 0–7 seeds, then 8–14). ToPropID(int) and
    /// SetPieceData rely on the same order, so any new counter must be added at the same index in
    /// all three.
    /// </summary>
    List<int> numList = new List<int>();

    //施肥
    tk2dSprite pieceYangFen;

    /// <summary>
    /// The slot chosen for the combined seed display. It is picked once and then kept across
    /// openings.
    /// </summary>
    tk2dSprite pieceYangFen_x;

    tk2dSprite pieceYangFen_num01;

    tk2dSprite pieceYangFen_num02;

    #endregion

    #endregion

    #region Event

    #region Delegates

    public delegate void OpenCloseEvent();

    public delegate void TeachDelegate();

    #endregion

    #region Events

    public event TeachDelegate Teach50Event;

    public event TeachDelegate Teach51Event;

    public event OpenCloseEvent OpenEvent;

    public event OpenCloseEvent CloseEvent;

    #endregion

    #endregion

    #region Constructors

    // Private constructor to prevent instances except for the single static instance
    private JInnangManage()
    {
        // Stores this component as the static instance, which Instance returns. Until then,
        // Instance returns null.
        inst = this;
    }

    #endregion

    #region Properties

    // Public access to the single static instance of the class.  
    //If the instance does not already exist creare it, then return the instance.
    public static JInnangManage Instance
    {
        get
        {
            return inst;
        }
    }

    #endregion

    #region Functions

    #region MonoBehaviour Functions

    // Use this for initialization
    private void Start () {
		// Both badge digits start hidden. Reset then clears the count, and UpdateSprite returns
		// early when the count is zero.
		_num[0].gameObject.SetActive(false);
		_num[1].gameObject.SetActive(false);
        Reset();
    }
	
    #endregion

    void JinnangButtonPress () {
		// The board opens only when SpriteManage.blnLook() is false, and opening it also disables
		// the tools and pause buttons.
		if(!SpriteManage.Instance.blnLook()){
			DisplayBoard.SetActive(true);
			SpriteManage.Instance.Lock();
			ToolsManage.Instance.DisableToolsButton();
			PauseButton.Instance.DisanblePauseButton();
			DisplayJinang();
		} 
		
        // 事件
        if (this.OpenEvent != null) {
            // Raised even when the board did not open.
            this.OpenEvent();
        }
	} 
	
	// 关闭按钮立刻响应
	void CloseButtonPress () {
		// Reverses every step of opening, then plays the cancel sound and raises CloseEvent.
		DisplayBoard.SetActive(false);
		SpriteManage.Instance.UnLock();
		ToolsManage.Instance.EnableToolsButton();
		PauseButton.Instance.EnablePauseButton();
        SoundManage.Instance.PlaySound("U_cancelS1");

        // 事件
        if (this.CloseEvent != null) {
            this.CloseEvent();
        }
	}
	
	// 显示一次锦囊
	void DisplayJinang () {
		// Every slot and its digit sprites are hidden first, so each display starts from four
		// empty slots.
		piece01.gameObject.SetActive(false);
		piece02.gameObject.SetActive(false);
		piece03.gameObject.SetActive(false);
		piece04.gameObject.SetActive(false);
		
		piece01_x.gameObject.SetActive(false);
		piece01_num01.gameObject.SetActive(false);
		piece01_num02.gameObject.SetActive(false);
		piece02_x.gameObject.SetActive(false);
		piece02_num01.gameObject.SetActive(false);
		piece02_num02.gameObject.SetActive(false);
		piece03_x.gameObject.SetActive(false);
		piece03_num01.gameObject.SetActive(false);
		piece03_num02.gameObject.SetActive(false);
		piece04_x.gameObject.SetActive(false);
		piece04_num01.gameObject.SetActive(false);
		piece04_num02.gameObject.SetActive(false);
		
        //根据获得的道具刷新到锦囊中
        this.numList.Clear();
        // Copies the current counters, so numList is only refreshed here.
        this.numList.Add(this.numFanqie);
        this.numList.Add(this.numTudou);
        this.numList.Add(this.numLoubo);
        this.numList.Add(this.numYangcong);
        this.numList.Add(this.numMogu);
        this.numList.Add(this.numWandou);
        this.numList.Add(this.numQiezi);
        this.numList.Add(this.numLajiao);
        this.numList.Add(this.numBomb);
        this.numList.Add(this.numRadar);
        this.numList.Add(this.numExchange);
        this.numList.Add(this.numAddStep);
        this.numList.Add(this.numTorch);
        this.numList.Add(this.numFakeCoin01);
        this.numList.Add(this.numGemStone);

		// Zero counts get no slot. Because items fill slots in list order and there are four
		// slots, a fifth nonzero entry finds no free slot and is not shown.
		for (int count = 0; count < this.numList.Count; count ++) {
            if (this.numList[count] > 0) {
                SetPieceData(count, this.numList[count]);
            }
        }
    }

    // 将道具放入背包
    public void AddPiecesToBag() {
        // Uses numList as last built by DisplayJinang. Counters added after the last display are
        // not included.
        for (int i = 0; i < this.numList.Count; i++ ) {
            if (this.numList[i] > 0) {

                BagControls.updateBagData(ToPropID(i), numList[i]);
            }
        }
    }

    // type = index to id
    PropBaseDataClass.PropID ToPropID(int type) {
        // Maps indices 0–12 only; any other index returns PropID.NULL.
        PropBaseDataClass.PropID ppid = PropBaseDataClass.PropID.NULL;
        switch (type) {
            case 0:
                ppid = PropBaseDataClass.PropID.FanqieYF;
                break;
            case 1:
                ppid = PropBaseDataClass.PropID.TudouYF;
                break;
            case 2:
                ppid = PropBaseDataClass.PropID.LuoboYF;
                break;
            case 3:
                ppid = PropBaseDataClass.PropID.YangcongYF;
                break;
            case 4:
                ppid = PropBaseDataClass.PropID.MoguYF;
                break;
            case 5:
                ppid = PropBaseDataClass.PropID.WandouYF;
                break;
            case 6:
                ppid = PropBaseDataClass.PropID.QieziYF;
                break;
            case 7:
                ppid = PropBaseDataClass.PropID.LajiaoYF;
                break;
            case 8:
                ppid = PropBaseDataClass.PropID.bombSP;
                break;
            case 9:
                ppid = PropBaseDataClass.PropID.raderSP;
                break;
            case 10:
                ppid = PropBaseDataClass.PropID.changePositionSP;
                break;
            case 11:
                ppid = PropBaseDataClass.PropID.stepNumSP;
                break;
            case 12:
                ppid = PropBaseDataClass.PropID.torchSP;
                break;
        }
        return ppid;
    }

    // name = texture name string to id
    PropBaseDataClass.PropID ToPropID(string name) {
        // The reverse of SetPieceData's sprite names. All seed entries share "UI_Nutrient_0",
        // which maps to allYf.
        PropBaseDataClass.PropID ppid = PropBaseDataClass.PropID.NULL;
        switch (name) {
            case "UI_Nutrient_0":
                ppid = PropBaseDataClass.PropID.allYf;
                break;
            case "UI_Fragment_n06":
                ppid = PropBaseDataClass.PropID.bombSP;
                break;
            case "UI_Fragment_n05":
                ppid = PropBaseDataClass.PropID.raderSP;
                break;
            case "UI_Fragment_n11":
                ppid = PropBaseDataClass.PropID.changePositionSP;
                break;
            case "UI_Fragment_n12":
                ppid = PropBaseDataClass.PropID.stepNumSP;
                break;
            case "UI_Fragment_n13":
                ppid = PropBaseDataClass.PropID.torchSP;
                break;
            case "FakeCoin01":
                ppid = PropBaseDataClass.PropID.fakeCoin;
                break;
        }
        return ppid;
    }
	
	void SetPieceData(int type, int num){
		switch(type){
		// Cases 0–7 all use the shared nutrient sprite, so the seeds collapse into one slot. Index
		// 14 has no case and gets no slot.
		case 0:
			SetPiceIDName("UI_Nutrient_0", num);
			break;
		case 1:
			SetPiceIDName("UI_Nutrient_0", num);
			break;
		case 2:
			SetPiceIDName("UI_Nutrient_0", num);
			break;
		case 3:
			SetPiceIDName("UI_Nutrient_0", num);
			break;
		case 4:
			SetPiceIDName("UI_Nutrient_0", num);
			break;
		case 5:
			SetPiceIDName("UI_Nutrient_0", num);
			break;
		case 6:
			SetPiceIDName("UI_Nutrient_0", num);
			break;
		case 7:
			SetPiceIDName("UI_Nutrient_0", num);
			break;
		case 8:
			SetPiceIDName("UI_Fragment_n06", num);
			break;
		case 9:
			SetPiceIDName("UI_Fragment_n05", num);
			break;
		case 10:
			SetPiceIDName("UI_Fragment_n11", num);
			break;
		case 11:
			SetPiceIDName("UI_Fragment_n12", num);
			break;
		case 12:
			SetPiceIDName("UI_Fragment_n13", num);
			break;
		case 13:
			SetPiceIDName("FakeCoin01", num);
			break;
		}
	}

    // 为已经有的显示图替换成为单一的操作
    void RepalceTargetWithSingleBagShowControl(Transform target, string name, int num) {
        // The "prop" child is created once per slot and reused on later openings, so only its data
        // is refreshed.
        Transform s = target.Find("prop");

        if (s == null) {
            GameObject tempObj = Instantiate(Resources.Load("Bag/Single_Nutrient_show")) as GameObject;
            s = tempObj.transform;
            s.name = "prop";
            s.parent = target;

            // The overlay sits at a fixed local offset and replaces the slot's own image, which is
            // hidden by disabling its MeshRenderer.
            s.localPosition = new Vector3(252f, -192.7f, -1f);
            // 原来的图消失
            target.GetComponent<MeshRenderer>().enabled = false;

            s.Find("*").gameObject.SetActive(false);
            s.Find("+").gameObject.SetActive(false);
            s.Find("NumForThree_HighToLow").gameObject.SetActive(false);
            s.GetComponent<SingleBagShowControl>()._icon.GetComponent<tk2dSprite>().scale = Vector3.one;
        }

        // The count and prop ID are pushed to the overlay on every call, whether or not it was
        // just created.
        s.GetComponent<SingleBagShowControl>().setSingleBagData(ToPropID(name), num, 1);
    }
	
	void SetPieceYangFen(){
		// Takes the first hidden slot. Because the seed indices come first in numList, all slots
		// are still hidden when this runs during DisplayJinang, so piece01 is chosen.
		if(!piece01.gameObject.activeSelf){
			pieceYangFen = piece01;
            this.pieceYangFen_x = piece01_x;
            this.pieceYangFen_num01 = piece01_num01;
            this.pieceYangFen_num02 = piece01_num02;
		}
		else if (!piece02.gameObject.activeSelf){
			pieceYangFen = piece02;
            this.pieceYangFen_x = piece02_x;
            this.pieceYangFen_num01 = piece02_num01;
            this.pieceYangFen_num02 = piece02_num02;
		}
		else if (!piece03.gameObject.activeSelf){
			pieceYangFen = piece03;
            this.pieceYangFen_x = piece03_x;
            this.pieceYangFen_num01 = piece03_num01;
            this.pieceYangFen_num02 = piece03_num02;
		}
		else if (!piece04.gameObject.activeSelf){
			pieceYangFen = piece04;
            this.pieceYangFen_x = piece04_x;
            this.pieceYangFen_num01 = piece04_num01;
            this.pieceYangFen_num02 = piece04_num02;
		}
	}
	
	void SetPiceIDName(string name, int num){
        // Seed entries always go to the cached shared slot and show GetTotalYF instead of num.
        // Repeated seed calls just rewrite the same slot.
        if (name == "UI_Nutrient_0") {
            if (pieceYangFen == null) {
                SetPieceYangFen();
            }

            pieceYangFen.gameObject.SetActive(true);
            pieceYangFen.spriteId = piece01.GetSpriteIdByName(name);

            pieceYangFen_x.gameObject.SetActive(true);
            SetNum(GetTotalYF(), this.pieceYangFen_num01, this.pieceYangFen_num02);

            RepalceTargetWithSingleBagShowControl(pieceYangFen.transform, name, num);
            return;
        }
		else if(!piece01.gameObject.activeSelf){
			piece01.gameObject.SetActive(true);
			piece01.spriteId = piece01.GetSpriteIdByName(name);
			
			piece01_x.gameObject.SetActive(true);
			SetNum(num, piece01_num01, piece01_num02);

            RepalceTargetWithSingleBagShowControl(piece01.transform, name, num);
		}
		else if(!piece02.gameObject.activeSelf){
			piece02.gameObject.SetActive(true);
			piece02.spriteId = piece02.GetSpriteIdByName(name);
			
			piece02_x.gameObject.SetActive(true);
			SetNum(num, piece02_num01, piece02_num02);

            RepalceTargetWithSingleBagShowControl(piece02.transform, name, num);
		}
		else if(!piece03.gameObject.activeSelf){
			piece03.gameObject.SetActive(true);
			piece03.spriteId = piece03.GetSpriteIdByName(name);
			
			piece03_x.gameObject.SetActive(true);
			SetNum(num, piece03_num01, piece03_num02);

            RepalceTargetWithSingleBagShowControl(piece03.transform, name, num);
		}
		else if(!piece04.gameObject.activeSelf){
			piece04.gameObject.SetActive(true);
			piece04.spriteId = piece04.GetSpriteIdByName(name);
			
			piece04_x.gameObject.SetActive(true);
			SetNum(num, piece04_num01, piece04_num02);

            RepalceTargetWithSingleBagShowControl(piece04.transform, name, num);
		}
	}

    // 因为还没 传递种子的具体类型总数
    public int GetTotalYF() {
        // Example: 2 of one seed and 3 of another return 5.
        return this.numFanqie
        + this.numTudou
            + this.numLoubo
            + this.numYangcong
                + this.numMogu
            + this.numWandou
                + this.numQiezi
                    + this.numLajiao;
    }

    public int GetFanqieYF() {
        return this.numFanqie;
    }

    public int GetTudouYF() {
        return this.numTudou;
    }

    public int GetLouboYF() {
        return this.numLoubo;
    }

    public int GetYangcongYF() {
        return this.numYangcong;
    }

    public int GetMoguYF() {
        return this.numMogu;
    }

    public int GetWandouYF() {
        return this.numWandou;
    }

    public int GetQieziYF() {
        return this.numQiezi;
    }

    public int GetLajiaoYF() {
        return this.numLajiao;
    }

    public int GetBombPiece() {
        return this.numBomb;
    }

    public int GetRadarPiece() {
        return this.numRadar;
    }

    public int GetExchangePiece() {
        return this.numExchange;
    }

    public int GetAddStepPiece() {
        return this.numAddStep;
    }
	
	public int GetTorchPiece() {
		return this.numTorch;
	}

	public int GetFakeCoin01() {
		return this.numFakeCoin01;
	}

    public int GetGemStone() {
        return this.numGemStone;
    }


    // 新增一个道具到现在的锦囊中
    public void Add(PropBaseDataClass.PropID type) {
		// Unlisted prop IDs change no counter but still trigger the recount and redraw below.
		switch(type){
            case PropBaseDataClass.PropID.gemStone:
                this.numGemStone ++;
                break;
			case PropBaseDataClass.PropID.FanqieYF:
				this.numFanqie ++;
				break;
			case PropBaseDataClass.PropID.TudouYF:
				this.numTudou ++;
				break;
			case PropBaseDataClass.PropID.LuoboYF:
				this.numLoubo ++;
				break;
			case PropBaseDataClass.PropID.YangcongYF:
				this.numYangcong ++;
				break;
			case PropBaseDataClass.PropID.MoguYF:
				this.numMogu ++;
				break;
			case PropBaseDataClass.PropID.WandouYF:
				this.numWandou ++;
				break;
			case PropBaseDataClass.PropID.QieziYF:
				this.numQiezi ++;
				break;
			case PropBaseDataClass.PropID.LajiaoYF:
				this.numLajiao ++;
				break;
			case PropBaseDataClass.PropID.bombSP:
				this.numBomb ++;
				break;
			case PropBaseDataClass.PropID.raderSP:
				this.numRadar ++;
				break;
			case PropBaseDataClass.PropID.changePositionSP:
				this.numExchange ++;
				break;
			case PropBaseDataClass.PropID.stepNumSP:
				this.numAddStep ++;
				break;
			case PropBaseDataClass.PropID.torchSP:
				this.numTorch ++;
				break;
			case PropBaseDataClass.PropID.fakeCoin:
				this.numFakeCoin01 ++;
				break;
		}
        // The badge total is recomputed from the counters on every Add instead of being
        // incremented.
        this._count = this.numFanqie +
            this.numTudou +
            this.numLoubo +
            this.numYangcong +
            this.numMogu +
            this.numWandou +
            this.numQiezi +
            this.numLajiao +
            this.numBomb +
            this.numRadar +
            this.numExchange +
            this.numAddStep +
            this.numFakeCoin01 +
            this.numGemStone;

        this.UpdateSprite();
	}


    /// <summary>
    /// Badge digits: index 0 shows the tens digit, or the only digit, and index 1 shows the units
    /// digit.
    /// </summary>
    [SerializeField]
    private tk2dSprite[] _num;

    /// <summary>
    /// Digit sprite names are this prefix followed by the digit value.
    /// </summary>
    private const string SPRITE_SYMBOL = "play_num_6";
	
	private int _count = 0;

    // 动态刷新锦囊的数量图片
	public void UpdateSprite () {
        // A zero count returns at once and leaves the digits as they are.
        if (this._count == 0) {
            return;
        }

        //显示锦囊尖上数量
        if (_count < 10) { //个位
            // Single digit: only _num[0] is shown, anchored further right at 185 pixels.
            _num[0].gameObject.SetActive(true);
            _num[1].gameObject.SetActive(false);
            this._num[0].gameObject.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(185f, -150f);

			_num[0].SetSprite(SPRITE_SYMBOL + (_count % 10));
            
        } else if (_count >= 10 && _count < 100) { //十位
            // Example: a count of 23 shows "2" on _num[0], which shifts left to 170 pixels, and
            // "3" on _num[1]. Counts of 100 or more hit no branch, so the badge keeps its previous
            // digits.
            _num[0].gameObject.SetActive(true);
            _num[1].gameObject.SetActive(true);
            this._num[0].gameObject.GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2(170f, -150f);

            _num[1].SetSprite(SPRITE_SYMBOL + (_count % 10));
            _num[0].SetSprite(SPRITE_SYMBOL + (_count / 10));
            
        }
	}

	public void ShakeJN(){
		// Passes the call to the jinnang singleton's Shake.
		jinnang.Instance.Shake();
	}

    void SetNum(int num, tk2dSprite num01, tk2dSprite num02) {
        // Values outside 0–99 leave the digits untouched. Example: 7 shows "7" on num01 only,
        // while 23 shows "2" on num01 and "3" on num02.
        if (num >= 0 && num <= 99) {
            int firstNum = num / 10;
            int secondNum = num % 10;

            if (firstNum > 0) {
                // 十位数
                num01.gameObject.SetActive(true);
                num01.spriteId = num01.GetSpriteIdByName("num_n04_n" + firstNum);

                // 个位数
                num02.gameObject.SetActive(true);
                num02.spriteId = num02.GetSpriteIdByName("num_n04_n" + secondNum);
            } else {
                // 个位数
                num01.gameObject.SetActive(true);
                num01.spriteId = num01.GetSpriteIdByName("num_n04_n" + secondNum);
            }
        }
    }

    public void Reset() {
        // Clears the total. The UpdateSprite call then returns early because the count is zero.
        _count = 0;
        UpdateSprite();
    }


    #endregion
}
