/*
 * Shows one bag slot with an item's icon, a capped count and its description, and turns the slot
 * into a button whose behaviour depends on the item kind. Ordinary items only get press handlers.
 * Fragment kinds also route a tap to a private compose method, chosen by name through the button's
 * messageName. A one-second hold shows the description and clears the button's target and message,
 * which release restores in state 0. Composing trades each 10 fragments for one ordinary item,
 * keeps the remainder, shows a success popup, and raises singleEvent when none remain.
 */
using System;
using UnityEngine;

public class SingleBagShowControl : MonoBehaviour
{
	public delegate void composedSuiPianEvent(PropBaseDataClass.PropID propid);

	public GameObject textInfo;

	public GameObject textShow;

	/// <summary>
	/// Description panel of the open bag, found in Awake. It stays null when no "Bag(Clone)" object
	/// exists, and the release handler checks for that.
	/// </summary>
	private GameObject bagTextShow;

	public GameObject _icon;

	public GameObject _Num;

	public GameObject _symbol;

	public GameObject _effect;

	/// <summary>
	/// Success popup, instantiated on the first compose and reused afterwards.
	/// </summary>
	private GameObject congraPbj;

	public AudioClip u_clicks1;

	public AudioClip u_keys;

	/// <summary>
	/// Mode passed to setSingleBagData. In mode 0 the button target is saved and restored around a
	/// long press. In mode 1 composing is off and a long press shows textShow.
	/// </summary>
	private int _state;

	/// <summary>
	/// Time.time at the last press, compared in the auto-fire handler to detect a one-second hold.
	/// </summary>
	private float downTime;

	/// <summary>
	/// Button target and message saved on press in state 0 and put back on release, undoing the
	/// clearing done by a long press.
	/// </summary>
	private GameObject saveMessageObject;

	private string saveMessageName;

	private bool isCanChangeButtonTargetAndMessageName = true;

	/// <summary>
	/// Raised by composedSP with the fragment id once composing leaves zero of that fragment.
	/// </summary>
	public event composedSuiPianEvent singleEvent;

	/// <summary>
	/// Looks up the bag's text panel by object name. This runs only once, so a bag created later is
	/// not picked up.
	/// </summary>
	private void Awake()
	{
		GameObject gameObject = GameObject.Find("Bag(Clone)");
		if (gameObject != null)
		{
			bagTextShow = gameObject.transform.FindChild("textbg").gameObject;
		}
	}

	/// <summary>
	/// Must run before any press, since it stores the state and wires the press handlers.
	/// </summary>
	public void setSingleBagData(PropBaseDataClass.PropID propID, int num, int state = 0)
	{
		PropClass propData = PropBaseDataClass.Instance.getPropData((int)propID);
		_icon.GetComponent<tk2dSprite>().SetSprite(propData._iconName);
		_state = state;
		// Counts above the item's _limitShow are shown as the limit with the symbol object active.
		// For example, with a limit of 99, 150 displays as 99 plus the symbol. The capped value is
		// also what the fragment threshold below compares against.
		if (num > propData._limitShow)
		{
			_symbol.SetActive(true);
			num = propData._limitShow;
		}
		else
		{
			_symbol.SetActive(false);
		}
		_Num.GetComponent<numsDsp>().SetNumsArrFromHighToLow(num, false);
		// For ordinary items the button gets the click sound and the press handlers, but its
		// target and message are left as they are.
		if (propID == PropBaseDataClass.PropID.bomb || propID == PropBaseDataClass.PropID.radar || propID == PropBaseDataClass.PropID.changePosition || propID == PropBaseDataClass.PropID.stepNum || propID == PropBaseDataClass.PropID.torch || propID == PropBaseDataClass.PropID.allYf || propID == PropBaseDataClass.PropID.fakeCoin)
		{
			base.gameObject.GetComponent<tk2dButton>().enabled = true;
			base.gameObject.GetComponent<tk2dButton>().buttonDownSound = u_clicks1;
			if (propID == PropBaseDataClass.PropID.bomb)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.radar)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.stepNum)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.changePosition)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.torch)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.allYf)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.fakeCoin)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			base.gameObject.GetComponent<tk2dButton>().ButtonDownEvent += HandleButtonDownEvent;
			base.gameObject.GetComponent<tk2dButton>().ButtonAutoFireEvent += HandleButtonAutoFireEvent;
			base.gameObject.GetComponent<tk2dButton>().ButtonUpEvent += HandleButtonUpEvent;
		}
		// Fragment items: each of these five kinds needs 10 pieces per composed item, matching
		// AccordingSpId_getSpNum.
		if (propID == PropBaseDataClass.PropID.bombSP || propID == PropBaseDataClass.PropID.raderSP || propID == PropBaseDataClass.PropID.changePositionSP || propID == PropBaseDataClass.PropID.stepNumSP || propID == PropBaseDataClass.PropID.torchSP)
		{
			int num2 = 0;
			if (propID == PropBaseDataClass.PropID.bombSP)
			{
				num2 = 10;
			}
			if (propID == PropBaseDataClass.PropID.raderSP)
			{
				num2 = 10;
			}
			if (propID == PropBaseDataClass.PropID.changePositionSP)
			{
				num2 = 10;
			}
			if (propID == PropBaseDataClass.PropID.stepNumSP)
			{
				num2 = 10;
			}
			if (propID == PropBaseDataClass.PropID.torchSP)
			{
				num2 = 10;
			}
			base.gameObject.GetComponent<tk2dButton>().enabled = true;
			base.gameObject.GetComponent<tk2dButton>().buttonDownSound = u_keys;
			// In state 1 the target is not set and the message below stays empty, so a tap
			// composes nothing.
			if (state != 1)
			{
				base.gameObject.GetComponent<tk2dButton>().targetObject = base.gameObject;
			}
			string empty = string.Empty;
			if (propID == PropBaseDataClass.PropID.bombSP && state != 1)
			{
				empty = "composedBombSP";
			}
			if (propID == PropBaseDataClass.PropID.raderSP && state != 1)
			{
				empty = "composedRaderSP";
			}
			if (propID == PropBaseDataClass.PropID.stepNumSP && state != 1)
			{
				empty = "composedStepNumSP";
			}
			if (propID == PropBaseDataClass.PropID.changePositionSP && state != 1)
			{
				empty = "composedChangePositionSP";
			}
			if (propID == PropBaseDataClass.PropID.torchSP && state != 1)
			{
				empty = "composedTorchSP";
			}
			base.gameObject.GetComponent<tk2dButton>().messageName = empty;
			// The effect marks that at least one item can be composed, e.g. 12 fragments against a
			// threshold of 10.
			if (num >= num2)
			{
				_effect.SetActive(true);
			}
			if (propID == PropBaseDataClass.PropID.bombSP)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.raderSP)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.stepNumSP)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.changePositionSP)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			if (propID == PropBaseDataClass.PropID.torchSP)
			{
				textInfo.GetComponent<TextMesh>().text = PropBaseDataClass.Instance.getPropData((int)propID).PropBaseData_PropDescribe;
			}
			base.gameObject.GetComponent<tk2dButton>().ButtonDownEvent += HandleButtonDownEvent;
			base.gameObject.GetComponent<tk2dButton>().ButtonAutoFireEvent += HandleButtonAutoFireEvent;
			base.gameObject.GetComponent<tk2dButton>().ButtonUpEvent += HandleButtonUpEvent;
		}
	}

	/// <summary>
	/// Release hides both description panels. In state 0 it restores what the press saved, which a
	/// long press may have cleared.
	/// </summary>
	private void HandleButtonUpEvent(tk2dButton source)
	{
		textShow.SetActive(false);
		if (bagTextShow != null)
		{
			bagTextShow.SetActive(false);
		}
		if (_state == 0)
		{
			base.gameObject.GetComponent<tk2dButton>().targetObject = saveMessageObject;
			base.gameObject.GetComponent<tk2dButton>().messageName = saveMessageName;
		}
	}

	/// <summary>
	/// Press records the time and, in state 0, snapshots the current target and message before a
	/// hold can clear them.
	/// </summary>
	private void HandleButtonDownEvent(tk2dButton source)
	{
		downTime = Time.time;
		if (_state == 0)
		{
			saveMessageObject = base.gameObject.GetComponent<tk2dButton>().targetObject;
			saveMessageName = base.gameObject.GetComponent<tk2dButton>().messageName;
		}
	}

	/// <summary>
	/// Called repeatedly while the button is held, but it acts only after a full second.
	/// </summary>
	private void HandleButtonAutoFireEvent(tk2dButton source)
	{
		if (Time.time - downTime >= 1f)
		{
			if (_state == 0)
			{
				// In state 0 the text of textShow's first child is copied into the bag panel,
				// which is shown in place of textShow.
				bagTextShow.transform.GetChild(0).GetComponent<TextMesh>().text = textShow.transform.GetChild(0).GetComponent<TextMesh>().text;
				bagTextShow.SetActive(true);
				textShow.SetActive(false);
			}
			else if (_state == 1)
			{
				textShow.SetActive(true);
			}
			// Clearing target and message keeps this hold from reaching a compose method by name.
			base.gameObject.GetComponent<tk2dButton>().targetObject = null;
			base.gameObject.GetComponent<tk2dButton>().messageName = string.Empty;
		}
	}

	/// <summary>
	/// Reached by name through the button message set in setSingleBagData. It reports point 14
	/// through BuriedPoint before composing.
	/// </summary>
	private void composedBombSP()
	{
		BuriedPoint.YouXiGongNengPoint(14);
		// Only the bomb and radar compose methods advance the bag tutorial index, and only from 2
		// to 3.
		if (BagControls.bagTutorialIndex == 2)
		{
			BagControls.bagTutorialIndex = 3;
		}
		if (_state != 1)
		{
			composedSP(PropBaseDataClass.PropID.bombSP, "UI_Prop_402");
		}
	}

	private void composedRaderSP()
	{
		BuriedPoint.YouXiGongNengPoint(14);
		if (BagControls.bagTutorialIndex == 2)
		{
			BagControls.bagTutorialIndex = 3;
		}
		if (_state != 1)
		{
			composedSP(PropBaseDataClass.PropID.raderSP, "UI_Prop_401");
		}
	}

	private void composedStepNumSP()
	{
		BuriedPoint.YouXiGongNengPoint(14);
		if (_state != 1)
		{
			composedSP(PropBaseDataClass.PropID.stepNumSP, "UI_Prop_403");
		}
	}

	private void composedChangePositionSP()
	{
		BuriedPoint.YouXiGongNengPoint(14);
		if (_state != 1)
		{
			composedSP(PropBaseDataClass.PropID.changePositionSP, "UI_Prop_404");
		}
	}

	private void composedTorchSP()
	{
		BuriedPoint.YouXiGongNengPoint(14);
		if (_state != 1)
		{
			composedSP(PropBaseDataClass.PropID.torchSP, "UI_Prop_405");
		}
	}

	/// <summary>
	/// Maps the fragment id to its ordinary item, then converts as many whole batches as the bag
	/// holds.
	/// </summary>
	private void composedSP(PropBaseDataClass.PropID _propId, string iconName)
	{
		PropBaseDataClass.PropID sP_ID = _propId;
		PropBaseDataClass.PropID prop_ID = PropBaseDataClass.PropID.NULL;
		if (_propId == PropBaseDataClass.PropID.bombSP)
		{
			prop_ID = PropBaseDataClass.PropID.bomb;
		}
		if (_propId == PropBaseDataClass.PropID.raderSP)
		{
			prop_ID = PropBaseDataClass.PropID.radar;
		}
		if (_propId == PropBaseDataClass.PropID.changePositionSP)
		{
			prop_ID = PropBaseDataClass.PropID.changePosition;
		}
		if (_propId == PropBaseDataClass.PropID.stepNumSP)
		{
			prop_ID = PropBaseDataClass.PropID.stepNum;
		}
		if (_propId == PropBaseDataClass.PropID.torchSP)
		{
			prop_ID = PropBaseDataClass.PropID.torch;
		}
		int bagData = BagControls.getBagData(sP_ID);
		int num = AccordingSpId_getSpNum(sP_ID);
		// With fewer fragments than one batch, the bag and the display are left unchanged.
		if (bagData >= num)
		{
			// For example, 27 fragments with a batch of 10 give num2 = 2 items, which are passed
			// to updateBagData. The fragment count is then set to 7, and the slot displays 7.
			int num2 = bagData / num;
			int value = bagData % num;
			BagControls.updateBagData(prop_ID, num2);
			BagControls.setBagData(sP_ID, value);
			_effect.SetActive(false);
			_symbol.SetActive(false);
			_Num.GetComponent<numsDsp>().SetNumsArrFromHighToLow(value, false);
			// The popup is created from the Resources prefab once per slot. Later composes reuse
			// it and subscribe the cancel sound again.
			if (congraPbj == null)
			{
				congraPbj = (UnityEngine.Object.Instantiate(Resources.Load("propBuySuccessMenuPfb")) as GameObject);
			}
			// Only z is changed, to -20; x and y are kept.
			congraPbj.transform.localPosition = new Vector3(congraPbj.transform.localPosition.x, congraPbj.transform.localPosition.y, -20f);
			congraPbj.GetComponent<propBuySuccessMenu>().theBtnViewCamera = base.gameObject.GetComponent<tk2dButton>().viewCamera;
			congraPbj.GetComponent<propBuySuccessMenu>().playCancelSoundEvent += activitysListMenuManager.Instance.PlayCancelSound;
			congraPbj.GetComponent<propBuySuccessMenu>().InitPropSuccessMenu(iconName, num2);
			// An exact multiple of 10 empties the fragment stack, which is the only case that
			// raises singleEvent.
			if (value == 0)
			{
				this.singleEvent(sP_ID);
			}
		}
	}

	/// <summary>
	/// Batch size per fragment kind is 10 for all five. Any other id gives 0, but composedSP is
	/// only reached with the five fragment ids.
	/// </summary>
	private int AccordingSpId_getSpNum(PropBaseDataClass.PropID SP_ID)
	{
		if (SP_ID == PropBaseDataClass.PropID.raderSP)
		{
			return 10;
		}
		if (SP_ID == PropBaseDataClass.PropID.bombSP)
		{
			return 10;
		}
		if (SP_ID == PropBaseDataClass.PropID.stepNumSP)
		{
			return 10;
		}
		if (SP_ID == PropBaseDataClass.PropID.changePositionSP)
		{
			return 10;
		}
		if (SP_ID == PropBaseDataClass.PropID.torchSP)
		{
			return 10;
		}
		return 0;
	}
}
