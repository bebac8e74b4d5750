/*
 * Pauses sprite play and plays the hill animation; 0.6 seconds later FireGas plays a sound and a
 * gas effect toward the stored object.
 */
using UnityEngine;


public class Hill : MonoBehaviour
{
    public tk2dSpriteAnimator hillAnimation;
    private GameObject objVT;

    void Awake()
    {
        hillAnimation = GetComponent<tk2dSpriteAnimator>();
    }

    public void PushGas(GameObject obj)
    {
        SpriteManage.Instance.PausePlay();
        hillAnimation.Play();
        Invoke("FireGas", 0.6f);
        objVT = obj;
    }

    private void FireGas()
    {
        SoundManage.Instance.PlaySound("U_Gasup");
        EffectManage.Instance.PlayGasEffect(transform.position,objVT, 1f);
    }
}
