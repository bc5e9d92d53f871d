// Small replacement for the iTween library's MoveTo: the object is put at its goal at once, with
// no easing over time.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { easeOutBounce }

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// Moves to "position", or only x to "x"; the local position when "islocal" is true.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args["islocal"] is true;
		Transform t = target.transform;
		Vector3 goal = local ? t.localPosition : t.position;
		if (args["position"] is Vector3 position)
			goal = position;
		else
			goal.x = Convert.ToSingle(args["x"]);
		if (local)
			t.localPosition = goal;
		else
			t.position = goal;
	}
}
