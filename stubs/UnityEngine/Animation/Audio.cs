// Stand-in for UnityEngine.AudioSource and UnityEngine.AudioClip (Unity engine): nothing is heard. A source
// keeps clip, volume, pitch, pan, loop and play head; while playing (and enabled on an active object) the
// play head moves by Time.unscaledDeltaTime * pitch each frame; at the clip's end a looping source starts
// the clip over, another one stops.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// <summary>Stand-in extra: the host makes clips of a given length in seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	public sealed class AudioSource : Behaviour
	{
		bool playing;
		float head;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float panStereo { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get { return playing && clip != null; } }

		public float time
		{
			get { return head; }
			set { head = clip != null ? Mathf.Clamp(value, 0f, clip.length) : 0f; }
		}

		public void Play() { playing = clip != null; }

		public void Stop()
		{
			playing = false;
			head = 0f;
		}

		protected internal override void EngineTick()
		{
			if (!isPlaying)
				return;
			head += Time.unscaledDeltaTime * pitch;
			if (head < clip.length)
				return;
			if (loop && clip.length > 0f)
				head %= clip.length;
			else
				Stop();
		}
	}
}
