// Stand-in for the iTween add-on, not iTween itself: MoveTo along a straight line, frame by frame, then the
// oncomplete message; iTweenEvent holds a MoveTo's values set in the scene.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	Vector3 from, to;
	float elapsed;

	// Keys: x, y, time, islocal, ignoretimescale, oncomplete. A new MoveTo on an object replaces the old one.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.args = args;
		tween.from = tween.to = tween.Position;
		if (args.Contains("x")) tween.to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) tween.to.y = Convert.ToSingle(args["y"]);
		tween.elapsed = 0;
		tween.enabled = true;
	}

	Vector3 Position
	{
		get => Equals(args["islocal"], true) ? transform.localPosition : transform.position;
		set { if (Equals(args["islocal"], true)) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		elapsed += Equals(args["ignoretimescale"], true) ? 1f / 30 : Time.deltaTime;
		float t = Math.Min(1, elapsed / Convert.ToSingle(args["time"]));
		Position = from + (to - from) * t;
		if (t < 1) return;
		enabled = false;
		if (args.Contains("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
	}
}

public class iTweenEvent : MonoBehaviour
{
	public Hashtable values = new Hashtable();
	public void Play() => iTween.MoveTo(gameObject, values);
}
