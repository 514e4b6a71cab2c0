// Stand-in for the iTween tweening library, which no registry serves: a component added to the
// target that moves it by an amount, or fades its SpriteRenderer, frame by frame with the named
// ease, then sends oncomplete to oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInOutSine,
		easeInOutCirc
	}

	Vector3 amount;
	float time, elapsed, fromAlpha, toAlpha;
	bool fade;
	EaseType ease;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.amount = (Vector3)args["amount"];
		tween.time = Convert.ToSingle(args["time"]);
		// With no easetype this stub eases by easeInOutSine, while iTween's default ease is
		// easeOutExpo.
		tween.ease = args["easetype"] is EaseType e ? e : EaseType.easeInOutSine;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.fade = true;
		tween.fromAlpha = target.GetComponent<SpriteRenderer>().color.a;
		tween.toAlpha = alpha;
		tween.time = time;
	}

	float Eased(float t)
	{
		if (ease == EaseType.easeInOutSine)
		{
			return (1 - (float)Math.Cos(Math.PI * t)) / 2;
		}
		return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t)) + 1) / 2;
	}

	void Update()
	{
		float before = Eased(elapsed / time);
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		float now = Eased(elapsed / time);
		if (fade)
		{
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, fromAlpha + (toAlpha - fromAlpha) * now);
		}
		else
		{
			// The move is applied in world space here, while iTween's MoveBy defaults to the
			// object's local space.
			transform.position = transform.position + amount * (now - before);
		}
		if (elapsed >= time)
		{
			Destroy(this);
			if (oncomplete != null)
			{
				oncompletetarget.SendMessage(oncomplete);
			}
		}
	}
}
