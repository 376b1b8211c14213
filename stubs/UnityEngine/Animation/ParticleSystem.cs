// Stand-in for UnityEngine.ParticleSystem with its emission module and MinMaxCurve (Unity engine): no
// particles exist; the system keeps its settings and a playing clock. It starts playing at its first
// update when playOnAwake (the default) and nothing was asked of it before. While playing, time grows by
// Time.deltaTime each frame; at duration a looping system starts over, a non-looping one stops with time
// at duration. Play/Stop act on the child systems too, as the engine's default. IsAlive is true while
// playing and, after that, for startLifetime seconds from the last moment it played with emission on.
// Simulate(t, children, restart) pauses the system (not playing) and moves its time by t (from 0 when
// restart).
namespace UnityEngine
{
	[RequireComponent(typeof(ParticleSystemRenderer))]   // as in the engine: a particle system comes with its renderer
	public sealed class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public MinMaxCurve(float constant) { constantMax = constant; }
			public float constantMax { get; set; }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		/// <summary>A view of its system: a copy writes through to it, as the engine's modules do.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
			public MinMaxCurve rate { get { return ps.emissionRate; } set { ps.emissionRate = value; } }
		}

		bool emissionEnabled = true;
		MinMaxCurve emissionRate = 10f;
		bool playing, touched;
		float aliveUntil = float.NegativeInfinity;

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float startLifetime { get; set; } = 5f;
		public float startRotation { get; set; }
		public uint randomSeed { get; set; }
		public float time { get; set; }
		public bool isPlaying { get { return playing; } }
		public EmissionModule emission { get { return new EmissionModule(this); } }

		public void Play()
		{
			foreach (var ps in GetComponentsInChildren<ParticleSystem>())
			{
				ps.touched = true;
				if (!ps.playing && ps.time >= ps.duration)
					ps.time = 0f;
				ps.playing = true;
			}
		}

		public void Stop()
		{
			foreach (var ps in GetComponentsInChildren<ParticleSystem>())
			{
				ps.touched = true;
				ps.Halt();
				ps.time = 0f;
			}
		}

		void Halt()
		{
			if (playing && emissionEnabled)
				aliveUntil = Time.time + startLifetime;
			playing = false;
		}

		public bool IsAlive() { return playing || Time.time < aliveUntil; }

		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }

		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (var ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
			{
				ps.touched = true;
				ps.Halt();
				ps.time = ps.Advance(restart ? t : ps.time + t);
			}
		}

		float Advance(float t)
		{
			if (t < duration)
				return t;
			return loop && duration > 0f ? t % duration : duration;
		}

		protected internal override void EngineTick()
		{
			if (!touched)
			{
				touched = true;
				playing = playOnAwake;
			}
			if (!playing)
				return;
			time = Advance(time + Time.deltaTime);
			if (!loop && time >= duration)
				Halt();
		}
	}
}
