using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the Image or SpriteRenderer on this object: FadeIn to opaque, FadeOut to clear, FadeOutIn to
/// opaque, then the action, then back to clear.
/// </summary>
public class FadeScript : MonoBehaviour {

	Color from;
	Color to;
	float fadeTime = -1.0f;
	float timer;
	System.Action action;

	public void FadeIn(float time)
	{
		FadeIn(time, color);
	}

	public void FadeIn(float time, Color c)
	{
		c.a = 1.0f;
		fade(time, c);
	}

	public void FadeOut(float time)
	{
		Color c = color;
		c.a = 0.0f;
		fade(time, c);
	}

	public void FadeOutIn(float time, System.Action act)
	{
		FadeIn(time);
		action = act;
	}

	void fade(float time, Color c)
	{
		from = color;
		to = c;
		fadeTime = time;
		timer = 0.0f;
		action = null;
	}

	void Update () {
		if (fadeTime < 0) return;
		timer += Time.deltaTime;
		color = Color.Lerp(from, to, fadeTime <= 0 ? 1.0f : timer / fadeTime);
		if (timer < fadeTime) return;

		float time = fadeTime;
		fadeTime = -1.0f;
		if (action != null)
		{
			System.Action act = action;
			action = null;
			act();
			FadeOut(time);
		}
	}

	Color color {
		get {
			Image image = GetComponent<Image>();
			return image != null ? image.color : GetComponent<SpriteRenderer>().color;
		}
		set {
			Image image = GetComponent<Image>();
			if (image != null) image.color = value;
			else GetComponent<SpriteRenderer>().color = value;
		}
	}
}
