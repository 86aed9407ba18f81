using UnityEngine;

/// <summary>
/// Music player, kept across scene loads. Play switches to a clip by name, fading the current one out
/// over TimeToFade.
/// </summary>
public class BgmManager : Singleton<BgmManager> {

	public AudioClip[] clips;
	public float TimeToFade = 1.0f;

	AudioSource[] sources;
	float[] fadeSpeed = new float[2];
	int current = 0;

	public AudioSource CurrentAudioSource {
		get { return sources[current]; }
	}

	void Awake () {
		sources = new AudioSource[] { gameObject.AddComponent<AudioSource>(), gameObject.AddComponent<AudioSource>() };
	}

	void Update () {
		for (int i = 0; i < sources.Length; i++)
		{
			if (fadeSpeed[i] <= 0) continue;
			sources[i].volume -= fadeSpeed[i] * Time.deltaTime;
			if (sources[i].volume <= 0)
			{
				sources[i].Stop();
				fadeSpeed[i] = 0;
			}
		}
	}

	public void Play(string name)
	{
		// The same clip already playing goes on, even while it was fading out.
		if (CurrentAudioSource.isPlaying && CurrentAudioSource.clip.name == name)
		{
			fadeSpeed[current] = 0;
			CurrentAudioSource.volume = 1.0f;
			return;
		}
		Stop();
		current = 1 - current;
		fadeSpeed[current] = 0;
		CurrentAudioSource.clip = System.Array.Find(clips, c => c.name == name);
		CurrentAudioSource.volume = 1.0f;
		CurrentAudioSource.loop = true;
		CurrentAudioSource.Play();
	}

	public void Stop()
	{
		if (!CurrentAudioSource.isPlaying) return;
		if (TimeToFade <= 0)
		{
			CurrentAudioSource.Stop();
		}
		else
		{
			fadeSpeed[current] = 1.0f / TimeToFade;
		}
	}

	public void mute(bool isMute)
	{
		foreach (AudioSource source in sources)
		{
			source.mute = isMute;
		}
	}
}
