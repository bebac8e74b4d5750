/*
 * Loads tutorial records once, on first access to Instance, from a comma-separated text resource.
 * It keeps only the records that PlayerPrefs does not yet mark complete, and answers lookups by
 * id, keyword, level or tool by scanning that map.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeachInfoMgr{
	private const int startOffset = 2;
	private Dictionary<int, TeachInfo> infoMap = new Dictionary<int, TeachInfo>();
	
	public TeachInfoMgr(){
	}
	
	private static TeachInfoMgr inst = null;
	public static TeachInfoMgr Instance {
		get{
			if(inst == null){
				inst = new TeachInfoMgr();
				inst.InitData();
			}
			return inst;
		}
	}

	public void InitData(){
		Parse("teachData_android");
	}

	/// <summary>
	/// Returns null for unknown ids, which includes teaches that were already complete when the
	/// data was parsed.
	/// </summary>
	public TeachInfo GetTeachInfo(int id){
		if(infoMap.ContainsKey(id)){
			return infoMap[id];
		}
		return null;
	}

	public TeachInfo GetTeachInfo(string keyword){
		foreach(TeachInfo info in infoMap.Values){
			if(info.keyword  == keyword){
				return info;
			}
		}
		return null;
	}

	//获得每个新关卡中要教的东西
	public List<TeachInfo> GetLevelTeachList(int levelId){
		List<TeachInfo> list = new List<TeachInfo>();
		foreach(TeachInfo info in infoMap.Values){
			if(info.levelId ==levelId)
				list.Add(info);
		}
		return list;
	}

	//获得对应道具的所有教学信息
	public List<TeachInfo> GetToolTeachList(int toolPropId){
		List<TeachInfo> list = new List<TeachInfo>();
		foreach(TeachInfo info in infoMap.Values){
			if(info.toolPropId == toolPropId)
				list.Add(info);
		}
		return list;
	}

	private void Parse(string path){
		TextAsset text = Resources.Load(path,typeof(TextAsset)) as TextAsset;
	    string content = text.text.Replace("\r\n","\r");
		string[] lines = content.Split(new char[]{'\r'});
		Debug.Log("content =============begin====================");
	    
		// Skips the first two header lines and stops at the first row whose first field is empty.
		for (int i = startOffset; i < lines.Length; i++){
			string[] fds = lines[i].Split(new char[]{','});
			if(fds[0]==string.Empty)
				break;
			TeachInfo info = new TeachInfo();
			info.SetData(fds);
			// If the OpenTeach pref is "true", every record counts as complete and the map stays
			// empty. A repeated id overwrites the earlier row.
			if(!TeachManage.IsTeachComplete(info)){
				infoMap[info.id] = info;
			}
		}
		Debug.Log("content =============end====================");
	}

}
