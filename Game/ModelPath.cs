/*
 * Holds the Resources paths (M_) for the eight hero 3D prefabs, which LoseBoard's
 * CreateRecommendVegetables loads, and the matching short names (N_).
 */
using UnityEngine;

public class ModelPath {
	public const string M_FANQIE = "3D/Prefab/fanqie";
	public const string M_MOGU = "3D/Prefab/mogu";
	public const string M_QIEZI = "3D/Prefab/qiezi";
	public const string M_LUOBO = "3D/Prefab/luobo";
	public const string M_TUDOU = "3D/Prefab/tudou";
	public const string M_WANDOU = "3D/Prefab/wandou";
	public const string M_LAJIAO = "3D/Prefab/lajiao";
	public const string M_YANGCONG = "3D/Prefab/yangcong";

	public const string N_FANQIE = "fanqie";
	public const string N_MOGU = "mogu";
	public const string N_QIEZI = "qiezi";
	public const string N_LUOBO = "luobo";
	public const string N_TUDOU = "tudou";
	public const string N_WANDOU = "wandou";
	public const string N_LAJIAO = "lajiao";
	public const string N_YANGCONG = "yangcong";
}
