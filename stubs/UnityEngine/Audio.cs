// Stand-in for Unity's engine: sound clips and sources. The speaker is standard output: each clip
// that starts or stops prints a line, unless its source is muted.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool _mute;
		public bool isPlaying { get; private set; }

		public bool mute
		{
			get { return _mute; }
			set
			{
				if (_mute != value && isPlaying) Console.WriteLine("[sound] " + clip.name + (value ? " muted" : " unmuted"));
				_mute = value;
			}
		}

		public void Play()
		{
			isPlaying = true;
			if (!_mute) Console.WriteLine("[sound] play " + clip.name);
		}
		public void Stop()
		{
			if (isPlaying && !_mute) Console.WriteLine("[sound] stop " + clip.name);
			isPlaying = false;
		}
		public void PlayOneShot(AudioClip clip)
		{
			if (!_mute) Console.WriteLine("[sound] " + clip.name);
		}
	}
}
