using UnityEngine;

/// <summary>
/// Sound effects, kept across scene loads; get() is set when it wakes.
/// </summary>
public class Audio : MonoBehaviour {

	static Audio _Audio = null;

	public AudioClip[] clips;
	AudioSource source;

	public static Audio get()
	{
		return _Audio;
	}

	void Awake () {
		_Audio = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	// An empty or unknown name plays nothing.
	public void Play(string name)
	{
		AudioClip clip = System.Array.Find(clips, c => c.name == name);
		if (clip != null)
		{
			source.PlayOneShot(clip);
		}
	}

	public void mute(bool isMute)
	{
		source.mute = isMute;
	}
}
