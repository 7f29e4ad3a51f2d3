// Small replacement for the iTween tweening asset: only the calls that src/ makes. A move lands at
// once; a punch or a ping-pong rotation leaves no lasting change, as a finished one does.
using System.Collections;
using UnityEngine;

public static class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveAdd(GameObject target, Vector3 amount, float time)
	{
		Vector3 p = target.transform.position;
		target.transform.position = new Vector3(p.x + amount.x, p.y + amount.y, p.z + amount.z);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
	}
}
