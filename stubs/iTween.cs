// A small replacement for iTween, the tweening library that the scripts call: ScaleTo, MoveTo and FadeTo
// take their target from where it is to the "x"/"y" or "alpha" given over "time" seconds, frame by frame,
// eased by easeOutBack where asked and evenly otherwise.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutBack }

	float time, elapsed;
	bool easeOutBack;
	System.Action<float> apply;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = t.localScale, to = Goal(args, from);
		Add(target, args, k => t.localScale = from + (to - from) * k);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = t.position, to = Goal(args, from);
		Add(target, args, k => t.position = from + (to - from) * k);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		TextMesh text = target.GetComponent<TextMesh>();
		float from = text.color.a, to = Get(args, "alpha", from);
		Add(target, args, k => { Color c = text.color; c.a = from + (to - from) * k; text.color = c; });
	}

	static float Get(Hashtable args, string key, float otherwise) { return args.Contains(key) ? System.Convert.ToSingle(args[key]) : otherwise; }

	static Vector3 Goal(Hashtable args, Vector3 from) { return new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), Get(args, "z", from.z)); }

	static void Add(GameObject target, Hashtable args, System.Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.time = Get(args, "time", 1f);
		tween.easeOutBack = args["easetype"] is EaseType.easeOutBack;
		tween.apply = apply;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = Mathf.Min(elapsed / time, 1f);
		if (easeOutBack)
		{
			const float s = 1.70158f;
			k -= 1;
			k = k * k * ((s + 1) * k + s) + 1;
		}
		apply(k);
		if (elapsed >= time) enabled = false;
	}
}
