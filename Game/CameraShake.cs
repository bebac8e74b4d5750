/*
 * Shakes this object's position with DOTween when Shake is called: one second of shaking, up to 5
 * units on x and y.
 */
using UnityEngine;
using DG.Tweening;

//摇晃屏幕

//被SpriteManage的PopSpriteList调用
public class CameraShake : MonoBehaviour {

	//摇晃时间
	public float shakeCameraTime;

	private Transform thisTransform;
	
	private static CameraShake inst = null;
	private CameraShake(){
		inst = this;
	}
	public static CameraShake Instance{
		get{
			return inst;
		}
	}
	
	// Use this for initialization
	void Start () {
		thisTransform = this.transform;
	}
	
	public void OnDestroy()
	{
		// DOTween.Clear removes every tween in the game, not only this object's.
		DG.Tweening.DOTween.Clear();
	}
	
	public void Shake()
	{
		//这个库特别难用，官方说明文档也不详尽，只有改动源代码才知道他所得到的值
		thisTransform.DOShakePosition(1f, new Vector3(5f,5f,0) ,30,90,false);
	}
}
