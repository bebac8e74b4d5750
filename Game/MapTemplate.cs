/*
 * Map background piece that exposes its level-slot positions and toggles one optional child
 * object.
 */
using UnityEngine;

public class MapTemplate : MonoBehaviour
{
    public GameObject sclm_map03_maObj;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public Vector3 GetButtonPos(int index)
    {
        // The slot index is zero-based, while child names start at level1.
        return transform.Find("pos/level" + (index + 1)).position;
    }

    public void SetMap03MaObjShowOrNot(bool isShow)
    {
        if (sclm_map03_maObj != null)
        {
            sclm_map03_maObj.SetActive(isShow);
        }
    }
}
