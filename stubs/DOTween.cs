// Stand-in for DOTween (DG.Tweening): DOScale and DOMove, tweened linearly frame by frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public enum LoopType {
	Yoyo
}

public class Tweener {
	Transform target;
	bool scale;
	Vector3 from, to;
	float duration, elapsed;
	int loops = 1;

	internal Tweener (Transform target, bool scale, Vector3 to, float duration) {
		this.target = target;
		this.scale = scale;
		this.to = to;
		this.duration = duration;
		from = scale ? target.localScale : target.position;
		DOTween.tweens.Add (this);
	}

	public Tweener SetRelative () {
		to = new Vector3 (from.x + to.x, from.y + to.y, from.z + to.z);
		return this;
	}

	/// <summary>
	/// loopType is ignored and every loop runs yoyo, unlike DOTween.
	/// </summary>
	public Tweener SetLoops (int loops, LoopType loopType) {
		this.loops = loops;
		return this;
	}

	// Yoyo, the only loop type, runs odd loops back; false once done or the target is destroyed.
	internal bool step () {
		if (target.gameObject.destroyed) {
			return false;
		}
		elapsed += 1f / 60;
		float n = elapsed / duration;
		if (loops >= 0) {
			n = Math.Min (n, loops);
		}
		float p = n % 2 > 1 ? 2 - n % 2 : n % 2;
		Vector3 v = new Vector3 (from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
		if (scale) {
			target.localScale = v;
		} else {
			target.position = v;
		}
		return loops < 0 || n < loops;
	}
}

public static class DOTween {
	internal static List<Tweener> tweens = new ();

	public static Tweener DOScale (this Transform target, Vector3 endValue, float duration) {
		return new Tweener (target, true, endValue, duration);
	}

	/// <summary>
	/// snapping is ignored here; DOTween rounds values to whole numbers when it is true.
	/// </summary>
	public static Tweener DOMove (this Transform target, Vector3 endValue, float duration, bool snapping) {
		return new Tweener (target, false, endValue, duration);
	}

	internal static void update () {
		tweens.RemoveAll (t => !t.step ());
	}
}
