/*
 * Draws a glowing outline around the occupied cells of a level grid by placing tk2dSprite edge
 * pieces. CreateGrids visits each cell whose levelData value is nonzero, and CheckOneGrid reads
 * that cell's eight neighbours through HasGrid, where out-of-range counts as empty. For each open
 * side or corner it chooses a variant number. The CreateSide and CreateAngle methods turn that
 * number into an offset from the cell centre, a mirroring scale and a sprite name, and CreateGrid
 * instantiates GridPb under this object with them. Grid size, cell sizes, origin and prefab all
 * come from the inherited gribMap fields.
 */
using UnityEngine;
/// <summary>
/// 底边光效
/// </summary>
public class BoundLightManage : gribMap {	
	/// <summary>
	/// Distance the edge pieces sit outside the cell boundary. Doubled, it is also the shift that
	/// shortens a side where a diagonal neighbour exists: with 7 that shift is 14 units.
	/// </summary>
	private float edgeWide = 7; // 用于控制lightEdge的间隔
	/// <summary>
	/// Scans row by row. Cells with levelData 0 get no edges of their own but still count as empty
	/// neighbours. This adds children and removes none, so each call adds another full set.
	/// </summary>
	public override void CreateGrids ()
	{
		for (int i = 0; i < rowNum; i++) {
			for (int j = 0; j < colNum; j++) {
				if(levelData[i,j] != 0)	{
						CheckOneGrid(i, j);
				} 
			}	
		}
	}
	
	// 核心校验方法 确定单个lighEdge的位置 位后期光效移动做准备
	private void CheckOneGrid(int row, int col) 
	{		
		// 第一步 该点是否能创建方向块 false就创建
		bool leftCenter = HasGrid(row, col - 1);
		// Row minus one is the neighbour above, because the centre y computed below falls as row
		// grows.
		bool leftTop = HasGrid(row - 1, col - 1);
		bool centerTop = HasGrid(row - 1, col);
		bool rightTop = HasGrid(row - 1, col + 1);
		bool rightCenter = HasGrid(row, col + 1);
		bool rightDown = HasGrid(row + 1, col + 1);
		bool centerDown = HasGrid(row + 1, col);
		bool leftDown = HasGrid(row + 1, col - 1);
		
		// 计算当前行列对应的中心点坐标
		Vector3 centerPos = new Vector3(initPos.x + col * gribWide, initPos.y - row * gribLongth,initPos.z + gribZ);
		
		// 方向攻克
		// 左方
		if(!leftCenter)	 
		{
			// A side piece is drawn only where the orthogonal neighbour is empty; the two
			// diagonals on that side pick which end of the piece is cut back.
			CheckSideLeft(leftTop, leftDown, centerPos);
		}
		// 上方
		if(!centerTop)	 
		{
			CheckSideTop(leftTop, rightTop, centerPos);
		}
		// 右方
		if(!rightCenter)	 
		{
			CheckSideRight(rightTop, rightDown, centerPos);
		}
		// 下方
		if(!centerDown)	 
		{
			CheckSideDown(leftDown, rightDown, centerPos);
		}
		
		// 角攻克
		// 顶点
		// 左上角
		if(!leftCenter && !leftTop && !centerTop)
		{
			// An outer corner, type 1, needs both side neighbours and the diagonal between them to
			// be empty.
			CreateAngleTopLeft(1, centerPos);
		}
		// 右上角
		if(!centerTop && !rightTop && !rightCenter)
		{
			CreateAngleTopRight(1,centerPos);
		}
		// 右下角
		if(!rightCenter && !rightDown && !centerDown)
		{
			CreateAngleDownRight(1,centerPos);
		}
		// 左下角
		if(!leftCenter && !leftDown && !centerDown)
		{
			CreateAngleDownLeft(1,centerPos);
		}
		
		// 左上
		if(!centerTop && rightTop)
		{
			// Types 2 and 3 cover an occupied diagonal next to an empty side. With only the
			// top-right diagonal occupied and top and right empty, this adds a type 2 top-right
			// piece, the check below adds a type 3 one, and the type 1 check above is skipped.
			CreateAngleTopRight(2,centerPos);
		}
		if(!centerTop && leftTop)
		{
			CreateAngleTopLeft(2, centerPos);
		}
		
		// 右上
		if(rightTop && !rightCenter)
		{
			CreateAngleTopRight(3, centerPos);
		}
		// 左上
		if(leftTop && !leftCenter)
		{
			CreateAngleTopLeft(3, centerPos);
		}

				
	}
	
	// 左方攻克	 前置边设定好 leftTop leftDown	  ***
	private	void CheckSideLeft(bool leftTop, bool leftDown, Vector3 centerPos)
	{
		// Variant 4 means both diagonals on this side are occupied, 3 only the upper one, 2 only
		// the lower one, and 1 neither. Variants 3 and 4 start 2 * edgeWide lower to leave room
		// for a corner piece.
		if(leftTop && leftDown)
		{
			CreateSideLeft(4, centerPos);
		}
		else if (leftTop)
		{
			CreateSideLeft(3, centerPos);
		}
		else if (leftDown)
		{
			CreateSideLeft(2, centerPos);
		}
		else
		{
			CreateSideLeft(1, centerPos);
		}		
	}
	
	// 上方攻克	 前置边设定好 leftTop rightTop	  ***
	private void CheckSideTop(bool leftTop, bool rightTop, Vector3 centerPos)
	{
		// Same variant scheme as the left side, with the left diagonal in the upper role; variants
		// 3 and 4 start 2 * edgeWide further right.
		if(leftTop && rightTop)
		{
			CreateSideTop(4, centerPos);
		}
		else if (leftTop)
		{
			CreateSideTop(3, centerPos);
		}
		else if(rightTop)
		{
			CreateSideTop(2, centerPos);
		}
		else
		{
			CreateSideTop(1, centerPos);
		}
	}
	
	// 右方攻克	前置边设定好 rightTop rightDown	***
	private void CheckSideRight(bool rightTop, bool rightDown, Vector3 centerPos)
	{
		// Same scheme as the left side, using the vertical sprites mirrored through a negative x
		// scale.
		if(rightTop && rightDown)
		{
			CreateSideRight(4, centerPos);
		}
		else if (rightTop)
		{
			CreateSideRight(3, centerPos);
		}
		else if (rightDown)
		{
			CreateSideRight(2, centerPos);
		}
		else
		{
			CreateSideRight(1, centerPos);
		}		
	}
	
	// 下方攻克		前置边设定好 leftDown rightDown   ***
	private void CheckSideDown(bool leftDown, bool rightDown, Vector3 centerPos)
	{
		// Same scheme as the top side, with the horizontal sprites flipped through a negative y
		// scale.
		if(leftDown && rightDown)
		{
			CreateSideDown(4, centerPos);
		}
		else if (leftDown)
		{
			CreateSideDown(3, centerPos);
		}
		else if (rightDown)
		{
			CreateSideDown(2, centerPos);
		}
		else
		{
			CreateSideDown(1, centerPos);
		}		
	}
	
			
	// 判断是否为gird
	private bool HasGrid(int row, int col)
	{
		// Out-of-range indices count as empty, so cells on the map border get edges on their outer
		// side and levelData is never read out of range.
		if(row >= 0 &&row < rowNum && col >= 0 && col < colNum) 
		{
			if(levelData[row, col] != 0)
			{
				return true;
				
			}
			return false;
		}
		return false;
	}
	
	// 创建合适的左边边界
	private void CreateSideLeft(int type, Vector3 centerPos)
	{
		// Offsets from the cell centre to the piece's anchor. With a hypothetical gribWide and
		// gribLongth of 80: IncreaseX = 40 - 0.5 + 7 = 46.5 and IncreaseY = 39.5. Types 3 and 4
		// then sit at centre y + 39.5 - 14 = 25.5.
		float IncreaseX = gribWide * 0.5f - 0.5f + edgeWide;
		float IncreaseY = gribLongth * 0.5f - 0.5f;
		switch(type)
		{
		case 1:
			CreateGrid(new Vector3(centerPos.x - IncreaseX, centerPos.y + IncreaseY, centerPos.z), new Vector3(1, 1, 1), "ui_edge_VBig");
			break;
		case 2:
			CreateGrid(new Vector3(centerPos.x - IncreaseX, centerPos.y + IncreaseY, centerPos.z), new Vector3(1, 1, 1), "ui_edge_VMidlle");
			break;
		case 3:
			CreateGrid(new Vector3(centerPos.x - IncreaseX, centerPos.y + IncreaseY - (2 * edgeWide), centerPos.z), new Vector3(1, 1, 1), "ui_edge_VMidlle");
			break;
		case 4:
			CreateGrid(new Vector3(centerPos.x - IncreaseX, centerPos.y + IncreaseY - (2 * edgeWide), centerPos.z), new Vector3(1, 1, 1), "ui_edge_VSmall");
			break;
		default:
			// An unknown type only logs a warning and creates nothing; the other Create methods do
			// the same.
			Debug.LogWarning("SideLeft error! " + type);
			break;
		}
	}
	
	// 创建上边界
	private void CreateSideTop(int type, Vector3 centerPos)
	{
		float IncreaseX = gribWide * 0.5f - 0.5f;
		float IncreaseY = gribLongth * 0.5f - 0.5f + edgeWide;
		switch(type)
		{
		case 1:
			CreateGrid(new Vector3(centerPos.x - IncreaseX, centerPos.y + IncreaseY, centerPos.z), new Vector3(1, 1, 1), "ui_edge_HBig");
			break;
		case 2:
			CreateGrid(new Vector3(centerPos.x - IncreaseX, centerPos.y + IncreaseY, centerPos.z), new Vector3(1, 1, 1), "ui_edge_HMidlle");
			break;
		case 3:
			CreateGrid(new Vector3(centerPos.x - IncreaseX + (2 * edgeWide), centerPos.y + IncreaseY, centerPos.z), new Vector3(1, 1, 1), "ui_edge_HMidlle");
			break;
		case 4:
			CreateGrid(new Vector3(centerPos.x - IncreaseX + (2 * edgeWide), centerPos.y + IncreaseY, centerPos.z), new Vector3(1, 1, 1), "ui_edge_HSmall");
			break;
		default:
			Debug.LogWarning("SideTop error! " + type);
			break;
		}
	}
	
	// 创建右边界
	private void CreateSideRight(int type, Vector3 centerPos)
	{	
		// Uses + 0.5 where the left side uses - 0.5. With a hypothetical gribWide of 80 the piece
		// sits 40 + 0.5 + 7 = 47.5 right of centre, against 46.5 on the left.
		float IncreaseX = gribWide * 0.5f + 0.5f + edgeWide;
		float IncreaseY = gribLongth * 0.5f - 0.5f;
		switch(type)
		{
		case 1:
			CreateGrid(new Vector3(centerPos.x + IncreaseX, centerPos.y + IncreaseY, centerPos.z), new Vector3(-1, 1, 1), "ui_edge_VBig");
			break;
		case 2:
			CreateGrid(new Vector3(centerPos.x + IncreaseX, centerPos.y + IncreaseY, centerPos.z), new Vector3(-1, 1, 1), "ui_edge_VMidlle");
			break;
		case 3:
			CreateGrid(new Vector3(centerPos.x + IncreaseX, centerPos.y + IncreaseY - (2 * edgeWide), centerPos.z), new Vector3(-1, 1, 1), "ui_edge_VMidlle");
			break;
		case 4:
			CreateGrid(new Vector3(centerPos.x + IncreaseX, centerPos.y + IncreaseY - (2 * edgeWide), centerPos.z), new Vector3(-1, 1, 1), "ui_edge_VSmall");
			break;
		default:
			Debug.LogWarning("SideRight error! " + type);
			break;
		}
		
	}
	
	// 创建下边界
	private void CreateSideDown(int type, Vector3 centerPos)
	{
		float IncreaseX = gribWide * 0.5f - 0.5f;
		// The y offset is subtracted, placing the piece below the cell, and uses + 0.5 where the
		// top side uses - 0.5.
		float IncreaseY = gribLongth * 0.5f + 0.5f + edgeWide;
		switch(type)
		{
		case 1:
			CreateGrid(new Vector3(centerPos.x - IncreaseX, centerPos.y - IncreaseY, centerPos.z), new Vector3(1, -1, 1), "ui_edge_HBig");
			break;
		case 2:
			CreateGrid(new Vector3(centerPos.x - IncreaseX, centerPos.y - IncreaseY, centerPos.z), new Vector3(1, -1, 1), "ui_edge_HMidlle");
			break;
		case 3:
			CreateGrid(new Vector3(centerPos.x - IncreaseX + (2 * edgeWide), centerPos.y - IncreaseY, centerPos.z), new Vector3(1, -1, 1), "ui_edge_HMidlle");
			break;
		case 4:
			CreateGrid(new Vector3(centerPos.x - IncreaseX + (2 * edgeWide), centerPos.y - IncreaseY, centerPos.z), new Vector3(1, -1, 1), "ui_edge_HSmall");
			break;
		default:
			Debug.LogWarning("SideDown error! " + type);
			break;
		}		
	}
	
	// 创建左上角
	private void CreateAngleTopLeft(int type, Vector3 centerPos)
	{
		// Type 1 sits beyond both cell edges by edgeWide. Type 2 is pulled back inside by edgeWide
		// in x and mirrored in x; type 3 is pulled back in y and mirrored in y. With a
		// hypothetical gribWide of 80, type 1 x is centre - 46.5 and type 2 x is centre - 32.5.
		switch(type)
		{
		case 1:
			CreateGrid(new Vector3(centerPos.x - (gribWide * 0.5f + edgeWide - 0.5f), centerPos.y + (gribLongth * 0.5f + edgeWide - 0.5f), centerPos.z), new Vector3(1, 1, 1), "ui_edge_CBig");
			break;
		case 2:
			CreateGrid(new Vector3(centerPos.x - (gribWide * 0.5f - edgeWide - 0.5f), centerPos.y + (gribLongth * 0.5f + edgeWide - 0.5f), centerPos.z), new Vector3(-1, 1, 1), "ui_edge_CSmall");
			break;
		case 3:
			CreateGrid(new Vector3(centerPos.x - (gribWide * 0.5f + edgeWide - 0.5f), centerPos.y + (gribLongth * 0.5f - edgeWide - 0.5f), centerPos.z), new Vector3(1, -1, 1), "ui_edge_CSmall");
			break;
		default:
			Debug.LogWarning("AngleTopLeft error! " + type);
			break;
		}
	}
	
	// 创建右上角
	private void CreateAngleTopRight(int type, Vector3 centerPos)
	{
		// Mirror of the top-left corner: x offsets are added, with + 0.5 instead of - 0.5, and the
		// mirroring flags are swapped.
		switch(type)
		{
		case 1:
			CreateGrid(new Vector3(centerPos.x + (gribWide * 0.5f + edgeWide + 0.5f), centerPos.y + (gribLongth * 0.5f + edgeWide - 0.5f), centerPos.z), new Vector3(-1, 1, 1), "ui_edge_CBig");
			break;
		case 2:
			CreateGrid(new Vector3(centerPos.x + (gribWide * 0.5f - edgeWide + 0.5f), centerPos.y + (gribLongth * 0.5f + edgeWide - 0.5f), centerPos.z), new Vector3(1, 1, 1), "ui_edge_CSmall");
			break;
		case 3:
			CreateGrid(new Vector3(centerPos.x + (gribWide * 0.5f + edgeWide + 0.5f), centerPos.y + (gribLongth * 0.5f - edgeWide - 0.5f), centerPos.z), new Vector3(-1, -1, 1), "ui_edge_CSmall");
			break;
		default:
			Debug.LogWarning("AngleTopRight error! " + type);
			break;
		}
	}
	
	// 创建右下角
	private void CreateAngleDownRight(int type, Vector3 centerPos)
	{
		switch(type)
		{
		case 1:
			CreateGrid(new Vector3(centerPos.x + (gribWide * 0.5f + edgeWide + 0.5f), centerPos.y - (gribLongth * 0.5f + edgeWide + 0.5f), centerPos.z), new Vector3(-1, -1, 1), "ui_edge_CBig");
			break;
		case 2:
			CreateGrid(new Vector3(centerPos.x - (gribWide * 0.5f - 0.5f), centerPos.y - (gribLongth * 0.5f + edgeWide + 0.5f), centerPos.z), new Vector3(1, 1, 1), "ui_edge_CSmall");
			break;
		default:
			Debug.LogWarning("DownRight error! " + type);
			break;
		}
	}
	
	// 创建左下角
	private void CreateAngleDownLeft(int type, Vector3 centerPos)
	{
		switch(type)
		{
		case 1:
			CreateGrid(new Vector3(centerPos.x - (gribWide * 0.5f + edgeWide - 0.5f), centerPos.y - (gribLongth * 0.5f + edgeWide + 0.5f), centerPos.z), new Vector3(1, -1, 1), "ui_edge_CBig");
			break;
		case 2:
			CreateGrid(new Vector3(centerPos.x - (gribWide * 0.5f - 0.5f), centerPos.y - (gribLongth * 0.5f + edgeWide + 0.5f), centerPos.z), new Vector3(1, -1, 1), "ui_edge_CSmall");
			break;
		default:
			Debug.LogWarning("AngleDownLeft error! " + type);
			break;
		}
	}
		
	// 实例化邻边管理器
	private void CreateGrid(Vector3 pos, Vector3 scale, string nameToId)
	{		
		// The piece is parented before localPosition is set, so every offset above is relative to
		// this manager. GridPb must carry a tk2dSprite; the scale mirrors it and the sprite is
		// picked by name from its collection.
		GameObject grid = GameObject.Instantiate(GridPb) as GameObject;
		grid.transform.parent = this.transform;
		grid.transform.localPosition = pos;
		grid.GetComponent<tk2dSprite>().scale = scale;
		grid.GetComponent<tk2dSprite>().spriteId = grid.GetComponent<tk2dSprite>().GetSpriteIdByName(nameToId);		
	}
}
