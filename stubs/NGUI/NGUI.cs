// Stand-in for the NGUI plug-in (not NGUI itself): the widgets, spring panel and tweens the game's scripts
// call, with only their called members.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
}

/// <summary>Moves a factor from 0 to 1 (forward) or back (reverse) over duration, once delay has passed.</summary>
public abstract class UITweener : MonoBehaviour
{
	public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public float delay;
	public float duration = 1f;

	float factor;
	float waited;
	int direction;

	public void PlayForward() { Play(1); }

	public void PlayReverse() { Play(-1); }

	void Play(int newDirection)
	{
		direction = newDirection;
		waited = 0f;
	}

	protected void Restart()
	{
		factor = 0f;
		PlayForward();
	}

	void Update()
	{
		if (direction == 0)
			return;
		waited += Time.deltaTime;
		if (waited < delay)
			return;
		factor = duration > 0f ? Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f) : (direction > 0 ? 1f : 0f);
		OnUpdate(animationCurve.Evaluate(factor));
		if (factor == (direction > 0 ? 1f : 0f))
			direction = 0;
	}

	protected abstract void OnUpdate(float value);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float value)
	{
		GetComponent<UIWidget>().alpha = from + (to - from) * value;
	}

	/// <summary>Tweens the alpha of the widget on go from its current alpha to alpha.</summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null)
			tween = go.AddComponent<TweenAlpha>();
		tween.from = go.GetComponent<UIWidget>().alpha;
		tween.to = alpha;
		tween.duration = duration;
		tween.Restart();
		return tween;
	}
}

/// <summary>Moves its object between the local position, rotation and scale of two transforms.</summary>
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float value)
	{
		transform.localPosition = Vector3.Lerp(from.localPosition, to.localPosition, value);
		transform.localRotation = Quaternion.Slerp(from.localRotation, to.localRotation, value);
		transform.localScale = Vector3.Lerp(from.localScale, to.localScale, value);
	}
}
