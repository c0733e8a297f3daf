// Replacement for the iTween tweening library (outside code that can't be had), written from
// its callers: MoveTo and ScaleTo take the object to the target over that much scaled time,
// frame by frame; a new tween replaces the running one of its kind.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool scale, running;
	Vector3 from, to;
	float length, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Begin(target, false, position, time); }

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Begin(target, true, scale, time); }

	static void Begin(GameObject target, bool scale, Vector3 to, float time)
	{
		iTween tween = (iTween)target.components.Find(c => c is iTween t && t.scale == scale) ?? target.AddComponent<iTween>();
		tween.scale = scale;
		tween.from = scale ? target.transform.localScale : target.transform.position;
		tween.to = to;
		tween.length = time;
		tween.elapsed = 0;
		tween.running = true;
	}

	void Update()
	{
		if (!running) return;
		elapsed += Time.deltaTime;
		float k = length > 0 ? Math.Min(1, elapsed / length) : 1;
		Vector3 v = from + (to - from) * k;
		if (scale) transform.localScale = v; else transform.position = v;
		running = k < 1;
	}
}
