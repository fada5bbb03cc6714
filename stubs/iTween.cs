// A small working replacement of the iTween plug-in: Hash, FadeTo, MoveTo and PunchScale with the
// parameters that the game passes (a, x, y, time, delay, ignoretimescale; the easing is always linear).
// Each call adds a tween to its target that works frame by frame and removes itself when done.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	string method;
	Hashtable args;
	float delay, time, elapsed;
	bool ignoretimescale, begun;
	Vector3 from, to;
	readonly List<Renderer> renderers = new List<Renderer> ();
	readonly List<float> alphas = new List<float> ();

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void FadeTo (GameObject target, Hashtable args) {
		Launch (target, "FadeTo", args);
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch (target, "MoveTo", args);
	}

	public static void PunchScale (GameObject target, Hashtable args) {
		Launch (target, "PunchScale", args);
	}

	// A new tween takes over from one of the same kind that still runs on the target.
	static void Launch (GameObject target, string method, Hashtable args) {
		target.components.FindAll (c => c is iTween && ((iTween)c).method == method).ForEach (Destroy);
		iTween tween = target.AddComponent<iTween> ();
		tween.method = method;
		tween.args = args;
		tween.time = Value (args, "time");
		tween.delay = Value (args, "delay");
		tween.ignoretimescale = true.Equals (args["ignoretimescale"]);
	}

	static float Value (Hashtable args, string key) {
		return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : 0f;
	}

	static void Collect (Transform t, List<Renderer> list) {
		Renderer renderer = t.GetComponent<Renderer> ();
		if (renderer) list.Add (renderer);
		foreach (Transform child in t) {
			Collect (child, list);
		}
	}

	// The start values are taken when the delay has passed, as the tween begins.
	void Begin () {
		begun = true;
		if (method == "FadeTo") {
			Collect (transform, renderers);
			renderers.ForEach (r => alphas.Add (r.material.color.a));
		} else if (method == "MoveTo") {
			from = to = transform.position;
			to.x = args.ContainsKey ("x") ? Value (args, "x") : to.x;
			to.y = args.ContainsKey ("y") ? Value (args, "y") : to.y;
		} else {
			from = transform.localScale;
			to = new Vector3 (Value (args, "x"), Value (args, "y"), 0f);
		}
	}

	void Update () {
		elapsed += ignoretimescale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) {
			return;
		}
		if (!begun) {
			Begin ();
		}
		float p = time > 0f ? Math.Min (1f, (elapsed - delay) / time) : 1f;
		if (method == "FadeTo") {
			for (int i = 0; i < renderers.Count; i++) {
				renderers[i].material.color.a = alphas[i] + (Value (args, "a") - alphas[i]) * p;
			}
		} else if (method == "MoveTo") {
			transform.position = from + (to - from) * p;
		} else {
			// The punch swings out and back, to the scale it had.
			transform.localScale = from + to * (p < 1f ? (float)Math.Sin (Math.PI * p) : 0f);
		}
		if (p >= 1f) {
			Destroy (this);
		}
	}
}
