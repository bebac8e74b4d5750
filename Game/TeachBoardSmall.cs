/*
 * Runs one small in-game tutorial step: a text box, a dark backdrop, and a pointing finger that is
 * either a sprite tweened along a path or a looping Spine animation. PlayTeach reads a TeachInfo
 * row and, by its keyword, moves the relevant game objects to a z below the backdrop's, toggles
 * hero dragging or link flags, and finds a point to hint at. EndTeach undoes these steps by
 * keyword. TeachInfo holds one tutorial row, filled from string cells by reflection, and resolves
 * its text from teachWord fields.
 */
using UnityEngine;
using DG.Tweening;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;

//teachBoardSmall
public class TeachBoardSmall : MonoBehaviour {
	
	
	public GameObject mainBoard;
	public tk2dSprite finger;
	public GameObject buttonBoard;
	public GameObject fingerAnimation;

	public GameObject BlackBG;  //黑背
	
	public TextMesh text;
	
	private Color backColor;
	private GameObject Targets;
	private StringBuilder contentText = new StringBuilder();
	public int maxNumOneLine = 16;
	
	/// <summary>
	/// Grid cells raised by SetFinger. EndTeach drops them back to z 0, and SetFinger clears the
	/// list before refilling it.
	/// </summary>
	private List<RowCol> selectedList = new List<RowCol>();

	//当前唯一实例
	static TeachBoardSmall inst = null;
	public static TeachBoardSmall Instance { get { return inst; } }
	
	public delegate void EndPlayDelegate();
	public event EndPlayDelegate EndPlayEvent;

	/// <summary>
	/// Instance is assigned in the constructor, so it refers to whichever component was constructed
	/// last.
	/// </summary>
	TeachBoardSmall()
	{
		inst = this;
	}
	
	void Awake()
	{
		//finger animation
		CreateAnimation();
		
		// mainBoard show
		mainBoard.SetActive(true);
		
		//黑背景
		BlackBG.SetActive(true);
		// The backdrop's authored colour is cached so SetBlackBGVisiable can restore it after
		// making the backdrop transparent.
		backColor = BlackBG.GetComponent<tk2dSprite>().color;
		
		Targets = GameObject.FindWithTag("TargetsBoard");
	}
	
	/// <summary>
	/// Clear kills every DOTween tween, not only this board's finger tweens.
	/// </summary>
	public void OnDestroy()
	{
		DG.Tweening.DOTween.Clear(false);
	}
	
	public void CreateAnimation()
	{

		// The prefab reference is replaced by its clone, and later code uses this child copy.
		fingerAnimation = Instantiate(fingerAnimation, Vector3.zero, Quaternion.identity) as GameObject;  //动画;
		fingerAnimation.transform.parent = transform;
		fingerAnimation.transform.localPosition = Vector3.zero;
		fingerAnimation.SetActive(false);
	}
	
	public void PlayTeach(TeachInfo info)
	{
		//文字信息显示
		SetText(info.Content());
		
		// mainBoard显示
		mainBoard.SetActive(true);
		
		//背景色
		BlackBG.SetActive(true);
		SetBlackBGVisiable(info.blackBG);
		//描述框
		mainBoard.transform.SetLocalPositionY(info.boardPosY);
		
		
		// Stays at the origin unless the tool, package or win-button cases below set it. Only the
		// first matching keyword branch in each chain runs, so the order matters when a keyword
		// contains several of the tested substrings.
		Vector3 hitHintPos = Vector3.zero;
		
		//目标描述框 - 游戏中有关于目标的描述, 所以flag先提前到游戏中目标界面上方
		if(info.keyword.Contains("levelTargetsGuide"))
		{
			FrontTarget();
		}
		//连线消除
		else if(info.keyword == "lvl3_Connections2" || info.keyword == "vertical_Connections")
		{
			//连接5以上的消除可以出现
			LinkSkillFlagManage.forTeachLink5 = true;
		}
		else if(info.keyword == "5Connections")
		{
			// Link-count steps set offsetForTeach to 50 and turn off the hero dock collider;
			// EndTeach resets offsetForTeach only for heroPowerDrag steps.
			HeroManage.Instance.offsetForTeach = 50;
			EnableHeroPowerDraggable(false);
			LinkSkillFlagManage.forTeachLink5 = true;
		}
		else if(info.keyword == "8Connections")
		{
			HeroManage.Instance.offsetForTeach = 50;
			EnableHeroPowerDraggable(false);
			LinkSkillFlagManage.forTeachLink8 = true;
		}
		//revive guide设置
		else if(info.keyword == "revive")
		{
			BlackBG.SetActive(false);//black背景取消
			//放置在Lose Panel之前，setLoactalpositionZ -50
			transform.SetLocalPositionZ(LoseBoard.Instance.transform.position.z - 50);
		}
		//找到确认按钮 - win Panel的确认放在Baby_XJ_diaoxiang之上
		else if(info.keyword == "RobertFind" || info.keyword == "RobertFindAgain")
		{
			transform.SetLocalPositionZ(WinBoard.Instance.transform.position.z - 50);
		}
		//英雄技能提示， gameobject放在hero current进稳定位置
		else if(info.keyword.Contains("heroPowerFull") || info.keyword.Contains("heroSkillGuide"))
		{
			HeroManage.Instance.gameObject.transform.SetLocalPositionZ(BlackBG.transform.GetPositionZ() - 10);
		}
		//allow drag power to eliminate
		else if(info.keyword.Contains("heroPowerDrag"))
		{
			EnableHeroPowerDraggable(true);
			SpriteManage.Instance.TouchBoardSavedClear();   //topSavedObj just at once,when dragging power.
		}
		//当返现前面蒙面灰色
		else if(info.keyword.Contains("nightModeGuide_3Connections"))
		{
			BlackBG.SetActive(false);
		}
		
		//tool提示
		if(info.toolPropId > 0)
		{
			// toolPropId keeps its default -1 when the row leaves it empty, so this branch needs a
			// positive id. Keywords outside the three groups leave go null and the hint point at
			// the origin.
			GameObject go = null;
			if(info.keyword.Contains("toolShow") || info.keyword.Contains("toolHit") || info.keyword.Contains("toolUse"))
			{
				go = ToolsManage.Instance.SetToolForTeach(info.toolPropId);
			}
			else if(info.keyword.Contains("toolBuy"))
			{
				go = ToolsManage.Instance.GetBuyConfirmButton();
			} 
			else if(info.keyword.Contains("heroSkillGuide")) //获得后面的英雄技能按扭
			{
				go = HeroManage.Instance.board;
			} 
			
			if(go != null)
			{
				go.transform.SetPositionZ(BlackBG.transform.GetPositionZ() - 10);
				hitHintPos = go.transform.position;
				
				if(info.keyword.Contains("toolBuy") && !info.keyword.Contains("bomb"))
				{
					// For purchase buttons other than the bomb, the hint moves from the sprite's
					// position by half its width and half its height.
					hitHintPos.x += go.GetComponent<tk2dSlicedSprite>().dimensions.x / 2;
					hitHintPos.y += go.GetComponent<tk2dSlicedSprite>().dimensions.y / 2;
				}
			}
		}
		else if(info.keyword == "openPackage")
		{
			JInnangManage.Instance.transform.SetPositionZ(BlackBG.transform.GetPositionZ() - 10);
			hitHintPos =  GameObject.Find("jinnang").transform.position;
			
		}
		else if(info.keyword == "RobertFind" || info.keyword == "RobertFindAgain")
		{
			WinBoard.Instance.GetButtonPosForTeach(ref hitHintPos);
		}
		SetFinger(info, hitHintPos);
	
	}
	public void EndTeach(TeachInfo info)
	{
		ClearFinger();
		
		mainBoard.SetActive(false);
		
		BlackBG.SetActive(false);
		// SetBlackBGVisiable(true) restores the cached colour, so the next step starts from the
		// normal backdrop.
		SelectSpriteDown(selectedList);
		SetBlackBGVisiable(true);
		
		//目标墙裂
		if(info.keyword.Contains("levelTargetsGuide"))
		{
			BackTarget();
		}
		//allow drag power to eliminate
		else if(info.keyword.Contains("heroPowerDrag"))
		{
			HeroManage.Instance.offsetForTeach = 0;
			HeroManage.Instance.gameObject.transform.SetLocalPositionZ(0);
		}
		else if(info.keyword.Contains("toolHitBuy"))
		{
			ToolsManage.Instance.ResetToolForTeach();
		}
		else if(info.keyword.Contains("toolUse"))
		{
			ToolsManage.Instance.ResetToolForTeach();
		}
		else if(info.keyword == "openPackage")
		{
			JInnangManage.Instance.transform.SetPositionZ(0);
		}
		else if(info.keyword == "RobertFind" || info.keyword == "RobertFindAgain")
		{
			WinBoard.Instance.ResetButtonPos();
		}
			
	}
	
	
	/// <summary>
	/// Three cases. With no animation name and no path, a moving finger appears only for
	/// levelTargetsGuide or heroSkillGuide. With no animation name and a path, the finger sprite is
	/// tweened. With a named animation, a Spine clip loops at one point.
	/// </summary>
	private void SetFinger(TeachInfo info, Vector3 pos4hit)
	{
		//finger
		if(info.fingerAnimName == string.Empty)
		{
			//move一点的手指
			if(info.fingerPath.Count == 0)
			{
				//关卡按扭提示
				if(info.keyword.Contains("levelTargetsGuide"))
				{
					Vector3 fromPos = Vector3.zero;
					Vector3 toPos = Targets.transform.position;
					// The finger slides from the world origin to a point 78 left of and 50 below
					// the targets board.
					toPos.x -= 78;
					toPos.y -= 50;
					Vector3 toDirection = info.fingerDir;

					FingerMoveing(fromPos, toPos, toDirection, info.fingerAnimTime);
				}
				//英雄技能提示
				else if(info.keyword.Contains("heroSkillGuide"))
				{
					Vector3 fromPos = Vector3.zero;
					Vector3 toPos = HeroManage.Instance.board.transform.position;
					toPos.x += 100;
					toPos.y -= 150;
					Vector3 toDirection = info.fingerDir;

					FingerMoveing(fromPos, toPos, toDirection, info.fingerAnimTime);
				}
			}
			//按Path move
			else
			{
				if(info.fgPosType == FingerPosType.RowCol)
				{
					// For RowCol rows, path entries hold (row, col, 0). The cells are raised above
					// the backdrop except in nightMode steps.
					selectedList.Clear();
					foreach(Vector3 v3 in info.fingerPath)
					{
						selectedList.Add(new RowCol((int)v3.x, (int)v3.y));
					}
					
					if(!info.keyword.Contains("nightMode"))
						SelectSpriteUp(selectedList);
					
					FingerMoveing(selectedList, info.fingerAnimTime);
				}
				else if(info.fgPosType == FingerPosType.Pos)
				{
					// Pos rows use only the first two path points, so at least two are needed.
					Vector3 fromPos = info.fingerPath[0];
					Vector3 toPos = info.fingerPath[1];
					Vector3 toDirection = info.fingerDir;
					
					FingerMoveing(fromPos, toPos, toDirection, info.fingerAnimTime);
				}
			}
		}
		else
		{
			if(info.fingerPath.Count > 0)
			{
				if(info.fgPosType == FingerPosType.RowCol)
				{
					// With a path, the first path entry overrides the hint point computed in
					// PlayTeach.
					pos4hit = GridsManage.Instance.GetMapPos((int)info.fingerPath[0].x,(int)info.fingerPath[0].y);
					pos4hit.z = -200; //Flash在最上
					
					//强调
					selectedList.Clear();
					selectedList.Add(new RowCol((int)info.fingerPath[0].x,(int)info.fingerPath[0].y));
					SelectSpriteUp(selectedList);
				}
				else if(info.fgPosType == FingerPosType.Pos)
				{
					pos4hit = info.fingerPath[0];
					pos4hit.z = -200;
				}
			}

			Vector3 dir = info.fingerDir;
			
			fingerAnimation.SetActive(true);
			fingerAnimation.transform.SetPositionXY(pos4hit.x, pos4hit.y);
			// fingerDir is read as Euler angles in degrees, and the animation sits 10 below the
			// hint point's z.
			fingerAnimation.transform.localRotation = Quaternion.Euler(dir);
			fingerAnimation.transform.SetLocalPositionZ(pos4hit.z - 10);
			fingerAnimation.GetComponent<SkeletonAnimation>().loop = true;
			fingerAnimation.GetComponent<SpineAnimation>().Play(info.fingerAnimName, true);  //重复
		}
	}
	
	private void ClearFinger()
	{
		if(finger.gameObject.activeSelf)
		{
			FingerStop();
		}
		if(fingerAnimation.activeSelf)
		{
			fingerAnimation.GetComponent<SpineAnimation>().Stop();
			fingerAnimation.SetActive(false);
		}
	}
	
	private void FrontTarget()
	{
		Targets.transform.SetPositionZ(BlackBG.transform.GetPositionZ() - 10);
	}
	private void BackTarget()
	{
		Targets.transform.SetLocalPositionZ(-12);
	}
	
	private void EnableHeroPowerDraggable(bool bEnable)
	{
		GameObject go = GameObject.FindGameObjectWithTag("HeroDock");
		go.GetComponent<BoxCollider>().enabled = bEnable;
	}
	
	private void SetBlackBGVisiable(bool bVisible)
	{
		if(bVisible)
			BlackBG.GetComponent<tk2dSprite>().color = backColor;
		else
			BlackBG.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
	}
	
	private void ButtonPress()
	{
		if (EndPlayEvent != null)
		{
			EndPlayEvent();
		}
	}
	
	private void SelectSpriteUp(List<RowCol> objList, bool byMainBlackBG = false)
	{
		for(int i = 0; i < objList.Count; i++)
		{
			if(byMainBlackBG)
			{
				// Each tile is fetched from appearBuffer by row and column; byMainBlackBG places
				// tiles 5 below TeachManage's main backdrop instead.
				SpriteManage.Instance.appearBuffer.GetObj( objList[i].row, objList[i].col).transform.SetLocalPositionZ(TeachManage.Instance.mainBlackBG.transform.GetPositionZ() - 5);
			}
			else
			{
				SpriteManage.Instance.appearBuffer.GetObj( objList[i].row, objList[i].col).transform.SetLocalPositionZ(BlackBG.transform.GetPositionZ() - 10);
			}
		}
	}
	private void SelectSpriteDown(List<RowCol> objList)
	{
		for(int i = 0; i < objList.Count; i++)
		{
			SpriteManage.Instance.appearBuffer.GetObj( objList[i].row, objList[i].col).transform.SetLocalPositionZ(0);
		}
	}
	
	//Finger animation
	private void FingerMoveing(Vector3 fromPos, Vector3 toPos, Vector3 toRotation , float time)
	{
		finger.transform.localRotation = Quaternion.Euler(toRotation);
		FingerMoveing(fromPos, toPos, time);
	}
	private void FingerMoveing(Vector3 fromPos, Vector3 toPos, float time)
	{
		//z设为0
		fromPos = new Vector3(fromPos.x, fromPos.y, transform.position.z - 20);
		toPos = new Vector3(toPos.x, toPos.y, transform.position.z - 20);
		
		finger.gameObject.SetActive(true);
		finger.transform.DOKill();
		finger.transform.position = fromPos;
		finger.transform.DOMove(toPos, time).SetEase(Ease.Linear).SetLoops(100);
	}
	private void FingerMoveing(List<RowCol> indexList, float time)
	{
		List<Vector3> pathList = new List<Vector3>();
		for(int i = 0; i < indexList.Count; i++)
		{
			//设为正值，位置在相机前，z设为0
			Vector3 pos = GridsManage.Instance.GetMapPos(indexList[i].row, indexList[i].col);
			pos = new Vector3(pos.x, pos.y, transform.position.z - 20);
			// The first cell is the start point and is not part of the tween path, so a one-cell
			// list gives an empty path.
			if(i == 0)
			{
				finger.gameObject.SetActive(true);
				finger.transform.DOKill();
				finger.transform.position = pos;
			}
			else
			{
				pathList.Add(pos);
			}
		}
		finger.transform.DOPath(pathList.ToArray(), time, PathType.Linear, PathMode.Ignore, 10).SetLoops(1000);
	}
	
	private void FingerStop()
	{
		finger.transform.DOKill();
		finger.gameObject.SetActive(false);
	}
	

	private void SetText(string str)
	{
		contentText.Length = 0;
		contentText.Append(str);
		// Same wrap as the big board, at maxNumOneLine characters per line. With 16, a string of
		// exactly 32 characters also ends with a newline.
		for(int i = contentText.Length, j = 1; j <= i / maxNumOneLine; j++)  //第j行
		{
			contentText.Insert(maxNumOneLine * j + (j - 1), "\n");
		}
		
		text.gameObject.SetActive(true);
		text.text = contentText.ToString();
	}
}


//@teachInfo
public class TeachInfo {
	
	/// <summary>
	/// One tutorial row. Field names must match FiledIndex names because FillFiled looks fields up
	/// by index.ToString().
	/// </summary>
	public int id;
	public bool blackBG;
	public bool endByHit;
	public BoardType boardType;
	public float boardPosY;
	public int levelId;
	public int toolPropId;
	public List<Vector3> fingerPath;
	public Vector3 fingerDir;
	public string fingerAnimName;
	public float fingerAnimTime;
	public float beginDelay;
	public int collectDataIdx;
	public string imageName;
	public List<string> contentNameList;
	public string keyword;
	public List<int> groupMembers;
	public string remark;
	public int nextInfoId;
	public FingerPosType fgPosType;
	
	private System.Type _type;
	
	/// <summary>
	/// Defaults stay for any cell left empty. toolPropId -1 fails the positive-id test in
	/// TeachBoardSmall.PlayTeach.
	/// </summary>
	public TeachInfo()
	{
		
		id = 0;
		blackBG = true;
		endByHit = true;
		boardPosY = 0;
		boardType = BoardType.None;
		levelId = 0;
		toolPropId = -1;
		fingerPath = new List<Vector3>();
		fingerDir = new Vector3(0,0,0);
		fingerAnimName = string.Empty;
		fingerAnimTime = 0;
		beginDelay = 0;
		collectDataIdx = -1;
		imageName = string.Empty;
		contentNameList = new List<string>();
		keyword = string.Empty;
		groupMembers = new List<int>();
		remark = string.Empty;
		nextInfoId = -1;
		
		fgPosType = FingerPosType.None;
	}
	
	/// <summary>
	/// Reads exactly the first 19 cells and casts each index to FiledIndex, so content needs at
	/// least 19 entries, and the enum order decides which column fills which field. _type is cached
	/// first because FillFiled relies on it.
	/// </summary>
	public void SetData(string[] content)
	{
		_type = this.GetType();
		for(int i = 0; i < 19; i++)
		{
			FillFiled((FiledIndex)i,content[i]);
		}
	}
	
	public string Content()
	{
		System.Type type = teachWord.Instance.GetType();
		
		string str = string.Empty;
		int j = 0;
		foreach(string s in contentNameList)
		{
			if(s.Contains("todo"))
			{
				return s;
			}
			else if(s.Contains("//"))
			{
				return string.Empty;
			}
			
			if(j > 0)
			{
				str += "\t";
			}
			FieldInfo fi = type.GetField(s, BindingFlags.Public | BindingFlags.Static);
			string ws = (string)fi.GetValue(teachWord.Instance);
			str += ws;
			j++;
		}
		return str;
	}

	/// <summary>
	/// Empty cells keep the constructor default. Floats use the invariant culture. BoardType
	/// accepts small or big in any letter case and leaves other text unchanged.
	/// </summary>
	private void FillFiled(FiledIndex index, string txt)
	{
		if(txt == string.Empty)
		{
			return;
		}
		FieldInfo f = _type.GetField(index.ToString(), BindingFlags.Public | BindingFlags.Instance);
		
		if(f.FieldType == typeof(string))
		{
			f.SetValue(this, txt);
		}
		else if(f.FieldType == typeof(int))
		{
			f.SetValue(this, int.Parse(txt));
		}
		else if(f.FieldType == typeof(float))
		{
			f.SetValue(this, float.Parse(txt, CultureInfo.InvariantCulture));
		}
		else if(f.FieldType == typeof(bool))
		{
			f.SetValue(this, bool.Parse(txt));
		}
		else if(f.FieldType == typeof(BoardType))
		{
			if(string.Compare(txt, "small", System.StringComparison.OrdinalIgnoreCase) == 0)
			{
				f.SetValue(this, BoardType.Small);
			}
			else if(string.Compare(txt, "big", System.StringComparison.OrdinalIgnoreCase) == 0)
			{
				f.SetValue(this, BoardType.Big);
			}
		}
		else if(f.FieldType == typeof(Vector3))
		{
			// The first and last characters are dropped and the rest is split on ';' into three
			// integers, so 0;0;90 wrapped in any pair of characters gives (0, 0, 90).
			string[] items = txt.Substring(1, txt.Length - 2).Split(';');
			int x = int.Parse(items[0]);
			int y = int.Parse(items[1]);
			int z = int.Parse(items[2]);
			
			f.SetValue(this, new Vector3(x, y, z));
		}
		else if(f.FieldType == typeof(List<Vector3>))
		{
			List<Vector3> v3List = new List<Vector3>();
			// Points are separated by '&', and each is wrapped like a single vector. Two parts
			// make a grid (row, col, 0) point and three make a float position. fgPosType is set by
			// the last point parsed, and parts of other lengths are skipped.
			string[] ss = txt.Split('&');
			for(int j = 0; j < ss.Length; j++)
			{
				string[] items = ss[j].Substring(1, ss[j].Length - 2).Split(';');
				//行列
				if(items.Length == 2)
				{
					fgPosType = FingerPosType.RowCol;
					int row = int.Parse(items[0]);
					int col = int.Parse(items[1]);
					v3List.Add(new Vector3(row, col, 0));
				}
				else if(items.Length == 3)
				{
					fgPosType = FingerPosType.Pos;
					float x1 = float.Parse(items[0], CultureInfo.InvariantCulture);
					float y1 = float.Parse(items[1], CultureInfo.InvariantCulture);
					float z1 = float.Parse(items[2], CultureInfo.InvariantCulture);
					
					v3List.Add(new Vector3(x1, y1, z1));
				}
				
			}
			f.SetValue(this, v3List);
		}
		else if(f.FieldType == typeof(List<int>))
		{
			List<int> v3List = new List<int>();
			// Integer and string lists are split on ';'; int.Parse throws on any part that is not
			// a number.
			string[] ss = txt.Split(';');
			for(int j = 0; j < ss.Length; j++)
			{
				v3List.Add(int.Parse(ss[j]));
			}
			f.SetValue(this, v3List);
		}
		else if(f.FieldType == typeof(List<string>))
		{
			List<string> s = new List<string>();
			string[] ss = txt.Split(';');
			for(int j = 0; j < ss.Length; j++)
			{
				s.Add(ss[j]);
			}
			f.SetValue(this, s);
		}
	}
}
