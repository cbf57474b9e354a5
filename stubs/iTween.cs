// A small working replacement of iTween, the tweening plug-in: ValueTo, MoveTo along a path and
// Stop, with linear easing.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	// Sends the value from "from" to "to" to the "onupdate" method each frame.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Tween(target, args, t => target.SendMessage((string)args["onupdate"], Mathf.Lerp((float)args["from"], (float)args["to"], t)));
	}

	// Moves the object from where it is through each point of "path".
	public static void MoveTo(GameObject target, Hashtable args)
	{
		List<Vector3> points = new List<Vector3> { target.transform.position };
		points.AddRange((Vector3[])args["path"]);
		Tween(target, args, t => {
			float s = t * (points.Count - 1);
			int i = Math.Min((int)s, points.Count - 2);
			target.transform.position = points[i] + (points[i + 1] - points[i]) * (s - i);
		});
	}

	public static void Stop(GameObject target)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween != null) tween.routines.Clear();
	}

	static void Tween(GameObject target, Hashtable args, Action<float> apply)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.StartCoroutine(Play(target, (float)args["time"], apply, (string)args["oncomplete"]));
	}

	static IEnumerator Play(GameObject target, float time, Action<float> apply, string oncomplete)
	{
		for (float t = 0; t < time; )
		{
			yield return null;
			t += Time.deltaTime;
			apply(Math.Min(t / time, 1f));
		}
		if (oncomplete != null) target.SendMessage(oncomplete);
	}
}
