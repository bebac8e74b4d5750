/*
 * Positions a mask texture on this mesh's material by setting mainTextureOffset from a grid cell,
 * a chest position or a pixel point in a 609×694 image. ClearMask hides it by zeroing the scale.
 * The material's cached _Color alpha can also be faded in or out, and EffectManage's
 * StoptorchLight is called 1.5 s after a fade ends.
 */
using UnityEngine;

public class MoveUvMask : MonoBehaviour {
	private Material _mat = null;
	private const float _OFFSET = 44.5f; //在阴影图里有效图标坐标
	private const float _TileOffset = 85.0f;//移动的间隔距离
	public const float _PicW = 609.0f;
	public const float _PicH = 694.0f;
	public int testRow = 0;
	public int testCol = 0;

	Color color;
	// Use this for initialization
	void Start () {
		_mat = GetComponent<MeshRenderer> ().material;
		color = this.renderer.material.GetColor ("_Color");
		ClearMask ();
	}
	//固定位置
	public void FixedMask(int row,int col)
	{
		// Cells are 85 px apart and the first sits at 44.5 px. For row 1, col 2 this gives y =
		// 129.5 and x = 214.5, so the offset is about (0.5 − 0.352, 0.187 − 0.5) = (0.148,
		// −0.313).
		float offsetX = col * _TileOffset + _OFFSET;
		float offsetY = row * _TileOffset + _OFFSET;
		
		float finalX = 0.5f - offsetX / _PicW;
		float finalY = offsetY / _PicH - 0.5f;
		_mat.mainTextureScale = Vector2.one;
		_mat.mainTextureOffset = new Vector2 (finalX, finalY);
	}
	//根据宝箱移动遮罩
	public void Move(Vector2 pos)
	{
		float finalX = 0.5f - pos.x / _PicW;
		float finalY = pos.y / _PicH - 0.5f;
		_mat.mainTextureScale = Vector2.one;
		_mat.mainTextureOffset = new Vector2 (finalX, finalY);
	}
	//示位置像素点
	public void FixedMaskPixel(float px,float py)
	{
		float finalX = 0.5f - px/ _PicW ;
		// Y is 0.5 minus py/694 here, the opposite sign from Move and FixedMask.
		float finalY = 0.5f - py/ _PicH ;
		_mat.mainTextureScale = Vector2.one;
		_mat.mainTextureOffset = new Vector2 (finalX, finalY);
	}

	public void ClearMask()
	{
		_mat.mainTextureScale = Vector2.zero;
		_mat.mainTextureOffset = Vector2.zero;
	}

	public void StartFadeOut()
	{
		InvokeRepeating("FadeOut" , 0.001f , 0.001f );
	}
	public void StartFadeIn()
	{
		InvokeRepeating("FadeIn" , 0.001f , 0.001f );
	}
	// Update is called once per frame
	void Update () {
	}
	void FadeOut()
	{
		// Alpha changes by 0.01 per call, about 100 calls for a full fade, on the colour read once
		// in Start.
		if(color.a > 0)
		{
			color.a -= 0.01f;
			this.renderer.material.SetColor ("_Color", color);
		}
		else
		{
			this.CancelInvoke("FadeOut");
			Invoke("StopTorchEffect",1.5f);
		}
	}
	void StopTorchEffect()
	{
		EffectManage.Instance.StoptorchLight();
	}
	void FadeIn()
	{
		if(color.a < 1)
		{
			color.a += 0.01f;
			this.renderer.material.SetColor ("_Color", color);
		}
		else
		{
			this.CancelInvoke("FadeIn");
			Invoke("StopTorchEffect",1.5f);
		}
	}
}
