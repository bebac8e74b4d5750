/*
 * Holds a clear counter, which Start resets to zero.
 */
using UnityEngine;

public class singleStone : MonoBehaviour {
    public int clearNum;
    private void Start()
    {
        clearNum = 0;
    }
}
