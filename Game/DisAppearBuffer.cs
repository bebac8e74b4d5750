using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 消除屏幕外物体, 在消除时，是向上向左飞的，要作挤进BUFFER的效果。
// use the disbuffer to enqueue the delete oversize sprite，it will fall in a buffer
//被 GameLogicServer 调用
//是一个普通类，只是交换物品临时保存
public class DisAppearBuffer
{
	//精灵BUFFER
	private Queue<GameObject> bufffer;
	private GameObject backObj;
	
	
	//每一列的初始坐标点
	//从左 往右
	public Vector3[] initPosArr;

	//---------------
	//设置屏幕外物品
	//param  00000     i = 0;  i < highZ
	//       00000     j = 0;  j < width
	//       00000
	//       xxxxx
	//       xxxxx
	public DisAppearBuffer(int[,] levelData,Vector3 pos,float size){
		
		int highZ = levelData.GetLength(0);
		int width = levelData.GetLength(1);
		
		initPosArr = new Vector3[width];
		
		//这是一个FIFO的队列
		bufffer = new Queue<GameObject>() ;
				
		//置0
		for(int j = 0; j < width ; j ++){
			initPosArr[j] = Vector3.zero;
		}
		
		// For each column, this holds the position of its topmost non-zero cell, with rows going
		// down in y. Pos (0,0,0), size 10, and column 2 first filled at row 3 give (20,-30,0). An
		// all-zero column stays Vector3.zero.
		for(int j = 0 ; j < width ; j ++){
			for(int i = 0; i < highZ ; i ++){
				if(levelData[i,j] !=0 ){
					initPosArr[j] = new Vector3(pos.x + j * size , pos.y - i * size, pos.z); 
					break;
				}
			}
		}
	}
	
	//外部调用 begin
	//enqueue
	public void Put(GameObject obj)
	{
		if(obj == null){
			Debug.LogWarning("add error !!! "+obj);
			return ;
		}
		// Keeps the first object ever put, and Get never clears it.
		if(backObj == null){
			backObj = obj;
		}
		// Contains scans the whole queue, so an object already queued is not added twice.
		if(!bufffer.Contains(obj)){
			bufffer.Enqueue(obj);
		}
	}
	
	//dequeue
	public GameObject Get()
	{
		// An empty buffer returns null instead of throwing.
		if(bufffer.Count == 0)return null;
		return bufffer.Dequeue() ;
	}
	//外部调用 end
	
}
