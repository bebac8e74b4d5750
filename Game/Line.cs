/*
 * Represents one connector segment between two linked grid cells by holding six child line
 * objects: a short and a long variant for each of three tiers (03, 08, 10). Init swaps the prefab
 * references for instantiated children and hides them all, so it must run before Draw or
 * ChangeType. Draw sets the segment's position, depth and rotation from a direction, then
 * ChangeType hides the variant shown last and shows one that matches the direction and tier.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    public GameObject shortLineOver03;
    public GameObject longLineOver03;
    public GameObject shortLineOver08;
    public GameObject longLineOver08;
    public GameObject shortLineOver10;
    public GameObject longLineOver10;

    private GameObject mDrawGo;

    private LineType mLineType;
    private DirType mDir;

    public void Init()
    {
        // After each Instantiate the field points at a child instance under this segment, not at
        // the prefab, so later code toggles these copies.
        shortLineOver03 = Instantiate(shortLineOver03) as GameObject;
        longLineOver03 = Instantiate(longLineOver03) as GameObject;
        shortLineOver03.transform.parent = transform;
        longLineOver03.transform.parent = transform;
        shortLineOver03.name = "shortLine03";
        longLineOver03.name = "longLine03";

        shortLineOver08 = Instantiate(shortLineOver08) as GameObject;
        longLineOver08 = Instantiate(longLineOver08) as GameObject;
        shortLineOver08.transform.parent = transform;
        longLineOver08.transform.parent = transform;
        shortLineOver08.name = "shortLine08";
        longLineOver08.name = "longLine08";

        shortLineOver10 = Instantiate(shortLineOver10) as GameObject;
        longLineOver10 = Instantiate(longLineOver10) as GameObject;
        shortLineOver10.transform.parent = transform;
        longLineOver10.transform.parent = transform;
        shortLineOver10.name = "shortLine10";
        longLineOver10.name = "longLine10";

        // All six variants start hidden; ChangeType turns on the one to show.
        HideAll();
    }

    private void HideAll()
    {
        shortLineOver03.SetActive(false);
        longLineOver03.SetActive(false);

        shortLineOver08.SetActive(false);
        longLineOver08.SetActive(false);

        shortLineOver10.SetActive(false);
        longLineOver10.SetActive(false);
    }

    /// <summary>
    /// Stores the chosen variant in mDrawGo so the next ChangeType can hide it; for a type not
    /// listed, mDrawGo keeps its previous object and that one is shown again.
    /// </summary>
    private void DrawShortLine(LineType type)
    {
        switch (type)
        {
            case LineType.Line03:
                mDrawGo = shortLineOver03;
                break;
            case LineType.Line08:
                mDrawGo = shortLineOver08;
                break;
            case LineType.Line10:
                mDrawGo = shortLineOver10;
                break;
            default:
                break;
        }
        mDrawGo.SetActive(true);
    }

    private void DrawLongLine(LineType type)
    {
        switch (type)
        {
            case LineType.Line03:
                mDrawGo = longLineOver03;
                break;
            case LineType.Line08:
                mDrawGo = longLineOver08;
                break;
            case LineType.Line10:
                mDrawGo = longLineOver10;
                break;
            default:
                break;
        }
        mDrawGo.SetActive(true);
    }

    public void Draw(Vector3 pos, DirType dir, LineType type)
    {
        mDir = dir;
        // Rotation about z with Up as zero, so Left is 90 and Right is -90; diagonals sit halfway
        // between, e.g. DownRight is 225, the same heading as -135. An unlisted direction returns
        // before the position or visuals change.
        float angel = 0;
        switch (mDir)
        {
            case DirType.Up:
                angel = 0;
                break;
            case DirType.Down:
                angel = 180;
                break;
            case DirType.Left:
                angel = 90;
                break;
            case DirType.Right:
                angel = -90;
                break;
            case DirType.UpLeft:
                angel = 45;
                break;
            case DirType.UpRight:
                angel = -45;
                break;
            case DirType.DownLeft:
                angel = 135;
                break;
            case DirType.DownRight:
                angel = 225;
                break;
            default:
                return;
        }

        // At night the z is placed 0.1 below the black mask's offset; otherwise it is the source
        // sprite's z plus 2.
        if ( GridsManage.Instance.CurrentLevelType == LevelType.Night )
        {
            pos.z = NightManage.Instance.BlackMaskOffsetZ() -0.1f;
        }
        else
        {
            pos.z += 2;
        }
        transform.localPosition = pos;
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angel));

        // mDir is stored before this call because ChangeType uses it to choose short or long.
        ChangeType(type);
    }

    public void ChangeType(LineType type)
    {
        if (mDrawGo != null)
        {
            mDrawGo.SetActive(false);
        }

        // Compares by enum order: directions declared before UpLeft get the short variant, UpLeft
        // and after get the long one.
        if (mDir < DirType.UpLeft)
        {
            DrawShortLine(type);
        }
        else
        {
            DrawLongLine(type);
        }
    }
}
