#region using
using UnityEngine;
using System.Collections;
using PathologicalGames;
#endregion

#region

public class JumpNumManage : MonoBehaviour

#endregion
{
	#region Variables
	
	#region Static variables
	
	// Reference to the single instance of this class
	private static JumpNumManage inst;
	
	#endregion
	
	#region Public variables
	
	public GameObject DspNum;
	
	#endregion
	
	#region Private variables
	
	SpawnPool spawnPool;
	
	#endregion
	
	#endregion

	#region Constructors
	
	// Private constructor to prevent instances except for the single static
	// instance
	JumpNumManage () {
		inst = this;
	}
	
	#endregion
	
	#region Properties
	
	// Public access to the single static instance of the class.  If the instance does
	// not already exist creare it, then return the instance.
	public static JumpNumManage Instance {
		get {	
			return inst;
		}
	}
	
	#endregion

	#region Functions

	#region MonoBehaviour Functions

	// Use this for initialization
	private void  Start () {
       // The "DspNum" pool must already exist in PoolManager by Start.
       spawnPool = PoolManager.Pools["DspNum"];
	}

	void OnDestroy () {
		spawnPool.DespawnAll();
	}
	
	#endregion

	public void DisplayNum (int num, Vector3 pos){
		var o = spawnPool.Spawn(DspNum.name);
		o.GetComponent<DspNum>().DisplayNum(num, pos);

		// wait the obj destroy, display the jumpNum
		StartCoroutine(WaitDo (3.5f, () => {
			// The number is despawned after a fixed 3.5 s. If this object is destroyed first,
			// OnDestroy despawns everything instead.
			spawnPool.Despawn(o);
		}));
		
		if (TargetManage.Instance.CheckScoreTarget() != null) {
            // Each displayed score also counts down the score target, when there is one.
            TargetManage.Instance.ReduceScoreTarget(num, pos, 0.2f);
		}
	}

    // 延时执行
    IEnumerator WaitDo (float duration, System.Action action)
    {
        yield return new WaitForSeconds(duration);
        // 传递的方法
        action();
    }


    #endregion
}
