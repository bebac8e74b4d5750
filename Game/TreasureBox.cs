/*
 * Runs one treasure box on the board. SetData copies its Box record into a type, a seal count, a
 * sprite and a table of cumulative drop thresholds. RemoveSeal peels one seal per call. When the
 * count reaches zero, RemoveSeal opens the box: it rolls one nutrient or prop-fragment drop and
 * also prepares a level target piece and a fake coin if the data calls for them. Each prepared
 * item is created hidden under the box, then after boxOpenTime it is unparented and tweened with
 * DOTween through a waypoint to the target bar or the jinnang bag, staggered by the shared numMove
 * counter, before the box deactivates itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class TreasureBox : MonoBehaviour
{
	/// <summary>
	/// Null until SetData runs; OnEnable and OnDisable pick edge effects from this, so a box
	/// enabled with the Null type shows no gold or silver edge.
	/// </summary>
	private BoxType boxType = BoxType.Null;

	/// <summary>
	/// The thirteen ...Prob fields first hold each drop's raw weight from index 0 of its boxData
	/// pair, then after Calc each holds the running total up to and including itself, forming
	/// ascending upper bounds that SelectYFObj tests in this order.
	/// </summary>
	private int fanqieProb;

	private int tudouProb;

	private int luoboProb;

	private int yangcongProb;

	private int moguProb;

	private int wandouProb;

	private int qieziProb;

	private int lajiaoProb;

	private int radaProb;

	private int bombProb;

	private int exchangeProb;

	private int addStepProb;

	private int torchProb;

	private GameObject targetReceived;
	private GameObject fakeCoinReceived;
	private GameObject yangfenReceived;

	/// <summary>
	/// Tween timings in seconds: rise to the waypoint, pause there, fly to the destination, and the
	/// wait after opening before anything leaves the box.
	/// </summary>
	private float outBoxTime = 1;
	private float goTargetTime = 0.5f;
	private float displayTime = 0.75f;
	private float boxOpenTime = 1;

	/// <summary>
	/// Local offsets handed to BoxItem.SetNumsPosition for each item's number label; fragment drops
	/// use posForDaojuPiece instead of posForYangfen.
	/// </summary>
	private Vector3 posForCoin = new Vector3(0,15,-1);
	private Vector3 posForTarget = new Vector3(0,15,-1);
	private Vector3 posForYangfen = new Vector3(-10,25,-1);
	private Vector3 posForDaojuPiece = new Vector3(0,0,-1);

	/// <summary>
	/// Drives both the sprite choice and RemoveSeal; zero means the box is open.
	/// </summary>
	private int sealNum = 0;//宝箱封印个数

	public Box boxData;

	/// <summary>
	/// Divisor for GetDisplayPos: the waypoint lies 1/displayPathPercent of the way from start to
	/// destination. Static, so every box shares it.
	/// </summary>
	public static float displayPathPercent = 3;
	/// <summary>
	/// 获取宝箱贴图id
	/// </summary>
	/// <returns>The box sprite identifier.</returns>
	/// <param name="boxType">Box type.</param>
	/// <param name="sealNum">Seal number.</param>
	private int GetBoxSpriteId(BoxType boxType,int sealNum)
	{
		// Stays 0 when no case matches, for example a seal count above 3 or an unknown type, and 0
		// is then used as the sprite id.
		int spriteId = 0;
		switch(boxType)
		{
		// Gold and silver boxes pick a sprite per remaining seal count 0 to 3; stone uses one
		// sprite whatever its seals.
		case BoxType.Gold:
			if(sealNum == 0)
			{
				spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Holder_Gold04");
			}
			else if(sealNum == 1)
			{
				spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Holder_Gold03");
			}
			else if(sealNum == 2)
			{
				spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Holder_Gold02");
			}
			else if(sealNum == 3)
			{
				spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Holder_Gold05");
			}
			break;
		case BoxType.Slive:
			if(sealNum == 0)
			{
				spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Holder_silver04");
			}
			else if(sealNum == 1)
			{
				spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Holder_silver03");
			}
			else if(sealNum == 2)
			{
				spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Holder_silver02");
			}
			else if(sealNum == 3)
			{
				spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Holder_silver05");
			}
			break;
		case BoxType.Stone:
			spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName("box05");
			break;
		default:
			Debug.LogWarning("type error "+boxType);
			break;
		}
		return spriteId;
	}

	/// <summary>
	/// 设置宝箱种类
	/// </summary>
	/// <param name="boxType">Box type.</param>
	/// <param name="sealNum">Seal number.</param>
	private void SetBoxType(BoxType boxType,int sealNum)
	{
		// Type and seals are stored before the sprite is chosen because GetBoxSpriteId is fed
		// these fields; the object is renamed, e.g. "Box_Gold".
		this.boxType = boxType;
		this.sealNum = sealNum;
		gameObject.GetComponent<tk2dSprite>().spriteId = GetBoxSpriteId(this.boxType,this.sealNum);
		name = "Box_"+boxType.ToString();
	}
	
	/// <summary>
	/// 设置假币
	/// </summary>
	/// <param name="type">Type.</param>
	private void SetFakeCoin(FakeCoinType type)
	{
		// FakeCoinType.NULL means no coin; fakeCoinReceived then keeps its previous value, which
		// GetFakeCoin checks to decide whether to count a move.
		if(type != FakeCoinType.NULL)
		{
			fakeCoinReceived = BoxManage.Instance.CreateBoxItem();
			fakeCoinReceived.GetComponent<BoxItem>().SetNumsPosition(posForCoin);
			fakeCoinReceived.GetComponent<BoxItem>().SetNum(1);
			fakeCoinReceived.transform.parent = transform;
			fakeCoinReceived.transform.localPosition = new Vector3(0,0,-10);
			// The enum name serves as both sprite name and object name; ConvertNameToType later
			// maps the object name (e.g. "FakeCoin01") back to a prop id, so these names must stay
			// in step.
			fakeCoinReceived.GetComponent<tk2dSprite>().spriteId = fakeCoinReceived.GetComponent<tk2dSprite>().GetSpriteIdByName(type.ToString());
			fakeCoinReceived.name = type.ToString();
			fakeCoinReceived.SetActive(false);
		}
	}

	/// <summary>
	/// 计算随机值范围
	/// </summary>
	private void Calc()
	{
		// Turns weights into cumulative bounds in the fixed order fanqie to torch. Example:
		// weights fanqie 10, tudou 20, luobo 5 give bounds 10, 30, 35, and a roll of 25 lands in
		// (10,30] and picks tudou. It must run once per load of weights, since a second run would
		// add the totals again.
		tudouProb = tudouProb + fanqieProb;

		luoboProb = luoboProb + tudouProb;

		yangcongProb = yangcongProb + luoboProb;
		
		moguProb = moguProb + yangcongProb;
		
		wandouProb = wandouProb + moguProb;

		qieziProb = qieziProb + wandouProb;

		lajiaoProb = lajiaoProb + qieziProb;

		radaProb = radaProb + lajiaoProb;

		bombProb = bombProb + radaProb;

		exchangeProb = exchangeProb + bombProb;
		
		addStepProb = addStepProb + exchangeProb;
		
		torchProb = torchProb + addStepProb;
	}

	/// <summary>
	/// Must run before the box is opened: it sets type, seals and sprite, loads each drop's weight
	/// from index 0 of its boxData pair (index 1, the count, is read later in SelectYFObj), then
	/// builds the cumulative bounds.
	/// </summary>
	public void SetData()
	{
		SetBoxType(boxData.boxType,boxData.sealNum);

		fanqieProb = boxData.fanqieYFProb[0];
		
		tudouProb = boxData.tudouYFProb[0];
		
		luoboProb = boxData.luoboYFProb[0];
		
		yangcongProb = boxData.yangcongYFProb[0];

		moguProb = boxData.moguYFProb[0];
		
		wandouProb = boxData.wandouYFProb[0];
		
		qieziProb = boxData.qieziYFProb[0];
		
		lajiaoProb = boxData.lajiaoYFProb[0];
		
		radaProb = boxData.radaPieceProb[0];
		
		bombProb = boxData.bombPieceProb[0];
		
		exchangeProb = boxData.exchangePieceProb[0];
		
		addStepProb = boxData.addStepPieceProb[0];
		
		torchProb = boxData.torchPieceProb[0];
		
		Calc();
	}


	/// <summary>
	/// Counted up during GetMoveObjs to size DelaySpriteDownTime, then reset to 0 in MoveObjs and
	/// counted again as each item launches, serving as the stagger index.
	/// </summary>
	private int numMove = 0;//发生move的次数

	private static Dictionary<string,int> ho;

	public void OnDestroy()
	{
		// DOTween.Clear kills and clears every DOTween tween, not only those started by this box.
		DOTween.Clear();
	}
	private void OnEnable()
	{
		// Starts the edge glow for gold or silver, and gold also runs the golden-box teaching
		// check; stone and Null boxes get nothing.
		if (boxType == BoxType.Gold)
		{
			EffectManage.Instance.PlayBoxEdgeGoldEffect(transform.position);
			TeachManage.Instance.CheckAndPlayTeach(TeachType.itemShow_goldenBox.ToString());
		}
		else if (boxType == BoxType.Slive)
		{
			EffectManage.Instance.PlayBoxEdgeSliverEffect(transform.position);
		}
	}
	private void OnDisable()
	{
		// Stops the matching glow only while the effect manager's object is still active.
		if (boxType == BoxType.Gold && EffectManage.Instance.gameObject.activeSelf)
		{
			EffectManage.Instance.StopBoxEdgeGoldEffect(transform.position);
		}
		else if (boxType == BoxType.Slive && EffectManage.Instance.gameObject.activeSelf)
		{
			EffectManage.Instance.StopBoxEdgeSliverEffect(transform.position);
		}
	}
	private GameObject SelectYFObj(ref int count)
	{
		// Unity's integer Random.Range excludes its upper bound, so the roll is 1 to 99.
		int prob = Random.Range(1,100);
		// Every drop starts as a nutrient with the "UI_Nutrient_0" sprite; the fragment branches
		// below replace the sprite and the label position.
		yangfenReceived = BoxManage.Instance.CreateBoxItem();
		yangfenReceived.transform.parent = transform;
		yangfenReceived.GetComponent<tk2dSprite>().spriteId = yangfenReceived.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Nutrient_0");
		yangfenReceived.GetComponent<BoxItem>().SetNumsPosition(posForYangfen);
		// Each branch tests the half-open range (previous bound, own bound], so a zero weight
		// gives an empty range. The chosen branch reports an analytics id, names the item and
		// reads count from index 1 of the data pair.
		if(0 < prob && prob<=fanqieProb)
		{
			CreateBuriedPoint(0);
			yangfenReceived.name = "fanqie_yangfen";
			count = boxData.fanqieYFProb[1];

		}
		else if(fanqieProb < prob && prob<=tudouProb)
		{
			CreateBuriedPoint(1);
			yangfenReceived.name = "tudou_yangfen";
			count = boxData.tudouYFProb[1];
		}
		else if(tudouProb < prob && prob<=luoboProb)
		{
			CreateBuriedPoint(3);
			yangfenReceived.name = "loubo_yangfen";
			count = boxData.luoboYFProb[1];
		}
		else if(luoboProb < prob && prob<=yangcongProb)
		{
			CreateBuriedPoint(2);
			yangfenReceived.name = "yangcong_yangfen";
			count = boxData.yangcongYFProb[1];
		}
		else if(yangcongProb < prob && prob<=moguProb)
		{
			CreateBuriedPoint(5);
			yangfenReceived.name = "mogu_yangfen";
			count = boxData.moguYFProb[1];
		}
		else if(moguProb < prob && prob<=wandouProb)
		{
			CreateBuriedPoint(7);
			yangfenReceived.name = "wandou_yangfen";
			count = boxData.wandouYFProb[1];
		}
		else if(wandouProb < prob && prob<=qieziProb)
		{
			CreateBuriedPoint(6);
			yangfenReceived.name = "qiezi_yangfen";
			count = boxData.qieziYFProb[1];
		}
		else if(qieziProb < prob && prob<=lajiaoProb)
		{
			CreateBuriedPoint(4);
			yangfenReceived.name = "lajiao_yangfen";
			count = boxData.lajiaoYFProb[1];
		}
		else if(lajiaoProb < prob && prob<=radaProb)
		{
			// Fragment drops swap in their own sprite and move the number label to
			// posForDaojuPiece.
			CreateBuriedPoint(8);
			yangfenReceived.name = "rada_piece";
			count = boxData.radaPieceProb[1];
			yangfenReceived.GetComponent<tk2dSprite>().spriteId = yangfenReceived.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Fragment_n05");
			yangfenReceived.GetComponent<BoxItem>().SetNumsPosition(posForDaojuPiece);
		}
		else if(radaProb < prob && prob<=bombProb)
		{
			CreateBuriedPoint(9);
			yangfenReceived.name = "bomb_piece";
			count = boxData.bombPieceProb[1];
			yangfenReceived.GetComponent<tk2dSprite>().spriteId = yangfenReceived.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Fragment_n06");
			yangfenReceived.GetComponent<BoxItem>().SetNumsPosition(posForDaojuPiece);
		}
		else if(bombProb < prob && prob<=exchangeProb)
		{
			CreateBuriedPoint(10);
			yangfenReceived.name = "exchange_piece";
			count = boxData.exchangePieceProb[1];
			yangfenReceived.GetComponent<tk2dSprite>().spriteId = yangfenReceived.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Fragment_n11");
			yangfenReceived.GetComponent<BoxItem>().SetNumsPosition(posForDaojuPiece);
		}
		else if(exchangeProb < prob && prob<=addStepProb)
		{
			CreateBuriedPoint(11);
			yangfenReceived.name = "addStep_piece";
			count = boxData.addStepPieceProb[1];
			yangfenReceived.GetComponent<tk2dSprite>().spriteId = yangfenReceived.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Fragment_n12");
			yangfenReceived.GetComponent<BoxItem>().SetNumsPosition(posForDaojuPiece);
		}
		else if(addStepProb < prob && prob<=torchProb)
		{
			CreateBuriedPoint(12);
			yangfenReceived.name = "torch_piece";
			count = boxData.torchPieceProb[1];
			yangfenReceived.GetComponent<tk2dSprite>().spriteId = yangfenReceived.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Fragment_n13");
			yangfenReceived.GetComponent<BoxItem>().SetNumsPosition(posForDaojuPiece);
		}

		// Count keeps the caller's value (0 from GetYangFen) when the roll is above torchProb, and
		// is also 0 when the chosen entry's count is 0; the item then goes back to BoxManage and
		// null is returned.
		if(count == 0)
		{
			BoxManage.Instance.DestroyBoxItem(yangfenReceived.transform);
			return null;
		}
		
		// Hidden until YangFenMove shows it.
		yangfenReceived.SetActive(false);
		return yangfenReceived;
	}

	/// <summary>
	/// 播放箱子开封效果
	/// </summary>
	private void PlayEffect(int chainNum)
	{
		// chainNum is the remaining seal count: 0 plays the opening effect, 1 the chain effect and
		// 2 the lock effect; other counts and stone boxes play nothing.
		if(chainNum == 0)
		{
			if(boxType == BoxType.Gold)
			{

				EffectManage.Instance.PlayBoxOpenGoldEffect(transform.position);
			}
			else if(boxType == BoxType.Slive)
			{
				EffectManage.Instance.PlayBoxOpenSliverEffect(transform.position);
			}
		}
		else if(chainNum == 1)
		{
			if(boxType == BoxType.Gold)
			{

				EffectManage.Instance.PlayBoxChainGoldEffect(transform.position);
			}
			else if(boxType == BoxType.Slive)
			{
				EffectManage.Instance.PlayBoxChainSliverEffect(transform.position);
			}
		}
		else if(chainNum == 2)
		{
			if(boxType == BoxType.Gold)
			{

				EffectManage.Instance.PlayBoxLockGoldEffect(transform.position);
			}
			else if(boxType == BoxType.Slive)
			{
				EffectManage.Instance.PlayBoxLockSliverEffect(transform.position);
			}
		}
	}

	private void ChangeBoxSkin(int chainNum)
	{
		// The seal count is passed as sealNum, so the skin follows GetBoxSpriteId's 0 to 3
		// mapping.
		gameObject.GetComponent<tk2dSprite>().spriteId = GetBoxSpriteId(boxType,chainNum);
	}

	private void SetSpriteDataMap(int row,int col)
	{
		// Writes 1 into the level grid cell of the opened box.
		SpriteManage.Instance.levelData[row,col] = 1;
	}
	private PropBaseDataClass.PropID ConvertNameToType(string name)
	{
		// Maps the names given in SelectYFObj and SetFakeCoin back to prop ids, and also accepts
		// fragment sprite names; unknown names log a warning and yield NULL. "loubo_yangfen" must
		// match the spelling used in SelectYFObj.
		PropBaseDataClass.PropID temp = PropBaseDataClass.PropID.NULL;
		switch(name)
		{
		case "fanqie_yangfen":
			temp = PropBaseDataClass.PropID.FanqieYF;
			break;
		case "tudou_yangfen":
			temp = PropBaseDataClass.PropID.TudouYF;
			break;
		case "loubo_yangfen":
			temp = PropBaseDataClass.PropID.LuoboYF;
			break;
		case "yangcong_yangfen":
			temp = PropBaseDataClass.PropID.YangcongYF;
			break;
		case "mogu_yangfen":
			temp = PropBaseDataClass.PropID.MoguYF;
			break;
		case "wandou_yangfen":
			temp = PropBaseDataClass.PropID.WandouYF;
			break;
		case "qiezi_yangfen":
			temp = PropBaseDataClass.PropID.QieziYF;
			break;
		case "lajiao_yangfen":
			temp = PropBaseDataClass.PropID.LajiaoYF;
			break;
		case "rada_piece":
		case "UI_Fragment_n05":
			temp = PropBaseDataClass.PropID.raderSP;
			break;
		case "bomb_piece":
		case "UI_Fragment_n06":

			temp = PropBaseDataClass.PropID.bombSP;
			break;
		case "exchange_piece":
		case "UI_Fragment_n11":

			temp = PropBaseDataClass.PropID.changePositionSP;
			break;
		case "addStep_piece":
		case "UI_Fragment_n12":

			temp = PropBaseDataClass.PropID.stepNumSP;
			break;
		case "torch_piece":
		case "UI_Fragment_n13":

			temp = PropBaseDataClass.PropID.torchSP;
			break;
		case "FakeCoin01":
			temp = PropBaseDataClass.PropID.fakeCoin;
			break;
		default:
			Debug.LogWarning("name error "+name);
			break;
		}
		return temp;
	}

	private void CreateBuriedPoint(int id)
	{
		// Only silver and gold boxes report the analytics point; other types send nothing.
		switch(boxType)
		{
		case BoxType.Slive:
			BuriedPoint.CollectActivityXianShiNaHaoLiPoint(ActivityXianShiNaHaoLiArea.SliverBox,id);
			break;
		case BoxType.Gold:
			BuriedPoint.CollectActivityXianShiNaHaoLiPoint(ActivityXianShiNaHaoLiArea.GoldBox,id);
			break;
		}
	}
	/// <summary>
	/// 设置物品的初始值
	/// </summary>
	/// <param name="obj">Object.</param>
	private void SetObj(GameObject obj)
	{
		// Position is set while still parented, so (0,0,-10) is relative to the box; clearing the
		// parent afterwards keeps that world position and takes the item out of the box, so the
		// box's deactivation at the end of MoveObjs doesn't hide it. Scale 0 keeps it invisible
		// until tweened up.
		obj.SetActive(true);
		obj.transform.localScale = Vector3.zero;
		obj.transform.localPosition = new Vector3(0,0,-10);
		obj.transform.parent = null;
	}
	/// <summary>
	/// 获取中间点
	/// </summary>
	/// <param name="fromPos">From position.</param>
	/// <param name="toPos">To position.</param>
	public static Vector3 GetDisplayPos(Vector3 fromPos,Vector3 toPos)
	{
		// Both branches work out to from + (to - from) / displayPathPercent on each axis. Example
		// with 3: from (0,0) to (9,-6) gives (3,-2,-10). Z is always -10.
		float disX;
		if(fromPos.x < toPos.x)
		{
			disX = toPos.x -fromPos.x;
			disX = fromPos.x + disX/displayPathPercent;
		}
		else
		{
			disX = fromPos.x - toPos.x;
			disX = fromPos.x-disX/displayPathPercent;
		}
		float disY;
		if(fromPos.y < toPos.y)
		{
			disY = toPos.y - fromPos.y;
			disY = fromPos.y + disY/displayPathPercent;
		}
		else
		{
			disY = fromPos.y - toPos.y;
			disY = fromPos.y - disY/displayPathPercent;
		}
		return new Vector3(disX,disY,-10);
	}
	/// <summary>
	/// 找目标 如果有则移动
	/// </summary>
	private void GetTarget()
	{
		// Asks TargetManage whether boxData.target is still a wanted target; only then is a target
		// piece made.
		GameObject target = TargetManage.Instance.CheckBoxPieceTarget(boxData.target);
		if(target != null)
		{
			targetReceived = BoxManage.Instance.CreateBoxItem();
			targetReceived.GetComponent<BoxItem>().SetNumsPosition(posForTarget);
			targetReceived.GetComponent<BoxItem>().SetNum(1);
			targetReceived.transform.parent = transform;
			// Sprite names get a three-digit suffix: target 7 gives "UI_Treasure_207", target 12
			// gives "UI_Treasure_212".
			if(boxData.target < 10)
				targetReceived.GetComponent<tk2dSprite>().spriteId = targetReceived.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Treasure_20"+boxData.target.ToString());
			else
				targetReceived.GetComponent<tk2dSprite>().spriteId = targetReceived.GetComponent<tk2dSprite>().GetSpriteIdByName("UI_Treasure_2"+boxData.target.ToString());
			targetReceived.SetActive(false);
			numMove++;
		}
	}

	private int pieceCount= 0;
	/// <summary>
	/// 找阳粉
	/// </summary>
	private void GetYangFen()
	{
		// Reset so a missing or zero-count drop leaves pieceCount at 0; YangFenMove later shows
		// and adds this many pieces.
		pieceCount = 0;
		yangfenReceived = SelectYFObj(ref pieceCount);
		if(yangfenReceived != null && pieceCount >0)
		{
			numMove++;
		}
		
	}

	/// <summary>
	/// 找假币
	/// </summary>
	private void GetFakeCoin()
	{
		SetFakeCoin(boxData.fakeCoin);
		if(fakeCoinReceived != null)
		{
			numMove++;
		}
	}

	/// <summary>
	/// 去掉封印 
	/// </summary>
	public bool RemoveSeal(int row,int col,bool isSkill = false,bool bForceRemvoe=false)
	{
		bool result = false;
		// Gold boxes ignore ordinary hits: unless isSkill or bForceRemvoe is set, the call returns
		// false at once.
		if(!isSkill && boxType == BoxType.Gold && sealNum >= 0 && !bForceRemvoe)
		{
			return false;
		}

		// A box with no seals left is unchanged and returns false.
		if(sealNum>0)
		{
			sealNum--;

			// Forced removal opens the box in one call, whatever seals remain.
			if(bForceRemvoe)
			{
				sealNum = 0;
			}
			
			// Still sealed: new skin and effect, BackToNight on the cell, and true is returned.
			// Opening returns false, the same as no change.
			if(sealNum > 0)
			{
				ChangeBoxSkin(sealNum);
				PlayEffect(sealNum);
				result = true;
				BoxManage.Instance.BackToNight(row,col);
			}
			
			else if(sealNum == 0)
			{
				// Opening: light the cell, disable tool buttons, mark the grid, show the open skin
				// and effect, then prepare and launch the items.
				BoxManage.Instance.LightToNight(row,col);
				ToolsManage.Instance.DisableToolsButton();
				SetSpriteDataMap(row,col);
				ChangeBoxSkin(sealNum); 
				PlayEffect(sealNum); 
				GetMoveObjs();
			}
		}
		return result;
	}

	void DelaySpriteDownTime()
	{
		// Time until the last item has left: boxOpenTime, plus outBoxTime per item, plus
		// displayTime between items. Example with two items: 1 + 2 + 0.75 = 3.75 s. It only ever
		// raises SpriteManage's BoxOpenTime, stamping lastOpenBoxTime when it does.
		float revealTime = (boxOpenTime + outBoxTime*numMove + displayTime*(numMove-1));
		if(SpriteManage.Instance.BoxOpenTime < revealTime)
		{
			SpriteManage.Instance.BoxOpenTime = revealTime;
			SpriteManage.Instance.lastOpenBoxTime = Time.time;
		}
	}

	//取出箱子中的物品
	void GetMoveObjs()
	{
		// Each Get call creates its hidden item and bumps numMove, which DelaySpriteDownTime reads
		// before the coroutine resets it.
		GetTarget();
		GetYangFen();
		GetFakeCoin();

		DelaySpriteDownTime();
		StartCoroutine(MoveObjs());
	}

	IEnumerator MoveObjs()
	{
		// Lets the open effect play before any item leaves.
		yield return new WaitForSeconds(boxOpenTime);

		numMove = 0;

		// Launch order sets the stagger: the target leaves at once, the nutrient waits 1.75 s per
		// item launched before it, and the coin goes after that. With all three, they leave at 0,
		// 1.75 and 3.5 s.
		TargetMove();
		
		if (yangfenReceived != null)
		{
			YangFenMove(yangfenReceived);
		}
		
		FakeCoinMove();

		// Waits 1.75 s per launched item, at least one such slot even when nothing launched, then
		// deactivates the box.
		float time = (outBoxTime + displayTime) * numMove ;
		time = Mathf.Max(time, (outBoxTime + displayTime));
		yield return new WaitForSeconds(time);

		gameObject.SetActive(false);
	}

	/// <summary>
	/// 目标移动
	/// </summary>
	private void TargetMove()
	{
		// Checked again because the target may have been completed while the box was opening; the
		// piece moves only if both are still present.
		GameObject target = TargetManage.Instance.CheckBoxPieceTarget(boxData.target);
		if(targetReceived != null && target != null)
		{
			numMove++;
			SetObj(targetReceived);
			Vector3 targetPos = target.transform.GetPositionBySetZ(-10);
			Vector3 disPos = GetDisplayPos(targetReceived.transform.position,targetPos);
			// Grows while rising to the waypoint over outBoxTime, holds for displayTime (the scale
			// tween to one only waits), then shrinks while flying to the target over goTargetTime.
			targetReceived.transform.DOScale(Vector3.one,outBoxTime);
			targetReceived.transform.DOMove(disPos,outBoxTime).OnComplete(()=>{
			targetReceived.transform.DOScale(Vector3.one,displayTime).OnComplete(()=>{
			targetReceived.transform.DOScale(Vector3.zero,goTargetTime);
			targetReceived.transform.DOMove(targetPos,goTargetTime).OnComplete(()=>{
				// On arrival the target is consumed, the piece goes back to BoxManage, and the box
				// is removed from BoxManage's list by instance id; every item's arrival makes this
				// same removal call.
				TargetManage.Instance.RemoveBoxPieceTarget(boxData.target);
				targetReceived.transform.parent = TargetManage.Instance.gameObject.transform;
				targetReceived.SetActive(false);

				BoxManage.Instance.DestroyBoxItem(targetReceived.transform);
				BoxManage.Instance.DeleteBoxFromList(gameObject.GetInstanceID());
			});});});
		}
	}

	//阳粉移动
	void YangFenMove(GameObject obj)
	{
			if(obj != null)
			{
				SetObj(obj);
				obj.GetComponent<BoxItem>().SetNumsPosition(posForYangfen);
				obj.GetComponent<BoxItem>().SetNum(pieceCount);
				Vector3 targetPos = jinnang.Instance.transform.GetPositionBySetZ(-10);
				Vector3 middlePos = GetDisplayPos(obj.transform.position,targetPos);
				// This first scale tween keeps scale at zero and only acts as a delay of
				// (outBoxTime + displayTime) times the items already launched; numMove++ then
				// counts this item.
				obj.transform.DOScale(Vector3.zero,(outBoxTime + displayTime)*numMove++).OnComplete(()=>{
				obj.transform.DOScale(Vector3.one,outBoxTime);
				obj.transform.DOMove(middlePos,outBoxTime).OnComplete(()=>{
				obj.transform.DOScale(Vector3.one,displayTime).OnComplete(()=>{
				obj.transform.DOScale(Vector3.zero,goTargetTime);
				obj.transform.DOMove(targetPos,goTargetTime).OnComplete(()=>{
					JInnangManage.Instance.ShakeJN();
					// Adds one prop per piece, using the pieceCount set when the box opened.
					for(int i = 0; i < pieceCount; i++)
					{
						JInnangManage.Instance.Add(ConvertNameToType(obj.name));
					}
					obj.transform.parent = jinnang.Instance.gameObject.transform;
					obj.SetActive(false);

					BoxManage.Instance.DestroyBoxItem(obj.transform);
					BoxManage.Instance.DeleteBoxFromList(gameObject.GetInstanceID());
				});});});});
			}
			
	}

	void FakeCoinMove()
	{
		if(fakeCoinReceived != null)
		{
			SetObj(fakeCoinReceived);
			Vector3 targetPos = jinnang.Instance.transform.GetPositionBySetZ(-10);
			Vector3 middlePos = GetDisplayPos(fakeCoinReceived.transform.position,targetPos);
			// Same delay trick, but numMove is read without incrementing since the coin launches
			// last.
			fakeCoinReceived.transform.DOScale(Vector3.zero,(outBoxTime + displayTime)*numMove).OnComplete(()=>{		
				fakeCoinReceived.transform.DOScale(Vector3.one,outBoxTime);
				fakeCoinReceived.transform.DOMove(middlePos,outBoxTime).OnComplete(()=>{
				fakeCoinReceived.transform.DOScale(Vector3.one,displayTime).OnComplete(()=>{
				fakeCoinReceived.transform.DOScale(Vector3.zero,goTargetTime);
				fakeCoinReceived.transform.DOMove(targetPos,goTargetTime).OnComplete(()=>{
					JInnangManage.Instance.ShakeJN();
					// A coin always adds exactly one prop.
					JInnangManage.Instance.Add(ConvertNameToType(fakeCoinReceived.name));
					fakeCoinReceived.transform.parent = jinnang.Instance.gameObject.transform;
					fakeCoinReceived.SetActive(false);

					BoxManage.Instance.DestroyBoxItem(fakeCoinReceived.transform);
					BoxManage.Instance.DeleteBoxFromList(gameObject.GetInstanceID());
				});});});});
		}
	}
}
