// Stand-in for ChromaSDKAnimation1D/2D (Razer Chroma SDK animation assets): an asset naming its
// device and length. Play shows it on its device for Duration unscaled seconds (on the frame loop,
// EngineLoop.AfterUpdate); Stop ends it silently; PlayWithOnComplete calls back on the frame it
// ends, never inside the call. A destroyed clone stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChromaSDK
{
	public abstract class ChromaSDKAnimationBase : ScriptableObject
	{
		static readonly List<ChromaSDKAnimationBase> playing = new List<ChromaSDKAnimationBase>();

		static ChromaSDKAnimationBase()
		{
			EngineLoop.WorldReset += () => playing.Clear();
			EngineLoop.AfterUpdate += Tick;
		}

		public float Duration = 1f;
		[NonSerialized] float elapsed;
		[NonSerialized] Action onComplete;

		protected abstract string DeviceName { get; }

		protected void Begin(Action complete)
		{
			elapsed = 0f;
			onComplete = complete;
			if (!playing.Contains(this)) playing.Add(this);
			ChromaDevices.SetAnimation(DeviceName, this, true);
		}

		public void Stop()
		{
			onComplete = null;
			if (playing.Remove(this)) ChromaDevices.SetAnimation(DeviceName, this, false);
		}

		static void Tick()
		{
			foreach (ChromaSDKAnimationBase a in playing.ToArray())
			{
				if (a == null)
				{
					playing.Remove(a);
					ChromaDevices.SetAnimation(a.DeviceName, a, false);
					continue;
				}
				a.elapsed += Time.unscaledDeltaTime;
				if (a.elapsed < a.Duration) continue;
				Action done = a.onComplete;
				a.Stop();
				if (done == null) continue;
				try { done(); }
				catch (Exception e) { EngineLoop.ReportException(e); }
			}
		}
	}

	public class ChromaSDKAnimation1D : ChromaSDKAnimationBase
	{
		public ChromaDevice1DEnum Device;
		protected override string DeviceName { get { return Device.ToString(); } }

		public void Play() { Begin(null); }
		public void PlayWithOnComplete(Action<ChromaSDKAnimation1D> callback) { Begin(() => callback(this)); }
	}

	public class ChromaSDKAnimation2D : ChromaSDKAnimationBase
	{
		public ChromaDevice2DEnum Device;
		protected override string DeviceName { get { return Device.ToString(); } }

		public void Play() { Begin(null); }
		public void PlayWithOnComplete(Action<ChromaSDKAnimation2D> callback) { Begin(() => callback(this)); }
	}
}
