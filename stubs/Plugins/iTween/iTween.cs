// Stand-in for iTween: MoveTo/MoveBy/ScaleTo as a component added to the target that steps itself each frame; Stop/Pause/Resume
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, linear }

	string type;            // "move" or "scale"
	string method;          // "to" or "by"
	Hashtable args;
	float time = 1f;
	float elapsed;
	bool forward = true;
	bool started;
	bool isLocal;
	bool stopped;           // removed, waiting for the end of the frame
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", "to", args); }

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", "by", args); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", "to", args); }

	/// Stops and removes every iTween on the target.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) { t.stopped = true; Destroy(t); }
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.enabled = false;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.enabled = true;
	}

	static void Launch(GameObject target, string type, string method, Hashtable args)
	{
		// Like the kit: a running tween of the same kind with the same arguments keeps going and the new one
		// is dropped; with other arguments the new one replaces it.
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.stopped || old.type != type || old.method != method) continue;
			if (SameArgs(old.args, args)) return;
			old.stopped = true;
			Destroy(old);
		}
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.method = method;
		t.args = args;
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("islocal")) t.isLocal = (bool)args["islocal"];
		if (args.Contains("looptype")) t.loopType = args["looptype"] is LoopType ? (LoopType)args["looptype"] : (LoopType)Enum.Parse(typeof(LoopType), (string)args["looptype"], true);
		if (args.Contains("easetype")) t.easeType = args["easetype"] is EaseType ? (EaseType)args["easetype"] : (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"], true);
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a == null || a.Count != b.Count) return false;
		foreach (DictionaryEntry e in b)
			if (!a.Contains(e.Key) || !Equals(a[e.Key], e.Value)) return false;
		return true;
	}

	Vector3 Current
	{
		get { return type == "scale" ? transform.localScale : (isLocal ? transform.localPosition : transform.position); }
		set
		{
			if (type == "scale") transform.localScale = value;
			else if (isLocal) transform.localPosition = value;
			else transform.position = value;
		}
	}

	// Start values are read on the first step, so a tween made in the same frame as a move sees its result.
	void Begin()
	{
		from = Current;
		to = from;
		object whole = type == "scale" ? args["scale"] : (method == "by" ? args["amount"] : args["position"]);
		if (whole is Transform) whole = type == "scale" ? ((Transform)whole).localScale : ((Transform)whole).position;
		if (whole is Vector3) to = method == "by" ? from + (Vector3)whole : (Vector3)whole;
		if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]) + (method == "by" ? from.x : 0f);
		if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]) + (method == "by" ? from.y : 0f);
		if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]) + (method == "by" ? from.z : 0f);
	}

	void Update()
	{
		if (stopped) return;
		// A copy made by Instantiate carries no arguments (they are not serialized): it has nothing to run.
		if (args == null) { stopped = true; Destroy(this); return; }
		if (!started) { started = true; Begin(); }
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float e = Ease(forward ? t : 1f - t);
		Current = from + (to - from) * e;
		if (t < 1f) return;
		switch (loopType)
		{
			case LoopType.none: stopped = true; Destroy(this); break;
			case LoopType.loop: elapsed = 0f; break;
			case LoopType.pingPong: elapsed = 0f; forward = !forward; break;
		}
	}

	float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return -t * (t - 2f);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default: return t;
		}
	}
}
