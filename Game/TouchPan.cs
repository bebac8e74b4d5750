/*
 * Marks one touched grid cell with a pan and a tap counter. The object stays active while count is
 * above zero, and the number appears only from two taps up.
 */
using UnityEngine;


public class TouchPan : MonoBehaviour {

    int row;
    int col;
    public GameObject pan;
    public GameObject num;
    public int count; // 显示几个VTDot的 单击次数

    public int Row {
        get { return row; }
        set { row = value; }
    }
    public int Col {
        get { return col; }
         set { col = value; }
    }

    // Use this for initialization
    void Awake () {
        
             // Starts from zero taps with the pan shown.
             ClearTouchPanCount();
    }

    public void SetPanVisible(bool bvisible){
        pan.gameObject.SetActive(bvisible);

    }

    void SetNumVisible()
    {
        // Below two taps the number is hidden. Otherwise it is drawn through the numsDsp under the
        // Nums_touchPanCount child, when that child exists.
        if (count < 2)
        {
            this.num.SetActive(false);
            return;
        }
        else
        {
            this.num.SetActive(true);
        }

                Transform tmpNum = this.num.transform.Find("Nums_touchPanCount");
                
                if (tmpNum != null)
                {
                    
                    tmpNum.GetComponentInChildren<numsDsp>().SetNumsArrFromHighToLow(this.count,false);
                }
    }
    
    public void AddTouchPanCount(int num = 1)
    {
        count += num;
        SetNumVisible();
        if(count > 0)
        {
            this.gameObject.SetActive(true);
        }
    }

    public void ReduceTouchPanCount(int num = 1)
    {
        // A request larger than count leaves count unchanged but still rechecks visibility. For
        // example, count 3 reduced by 2 gives 1 and hides the number; reducing by 1 more gives 0
        // and deactivates the object.
        if(count >= num)
        {
            count -= num;
            SetNumVisible();
        }
        this.gameObject.SetActive((count > 0) ? true : false);
    }

    public void ClearTouchPanCount()
    {
        this.count = 0;
        SetNumVisible();
        SetPanVisible(true);
    }


    public void SetRowCol(int row, int col)
    {
        this.row = row;
        this.col = col;
        // Once TargetManage reports success, the cell is still stored, but stopped child particle
        // systems are not restarted.
        if(TargetManage.Instance.isSuccess)
            return;
        ParticleSystem []systems = this.GetComponentsInChildren<ParticleSystem>();
        for(int i = 0; i < systems.Length; ++i)
        {
            if(!systems[i].isPlaying)
            {
                systems[i].Play();
            }
        }

    }
}
