/*
 * Holds a clear counter, which Start resets to zero.
 */
using UnityEngine;

public class singleRope : MonoBehaviour {
    public int clearNum;
    private void Start()
    {
        clearNum = 0;
    }
}
