/*
 * Picks and loads one of the background prefabs for the current level, then starts the matching
 * music on the first frame; night levels always get the dark track.
 */
using UnityEngine;

public class BGManage : MonoBehaviour
{

    public AudioClip bgMusic01;  //背景音乐
    public AudioClip bgMusic02;  //背景音乐
    public AudioClip bgMusic03;  //背景音乐
    public AudioClip bgMusicDark;  //背景音乐

    bool isPlay = false;
    /// <summary>
    /// Background index, clamped to 1 to 3 in Start and reused by StartBGMusic to pick the clip.
    /// </summary>
    private int id = 1;

    //仅用于保证该类只有一个实例
    private static BGManage inst;
    //构造函数 私有 则不能被new创造
    BGManage()
    {
        // Instance returns whichever component was constructed last.
        BGManage.inst = this;
    }
    //仅提供属性 获取 这个类 来获取这个类的实例
    public static BGManage Instance
    { get { return BGManage.inst; } }

    // Use this for initialization
    void Start()
    {
        id = LevelMapData.Instance.CreateBG(GridsManage.Instance.levelIndex);
        // Any index outside 1 to 3 is logged and replaced by 1, so the prefab name is always BG01,
        // BG02 or BG03.
        if (id < 1 || id > 3)
        {
            Debug.Log("BGMange.cs   bg id error  id=" + id);
            id = 1;
        }
        GameObject loadObj = Instantiate(Resources.Load("BG0" + id)) as GameObject;
        loadObj.transform.parent = this.transform;
        loadObj.transform.localPosition = Vector3.zero;

    }
    public void StopBGMusic()
    {
        base.audio.Stop();
    }
    public void StartBGMusic()
    {
        if (LevelMapData.Instance.CreateLevelType(GridsManage.Instance.levelIndex) == LevelType.Night)
        {
            GameDate.PlayBGMusic(base.audio, bgMusicDark);
            return;
        }
        if (id == 1)
        {
            GameDate.PlayBGMusic(base.audio, bgMusic01);
        }
        else if (id == 2)
        {
            GameDate.PlayBGMusic(base.audio, bgMusic02);
        }
        else if (id == 3)
        {
            GameDate.PlayBGMusic(base.audio, bgMusic03);
        }
        else if (id == 4)
        {
            GameDate.PlayBGMusic(base.audio, bgMusic01);
        }
    }
    void Update()
    {
        // Music starts once, on the first Update after Start has chosen the index.
        if (!isPlay)
        {
            StartBGMusic();

            isPlay = true;
        }
    }

}
