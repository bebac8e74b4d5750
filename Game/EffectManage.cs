/*
 * Keeps one globally reachable set of visual effects: pooled particle prefabs in the PoolManager
 * "Effects" SpawnPool, each pool keyed by a PoolType, plus a few single instances that are
 * switched on and off. Start and the per-level Create* methods register pools through
 * CreatePoolByType and CreatePool, and poolParentList records each cache parent, which also marks
 * the pool as created. Play* methods spawn from a pool, place the object, start its particles and
 * usually schedule a despawn; some return the object or need a matching Stop* call instead.
 * Several lookups build PoolType and field names from LevelMapType names through Enum.Parse and
 * reflection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;
using PathologicalGames;
using DG.Tweening;

public class EffectManage : MonoBehaviour
{
	/// <summary>
	/// Unity runs this constructor when it creates the component, so Instance returns the most
	/// recently constructed EffectManage rather than one chosen in Awake.
	/// </summary>
	private EffectManage () 
	{
		inst = this;
	}
	
	//------------------effect gameobjet	
	public GameObject disappearFanqie;		
	public GameObject disappearTudou;		
	public GameObject disappearLuobo;		
	public GameObject disappearYangcong;	
	public GameObject disappearMogu;		
	public GameObject disappearWandou;		
	public GameObject disappearQiezi;		
	public GameObject disappearLajiao;	

	public GameObject destroyBySkillEffect;	

	public GameObject fanqieSkillEffect01;				
	public GameObject fanqieSkillEffect02;						
	
	public GameObject yangcongSkillEffect;			
	public GameObject wandouSkillEffect;		
	
	public GameObject fanqieHeroSkillEffect;			
	public GameObject tudouHeroSkillEffect;				
	public GameObject luoboHeroSkillEffect;				
	public GameObject yangcongHeroSkillEffect;			
	public GameObject moguHeroSkillEffect;				
	public GameObject wandouHeroSkillEffect;			
	public GameObject qieziHeroSkillEffect;				
	public GameObject lajiaoHeroSkillEffect;					
	         
	public GameObject blackHoleEffect01;
	public GameObject windEffect01;
	public GameObject windEffect02;
	public GameObject fireEffect;
	public GameObject tudouEffect01;
	public GameObject tudouEffect02;
	public GameObject tudouEffect03;
	public GameObject qieziLineSkillEffect;
	public GameObject moguLineSkillEffect;
	public GameObject smokeEffect;	
	public GameObject bombEffect;
	public GameObject iceBrokenEffect;
	public GameObject stoneBrokenEffect;	
	public GameObject stoneBrokenFastEffect;     
	public GameObject gasEffect;	
	public GameObject radarEffect;		
	/// <summary>
	/// Container built at runtime by CreateVLinkSkillEffect; it becomes the source object of the
	/// linkSkillFlag pool.
	/// </summary>
	private GameObject VLinkSkillEffect;
	public GameObject VLinkSkillEffect01;
	public GameObject VLinkSkillEffect02;
	public GameObject VLinkSkillEffect03;
	public GameObject VLinkSkillEffect04;
	public GameObject VLinkSkillEffect05;	
	public GameObject torchLightEffect;
	public GameObject mud01Effect;		
	public GameObject mud02Effect;
	
	public GameObject exchange01Effect;
	public GameObject exchange02Effect;
	public GameObject exchange03Effect;
	public GameObject addStepEffect;	
	public GameObject toolTouchEffect;	
	public GameObject toolShineEffect;	
	public GameObject firebrandEffect;	

	public GameObject boxEdgeGoldEffect;
	public GameObject boxEdgeSliverEffect;
	public GameObject boxOpenGoldEffect;		
	public GameObject boxOpenSliverEffect;
	public GameObject boxLockGoldEffect;
	public GameObject boxLockSliverEffect;	
	public GameObject boxChainGoldEffect;
	public GameObject boxChainSliverEffect;
	public GameObject mapResetEffect;
	public GameObject heroFlashEffect;	
	public GameObject radarFindTargetEffect;
	public GameObject radarNoTargetEffect;	

	public GameObject flyToTargetEffect;		
	
	public GameObject BG01Effect;
	public GameObject BG02Effect;	
	public GameObject BG03Effect;	
	public GameObject BG04Effect;	
	
	public GameObject gasStoneBreakEffect;	
	//--------privates
	private static EffectManage inst;
	/// <summary>
	/// Fetched lazily from PoolManager.Pools["Effects"] on the first CreatePoolByType call, so
	/// every pool this class makes lives in that one SpawnPool.
	/// </summary>
	private SpawnPool spawnPool = null;
	/// <summary>
	/// Maps each created pool to its "&lt;type&gt;_pool" cache parent. A missing key means the pool
	/// was never created, and SpwanFromPool then returns null, so most Play methods do nothing for
	/// that type.
	/// </summary>
	Dictionary<PoolType,Transform> poolParentList = new Dictionary<PoolType,Transform>();	
	/// <summary>
	/// Scratch list that is cleared and refilled each time a gas cloud arrives in GasMove.
	/// </summary>
	private List<GameObject> VBwithGasList = new List<GameObject>();
	/// <summary>
	/// Imported as EFFECT_TYPE by the skill scripts, which name none of its members.
	/// </summary>
	public enum EffectType { }
	//---------control
	public enum PoolType {
		/// <summary>
		/// Member names are used verbatim as pool prefab names through ToString, and some are
		/// rebuilt from LevelMapType names, such as "Disappear_" + name and lowercase name +
		/// "HeroSkill". Renaming a member breaks those lookups.
		/// </summary>
		FlyToTarget, //分数转技能的道具飞到目标格子
		Disappear_Fanqie,	
		Disappear_Tudou,		
		Disappear_Luobo,			
		Disappear_Yangcong,
		Disappear_Mogu,	
		Disappear_Wandou,			
		Disappear_Qiezi,
		Disappear_Lajiao,
		
		fanqieHeroSkill,		
		tudouHeroSkill,				
		luoboHeroSkill,						
		yangcongHeroSkill,
		moguHeroSkill,			
		wandouHeroSkill,		
		qieziHeroSkill,				
		lajiaoHeroSkill,
		
		destroyByFanqieSkill,
		fanqieSkillEffect01,				
		fanqieSkillEffect02,	
		
		tudouLineSkill01,
		tudouLineSkill02,
		tudouLineSkill03,		
		moguLineSkill01,
		moguLineSkill02,
		luoboLineSkill01,	
		luoboLineSkill02,		
		lajiaoLineSkill01,
		lajiaoLineSkill02,	
		yangcongLineSkill, 			
		wandouLineSkill,

		bombEffect,
		iceBroken,
		stoneBroken,
		stoneBrokenFast,		
		mudBreak01,
		mudBreak02,
		exchange01,
		exchange02,
		exchange03,
		
		scoreToSkillRedPoint,
		
		toolShine,
		
		boxEdgeGold,		
		boxEdgeSliver,	
		boxOpenGold,	
		boxOpenSliver,	
		boxLockGold,	
		boxLockSliver,
		boxChainGold,		
		boxChainSliver,
		
		radarTarget,
		buyDone,
		gas,
		gasStoneBreak,
		linkSkillFlag,
		MAX,
	}
	/// <summary>
	/// Returns the instance recorded by the constructor, or null before any EffectManage exists.
	/// </summary>
	public static EffectManage Instance
	{
		get
		{
			return inst;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Only these pools and single instances exist from the start. Level-specific pools appear
		// only when the matching Create* method is called.
		CreateDefaultEffect();	
		CreatePoolByType(flyToTargetEffect,PoolType.FlyToTarget);
		CreateToolTouchEffect();
		CreateToolShineEffect();
		CreateSplash();
	}
	
	void OnDestroy()
	{
		// Despawns every instance in the shared "Effects" pool, including ones this component did
		// not spawn.
		spawnPool.DespawnAll();
	}
	
	#region 对象池相关
	/// <summary>
	/// Spawns by the type's name, which CreatePool also gave the prefab, and parents the instance
	/// under that type's cache object. Returns null if the type's pool was never created.
	/// </summary>
	private GameObject SpwanFromPool( PoolType type )
	{
		Transform parent;
		if( poolParentList.TryGetValue(type,out parent) )
		{
			Transform t = spawnPool.Spawn(type.ToString(),parent);
			// Each luoboHeroSkill spawn gets the source prefab's euler angles, so every instance
			// starts with the same orientation.
			if(type == PoolType.luoboHeroSkill)
				t.eulerAngles=luoboHeroSkillEffect.transform.eulerAngles;
			return t.gameObject;
		}
		return null;
	}
	/// <summary>
	/// Despawns after delaytime seconds and reparents to the pool's cache object. If the type has
	/// no pool, nothing happens and the object stays active.
	/// </summary>
	private void DespawnFromPool( PoolType type,GameObject skillObj,float delaytime = 0f )
	{
		Transform parent;
		if( poolParentList.TryGetValue(type,out parent) )
		{	
			spawnPool.Despawn(skillObj.transform,delaytime,parent);
		}
	}
	/// <summary>
	/// Starts every pool from a default preset (preload 1, limit 1, cull above 1 after 60 s, 5 per
	/// pass), and the switch overrides it per type. Example: FlyToTarget preloads 20, allows up to
	/// 100, and culls despawned instances back toward 50 once they have been idle 60 s, removing 5
	/// per pass.
	/// </summary>
	private void CreatePoolByType( GameObject prefab, PoolType type )
	{
		if( spawnPool==null )
			spawnPool = PoolManager.Pools["Effects"];
		// A second create for the same type only logs, so per-level Create* calls can run
		// repeatedly without duplicating pools.
		if( poolParentList.ContainsKey(type) )
		{
			Debug.Log("this type pool was already created!!!   type="+type);
			return;
		}
		int 	preloadAmount;
		bool 	limitInstances;
		bool	limitFIFO;
		int 	limitAmount;
		bool 	cullDespawned;
		int 	cullAbove;
		int 	cullDelay;
		int 	cullMaxPerPass;
			
		preloadAmount 	= 1;
		limitInstances 	= true;
		limitFIFO 		= false;
		limitAmount 	= 1;
		cullDespawned 	= true;
		cullAbove 		= 1;
		cullDelay 		= 60;
		cullMaxPerPass 	= 5;
		
		switch(type)
		{
			#region 传送带发射的道具
			case PoolType.FlyToTarget:
				preloadAmount 	= 20;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 100;
				cullDespawned 	= true;
				cullAbove 		= 50;
				cullDelay 		= 60;
				cullMaxPerPass 	= 5;									
			break;
			#endregion
			#region 消失特效
			case PoolType.Disappear_Fanqie:
			case PoolType.Disappear_Tudou:		
			case PoolType.Disappear_Luobo:			
			case PoolType.Disappear_Yangcong:
			case PoolType.Disappear_Mogu:
			case PoolType.Disappear_Wandou:			
			case PoolType.Disappear_Qiezi:	
			case PoolType.Disappear_Lajiao:
				preloadAmount 	= 10;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 100;
				cullDespawned 	= true;
				cullAbove 		= 15;
				cullDelay 		= 60;
				cullMaxPerPass 	= 5;
						
			break;
			#endregion
			#region 英雄技能
			case PoolType.fanqieHeroSkill:		
			case PoolType.tudouHeroSkill:				
			case PoolType.luoboHeroSkill:						
			case PoolType.yangcongHeroSkill:	
			case PoolType.moguHeroSkill:			
			case PoolType.wandouHeroSkill:		
			case PoolType.qieziHeroSkill:				
			case PoolType.lajiaoHeroSkill:
				preloadAmount 	= 10;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 100;
				cullDespawned 	= true;
				cullAbove 		= 10;
				cullDelay 		= 60;
				cullMaxPerPass 	= 5;
				// The behaviour component is added to the source prefab before pooling, so every
				// pooled instance carries it; PlayTuduoHeroSkill and PlayLuoboHeroSkill read it
				// with GetComponent.
				if(type == PoolType.tudouHeroSkill)
				{
					if(prefab.GetComponent<tudouHeroSkill>() == null)
					{
						prefab.AddComponent<tudouHeroSkill>();
					}
				}				
				else if( type == PoolType.luoboHeroSkill )
				{
					if(prefab.GetComponent<luoboHeroSkill>() == null)
					{
						prefab.AddComponent<luoboHeroSkill>();
					}
				}
			break;
			#endregion
			#region 技能
			case PoolType.destroyByFanqieSkill:		
				preloadAmount 	= 15;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 100;
				cullDespawned 	= true;
				cullAbove 		= 30;
				cullDelay 		= 60;
				cullMaxPerPass 	= 5;
			break;	
			case PoolType.fanqieSkillEffect01:				
			case PoolType.fanqieSkillEffect02:				
			case PoolType.tudouLineSkill01:	
			case PoolType.tudouLineSkill02:	
			case PoolType.tudouLineSkill03:					
				preloadAmount 	= 5;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 150;
				cullDespawned 	= true;
				cullAbove 		= 10;
				cullDelay 		= 60;
				cullMaxPerPass 	= 5;
				if(type == PoolType.tudouLineSkill01)
				{					
					if(prefab.GetComponent<tudouLineSkill>() == null)
					{
						prefab.AddComponent<tudouLineSkill>();
					}
				}				
			break;
				
			case PoolType.moguLineSkill01:
			case PoolType.moguLineSkill02:
			case PoolType.luoboLineSkill01:	
			case PoolType.luoboLineSkill02:		
			case PoolType.lajiaoLineSkill01:
			case PoolType.lajiaoLineSkill02:	
			case PoolType.yangcongLineSkill: 			
			case PoolType.wandouLineSkill:					
				preloadAmount 	= 30;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 100;
				cullDespawned 	= true;
				cullAbove 		= 50;
				cullDelay 		= 60;
				cullMaxPerPass 	= 5;
			break;
			case PoolType.bombEffect:
				preloadAmount 	= 100;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 200;	
				cullDespawned 	= true;
				cullAbove 		= 100;
				cullDelay 		= 60;
				cullMaxPerPass 	= 5;
			break;
			case PoolType.iceBroken:
			case PoolType.stoneBroken:
			case PoolType.stoneBrokenFast:
				preloadAmount 	= 5;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 100;	
				cullDespawned 	= true;
				cullAbove 		= 30;
				cullDelay 		= 60;
				cullMaxPerPass 	= 5;
			break;
			case PoolType.mudBreak01:
			case PoolType.mudBreak02:
				preloadAmount 	= 60;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 200;	
				cullDespawned 	= true;
				cullAbove 		= 150;
				cullDelay 		= 60;
				cullMaxPerPass 	= 5;
			break;	
				
			case PoolType.exchange01:
			case PoolType.exchange02:
			case PoolType.exchange03:
				preloadAmount 	= 2;
				limitInstances 	= true;
				limitFIFO 		= false;
				limitAmount 	= 2;
				// With culling off, the cull values keep their defaults but have no effect, and
				// these pools hold at most 2 instances each.
				cullDespawned 	= false;
			break;	
			#endregion
			#region 所得分数转化为技能点
			case PoolType.scoreToSkillRedPoint:
			preloadAmount 	= 20;
			limitInstances 	= true;
			limitFIFO 		= false;
			limitAmount 	= 80;
			cullDespawned 	= true;
			cullAbove 		= 30;
			cullDelay 		= 60;
			cullMaxPerPass 	= 5;
			break;
			#endregion
			#region 刷新道具特效
			case PoolType.toolShine:
			preloadAmount 	= 5;
			limitInstances 	= true;
			limitFIFO 		= false;
			limitAmount 	= 20;
			cullDespawned 	= false;
			break;
			#endregion
			#region 宝箱被搓的特效
			case PoolType.boxEdgeGold:
			case PoolType.boxEdgeSliver:
			case PoolType.boxOpenGold:		
			case PoolType.boxOpenSliver:
			case PoolType.boxLockGold:
			case PoolType.boxLockSliver:		
			case PoolType.boxChainGold:
			case PoolType.boxChainSliver:			
			preloadAmount 	= 5;
			limitInstances 	= true;
			limitFIFO 		= false;
			limitAmount 	= 100;
			cullDespawned 	= true;
			cullAbove 		= 8;
			cullDelay 		= 60;
			cullMaxPerPass 	= 3;
			break;
			#endregion
			#region 雷达扫描到格子
			case PoolType.radarTarget:
			preloadAmount 	= 2;
			limitInstances 	= true;
			limitFIFO 		= false;
			limitAmount 	= 100;
			cullDespawned 	= true;
			cullAbove 		= 5;
			cullDelay 		= 60;
			cullMaxPerPass 	= 2;
			break;
			#endregion
			#region 商店购买
			case PoolType.buyDone:
			preloadAmount 	= 2;
			limitInstances 	= true;
			limitFIFO 		= false;
			limitAmount 	= 100;
			cullDespawned 	= true;
			cullAbove 		= 5;
			cullDelay 		= 60;
			cullMaxPerPass 	= 2;
			break;
			#endregion
			#region 瘟疫气团碎裂
			case PoolType.gas:
			case PoolType.gasStoneBreak:
			preloadAmount 	= 5;
			limitInstances 	= true;
			limitFIFO 		= false;
			limitAmount 	= 100;
			cullDespawned 	= true;
			cullAbove 		= 20;
			cullDelay 		= 60;
			cullMaxPerPass 	= 5;
			break;
			#endregion
			#region 链接技能标记
			case PoolType.linkSkillFlag:
			preloadAmount 	= 15;
			limitInstances 	= true;
			limitFIFO 		= false;
			limitAmount 	= 100;
			cullDespawned 	= true;
			cullAbove 		= 20;
			cullDelay 		= 60;
			cullMaxPerPass 	= 5;
			break;				
			#endregion
			// Types not listed here keep the default preset of one preloaded and at most one live
			// instance.
			default:
			break;							
		}
		CreatePool(prefab,type,preloadAmount,limitAmount,cullDespawned,cullAbove,cullDelay,cullMaxPerPass);		
	}
	/// <summary>
	/// Instance limiting is always on with FIFO off; only the counts and cull settings vary by
	/// type.
	/// </summary>
	private void CreatePool( GameObject prefab, PoolType type,int preloadAmount,int limitAmount,bool cullDespawned,int cullAbove,int cullDelay,int cullMaxPerPass )
	{
		// Renames the source object to the PoolType name; SpwanFromPool later spawns by exactly
		// this string.
		prefab.name 			= type.ToString();
		PrefabPool prefabPool 	= new PrefabPool(prefab.transform);		
		prefabPool.preloadAmount= preloadAmount;		
		prefabPool.limitInstances = true;            // ensure a limit to the number of instances that are spawned
		prefabPool.limitFIFO 	= false;
		prefabPool.limitAmount 	= limitAmount;
		prefabPool.cullDespawned= cullDespawned;             // old instances are periodically removed
		prefabPool.cullAbove 	= cullAbove;
		prefabPool.cullDelay 	= cullDelay;                 // seconds of being despawned before being removed
		prefabPool.cullMaxPerPass = cullMaxPerPass;
		
		// A fresh empty GameObject under this manager becomes the parent of every instance of this
		// pool, and StopBoxEdge*Effect later iterates its children.
		GameObject cacheGO 		= new GameObject();		
		cacheGO.transform.parent = transform;
		cacheGO.name 			= prefab.name + "_pool";		
		prefabPool.parent 		= cacheGO.transform;	
		
		// Adds the options and then preloads preloadAmount instances right away.
		spawnPool._perPrefabPoolOptions.Add(prefabPool);	
		spawnPool.CreatePrefabPool (prefabPool);//初始化为预设的数量
		// Recorded last, so the type counts as available only after the pool really exists.
		poolParentList[type] = cacheGO.transform;	
	}
	#endregion
	#region 过关
	public void CreateGasStoneBreakEffect()//过关播放碎裂
	{
		// Made on demand, since this pool is not part of Start's set.
		CreatePoolByType(gasStoneBreakEffect,PoolType.gasStoneBreak);
	}
	#endregion

	#region 创建相关
	//--------creation
	//创建一些默认的对象池
	private void CreateDefaultEffect()
	{
		// The prefab field is replaced by the scene instance, so later calls such as
		// PlayMapResetEffect toggle this one object. The tk2dCameraAnchor is bound to the tk2d
		// screen camera so the effect stays fixed on screen.
		mapResetEffect 		= Instantiate(mapResetEffect) as GameObject;
		mapResetEffect.transform.parent = transform;
		mapResetEffect.GetComponent<tk2dCameraAnchor>().AnchorCamera = tk2dCamera.Instance.ScreenCamera;
		mapResetEffect.SetActive(false);

		heroFlashEffect 	= Instantiate(heroFlashEffect) as GameObject;
		heroFlashEffect.transform.parent= transform;
		heroFlashEffect.name 			= "heroFlashEffect";
		heroFlashEffect.SetActive(false);

	}
	#region 背景效果
	/// <summary>
	/// Only levels 1 to 4 pick a background; any other value creates nothing. Each call adds a new
	/// instance that is not stored.
	/// </summary>
	public void CreateBGEffect(int level)
	{
		GameObject bgEffect = null;
		switch(level)
		{
			case 1:
			bgEffect = Instantiate(BG01Effect) as GameObject;		
			break;
			case 2:
			bgEffect = Instantiate(BG02Effect) as GameObject;			
			break;
			case 3:
			bgEffect = Instantiate(BG03Effect) as GameObject;			
			break;
			case 4:
			bgEffect = Instantiate(BG04Effect) as GameObject;			
			break;
		}
		if(bgEffect != null)
		{			
			bgEffect.transform.parent =transform;
			// Level 4 sits at local z 105 and the others at 90.
			if(level == 4)
			{
				bgEffect.transform.SetLocalPositionZ(105f);
			}
			else
			{
				bgEffect.transform.SetLocalPositionZ(90f);
			}
			bgEffect.GetComponent<tk2dCameraAnchor>().AnchorCamera = tk2dCamera.Instance.ScreenCamera;
			
			PlayParticle(bgEffect);
		}
	}
	#endregion
	public void CreateEffetByHero(LevelMapType type)
	{
		// Example: LevelMapType.Tudou gives "tudou" + "HeroSkill" = PoolType.tudouHeroSkill and
		// reads the public field tudouHeroSkillEffect. Enum.Parse throws if the built name is not
		// a PoolType member, so the warning branch only covers a missing field.
		string poolTypeStr = type.ToString().ToLower() + "HeroSkill";
		PoolType temp = (PoolType)Enum.Parse(typeof(PoolType),poolTypeStr);
		FieldInfo info = GetType().GetField(type.ToString().ToLower() + "HeroSkillEffect", BindingFlags.Instance | BindingFlags.Public);
		if(info!=null)
		{ 			
			CreatePoolByType((GameObject)info.GetValue(this),temp);
		}else{
			Debug.LogWarning("type error! "+type);
		}
	}
	//创建技能释放的特效
	public void CreateEffetBySkill(LevelMapType type)
	{
		// Luobo registers only luoboLineSkill01, so PlayWindSmall and PlayWindBig share one pool.
		// Qiezi uses a single unpooled instance instead of a pool.
		switch(type)
		{
			case LevelMapType.Fanqie://创建番茄的一条技能
			CreatePoolByType(fanqieSkillEffect01,PoolType.fanqieSkillEffect01);
			CreatePoolByType(fanqieSkillEffect02,PoolType.fanqieSkillEffect02);
			break;
			case LevelMapType.Tudou:
			CreatePoolByType(tudouEffect01,PoolType.tudouLineSkill01);
			CreatePoolByType(tudouEffect02,PoolType.tudouLineSkill02);
			CreatePoolByType(tudouEffect03,PoolType.tudouLineSkill03);
			break;
			case LevelMapType.Luobo:
			CreatePoolByType(windEffect01,PoolType.luoboLineSkill01);
			break;
			case LevelMapType.Yangcong:
			CreatePoolByType(yangcongSkillEffect,PoolType.yangcongLineSkill);
			break;
			case LevelMapType.Mogu:			
			// The mogu trail prefab is first cloned at the origin, and that scene copy becomes the
			// pool source and replaces the field.
			moguLineSkillEffect = Instantiate(moguLineSkillEffect, Vector3.zero, Quaternion.identity) as GameObject;			
			CreatePoolByType(moguLineSkillEffect,PoolType.moguLineSkill01);
			CreatePoolByType(blackHoleEffect01,PoolType.moguLineSkill02);
			break;
			case LevelMapType.Wandou:
			CreatePoolByType(wandouSkillEffect,PoolType.wandouLineSkill);
			break;
			case LevelMapType.Qiezi:
			CreateEffectByQieziSkill();
			break;
			case LevelMapType.Lajiao:
			CreatePoolByType(fireEffect,PoolType.lajiaoLineSkill01);
			CreatePoolByType(smokeEffect,PoolType.lajiaoLineSkill02);
			break;
			default:
			Debug.LogWarning("type error! "+type);
			break;
		}
	}
	#region 番茄相关
	/// <summary>
	/// Placed at z -50 in world space and despawned after 2 s. The 02 variant below works the same
	/// way on its own pool.
	/// </summary>
	public void PlayFanqieSkillEffect01(Vector3 pos)
	{		
		GameObject skillObj = SpwanFromPool(PoolType.fanqieSkillEffect01);				
		if(skillObj != null)
		{					
			skillObj.transform.position = new Vector3(pos.x,pos.y,-50);		
			PlayParticle(skillObj);
			DespawnFromPool(PoolType.fanqieSkillEffect01,skillObj,2);
		}
	}	
	public void PlayFanqieSkillEffect02(Vector3 pos)
	{		
		GameObject skillObj = SpwanFromPool(PoolType.fanqieSkillEffect02);				
		if(skillObj != null)
		{					
			skillObj.transform.position = new Vector3(pos.x,pos.y,-50);		
			PlayParticle(skillObj);
			DespawnFromPool(PoolType.fanqieSkillEffect02,skillObj,2);
		}
	}
	#endregion
	#region 土豆相关
	/// <summary>
	/// Attached to the caller's transform at local (0, 20, -12) with no timed despawn. The caller
	/// keeps the returned object and must pass it to StopDownWave; the result is null if the pool
	/// is missing.
	/// </summary>
	public GameObject PlayDownWave(Transform parent)//土豆技能下砸
	{		
		GameObject skillObj = SpwanFromPool(PoolType.tudouLineSkill01);				
		if(skillObj != null)
		{		
			skillObj.transform.parent = parent;
			skillObj.transform.localPosition = new Vector3(0, 20f, -12);	
			PlayParticle(skillObj);
		}
		return skillObj;
	}
	/// <summary>
	/// Stops the particles and despawns at once, which moves the object back under its pool parent.
	/// </summary>
	public void StopDownWave(GameObject skillObj)
	{		
		StopParticle(skillObj);
		DespawnFromPool(PoolType.tudouLineSkill01,skillObj);
	}
	public void PlayHitGround(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.tudouLineSkill02);				
		if(skillObj != null)
		{				
			pos = new Vector3(pos.x, pos.y, -10);	
			// Applied as localPosition, so the point is relative to the pool's cache parent rather
			// than in world space, unlike PlayEffect.
			skillObj.transform.localPosition = pos;
			PlayParticle(skillObj);
			DespawnFromPool(PoolType.tudouLineSkill02,skillObj,2);
		}
	}	
	public void PlayTudouLineSkillSecond(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.tudouLineSkill03);				
		if(skillObj != null)
		{				
			pos = new Vector3(pos.x, pos.y, -10);	
			skillObj.transform.localPosition = pos;
			PlayParticle(skillObj);
			DespawnFromPool(PoolType.tudouLineSkill03,skillObj,2);
		}
	}
	#endregion
	#region 绿萝相关
	/// <summary>
	/// Goes through PlayEffect, which shifts the given z down by 10. PlayWindBig instead forces
	/// local z -10.
	/// </summary>
	public void PlayWindSmall(Vector3 pos)
	{
		PlayEffect(PoolType.luoboLineSkill01, pos, 2f);
	}
	public void PlayWindBig(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.luoboLineSkill01);				
		if(skillObj != null)
		{						
			pos = new Vector3(pos.x, pos.y, -10);		
			skillObj.transform.localPosition = pos;
			PlayParticle(skillObj);
			DespawnFromPool(PoolType.luoboLineSkill01,skillObj,2);
		}
	}
	#endregion
	#region 蘑菇相关
	/// <summary>
	/// Both ends are flattened to z -20 and the object moves linearly over time seconds, so the
	/// trail lasts as long as the movement.
	/// </summary>
	public void MoguSkillTrailingEffect(Vector3 beginPos,Vector3 endPos,float time)
	{		
		GameObject skillObj = SpwanFromPool(PoolType.moguLineSkill01);	
		
		if(skillObj != null)
		{				
			beginPos = new Vector3(beginPos.x, beginPos.y, -20);		
			endPos = new Vector3(endPos.x, endPos.y, -20);
			skillObj.transform.position = beginPos;
			PlayParticle(skillObj);
			// Despawned with no delay as soon as the tween ends, after its particles are told to
			// stop.
			skillObj.transform.DOMove(endPos,time).SetEase(Ease.Linear).onComplete = () =>
			{	
				StopParticle(skillObj);			
				DespawnFromPool(PoolType.moguLineSkill01,skillObj);
			};
		}
	}
	/// <summary>
	/// Despawned after 1.2 s, shorter than the usual 2 s.
	/// </summary>
	public void PlayBlackHoleEffect(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.moguLineSkill02);				
		if(skillObj != null)
		{					
			pos = new Vector3(pos.x, pos.y, -10);		
			skillObj.transform.position = pos;
			PlayParticle(skillObj);
			DespawnFromPool(PoolType.moguLineSkill02,skillObj,1.2f);
		}
	}
	#endregion
	#region 茄子番茄相关	
	/// <summary>
	/// Builds the single qieziLineSkill carrier that PlayQieziLineSkill drives. It must run before
	/// that method, and it starts inactive.
	/// </summary>
	public void CreateEffectByQieziSkill()
	{		
		qieziLineSkillEffect = Instantiate(qieziLineSkillEffect)as GameObject;
		qieziLineSkillEffect.AddComponent<qieziLineSkill>();
		qieziLineSkillEffect.transform.parent = transform;
		qieziLineSkillEffect.name = "qieziLineSkillEffect";
		qieziLineSkillEffect.SetActive(false);
	}
	#endregion
	#region 辣椒相关
	public void PlayFire(Vector3 pos)
	{	
		PlayEffect(PoolType.lajiaoLineSkill01, pos, 3f);
	}
	public void PlaySmokeEffect(Vector3 pos)
	{	
		PlayEffect(PoolType.lajiaoLineSkill02, pos, 2f);
	}
	#endregion
	#region 泥巴相关
	public void CreateMudEffect()
	{
		CreatePoolByType(mud01Effect,PoolType.mudBreak01);
		CreatePoolByType(mud02Effect,PoolType.mudBreak02);
	}
	public void PlayMud01BrokenEffect(Vector3 pos)
	{
		PlayEffect(PoolType.mudBreak01, pos, 2f);		
	}
	public void PlayMud02BrokenEffect(Vector3 pos)
	{				
		PlayEffect(PoolType.mudBreak02, pos, 2f);		
	}	
	#endregion
	/// <summary>
	/// Waits time seconds, then deactivates obj; it only runs when started with StartCoroutine.
	/// </summary>
	private IEnumerator DelaySetActive(GameObject obj,float time)
	{
		yield return new WaitForSeconds(time);
		obj.SetActive(false);
	}
	#endregion

	#region 技能消除相关
	/// <summary>
	/// Only Fanqie creates a pool here; the other listed types do nothing, and unlisted values log
	/// a warning.
	/// </summary>
	public void CreateDisappearEffetBySkill(LevelMapType type)
	{
		switch(type)
		{
			case LevelMapType.Fanqie://番茄的消除被大招全部消除
			CreatePoolByType(destroyBySkillEffect,PoolType.destroyByFanqieSkill);
			break;
			case LevelMapType.Tudou:
			break;
			case LevelMapType.Luobo:
			break;
			case LevelMapType.Yangcong:			
			break;
			case LevelMapType.Mogu:			
			break;
			case LevelMapType.Wandou:
			break;
			case LevelMapType.Qiezi:
			break;
			case LevelMapType.Lajiao:
			break;
			default:
			Debug.LogWarning("type error! "+type);
			break;
		}
	}

	public void PlayDisappearEffectByFanqieSkill(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.destroyByFanqieSkill);
		// Reads every particle system under the spawned object; the first one decides whether it
		// is still busy.
		ParticleSystem[] ps = skillObj.GetComponentsInChildren<ParticleSystem>();	
		// If the spawned instance's first system is already playing, it is neither moved nor
		// scheduled for despawn.
		if(ps[0].isPlaying == false)
		{
			skillObj.transform.localPosition = new Vector3(pos.x,pos.y,-20);
			for(int i=0;i<ps.Length;i++)
			{		
				ps[i].Play();
			}
			DespawnFromPool(PoolType.destroyByFanqieSkill,skillObj,2);
		}
	}
	#endregion
	#region 交换动画相关
	//创建交换的特效
	public void CreateExchangeEffect()
	{
		// Each exchange pool is capped at 2 live instances with no culling.
		CreatePoolByType(exchange01Effect,PoolType.exchange01);
		CreatePoolByType(exchange02Effect,PoolType.exchange02);
		CreatePoolByType(exchange03Effect,PoolType.exchange03);
	}
	#endregion

	#region 分数相关
	public void CreateScroeEffect()
	{		

	}
	#endregion

	#region 步数相关
	public void CreateAddStep()
	{
	}
	#endregion

	#region 成就相关
	public void CreateTargetComplete()
	{		

	}
	#endregion
	/// <summary>
	/// 通用泼溅效果(分数计算   完成成就   添加步数)
	/// </summary>
	private void CreateSplash()
	{
		// The buyDone pool uses the addStep prefab and backs PlaySplash, and through it
		// PlayAddStep and PlayTargetComplete.
		CreatePoolByType(addStepEffect,PoolType.buyDone);
	}
	#region 触碰动画相关
	///锤子，挑拨，开奖突出触碰特效
	/// 
	public void CreateToolTouchEffect()
	{
		// A single instance reused by PlayToolTouch; it stays inactive until first played.
		toolTouchEffect = Instantiate(toolTouchEffect,Vector3.zero,Quaternion.identity) as GameObject;	
		toolTouchEffect.transform.parent = transform;		
		toolTouchEffect.SetActive(false);
	}
	public void CreateToolShineEffect()
	{
		CreatePoolByType(toolShineEffect,PoolType.toolShine);
	}
	#endregion
	#region 宝箱
	/// <summary>
	/// 亮金箱的特效Mess
	/// </summary>
	public void CreateBoxEffect()
	{
		CreatePoolByType(boxEdgeGoldEffect,PoolType.boxEdgeGold);
		CreatePoolByType(boxEdgeSliverEffect,PoolType.boxEdgeSliver);
		CreatePoolByType(boxOpenGoldEffect,PoolType.boxOpenGold);
		CreatePoolByType(boxOpenSliverEffect,PoolType.boxOpenSliver);
		CreatePoolByType(boxLockGoldEffect,PoolType.boxLockGold);
		CreatePoolByType(boxLockSliverEffect,PoolType.boxLockSliver);
		CreatePoolByType(boxChainGoldEffect,PoolType.boxChainGold);
		CreatePoolByType(boxChainSliverEffect,PoolType.boxChainSliver);
	}
	#endregion
	#region 消失特效
	/// <summary>
	/// 棋子消失特效
	/// </summary>
	/// <param name="type">Type.</param>
	public void CreateDisappearEffet(LevelMapType type)
	{
		// Example: LevelMapType.Mogu gives PoolType "Disappear_Mogu" and the public field
		// "disappearMogu", matching the declared fields.
		string poolTypeStr = "Disappear_"+type.ToString();
		PoolType temp = (PoolType)Enum.Parse(typeof(PoolType),poolTypeStr);
		FieldInfo info = GetType().GetField("disappear" + type.ToString(), BindingFlags.Instance | BindingFlags.Public);
		if(info!=null)
		{ 			
			CreatePoolByType((GameObject)info.GetValue(this),temp);
		}else{
			Debug.LogWarning("type error! "+type);
		}
	}
	public void PlayDisappearEffect(LevelMapType type,Vector3 pos)
	{
		// Relies on LevelMapType ordering Fanqie through Lajiao as a contiguous range; any value
		// outside it returns without spawning.
		if(type < LevelMapType.Fanqie || type > LevelMapType.Lajiao)
			return;
		GameObject obj = null;
		string poolTypeStr = "Disappear_"+type.ToString();
		PoolType temp = (PoolType)Enum.Parse(typeof(PoolType),poolTypeStr);
		obj = SpwanFromPool(temp);	
		if(obj !=null )
		{
			obj.SetActive(true);
			pos = new Vector3(pos.x,pos.y,-20);			
			obj.transform.position = pos;
			PlayParticle(obj);	
			// Despawns after 1 s to the object's current parent, which is its pool cache object
			// because SpwanFromPool spawned it there.
			spawnPool.Despawn(obj.transform, 1, obj.transform.parent);
		}
	}
	#endregion	
	#region 分数转技能点
	///分数飞行动画
	public void CreateScoreToSkillEffect()
	{		
		// The red-point pool is built from the radarEffect prefab.
		CreatePoolByType(radarEffect,PoolType.scoreToSkillRedPoint);	
	}
	#endregion
	#region 火枪相关
	/// <summary>
	/// 火枪寻路动画相关
	/// </summary>
	/// 
	public void CreateFirebrandEffect()
	{
		// A single instance toggled by PlayFirebrandEffect and StopFirebrandEffect.
		firebrandEffect = Instantiate(firebrandEffect) as GameObject;
		firebrandEffect.transform.parent = transform;
		firebrandEffect.name = "firebrand";
		firebrandEffect.SetActive(false);
	}
	#endregion
	#region 火把相关
	public void CreateTorchLightEffect()
	{
		torchLightEffect = Instantiate(torchLightEffect,Vector3.zero,Quaternion.identity) as GameObject;	
		torchLightEffect.transform.parent = transform;
		torchLightEffect.name = "torchLight";
		torchLightEffect.SetActive(false);
	}
	#endregion
	#region 雷达相关
	public void CreateRadarEffect()
	{
		// Found targets use a pool so several can show at once, while the no-target effect is one
		// inactive instance.
		CreatePoolByType(radarFindTargetEffect,PoolType.radarTarget);
		radarNoTargetEffect = Instantiate(radarNoTargetEffect)as GameObject;
		radarNoTargetEffect.transform.parent = transform;
		radarNoTargetEffect.name = "radarNoTargetEffect";
		radarNoTargetEffect.SetActive(false);
	}
	#endregion
	//play
	//------------------缓存流程------------------
	private void PlayParticle(GameObject obj)
	{
		if(obj != null)
		{			
			// GetComponentsInChildren skips inactive objects by default, so systems under
			// deactivated children are not started. This matters for the link-skill children that
			// SetLinkSkillEffectState switches. A null obj is ignored.
			ParticleSystem[] partilces = obj.GetComponentsInChildren<ParticleSystem>();	
			for(int i=0;i<partilces.Length;i++)
			{		
				partilces[i].Play();
			}
		}
	}
	private void StopParticle(GameObject obj)
	{
		if(obj != null)
		{			
			ParticleSystem[] partilces = obj.GetComponentsInChildren<ParticleSystem>();	
			for(int i=0;i<partilces.Length;i++)
			{		
				partilces[i].Stop();
			}			
		}
	}
	/// <summary>
	/// Used by single-instance effects: after delayTime it stops the particles and hides the
	/// object, for example 2 s for hero flash and 1 s for radar no-target.
	/// </summary>
	private IEnumerator DelayCloseEffect(GameObject skillObj,float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		StopParticle(skillObj);
		skillObj.SetActive(false);
	}
	/// <summary>
	/// Stops and hides every active entry; a null or empty list returns at once.
	/// </summary>
	private void StopObjFromParticlePool( List<GameObject> objList )
	{	
		if(objList == null || objList.Count == 0)
			return;
		for(int i=0;i<objList.Count;i++)
		{	
			if(objList[i].activeSelf)
			{			
				StopParticle(objList[i]);
				objList[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Returns the first inactive entry, which may still be inactive when returned. If every entry
	/// is active, it clones objList[0] under this manager and appends it. Example: with three
	/// active entries, a fourth is created, so the list grows by one each time all are busy.
	/// </summary>
	public GameObject GetObjFromParticlePool(List<GameObject> objList)		//公用
	{
		GameObject obj=null;
		bool isFind =false;
		if(objList == null || objList.Count == 0)
		{
			return null;
		}
		for(int i=0;i<objList.Count;i++)
		{	
			if(objList[i].activeSelf==false)
			{
				obj = objList[i];
				isFind = true;
				break;
			}
		}
		if(isFind==false)
		{
			GameObject newObj = Instantiate(objList[0])as GameObject;
			newObj.transform.parent = transform;
			newObj.name = objList[0].name;
			newObj.transform.localPosition = Vector3.zero;
			objList.Add(newObj);
			obj = newObj;
		}	
		return obj;
	}
	
	#region 飞行动画相关
	public void PlayScoreToSkillTrail(Vector3 fromPos,Vector2 rowColPos,float moveTime = 2)
	{		
		GameObject skillObj = SpwanFromPool(PoolType.FlyToTarget);	
		// The x component is used as the row and y as the column, both truncated to int. The grid
		// lookup runs even if no pooled object was available.
		Vector3 toPos = GridsManage.Instance.GetMapPos((int)rowColPos.x,(int)rowColPos.y);
		if(skillObj != null)
		{				
			fromPos = new Vector3(fromPos.x, fromPos.y, -10);		
			toPos = new Vector3(toPos.x, toPos.y, -10);
			skillObj.transform.position = fromPos;	
			PlayParticle(skillObj);
			// On arrival, in order, it stops the trail, despawns it after 1 s, shows the red
			// point, shows the bonus score number and changes the target sprite, all at the grid
			// position.
			skillObj.transform.DOMove(toPos,moveTime).SetEase(DataTween.scoreToSkill_moveEase).onComplete = () =>
			{					
				StopParticle(skillObj);	
				DespawnFromPool(PoolType.FlyToTarget,skillObj,1);
				// The z of 10 reaches DisplayNum and ChangeSpriteToYangfen;
				// PlayScoreToSkillRedPoint resets its own z to -10.
				toPos = new Vector3(toPos.x, toPos.y, 10);
				PlayScoreToSkillRedPoint(toPos);
				JumpNumManage.Instance.DisplayNum(ScoreManage.Instance.GetBounsScore(),toPos);	
				SpriteManage.Instance.ChangeSpriteToYangfen(toPos,rowColPos);
			};
		}
	}
	public void PlayScoreToSkillRedPoint(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.scoreToSkillRedPoint);			
		if(skillObj != null)
		{					
			pos = new Vector3(pos.x,pos.y,-10);	
			skillObj.transform.position = pos;
			PlayParticle(skillObj);
			DespawnFromPool(PoolType.scoreToSkillRedPoint,skillObj,2);
		}
	}
	#endregion

	#region 加强技能相关
	public void CreateVLinkSkillEffect()
	{
		// Builds a container with five child effects named VLinkSkill01 to VLinkSkill05, all
		// inactive. SetLinkSkillEffectState and SetLinkSkillDirEffect find them by these exact
		// names.
		VLinkSkillEffect = new GameObject();	
		VLinkSkillEffect01 = Instantiate(VLinkSkillEffect01)as GameObject;
		VLinkSkillEffect01.transform.parent = VLinkSkillEffect.transform;
		VLinkSkillEffect01.name = "VLinkSkill01";
		VLinkSkillEffect01.SetActive(false);	
		VLinkSkillEffect02 = Instantiate(VLinkSkillEffect02)as GameObject;
		VLinkSkillEffect02.transform.parent = VLinkSkillEffect.transform;
		VLinkSkillEffect02.name = "VLinkSkill02";
		VLinkSkillEffect02.SetActive(false);	
		VLinkSkillEffect03 = Instantiate(VLinkSkillEffect03)as GameObject;
		VLinkSkillEffect03.transform.parent = VLinkSkillEffect.transform;
		VLinkSkillEffect03.name = "VLinkSkill03";
		VLinkSkillEffect03.SetActive(false);	
		VLinkSkillEffect04 = Instantiate(VLinkSkillEffect04)as GameObject;
		VLinkSkillEffect04.transform.parent = VLinkSkillEffect.transform;
		VLinkSkillEffect04.name = "VLinkSkill04";
		VLinkSkillEffect04.SetActive(false);	
		VLinkSkillEffect05 = Instantiate(VLinkSkillEffect05)as GameObject;
		VLinkSkillEffect05.transform.parent = VLinkSkillEffect.transform;
		VLinkSkillEffect05.name = "VLinkSkill05";
		VLinkSkillEffect05.SetActive(false);
		// The LinkSkillFlag added to the source container is copied into every pooled flag, and
		// SetLinkSkillEffectVisible reads its State.
		VLinkSkillEffect.AddComponent<LinkSkillFlag>();
		// CreatePool renames the container to "linkSkillFlag" and uses it as the pool source.
		CreatePoolByType(VLinkSkillEffect,PoolType.linkSkillFlag);
	}
	/// <summary>
	/// Returns the spawned flag with no timed despawn; the caller must later pass it to
	/// EndVLinkSkillEffect. Only children active at this moment have their particles started.
	/// </summary>
	public GameObject PlayVLinkSkillEffect()
	{			
		GameObject obj = SpwanFromPool(PoolType.linkSkillFlag);	
		if(obj != null)
		{			
			PlayParticle(obj);
		}
		return obj;
	}
	/// <summary>
	/// Stops the particles and despawns immediately.
	/// </summary>
	public void EndVLinkSkillEffect(GameObject go)
	{
		StopParticle(go);	
		DespawnFromPool(PoolType.linkSkillFlag,go);
	}
	/// <summary>
	/// Hiding forces every child off without changing the stored LinkSkillFlag state, so showing
	/// again restores the children from that state.
	/// </summary>
	public void SetLinkSkillEffectVisible(GameObject obj,bool bVisible)
	{
		if(bVisible)
		{
			LinkSkillFlagState state = obj.GetComponent<LinkSkillFlag>().State;
			SetLinkSkillEffectState(obj,state);
		}else{
			SetLinkSkillEffectState(obj,LinkSkillFlagState.None);
		}
	}
	/// <summary>
	/// Switches on the direction child VLinkSkill02 and sets its world z-rotation. Codes 1 to 8
	/// step by -45 degrees with wraparound: 1 gives -90, 3 gives -180, 4 gives 135 and 8 gives -45.
	/// Code 0, code 7 and any unlisted value give 0.
	/// </summary>
	public void SetLinkSkillDirEffect(GameObject obj,int direction)
	{
		obj.transform.Find("VLinkSkill02").gameObject.SetActive(true);
		float rotationAngle = 0;
		switch(direction)
		{
			case 0://没有方向
			break;
			case 1:
			rotationAngle = -90;
			break;
			case 2:
			rotationAngle = -135;
			break;
			case 3:
			rotationAngle = -180;
			break;
			case 4:
			rotationAngle = 135;
			break;
			case 5:
			rotationAngle = 90;
			break;
			case 6:
			rotationAngle = 45;
			break;
			case 7:
			rotationAngle = 0;
			break;
			case 8:
			rotationAngle = -45;
			break;
		}
		obj.transform.Find("VLinkSkill02").rotation = Quaternion.Euler(new Vector3(0,0,rotationAngle));
	}
	/// <summary>
	/// Each state shows at most one child: WillBirth shows 01, Floatting and Flying show 03,
	/// BirthTail shows 04 and BirthHead shows 05. None, Done and SkillPlaying hide all five. Every
	/// listed state hides 02, so the direction arrow has to be set again after a state change;
	/// unlisted states change nothing.
	/// </summary>
	public void SetLinkSkillEffectState(GameObject obj,LinkSkillFlagState state)
	{		
		switch(state)
		{
			case LinkSkillFlagState.None:
			obj.transform.Find("VLinkSkill01").gameObject.SetActive(false);			
			obj.transform.Find("VLinkSkill02").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill03").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill04").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill05").gameObject.SetActive(false);						
			break;
			case LinkSkillFlagState.BirthHead:
			obj.transform.Find("VLinkSkill01").gameObject.SetActive(false);			
			obj.transform.Find("VLinkSkill02").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill03").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill04").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill05").gameObject.SetActive(true);						
			break;
			case LinkSkillFlagState.BirthTail:
			obj.transform.Find("VLinkSkill01").gameObject.SetActive(false);			
			obj.transform.Find("VLinkSkill02").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill03").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill04").gameObject.SetActive(true);						
			obj.transform.Find("VLinkSkill05").gameObject.SetActive(false);						
			break;
			case LinkSkillFlagState.WillBirth:
			obj.transform.Find("VLinkSkill01").gameObject.SetActive(true);			
			obj.transform.Find("VLinkSkill02").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill03").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill04").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill05").gameObject.SetActive(false);						
			break;
			case LinkSkillFlagState.Floatting:
			case LinkSkillFlagState.Flying:			
			obj.transform.Find("VLinkSkill01").gameObject.SetActive(false);			
			obj.transform.Find("VLinkSkill02").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill03").gameObject.SetActive(true);						
			obj.transform.Find("VLinkSkill04").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill05").gameObject.SetActive(false);						
			break;
			case LinkSkillFlagState.Done:
			case LinkSkillFlagState.SkillPlaying:	
			obj.transform.Find("VLinkSkill01").gameObject.SetActive(false);			
			obj.transform.Find("VLinkSkill02").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill03").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill04").gameObject.SetActive(false);						
			obj.transform.Find("VLinkSkill05").gameObject.SetActive(false);						
			break;
		}
	}
	#endregion

	#region 瘟疫气团
	/// <summary>
	/// 瘟疫气团
	/// </summary>
	/// 
	public void CreateGasEffect()
	{
		// Creates the gas pool on demand.
		CreatePoolByType(gasEffect,PoolType.gas);
	}
	/// <summary>
	/// 播放瘟疫气团移动动画
	/// </summary>
	/// <param name="beginPos">起始位置.</param>
	/// <param name="endObj">被污染的对象.</param>
	/// <param name="time">移动时间.</param>
	public void PlayGasEffect(Vector3 beginPos,GameObject endObj,float time)
	{		
		// The spawned gas object must carry an Animator with the isPlay, isToStone and isOver
		// bools, all reset here because pooled instances keep earlier values.
		GameObject skillObj = SpwanFromPool(PoolType.gas);		
		if(skillObj != null)
		{	
			skillObj.SetActive(true);
			skillObj.GetComponent<Animator>().SetBool("isPlay",true);
			skillObj.GetComponent<Animator>().SetBool("isToStone",false);
			skillObj.GetComponent<Animator>().SetBool("isOver",false);
			// The cloud starts 70 units above the given point at z -10.
			beginPos = new Vector3(beginPos.x, beginPos.y+70f, -10);		
			skillObj.transform.position = beginPos;
			PlayParticle(skillObj);
			// The move starts after a 2 s delay inside GasMove, so the cloud hovers first.
			StartCoroutine(GasMove(skillObj,endObj,time));
		}
	}
	//气团移动
	private IEnumerator GasMove(GameObject gasObj,GameObject endObj,float time)
	{
		yield return new WaitForSeconds(2f);
		// The target position is read after the delay, so a target that moved in those 2 s is
		// still reached.
		Vector3 endPos = endObj.transform.position;
		endPos = new Vector3(endPos.x, endPos.y, -10);
		gasObj.transform.DOMove(endPos,time).SetEase(Ease.Linear).onComplete = () =>
		{	
			// Reparented under the target so it follows that object. DespawnFromPool later moves
			// it back under the pool parent.
			gasObj.transform.parent = endObj.transform;
			endObj.GetComponent<VTSprite>().CurrentState = VTSprite.VTState.Gasing;
			// Rescans the full rowNum by colNum grid for every object whose state is now Gasing,
			// including the one just hit.
			VBwithGasList.Clear();
			for(int i=0;i<SpriteManage.Instance.rowNum;i++)
			{
				for(int j=0;j<SpriteManage.Instance.colNum;j++)
				{
					GameObject obj = SpriteManage.Instance.appearBuffer.GetObj(i,j);
					if(obj!=null && obj.GetComponent<VTSprite>().CurrentState == VTSprite.VTState.Gasing)
					{
						VBwithGasList.Add(obj);
					}
				}
			}
			// All gassed objects turn to stone only when their count reaches the level's threshold
			// and the target is the last hill attach object. Example: with a threshold of 3 and
			// three Gasing objects, hitting that object converts all three; hitting any other
			// converts none.
			if(VBwithGasList.Count >=LevelMapData.Instance.MaxNumToStone(GameDate.bigLevelIndex) && endObj == HillManage.Instance.theLastHillAttachObj)
			{
				for(int i=0;i<VBwithGasList.Count;i++)
				{
					VBwithGasList[i].GetComponent<VTSprite>().StopSmoking(false);
					VBwithGasList[i].GetComponent<VTSprite>().CurrentState = VTSprite.VTState.GasStone;
					StartCoroutine(HillManage.Instance.PlayStone(VBwithGasList[i]));
				}
			}
			// Runs after every arrival, whether or not the objects turned to stone.
			TeachManage.Instance.CheckAndPlayTeach("barrierShow_gas");
		};
	}
	//气团碎裂过关
	public void StopGas(Vector3 pos,bool isOver = true)
	{	
		// Only x and y are matched, within 1 unit each, so the z set here plays no part in the
		// search.
		pos = new Vector3(pos.x, pos.y, -10);		
		// Walks the live instances of the pool built from gasEffect and handles only the first
		// active match.
		List<Transform> gas = spawnPool.GetPrefabPool(gasEffect).spawned;
		foreach(Transform t in gas)
		{		
			if(t.gameObject.activeSelf )
		    {
		    	// isOver plays the clearing animation and sound, while false plays the
		    	// turn-to-stone animation; in both cases the cloud is despawned after 1.5 s so the
		    	// animation can run first.
		    	if(Mathf.Abs(t.position.x - pos.x) < 1f)
		    	{
			    	if(Mathf.Abs(t.position.y - pos.y) < 1f)
			    	{
			    		if(isOver)
				    	{
				    		t.GetComponent<Animator>().SetBool("isOver",true);
				    		SoundManage.Instance.PlaySound("U_Gasclear2");
				    	}
				    	else
				    	{
				    		t.GetComponent<Animator>().SetBool("isToStone",true);	
				    	}					    		
						StopParticle(t.gameObject);
						DespawnFromPool(PoolType.gas,t.gameObject,1.5f);
						break;
			    	}
		    	}
		    }
		}	
	}	
	/// <summary>
	/// After 1.5 s it stops the particles, moves the gas back under this manager at the local
	/// origin and hides it; it only runs when started as a coroutine.
	/// </summary>
	private IEnumerator EndGas(GameObject gas)
	{
		yield return new WaitForSeconds(1.5f);
		StopParticle(gas);	
		gas.transform.parent = transform;
    	gas.transform.localPosition = Vector3.zero;	
    	gas.SetActive(false);
	}
	#endregion
	#region 骨头消除；石头消除	
	#region 骨头
	/// <summary>
	/// Each broken-block effect needs its pool created before its Play method shows anything.
	/// </summary>
	public void CreateIceBrokenEffect()
	{
		CreatePoolByType(iceBrokenEffect,PoolType.iceBroken);		
	}
	public void CreateStoneBrokenEffect()
	{
		CreatePoolByType(stoneBrokenEffect,PoolType.stoneBroken);		
	}
	public void PlayStoneBrokenEffect(Vector3 pos)
	{
		PlayEffect(PoolType.stoneBroken, pos, 2f);		
	}
	public void PlayStoneBrokenFastEffect(Vector3 pos)
	{
		PlayEffect(PoolType.stoneBrokenFast, pos, 2f);		
	}
	/// <summary>
	/// The sound plays even when no pooled effect was available.
	/// </summary>
	public void PlayIceBrokenEffect(Vector3 pos)
	{
		PlayEffect(PoolType.iceBroken, pos, 2f);		
		SoundManage.Instance.PlaySound("V_iceS1");
	}
	#endregion
	public void CreateBombEffect()
	{
		CreatePoolByType(bombEffect,PoolType.bombEffect);
	}
	/// <summary>
	/// Shown for 3 s through PlayEffect, then the explosion sound plays whatever the spawn result.
	/// </summary>
	public void PlayBomb(Vector3 pos)
	{		
		PlayEffect(PoolType.bombEffect, pos, 3f);		
		SoundManage.Instance.PlaySound("explo");
	}
	#endregion
	//---------------英雄技能
	public void PlayFanqieHeroSkill(Vector3 pos)//下发三作用的地方		
	{	
		// Set to z -12 here, then PlayEffect subtracts another 10, so the effect sits at z -22.
		pos = new Vector3(pos.x,pos.y, -12);	
		PlayEffect(PoolType.fanqieHeroSkill, pos, 0.75f);
		// Called by method name after 0.3 s to play the sound, shake all sprites and shake the
		// camera. Renaming PlayanqieHeroSkillSound breaks this call without a compile error.
		Invoke("PlayanqieHeroSkillSound",0.3f);//某帧出现特效时发出声音
	}
	private void PlayanqieHeroSkillSound()
	{
		SoundManage.Instance.PlaySound("V_tomatoS1");
		SpriteManage.Instance.SakeAllSprite();
		CameraShake.Instance.Shake();
	}
	/// <summary>
	/// A coroutine, so the caller must run it with StartCoroutine. After particles start it waits 1
	/// s before moving.
	/// </summary>
	public IEnumerator PlayTuduoHeroSkill(Vector3 beginPos,Vector3 endPos,float time)//自底向上		
	{	
		GameObject skillObj = SpwanFromPool(PoolType.tudouHeroSkill);
		if(skillObj != null)
		{
			skillObj.SetActive(true);	
			// The path runs from one grid length above the start to one below the end, at z -20.
			// Example: with a grid length of 80, start y + 80 and end y - 80.
			beginPos = new Vector3(beginPos.x, beginPos.y+GridsManage.Instance.GridLongth, -20);		
			endPos = new Vector3(endPos.x, endPos.y-GridsManage.Instance.GridLongth, -20);		
			skillObj.transform.position = beginPos;			
			PlayParticle(skillObj);
			// isPlaying on the tudouHeroSkill component stays false during this wait and is true
			// only while the object moves.
			yield return new WaitForSeconds(1f);		
			skillObj.GetComponent<tudouHeroSkill>().isPlaying = true;
			skillObj.transform.DOMove(endPos,time).SetEase(Ease.InQuad).onComplete = () =>
			{		

				StopParticle(skillObj);
				skillObj.GetComponent<tudouHeroSkill>().isPlaying = false;
				SpriteManage.Instance.StartDownSprites();//自动滑落
				DespawnFromPool(PoolType.tudouHeroSkill,skillObj,3f);
			};
		}
	}
	/// <summary>
	/// The move runs from two grid lengths left of the start to one grid length right of the end,
	/// at z -20, linearly over time seconds.
	/// </summary>
	public void PlayLuoboHeroSkill(Vector3 beginPos,Vector3 endPos,float time)//自左向右	
	{
		GameObject skillObj = SpwanFromPool(PoolType.luoboHeroSkill);
		if(skillObj != null)
		{
			beginPos = new Vector3(beginPos.x-2*GridsManage.Instance.GridLongth, beginPos.y, -20);		
			endPos = new Vector3(endPos.x+GridsManage.Instance.GridLongth, endPos.y, -20);			
			skillObj.SetActive(true);
			skillObj.transform.position = beginPos;
			skillObj.GetComponent<luoboHeroSkill>().isPlaying = true;
			PlayParticle(skillObj);
			// When the move ends, isPlaying is cleared and the object is despawned at once without
			// stopping its particles first.
			skillObj.transform.DOMove(endPos,time).SetEase(Ease.Linear).onComplete = () =>
			{
				skillObj.GetComponent<luoboHeroSkill>().isPlaying = false;
				DespawnFromPool(PoolType.luoboHeroSkill,skillObj);
			};
		}
	}
	public void PlayYangcongSkill(Vector3 pos)
	{
		PlayEffect(PoolType.yangcongLineSkill, pos, 2f);
	}
	/// <summary>
	/// Each of these hero and line skills is shown through PlayEffect, which shifts z down by 10
	/// and despawns after the stated seconds.
	/// </summary>
	public void PlayYangcongHeroSkill(Vector3 pos)
	{		
		PlayEffect(PoolType.yangcongHeroSkill, pos, 3.5f);
	}
	public void PlayMoguheroSkill(Vector3 pos)
	{		
		PlayEffect(PoolType.moguHeroSkill, pos, 2f);
	}
	public void PlayWandouSkill(Vector3 pos)
	{
		PlayEffect(PoolType.wandouLineSkill, pos, 2f);

	}	
	public void PlayWandouHeroSkill(Vector3 pos)
	{		
		PlayEffect(PoolType.wandouHeroSkill, pos, 2f);
		// Called by method name: the sprite and camera shake land 1.46 s after the effect starts.
		Invoke("PlayHitGroundShaking",1.46f);
	}
	private void PlayHitGroundShaking()
	{
		SpriteManage.Instance.SakeAllSprite();
		CameraShake.Instance.Shake();
	}
	/// <summary>
	/// The pooled object needs an HR_EggplantA_power1 component, whose animation is started with
	/// the particles; despawn follows after 3 s.
	/// </summary>
	public void PlayQieziHeroSkill(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.qieziHeroSkill);				
		if(skillObj != null)
		{	
			skillObj.SetActive(true);				
			pos = new Vector3(pos.x, pos.y, -15);		
			skillObj.transform.position = pos;
			skillObj.GetComponent<HR_EggplantA_power1>().PlayAnimation();
			PlayParticle(skillObj);
			DespawnFromPool(PoolType.qieziHeroSkill,skillObj,3);
		}
	}
	/// <summary>
	/// Moved 37 units right and 37 down, then PlayEffect lowers z from -10 to -20.
	/// </summary>
	public void PlayLajiaoHeroSkill(Vector3 pos)
	{					
		pos = new Vector3(pos.x+37f, pos.y -37f, -10);
		PlayEffect(PoolType.lajiaoHeroSkill, pos, 3f);
		
	}

	#region 茄子\番茄技能
	/// <summary>
	/// Drives the one unpooled carrier from CreateEffectByQieziSkill, so it needs that call first
	/// and at least one point in movePath. The skill is handed to qieziLineSkill, which is flagged
	/// as playing for the linear path.
	/// </summary>
	public void PlayQieziLineSkill(List<Vector3> movePath,float time,VSkillBase skill,bool isEnd = true)
	{		
		qieziLineSkillEffect.SetActive(true);
		qieziLineSkillEffect.transform.localPosition = movePath[0];
		PlayParticle(qieziLineSkillEffect);	
		qieziLineSkillEffect.GetComponent<qieziLineSkill>().Skill = skill;
		qieziLineSkillEffect.GetComponent<qieziLineSkill>().isPlaying = true;
		qieziLineSkillEffect.transform.DOPath(movePath.ToArray(),time,PathType.Linear).SetEase(Ease.Linear).OnComplete(
			() =>
			{
				QieziLineSkillMoveEnd(isEnd);
			});
	}
	/// <summary>
	/// At the end it hides the carrier and stops its particles. Otherwise it stays visible with
	/// isPlaying cleared, so a following PlayQieziLineSkill call can continue from where it is.
	/// </summary>
	private void QieziLineSkillMoveEnd(bool isEnd)
	{
		if(isEnd)
		{
			qieziLineSkillEffect.SetActive(false);	
			StopParticle(qieziLineSkillEffect);
		}
		else
		{
			qieziLineSkillEffect.GetComponent<qieziLineSkill>().isPlaying = false;
		}
	}
	#endregion
	
	#region 分数转技能点动画效果
	/// <summary>
	/// Moves at z -20 over time seconds; on arrival it despawns at once and then runs callback if
	/// one was given.
	/// </summary>
	public void FlyToTargetEffect(Vector3 beginPos,Vector3 endPos,float time,Action callback = null)
	{		
		GameObject skillObj = SpwanFromPool(PoolType.FlyToTarget);	
		
		if(skillObj != null)
		{	
			skillObj.SetActive(true);			
			beginPos = new Vector3(beginPos.x, beginPos.y, -20);		
			endPos = new Vector3(endPos.x, endPos.y, -20);
			skillObj.transform.position = beginPos;
			PlayParticle(skillObj);
			skillObj.transform.DOMove(endPos,time).SetEase(Ease.Linear).onComplete = () =>
			{				
				DespawnFromPool(PoolType.FlyToTarget,skillObj);
				if(callback!=null)
				{
					callback();
				}
			};
		}
	}
	#endregion
	
	#region 交换技能
	/// <summary>
	/// Exchange box effects get no timed despawn; they are cleared only by StopExchange01,
	/// StopExchange02 or StopExchange.
	/// </summary>
	public void PlayExchangeBox(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.exchange02);			
		if(skillObj != null)
		{				
			skillObj.SetActive(true);		
			pos = new Vector3(pos.x,pos.y,-10);	
			skillObj.transform.position = pos;
			PlayParticle(skillObj);
		}
	}
	/// <summary>
	/// Both stop timers are scheduled even if nothing spawned, and after 1 s they clear every
	/// active instance of both exchange pools, including box effects started by PlayExchangeBox.
	/// </summary>
	public void PlayExchangeFlash(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.exchange01);			
		if(skillObj != null)
		{				
			pos = new Vector3(pos.x,pos.y,-10);	
			skillObj.transform.position = pos;
			PlayParticle(skillObj);
		}
		Invoke("StopExchange01",1f); 
		Invoke("StopExchange02",1f); 
	}
	/// <summary>
	/// Finds the pool through the exchange01 prefab and despawns each active instance immediately.
	/// </summary>
	private void StopExchange01()
	{
		List<Transform> exchange = spawnPool.GetPrefabPool(exchange01Effect).spawned;
		foreach(Transform t in exchange)
		{
			if(t.gameObject.activeSelf)
			{				
				StopParticle(t.gameObject);
	    		DespawnFromPool(PoolType.exchange01,t.gameObject);
			}
		}
	}
	private void StopExchange02()
	{
		List<Transform> exchange = spawnPool.GetPrefabPool(exchange02Effect).spawned;
		foreach(Transform t in exchange)
		{
			if(t.gameObject.activeSelf)
			{
				StopParticle(t.gameObject);
	    		DespawnFromPool(PoolType.exchange02,t.gameObject);
			}
		}
	}
	/// <summary>
	/// Clears both pools now; timers already scheduled by PlayExchangeFlash still fire later.
	/// </summary>
	public void StopExchange()
	{
		StopExchange01();
		StopExchange02();
	}
	public void PlayExchangeAfter(Vector3 pos)
	{		
		PlayEffect(PoolType.exchange03, pos, 2f);		
	}
	#endregion
	#region 加步数相关
	/// <summary>
	/// Shifted 10 units left with z -10. PlaySplash adds 10 and PlayEffect subtracts 10, so the
	/// splash ends at z -10.
	/// </summary>
	public void PlayAddStep(Vector3 pos)
	{
		pos = new Vector3(pos.x - 10f,pos.y,-10);
		PlaySplash(pos);
	}
	#endregion
	#region 成就相关
	public void PlayTargetComplete(Vector3 pos)//完成成就
	{
		pos = new Vector3(pos.x,pos.y,-10);
		PlaySplash(pos);
	}
	#endregion
	/// <summary>
	/// 通用泼溅类动画
	/// </summary>
	/// <param name="pos">Position.</param>
	public void PlaySplash(Vector3 pos)
	{
		// The +10 here cancels the -10 in PlayEffect, so the splash appears at the caller's own z.
		pos = new Vector3(pos.x,pos.y,pos.z+10);
		PlayEffect(PoolType.buyDone, pos, 2f);
	}	
	//------------触碰道具动画
	public void PlayToolTouch(Vector3 pos)
	{
		// Placed at the exact position given with no z change, and it stays until stopped.
		toolTouchEffect.SetActive(true);
		toolTouchEffect.transform.position = pos;
		PlayParticle(toolTouchEffect);
	}
	/// <summary>
	/// Only stops the particles; the object stays active at its last position.
	/// </summary>
	public void StopToolTouch()
	{
		StopParticle(toolTouchEffect);
	}
	
	/// <summary>
	/// If the torch is already showing it is stopped first, so its particles start again at the new
	/// point with z -11.
	/// </summary>
	public void PlayTorchLight(Vector3 pos)
	{
		if(torchLightEffect.activeSelf)
		{
			StoptorchLight();
		}
		torchLightEffect.SetActive(true);
		pos = new Vector3(pos.x,pos.y, -11);
		torchLightEffect.transform.position = pos;	
		PlayParticle(torchLightEffect);	
	}
	public void StoptorchLight()
	{
		StopParticle(torchLightEffect);
		torchLightEffect.SetActive(false);
	}
	//刷新动画
	public void PlayToolShineEffect(Vector3 pos)
	{
		// Placed 2.5 units in front of the caller's z and despawned after 2 s.
		GameObject skillObj = SpwanFromPool(PoolType.toolShine);				
		if(skillObj != null)
		{	
			pos = new Vector3(pos.x,pos.y,pos.z-2.5f);		
			skillObj.transform.position = pos;
			PlayParticle(skillObj);
			DespawnFromPool(PoolType.toolShine,skillObj,2);
		}
	}
	//火枪飞行相关
	public void PlayFirebrandEffect(Vector3 pos)
	{				
		// If the effect is already active its particles restart at the new point; it stays until
		// StopFirebrandEffect is called.
		if(firebrandEffect.activeSelf)
		{
			StopParticle(firebrandEffect);		
		}
		pos = new Vector3(pos.x,pos.y,-10);	
		firebrandEffect.SetActive(true);
		firebrandEffect.transform.position = pos;
		PlayParticle(firebrandEffect);
	}
	public void StopFirebrandEffect()
	{
		StopParticle(firebrandEffect);		
		firebrandEffect.SetActive(false);
	}
	#region 搓宝箱相关
	/// <summary>
	/// Boxes the edge gold effect play.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void PlayBoxEdgeGoldEffect(Vector3 pos)
	{
		// Placed at z 1 and never despawned on a timer; it must be removed with
		// StopBoxEdgeGoldEffect using the same x and y.
		GameObject skillObj = SpwanFromPool(PoolType.boxEdgeGold);				
		if(skillObj != null)
		{
			skillObj.SetActive(true);	
			pos = new Vector3(pos.x, pos.y, 1f);		
			skillObj.transform.position = pos;	
			PlayParticle(skillObj);
		}
	}
	/// <summary>
	/// Applies the same z of 1 as the play call, then removes the first active child under the
	/// pool's cache parent at that position. If none matches, nothing changes.
	/// </summary>
	public void StopBoxEdgeGoldEffect(Vector3 pos)
	{
		pos = new Vector3(pos.x, pos.y, 1f);
		Transform parent;
		if( poolParentList.TryGetValue(PoolType.boxEdgeGold,out parent) )
		{
			foreach(Transform t in parent)
			{
				if(t.gameObject.activeSelf)
				{
					// Unity's Vector3 equality tolerates only tiny differences, so x and y must be
					// the ones passed to PlayBoxEdgeGoldEffect.
					if(t.position == pos)
					{	
						StopParticle(t.gameObject);
						DespawnFromPool(PoolType.boxEdgeGold,t.gameObject);
						break;
					}
				}
			}
		}					
	}
	public void PlayBoxEdgeSliverEffect(Vector3 pos)
	{
		GameObject skillObj = SpwanFromPool(PoolType.boxEdgeSliver);				
		if(skillObj != null)
		{
			skillObj.SetActive(true);				
			pos = new Vector3(pos.x, pos.y, 1f);		
			skillObj.transform.position = pos;		
			PlayParticle(skillObj);	
		}
	}
	public void StopBoxEdgeSliverEffect(Vector3 pos)
	{
		pos = new Vector3(pos.x, pos.y, 1f);
		Transform parent;
		if( poolParentList.TryGetValue(PoolType.boxEdgeSliver,out parent) )
		{
			foreach(Transform t in parent)
			{
				if(t.gameObject.activeSelf)
				{
					if(t.position == pos)
					{	
						StopParticle(t.gameObject);
						DespawnFromPool(PoolType.boxEdgeSliver,t.gameObject);
						break;
					}
				}
			}
		}		
	}
	/// <summary>
	/// Shown 32 units below the box at z -10, and PlayEffect then makes it z -20; it lasts 1 s.
	/// </summary>
	public void PlayBoxOpenGoldEffect(Vector3 pos)
	{										
		pos = new Vector3(pos.x, pos.y-32f, -10);
		PlayEffect(PoolType.boxOpenGold, pos, 1f);
	}
	
	public void PlayBoxOpenSliverEffect(Vector3 pos)
	{
		pos = new Vector3(pos.x, pos.y-32f, -10);
		PlayEffect(PoolType.boxOpenSliver, pos, 1f);
	}
	/// <summary>
	/// The lock and chain effects use the caller's position with PlayEffect's usual -10 on z and
	/// last 2 s.
	/// </summary>
	public void PlayBoxLockGoldEffect(Vector3 pos)
	{
		PlayEffect(PoolType.boxLockGold, pos, 2f);
	}
	
	public void PlayBoxLockSliverEffect(Vector3 pos)
	{
		PlayEffect(PoolType.boxLockSliver, pos, 2f);
	}
	public void PlayBoxChainGoldEffect(Vector3 pos)
	{
		PlayEffect(PoolType.boxChainGold, pos, 2f);
	}
	
	public void PlayBoxChainSliverEffect(Vector3 pos)
	{
		PlayEffect(PoolType.boxChainSliver, pos, 2f);
	}
	#endregion
	#region 棋盘重置特效
	/// <summary>
	/// This instance is only switched on and off, 1.5 s later by method name, with no particle
	/// calls.
	/// </summary>
	public void PlayMapResetEffect()
	{
		mapResetEffect.SetActive(true);
		Invoke("StopMapResetEffect",1.5f);
	}
	private void StopMapResetEffect()
	{
		mapResetEffect.SetActive(false);
	}
	#endregion
	#region 火箭传送特效
	/// <summary>
	/// The single flash instance is moved to z -10 and hidden again after 2 s by DelayCloseEffect.
	/// </summary>
	public void PlayHeroFlashEffect(Vector3 pos)
	{
		heroFlashEffect.SetActive(true);
		pos = new Vector3(pos.x,pos.y,-10);
		heroFlashEffect.transform.position = pos;
		PlayParticle(heroFlashEffect);	
		StartCoroutine(DelayCloseEffect(heroFlashEffect,2f));
	}

	#endregion
	#region 雷达相关
	/// <summary>
	/// Set to z -100, which PlayEffect lowers to -110, in front of most other effects.
	/// </summary>
	public void PlayRadarFindTargetEffect(Vector3 pos)
	{		
		pos = new Vector3(pos.x,pos.y,-100);
		PlayEffect(PoolType.radarTarget, pos, 2f);		
	}
	/// <summary>
	/// Unlike the found-target case this stays at z -100 and is a single instance, so a second call
	/// within 1 s moves the one already showing.
	/// </summary>
	public void PlayRadarNoTargetEffect(Vector3 pos)
	{
		radarNoTargetEffect.SetActive(true);
		pos = new Vector3(pos.x,pos.y,-100);
		radarNoTargetEffect.transform.position = pos;
		PlayParticle(radarNoTargetEffect);	
		StartCoroutine(DelayCloseEffect(radarNoTargetEffect,1f));
	}
	#endregion
	public void PlayGasStoneBreakEffect(Vector3 pos)	
	{
		PlayEffect(PoolType.gasStoneBreak, pos, 2f);	
	}
	/// <summary>
	/// The common path for timed effects: spawn, place at the given x and y with z lowered by 10,
	/// play every active particle system and despawn after delaytime. If the type has no pool,
	/// nothing happens.
	/// </summary>
	private void PlayEffect(PoolType type,Vector3 pos,float delaytime = 2f)
	{
		GameObject skillObj = SpwanFromPool(type);				
		if(skillObj != null)
		{																
			skillObj.transform.position = new Vector3(pos.x, pos.y, pos.z-10);	
			PlayParticle(skillObj);
			DespawnFromPool(type,skillObj,delaytime);
		}
	}
}
