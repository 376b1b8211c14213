// Stand-in for UnityEngine's yield instructions and Coroutine/AsyncOperation (Unity engine): what a
// coroutine yields decides when EngineLoop resumes it (null or any other object: next frame;
// WaitForSeconds: scaled time; WaitForFixedUpdate: after the next fixed step; WaitForEndOfFrame: end of
// the frame; an IEnumerator (CustomYieldInstruction too) runs nested to completion first;
// Coroutine/AsyncOperation: until done).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	/// <summary>Waits unscaled (real frame) time, counted from construction.</summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly double until;
		public WaitForSecondsRealtime(float time) { until = Time.unscaledD + time - 1e-6; }
		public override bool keepWaiting { get { return Time.unscaledD < until; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal const int NextFrame = 0, Seconds = 1, Fixed = 2, EndOfFrame = 3, Poll = 4;
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly List<IEnumerator> stack = new List<IEnumerator>();
		internal bool done;
		internal int kind, resumeFrame, serial;
		internal double resumeTime;
		internal object waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			stack.Add(routine);
		}
	}

	/// <summary>Scene load handle (SceneManager.LoadSceneAsync): progress holds at 0.9 until allowSceneActivation.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int startFrame;
		internal string sceneName;
		internal SceneManagement.LoadSceneMode mode;
		public bool allowSceneActivation { get; set; }
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public int priority { get; set; }
	}
}
