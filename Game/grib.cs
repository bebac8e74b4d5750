/*
 * A grid cell that holds a row, a column and a type; setting Type calls SetSpirit.
 */
using UnityEngine;

public class grib : MonoBehaviour {

	public enum LevelMapType{
		Tomato = 0,
		Potato = 1,
		NULL = 2,
	}
	
	public GameObject spirit;
	
	private grib.LevelMapType type;
	public grib.LevelMapType Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
			SetSpirit(type);
		}
	}
	
	private int row;
	public int Row
	{
		get
		{
			return row;
		}
		set
		{
			row = value;
		}
	}
	
	private int column;
	public int Column
	{
		get
		{
			return column;
		}
		set
		{
			column = value;
		}
	}
	
	/// <summary>
	/// Only NULL has an effect, hiding spirit; setting Tomato or Potato afterwards does not show it
	/// again.
	/// </summary>
	private void SetSpirit(LevelMapType type)
	{
		switch(type)
		{			
		case LevelMapType.Tomato:
			break;
		case LevelMapType.Potato:
			break;
		case LevelMapType.NULL:
			spirit.SetActive(false);
			break;
		default:
			Debug.LogWarning("type error! " + type);
			break;
		}
	}
	
	public void ClearUp()
	{
		Type = LevelMapType.NULL;
		
		this.collider.enabled = false;
	}
}
