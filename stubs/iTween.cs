// Stand-in for the iTween tweening plug-in, written from the game's calls: a tween is a component on the
// target that moves, scales or rotates it over scaled time, then sends oncomplete and removes itself.
// Easing is always linear (easeType is read by nobody here).
using System;
using Random = UnityEngine.Random;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { MoveTo, MoveBy, ScaleFrom, ShakeScale, RotateBy }

	Kind kind;
	float time, delay, elapsed;
	bool local, pingPong, begun;
	Vector3? from;
	Vector3 to, amount, start, end;
	Quaternion startRotation;
	string oncomplete;
	GameObject oncompletetarget;

	/// <summary>Pairs of key and value.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("to", position, "time", time));

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.MoveTo, args);

	/// <summary>Moves by x, y and z.</summary>
	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, Kind.MoveBy, args);

	/// <summary>Jumps to the given scale and grows or shrinks back to the one it had.</summary>
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) => Launch(target, Kind.ScaleFrom, Hash("from", scale, "time", time));

	/// <summary>Shakes the scale by up to amount, fading out, and ends at the scale it had.</summary>
	public static void ShakeScale(GameObject target, Vector3 amount, float time) =>
		Launch(target, Kind.ShakeScale, Hash("x", amount.x, "y", amount.y, "z", amount.z, "time", time));

	/// <summary>Turns by x, y and z, counted in whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) => Launch(target, Kind.RotateBy, args);

	static float Number(Hashtable args, string key, float otherwise) => args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		tween.local = args["islocal"] is true;
		tween.pingPong = "pingPong".Equals(args["loopType"]);
		tween.from = args["from"] as Vector3?;
		tween.to = args["to"] is Vector3 to ? to : Vector3.zero;
		tween.amount = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		if (kind == Kind.ScaleFrom)
		{
			tween.to = target.transform.localScale;
			target.transform.localScale = tween.from.Value;
		}
	}

	Vector3 Position
	{
		get => local ? transform.localPosition : transform.position;
		set
		{
			if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Begin()
	{
		begun = true;
		startRotation = transform.rotation;
		switch (kind)
		{
			case Kind.MoveTo: start = from ?? Position; end = to; break;
			case Kind.MoveBy: start = Position; end = start + amount; break;
			case Kind.ScaleFrom: start = from.Value; end = to; break;
			case Kind.ShakeScale: start = end = transform.localScale; break;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float progress = time > 0 ? (elapsed - delay) / time : 1;
		float t = pingPong ? 1 - Math.Abs(progress % 2 - 1) : Math.Min(progress, 1);
		switch (kind)
		{
			case Kind.MoveTo:
			case Kind.MoveBy:
				Position = Vector3.Lerp(start, end, t);
				break;
			case Kind.ScaleFrom:
				transform.localScale = Vector3.Lerp(start, end, t);
				break;
			case Kind.ShakeScale:
				float fade = 1 - t;
				transform.localScale = start + new Vector3(amount.x * Random.Range(-fade, fade), amount.y * Random.Range(-fade, fade), amount.z * Random.Range(-fade, fade));
				break;
			case Kind.RotateBy:
				transform.rotation = startRotation * Quaternion.Euler(amount.x * 360 * t, amount.y * 360 * t, amount.z * 360 * t);
				break;
		}
		if (pingPong || t < 1) return;
		Destroy(this);
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
	}
}
