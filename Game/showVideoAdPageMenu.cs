/*
 * Shop panel with three video-ad buttons for gems, power and Yf. Each button's ShowVideoAdBtnEvent
 * leads to VideoAdBtnPress, which silences audio, asks PlatformInterface to play an ad and polls
 * the static unityPlatformMessageHandle.AdvertisementResultType every 0.1 seconds. On Success or
 * Fail, the poll stops, audio returns, the tapped button's cooldown is stored and the shared
 * result is reset to None. Only Success grants the prize and opens a propBuySuccessMenuPfb popup.
 * The four events let the owner refresh gem and nutrient totals and play open and close sounds.
 */
using UnityEngine;


//处理广告部分
public class showVideoAdPageMenu : MonoBehaviour {

		public delegate void updateTotalGemHandleEvent();
		public event updateTotalGemHandleEvent updateTotalGemEvent;

		public delegate void updateTotalNutrientHandleEvent();
		public event updateTotalNutrientHandleEvent updateTotalNutrientEvent;

		public delegate void OpenChildMenuPlaySoundHandleEvent();
		public event OpenChildMenuPlaySoundHandleEvent OpenChildMenuPlaySoundEvent;

		public delegate void closeChildMenuPlaySoundHandleEvent();
		public event closeChildMenuPlaySoundHandleEvent closeChildMenuPlaySoundEvent;

		//物品UI
		public GameObject clientTelLabelObj;
		public GameObject freeGetGemByVideoAdBtnObj;
		public GameObject freeGetPowerByVideoAdBtnObj;
		public GameObject freeGetYfByVideoAdBtnObj;

		/// <summary>
		/// Remembers which button started the current ad, since the poll callback receives no
		/// argument.
		/// </summary>
		private VideoAdBtnShowConditionEnumType theTapBtnShowVideoAdType;
	
		//如果正在播放video，就不再show
		private bool isShowingVideo=false;

		//初始化
		public void InitFreeGetByVideoAdMenu(){
			//广告部分；游戏中也用同一部分
			if (!freeGetGemByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().hasInit) {
				// Each button is set up and subscribed only while its hasInit is false, so
				// repeated calls rely on that flag to avoid adding VideoAdBtnPress more than once.
				freeGetGemByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().InitSelf (VideoAdBtnShowConditionEnumType.InShop_ios_getGem);
				freeGetGemByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().ShowVideoAdBtnEvent += VideoAdBtnPress;
			}
			
			if (!freeGetPowerByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().hasInit) {
				freeGetPowerByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().InitSelf (VideoAdBtnShowConditionEnumType.InShop_ios_getPower);
				freeGetPowerByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().ShowVideoAdBtnEvent += VideoAdBtnPress;
			}
			
			if (!freeGetYfByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().hasInit) {
				freeGetYfByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().InitSelf (VideoAdBtnShowConditionEnumType.InShop_ios_getYf);
				freeGetYfByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().ShowVideoAdBtnEvent += VideoAdBtnPress;
			}

		if(GameDate.IsAllowShowClientTelphoneSpt()){
				clientTelLabelObj.SetActive (true);
		}else{
				clientTelLabelObj.SetActive (true);
			}
	}

	//响应点击广告按钮：参考其他项目unity部分
	private void VideoAdBtnPress(VideoAdBtnShowConditionEnumType conditionType){

		//已经正在播放视频，则return
		if (isShowingVideo) {
			return;
		}

		isShowingVideo = true;

		Debug.Log ("To SHow videoAd..." + conditionType.ToString ());

		theTapBtnShowVideoAdType = conditionType;

		//关闭UnityAudio
		GameDate.CloseAdsAudio ();
		

		PlatformInterface.getInstance ().advertisement ();

		// Polls with no initial delay and then every 0.1 s; the string must match the method name,
		// and the loop stops only through CancelInvoke in waitAdvertisementResult.
		InvokeRepeating ("waitAdvertisementResult", 0.0f, 0.1f);
		
		
	}

	private void waitAdvertisementResult(){

		// Any other value, such as None, means the ad hasn't finished, so the poll simply runs
		// again.
		if (unityPlatformMessageHandle.AdvertisementResultType == unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.Success) {
			
			//开启UnityAudio
			GameDate.OpenAdsAudio ();

			//复位isShowingVideo
			isShowingVideo = false;
			
			//其他处理开始
			//存储cd
			OpenAndStoreCdTime ();





			CancelInvoke ("waitAdvertisementResult");
			
			// The result lives in a static field, so it is reset to None to keep the next ad
			// request from reading this outcome.
			unityPlatformMessageHandle.AdvertisementResultType = unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.None;
			
			//播放完毕 赠送
			GetRewardForShowVideoAd ();
			
		} else if (unityPlatformMessageHandle.AdvertisementResultType == unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.Fail) {
			
			//开启UnityAudio
			GameDate.OpenAdsAudio ();

			//复位isShowingVideo
			isShowingVideo = false;

			//其他处理开始
			//存储cd
			OpenAndStoreCdTime ();
			// A failed ad still starts the button's cooldown but grants nothing.
			CancelInvoke ("waitAdvertisementResult");
			

			unityPlatformMessageHandle.AdvertisementResultType = unityPlatformMessageHandle.UnityPlatformAdvertisementResultType.None;
			
		}
		
		
		
	}
	//存储cd
	private void OpenAndStoreCdTime(){
		
		// Each type maps to its own button's videoAdBtnControl; a type not listed here stores no
		// cooldown.
		if (theTapBtnShowVideoAdType == VideoAdBtnShowConditionEnumType.InShop_ios_getGem) {
			
			//设置标记：只能一次
			freeGetGemByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().OpenAndStoreCdTime ();
			
			
		} else if (theTapBtnShowVideoAdType == VideoAdBtnShowConditionEnumType.InShop_ios_getPower) {
			
			//设置标记：只能一次
			freeGetPowerByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().OpenAndStoreCdTime ();
			
		} else if (theTapBtnShowVideoAdType == VideoAdBtnShowConditionEnumType.InShop_ios_getYf) {
			
			//设置标记：只能一次
			freeGetYfByVideoAdBtnObj.GetComponent<videoAdBtnControl> ().OpenAndStoreCdTime ();
			
		}
	}
	//播放完毕赠送物品
	private void GetRewardForShowVideoAd(){
		
		// Prizes are 3 gems, 3 power or 30 allYf, each followed by the popup with the matching
		// icon and count; the gem and Yf cases also raise their total-update events.
		if (theTapBtnShowVideoAdType == VideoAdBtnShowConditionEnumType.InShop_ios_getGem) {
			
			BagControls.updateBagData ((int)PropBaseDataClass.PropID.gemStone, 3);
			
			//updateTotalGemEvent
			updateTotalGemEvent(); 
			
			//显示提示Menu
			ToShowGetRewardMenu (iapControl.iapGemRewardIcoName, 3);
			
			
		} else if (theTapBtnShowVideoAdType == VideoAdBtnShowConditionEnumType.InShop_ios_getPower) {
			
			GameDate.AddCurrPower(3);
			
			
			//显示提示Menu
			ToShowGetRewardMenu (iapControl.powerRewardIcoName, 3);
			
		} else if (theTapBtnShowVideoAdType == VideoAdBtnShowConditionEnumType.InShop_ios_getYf) {
			
					BagControls.updateBagData(PropBaseDataClass.PropID.allYf,30);


			//update
			updateTotalNutrientEvent();
			
			//显示提示Menu
			ToShowGetRewardMenu (GameDate.GetOnePcYfSptName ((int)LevelMapType.Fanqie), 30);
		}
	}
	
	//显示奖励菜单
	private void ToShowGetRewardMenu(string icoName,int rewardNums){

		// The null checks let the sound events stay unsubscribed.
		if (OpenChildMenuPlaySoundEvent != null) {
			OpenChildMenuPlaySoundEvent ();
		}

		// The popup is built from the Resources prefab, parented to this menu and placed 18 units
		// lower on z than it. It then takes the gem button's view camera for its own input.
		GameObject bugSuccessPfbClone= Instantiate (Resources.Load ("propBuySuccessMenuPfb")) as GameObject;
		
		bugSuccessPfbClone.transform.parent = transform;
		bugSuccessPfbClone.transform.position = transform.position + (new Vector3(0.0f,0.0f,-18.0f));

		Camera theBtnViewCamera=freeGetGemByVideoAdBtnObj.GetComponent<tk2dButton> ().viewCamera;

		bugSuccessPfbClone.GetComponent<propBuySuccessMenu>().theBtnViewCamera=theBtnViewCamera;


		//成功显示菜单关闭声音控制
		bugSuccessPfbClone.GetComponent<propBuySuccessMenu> ().playCancelSoundEvent+=PlaySoundOfCancelS;
		
		bugSuccessPfbClone.SetActive (true);
		
		bugSuccessPfbClone.GetComponent<propBuySuccessMenu> ().InitPropSuccessMenu (icoName, rewardNums);	
		
	}

	private void PlaySoundOfCancelS(){

		if (closeChildMenuPlaySoundEvent != null) {
			closeChildMenuPlaySoundEvent ();
		}

	}



}
