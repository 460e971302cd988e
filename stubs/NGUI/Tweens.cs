// Stands in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha, TweenScale): while enabled they move their value over duration, then switch themselves off.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float factor;	// 0 at from, 1 at to
	bool reverse;

	// The game switches every tween on itself, so a tween waits switched off, as its scene holds it.
	void Awake() { enabled = false; }

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor += reverse ? -step : step;
		bool done = reverse ? factor <= 0f : factor >= 1f;
		if (done) factor = reverse ? 0f : 1f;
		Sample(factor);
		if (done) enabled = false;
	}

	public void ResetToBeginning()
	{
		factor = reverse ? 1f : 0f;
		Sample(factor);
	}

	// Plays from the current point back to from; enabling later keeps this direction.
	public void PlayReverse()
	{
		reverse = true;
		enabled = true;
	}

	private protected abstract void Sample(float t);

	private protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	private protected override void Sample(float t) { transform.localPosition = Lerp(from, to, t); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// Moves the alpha of the widget on the same object, if there is one.
	private protected override void Sample(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null) return;
		Color c = widget.color;
		widget.color = new Color(c.r, c.g, c.b, Mathf.Lerp(from, to, t));
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	private protected override void Sample(float t) { transform.localScale = Lerp(from, to, t); }
}
