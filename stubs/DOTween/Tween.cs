// Stand-in for DG.Tweening's Tween, Tweener, Sequence, TweenParams and DOTween.Sequence() (DOTween).
// Rules: tweens play on creation and run on the engine loop (EngineLoop.AfterUpdate) in scaled time, starting
// with the tick after the one they were made in (a tween made in Update first moves after that frame's Update).
// A tween waits out its delay, then takes its start value (so chains on one property follow each other) and
// moves to its end over its duration with its ease (default OutQuad); loops repeat (-1 = forever), Yoyo
// mirrors odd passes, Incremental adds the change per pass. A zero duration sets the end value at the next
// tick. On completion it is killed and its OnComplete runs from the loop, never inside the registering call.
// A Sequence places tweens on its own timeline (Append at its current end, Insert at a time), applies the
// ones whose start has been reached in order of start time, and runs nested OnCompletes as they finish.
// Rewind puts the start values back; Restart does that and runs again from the delay; IsPlaying holds until it
// completes or is killed. A tween (or a sequence holding one) whose target object is destroyed is killed.
// EngineLoop.WorldReset drops every tween.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();

		static DOTween()
		{
			EngineLoop.AfterUpdate += Tick;
			EngineLoop.WorldReset += () => running.Clear();
		}

		public static Sequence Sequence() { return Add(new Sequence()); }

		internal static T Add<T>(T t) where T : Tween { running.Add(t); return t; }

		static void Tick()
		{
			float dt = Time.deltaTime;
			int n = running.Count; // tweens made during this tick wait for the next one
			for (int i = 0; i < n; i++)
			{
				Tween t = running[i];
				if (t.active && t.parent == null)
					t.Advance(dt);
			}
			running.RemoveAll(t => !t.active || t.parent != null);
		}

		internal static void Call(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { EngineLoop.ReportException(e); }
		}
	}

	public abstract class Tween
	{
		internal float delay, duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool active = true, started;
		internal Sequence parent;

		internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

		internal void Advance(float dt)
		{
			if (TargetGone()) { Kill(); return; }
			elapsed += dt;
			bool end;
			try { end = Goto(elapsed); }
			catch (Exception e) { EngineLoop.ReportException(e); Kill(); return; }
			if (end)
			{
				active = false;
				DOTween.Call(onComplete);
			}
		}

		// Sets the state at time t (delay included) from the start; true once the end is reached.
		internal abstract bool Goto(float t);
		internal abstract bool TargetGone();
		public abstract void Rewind();

		public void Play() { } // tweens play from creation and nothing pauses them
		public bool IsPlaying() { return active; }
		public bool IsActive() { return active; }
		public void Kill() { active = false; }

		public void Restart()
		{
			if (!active) return;
			Rewind();
			elapsed = 0f;
		}
	}

	public class Tweener : Tween
	{
		readonly Object target;
		readonly Func<Action<float>> startup;
		Action<float> set; // set(f): start value moved by f times the change

		internal Tweener(Object target, float duration, Func<Action<float>> startup)
		{
			this.target = target;
			this.duration = Mathf.Max(0f, duration);
			this.startup = startup;
		}

		internal override bool TargetGone() { return target == null; }

		internal override bool Goto(float t)
		{
			if (t < delay) return false;
			if (!started) { started = true; set = startup(); }
			float p = t - delay;
			if (loops >= 0 && p >= duration * loops) { Render(Math.Max(loops, 1) - 1, 1f); return true; }
			int loop = duration > 0f ? (int)(p / duration) : 0;
			Render(loop, duration > 0f ? p / duration - loop : 1f);
			return false;
		}

		void Render(int loop, float position)
		{
			if (loopType == LoopType.Yoyo && loop % 2 == 1) position = 1f - position;
			set((loopType == LoopType.Incremental ? loop : 0) + EaseCurve.Evaluate(ease, position));
		}

		public override void Rewind() { if (started) set(0f); }
	}

	public sealed class Sequence : Tween
	{
		struct Entry { public float at; public Tween tween; public bool done; }

		readonly List<Entry> entries = new List<Entry>();

		internal Sequence() { }

		public Sequence Append(Tween t) { return Insert(duration, t); }

		public Sequence Insert(float atPosition, Tween t)
		{
			t.parent = this;
			int i = entries.Count;
			while (i > 0 && entries[i - 1].at > atPosition) i--;
			entries.Insert(i, new Entry { at = atPosition, tween = t });
			duration = Mathf.Max(duration, atPosition + t.FullDuration);
			return this;
		}

		internal override bool TargetGone()
		{
			foreach (Entry e in entries)
				if (e.tween.TargetGone()) return true;
			return false;
		}

		internal override bool Goto(float t)
		{
			if (t < delay) return false;
			float p = t - delay;
			bool all = true;
			for (int i = 0; i < entries.Count; i++)
			{
				Entry e = entries[i];
				if (e.done || !e.tween.active) continue; // a killed nested tween is skipped
				if (e.tween.Goto(p - e.at))
				{
					e.done = true;
					entries[i] = e;
					DOTween.Call(e.tween.onComplete);
				}
				else all = false;
			}
			return all && p >= duration;
		}

		public override void Rewind()
		{
			for (int i = entries.Count - 1; i >= 0; i--)
			{
				Entry e = entries[i];
				e.tween.Rewind();
				e.done = false;
				entries[i] = e;
			}
		}
	}

	public class TweenParams
	{
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.Unset;

		public TweenParams SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
		public TweenParams SetEase(Ease ease) { this.ease = ease; return this; }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = Mathf.Max(0f, delay); return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static Tweener SetEase(this Tweener t, Ease ease) { t.ease = ease; return t; }
		public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }

		public static Tweener SetAs(this Tweener t, TweenParams p)
		{
			t.SetLoops(p.loops, p.loopType);
			if (p.ease != Ease.Unset) t.ease = p.ease;
			return t;
		}
	}
}
