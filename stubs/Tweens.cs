// Stand-in for iTween and DOTween (DG.Tweening): nothing is animated; a tween puts its end value in
// place at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce, easeOutBack, easeOutElastic }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static float Get(Hashtable args, string key, float current)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		target.transform.position = new Vector3(Get(args, "x", p.x), Get(args, "y", p.y), Get(args, "z", p.z));
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		target.transform.position = target.transform.position + new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
	}

	/// <summary>The end value of a From tween is where the object already is.</summary>
	public static void MoveFrom(GameObject target, Hashtable args) { }
	public static void ScaleFrom(GameObject target, Hashtable args) { }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) { }
}

namespace DG.Tweening
{
	public static class DOTween { }
}
