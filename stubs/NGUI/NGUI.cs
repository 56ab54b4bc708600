// Small working replacement for the NGUI widget kit: widgets, the event camera, and tweens of position and alpha.
using System;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width;
	public int height;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget {
	public string text = "";
	public int fontSize;
	public int spacingX;
}

public class UITexture : UIWidget {
}

public class UICamera : MonoBehaviour {
	/// <summary>The layers whose objects take clicks.</summary>
	public LayerMask eventReceiverMask;
}

public static class NGUITools {
	public static Camera FindCameraForLayer(int layer) {
		return Camera.allCameras.FirstOrDefault(c => (c.cullingMask & (1 << layer)) != 0);
	}
}

/// <summary>Runs from where the value is now to the target over the duration in scaled time, and lands exactly on it.</summary>
public abstract class UITweener : MonoBehaviour {
	public float duration;
	float elapsed;
	bool running;

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.elapsed = 0;
		tween.running = true;
		return tween;
	}

	void Update() {
		if (!running) return;
		elapsed += Time.deltaTime;
		running = elapsed < duration;
		Apply(running ? elapsed / duration : 1);
	}

	protected abstract void Apply(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}

	protected override void Apply(float factor) {
		transform.localPosition = factor >= 1 ? to : from + (to - from) * factor;
	}
}

public class TweenAlpha : UITweener {
	public float from;
	public float to;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = go.GetComponent<UIWidget>().alpha;
		tween.to = alpha;
		return tween;
	}

	protected override void Apply(float factor) {
		GetComponent<UIWidget>().alpha = factor >= 1 ? to : from + (to - from) * factor;
	}
}
