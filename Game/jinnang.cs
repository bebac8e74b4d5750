/*
 * Holds a static Instance set in Start. Shake turns off tk2dCameraAnchor so DOTween can shake the
 * position for one second, then turns it back on when the tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class jinnang : MonoBehaviour {

	private static jinnang inst;
	public static jinnang Instance
	{
		get
		{
			return inst;
		}
	}
	
	private tk2dCameraAnchor _tka;
	public void Start()
	{
		inst = this;
		
		_tka = this.GetComponent<tk2dCameraAnchor>();
	}
	
	/// <summary>
	/// DOTween.Clear acts on every tween, not only this object's.
	/// </summary>
	public void OnDestroy()
	{
		// detch all callback
		DOTween.Clear(false);
	}
	
	public void Shake()
	{
		_tka.enabled = false;
		
		transform.DOShakePosition(1, new Vector3(8, 0, 0)).OnComplete( delegate() {
			_tka.enabled = true;
		} );
	}
}
