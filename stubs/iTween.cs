// Stand-in for the iTween plug-in: tweens of position and scale, run as a component on the moved object
// in the frame loop, linear over their time after their delay, ending exactly on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float elapsed;
	bool begun;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "MoveBy", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "ScaleTo", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "ShakePosition", args); }

	/// <summary>Ends the object's tweens where they are.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.End();
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		// A new tween of the same kind takes over from the running one.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind) old.End();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	void End()
	{
		enabled = false;
		Destroy(this);
	}

	float Get(string key, float value) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value; }
	bool local { get { return kind != "MoveTo" || (args.ContainsKey("islocal") && (bool)args["islocal"]); } }
	Vector3 current
	{
		get { return kind == "ScaleTo" ? transform.localScale : local ? transform.localPosition : transform.position; }
		set { if (kind == "ScaleTo") transform.localScale = value; else if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Get("delay", 0), time = Get("time", 1);
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = current;
			to = kind == "MoveBy" ? from + new Vector3(Get("x", 0), Get("y", 0), Get("z", 0))
				: kind == "ShakePosition" ? from
				: new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
		}
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		if (kind == "ShakePosition" && t < 1)
			current = from + new Vector3(UnityEngine.Random.Range(-1f, 1f) * Get("x", 0), UnityEngine.Random.Range(-1f, 1f) * Get("y", 0), UnityEngine.Random.Range(-1f, 1f) * Get("z", 0));
		else
			current = from + (to - from) * t;
		if (t >= 1) End();
	}
}
