// Stand-in for the iTween tween library, written from the game's calls to it (not the published
// library): MoveTo, ScaleTo, Stop, Hash and three easings. Each call adds a tween to an iTween
// component on the target, which moves it over scaled time and then sends oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine }

	class Tween
	{
		public bool scale, local;
		public Vector3 from, to;
		public float duration, elapsed;
		public EaseType ease;
		public string oncomplete;
		public GameObject oncompletetarget;
		public object oncompleteparams;
	}

	readonly List<Tween> tweens = new List<Tween>();

	/// <summary>Pairs of key and value; keys are read without regard to case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves position, or localPosition with isLocal, to "position" over "time" seconds.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, args, false);
	}

	/// <summary>Scales localScale to "scale" over "time" seconds.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Add(target, args, true);
	}

	/// <summary>Ends every tween on the object where it stands.</summary>
	public static void Stop(GameObject target)
	{
		iTween it = target.GetComponent<iTween>();
		if (it != null)
			it.tweens.Clear();
	}

	static void Add(GameObject target, Hashtable args, bool scale)
	{
		Tween t = new Tween();
		t.scale = scale;
		t.local = args["isLocal"] is bool && (bool)args["isLocal"];
		t.from = scale ? target.transform.localScale : t.local ? target.transform.localPosition : target.transform.position;
		t.to = (Vector3)args[scale ? "scale" : "position"];
		t.duration = args["time"] == null ? 1f : Convert.ToSingle(args["time"]);
		t.ease = args["easeType"] is EaseType ? (EaseType)args["easeType"] : EaseType.linear;
		t.oncomplete = args["oncomplete"] as string;
		t.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		t.oncompleteparams = args["oncompleteparams"];
		iTween it = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		it.tweens.Add(t);
	}

	void Update()
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (!tweens.Contains(t))
				continue;
			t.elapsed += Time.deltaTime;
			float p = t.duration <= 0 ? 1 : Math.Min(1f, t.elapsed / t.duration);
			float e = t.ease == EaseType.easeInSine ? 1 - (float)Math.Cos(p * Math.PI / 2) : t.ease == EaseType.easeOutSine ? (float)Math.Sin(p * Math.PI / 2) : p;
			Vector3 v = Vector3.Lerp(t.from, t.to, e);
			if (t.scale)
				transform.localScale = v;
			else if (t.local)
				transform.localPosition = v;
			else
				transform.position = v;
			if (p < 1)
				continue;
			tweens.Remove(t);
			if (t.oncomplete != null)
				t.oncompletetarget.SendMessage(t.oncomplete, t.oncompleteparams);
		}
	}
}
