/*
 * Lays out a background tile for every nonzero cell of the inherited levelData grid. It then fits
 * two sliced sprites, a background frame and a dark mask, around the occupied area, and fades that
 * mask in and out. Start must run CreateGrids before any fade, because it caches the mask colour
 * that MaskFadeIn and MaskFadeOut step. The constructor records the single instance, which
 * Instance exposes.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class BackImageManage : gribMap {
    private BackImageManage() { inst = this; }
    static BackImageManage inst = null;
    public static BackImageManage Instance { get{ return inst; } }
    public tk2dSlicedSprite backGround;
    public tk2dSlicedSprite blackMask;
    /// <summary>
    /// Static, so every instance shares it and it stays set once assigned; CreateGrids keeps the
    /// first tile it ever placed.
    /// </summary>
    public static GameObject leftUpGrib;
    /// <summary>
    /// Working copy of the mask colour; the fades change its alpha and write it back to the mask.
    /// </summary>
    Color color;
    /// <summary>
    /// Cell size used only for the frame: each occupied row or column adds 85 units.
    /// </summary>
    float gribWidth = 85;
    float leftGridX;
    // Use this for initialization
    public virtual void Start () { 
        CreateGrids();
        color = blackMask.color;
    }
    
    public override void CreateGrids(){
        tk2dSprite sprite;
        
        // These lists collect the distinct occupied rows and columns. The frame size comes from
        // how many there are, not from their span, so rows 0 and 2 alone count as 2.
        List<int> listRow = new List<int>();
        List<int> listCol = new List<int>();
        // Starts at MaxValue so the first tile's x always wins the Min below.
        leftGridX = float.MaxValue;
        
        for (int i = 0; i < rowNum; i++) {
            for (int j = 0; j < colNum; j++) {
                if (levelData[i, j] != 0) {
                    GameObject grid = Instantiate(GridPb) as GameObject;
                    grid.transform.parent = transform;
                    grid.transform.localPosition = new Vector3(initPos.x + j * gribWide,
                                                               initPos.y - i * gribLongth,
                                                               initPos.z + gribZ);
                    grid.name = "BG_" + i.ToString() + j.ToString();
                    
                    if (!listRow.Contains(i))
                    {
                        listRow.Add(i);
                    }
                    if (!listCol.Contains(j))
                    {
                        listCol.Add(j);
                    }
                    leftGridX = Mathf.Min(leftGridX, grid.transform.localPosition.x);
                    // Cells are scanned row by row, so the first tile placed lies in the topmost
                    // occupied row. Its x may not be the leftmost, which is why leftGridX is
                    // tracked separately.
                    if (leftUpGrib == null)
                    {
                        leftUpGrib = grid;
                    }
                    
                    sprite = grid.transform.GetChild(0).GetComponent<tk2dSprite>();
                    sprite.spriteId = sprite.GetSpriteIdByName("ui_back_01");
                }
            }
        }
        
        SetBackGroundSize(listRow.Count, listCol.Count);
    }

    private void SetBackGroundSize(int realRow, int realCol)
    {
        // With no tile placed there is no corner to anchor to, so both sprites keep their current
        // size and position.
        if (leftUpGrib == null)
        {
            return;
        }
        // Example: tiles in 3 distinct rows and 4 distinct columns give a frame 4*85+10 = 350 wide
        // and 3*85+10 = 265 tall.
        float realColWidth = realCol * gribWidth + 10;
        float realRowLength = realRow * gribWidth + 10;

        // The frame's origin goes half a cell (42.5) up from the corner tile's centre and left of
        // the leftmost tile's centre, plus 3 and 4 units of margin.
        Vector3 leftUpPos = (leftUpGrib.transform.localPosition);
        // Combines the top row's y, taken from leftUpGrib, with the leftmost x found in
        // CreateGrids.
        leftUpPos.x = leftGridX;
        leftUpPos.y += gribWidth/2;
        leftUpPos.y += 3;
        leftUpPos.x -= gribWidth/2;
        leftUpPos.x -= 4;
        
        backGround.transform.localPosition = leftUpPos;
        backGround.dimensions = new Vector2(realColWidth, realRowLength);
        backGround.transform.SetLocalPositionZ(25f);
        
        blackMask.transform.localPosition = leftUpPos;
        blackMask.dimensions = new Vector2(realColWidth, realRowLength);
        blackMask.transform.SetLocalPositionZ(-105);
    }

    /// <summary>
    /// Showing activates the mask before fading it in. Hiding only starts the fade-out, and the
    /// mask is switched off once its alpha reaches zero.
    /// </summary>
    public void SetMaskVisiable(bool bVisiable)
    {
        if (bVisiable)
        {
            blackMask.gameObject.SetActive(true);
            StartMaskFadeIn();

        }
        else
        {
            StartMaskFadeOut();
        }
    }
    public void StartMaskFadeOut()
    {
        if (blackMask != null)
        {
            // Cancelling the opposite repeat stops both fades from stepping the same alpha at
            // once.
            CancelInvoke("MaskFadeIn");
            InvokeRepeating("MaskFadeOut", 0, 0.001f);
        }
    }
    /// <summary>
    /// 开启背景的淡入功能
    /// </summary>
    public void StartMaskFadeIn()
    {
        if (blackMask != null)
        {
            CancelInvoke("MaskFadeOut");
            InvokeRepeating("MaskFadeIn", 0, 0.001f);
        }
    }

    private void MaskFadeOut()
    {
        // Each call lowers alpha by 0.025; once it is at or below zero, the repeat stops and the
        // mask object is deactivated.
        if (color.a > 0)
        {
            color.a -= 0.025f;
            blackMask.color = color;
        }
        else
        {
            CancelInvoke("MaskFadeOut");
            blackMask.gameObject.SetActive(false);
        }
    }

    private void MaskFadeIn()
    {
        // Alpha rises by 0.025 per call until it reaches 0.65, about 26 calls from fully clear.
        if (color.a < 0.65f)
        {
            color.a += 0.025f;
            blackMask.color = color;
        }
        else
        {
            CancelInvoke("MaskFadeIn");
        }
    }

}
