// Stand-in for iTween, the outside tweening script: MoveTo and RotateTo carry an object to a position or
// to Euler angles over that many seconds of game time; Stop ends every tween.
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static List<iTween> tweens = new List<iTween>();
	Vector3 from, to;
	float time, elapsed;
	bool rotate;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, position, time, false); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Add(target, rotation, time, true); }

	public static void Stop()
	{
		foreach (iTween t in tweens) Destroy(t);
		tweens.Clear();
	}

	static void Add(GameObject target, Vector3 to, float time, bool rotate)
	{
		iTween t = target.AddComponent<iTween>();
		t.rotate = rotate;
		t.time = time;
		t.from = rotate ? target.transform.eulerAngles : target.transform.position;
		t.to = rotate ? t.from + new Vector3(Turn(t.from.x, to.x), Turn(t.from.y, to.y), Turn(t.from.z, to.z)) : to;
		tweens.Add(t);
	}

	// the shorter way round
	static float Turn(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }

	public void Update()
	{
		if (!tweens.Contains(this)) return;
		elapsed += Time.deltaTime;
		Vector3 v = from + (to - from) * Mathf.Clamp(elapsed / time, 0, 1);
		if (rotate) transform.eulerAngles = v;
		else transform.position = v;
		if (elapsed < time) return;
		tweens.Remove(this);
		Destroy(this);
	}
}
