// Stand-in for UnityEngine.Animator (Unity engine). There are no controller graphs here, so every animator
// follows one plain rule on its layer 0 ("Base"), with or without a runtimeAnimatorController:
// - It starts in state "Base.Idle". A state is named "Base.<Name>"; its normalizedTime is its state time in
//   seconds (one second per clip) and keeps growing past 1, as a looping clip's does.
// - Parameters are kept by name. SetTrigger("X") asks for state "Base.X" from its start (even when it is
//   the current one); SetBool("X", true) asks for "Base.X" unless it is already current; SetBool("X",
//   false) while "Base.X" is current (or asked for) asks for "Base.Idle". SetFloat only stores.
//   Play(name) and CrossFade(name, t) ask for the state from its start ("Base." is added when missing).
//   MapParameter (stand-in extra) makes a parameter lead to another state, e.g. "Wind" -> "Base.WindLeaf".
// - What was asked for is taken at the animator's next update (after the Update messages, while it is
//   enabled on an active object); until then GetNextAnimatorStateInfo reports it, afterwards it is empty.
//   A trigger is reset when its state is taken.
// - Each update the state time grows by Time.deltaTime * speed (Time.unscaledDeltaTime * speed with
//   AnimatorUpdateMode.UnscaledTime).
// - A state plays its controller's clip of the same short name (runtimeAnimatorController.animationClips),
//   else a blank clip. A clip's events (AnimationEvent: a method name and a time in seconds) are sent once
//   per entry into the state, at the update in which the state time passes the event's time: the method is
//   called on every component of the animator's object that has it (SendMessage: an error is logged when none has it).
// - Deactivating its object (or disabling it) returns the animator to "Base.Idle" with its parameters
//   cleared, as the engine does unless told to keep the state on disable.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

	public class Motion : Object { }

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Motion
	{
		static readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		/// <summary>The one clip standing for a state name.</summary>
		internal static AnimationClip For(string state)
		{
			AnimationClip c;
			if (!clips.TryGetValue(state, out c))
				clips[state] = c = new AnimationClip { name = state.Substring(state.LastIndexOf('.') + 1) };
			return c;
		}

		public AnimationEvent[] events { get; set; } = new AnimationEvent[0];

		public void AddEvent(AnimationEvent e)
		{
			List<AnimationEvent> all = new List<AnimationEvent>(events);
			all.Add(e);
			events = all.ToArray();
		}
	}

	public class RuntimeAnimatorController : Object
	{
		/// <summary>The clips its states play (settable: the stand-in's way to author a controller).</summary>
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		internal string fullName;
		internal float time;

		public float normalizedTime { get { return time; } }

		/// <summary>True for the full name ("Base.Death") or the short name ("Death") of the state.</summary>
		public bool IsName(string name)
		{
			return fullName != null && (fullName == name || fullName.EndsWith("." + name));
		}
	}

	public struct AnimatorClipInfo
	{
		internal AnimationClip m_Clip;
		public AnimationClip clip { get { return m_Clip; } }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<string, string> stateOf = new Dictionary<string, string>();
		string state = "Base.Idle";
		float stateTime;
		string next;
		string nextTrigger;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }

		/// <summary>Stand-in extra: setting <paramref name="parameter"/> leads to <paramref name="stateName"/>
		/// instead of "Base." + parameter.</summary>
		public void MapParameter(string parameter, string stateName) { stateOf[parameter] = FullName(stateName); }

		static string FullName(string s) { return s.StartsWith("Base.") ? s : "Base." + s; }

		string StateFor(string parameter)
		{
			string s;
			return stateOf.TryGetValue(parameter, out s) ? s : "Base." + parameter;
		}

		public bool GetBool(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) && v is bool && (bool)v;
		}

		public float GetFloat(string name)
		{
			object v;
			return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f;
		}

		public void SetFloat(string name, float value) { parameters[name] = value; }

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
			string s = StateFor(name);
			if (value && state != s)
			{
				next = s;
				nextTrigger = null;
			}
			else if (value && next == "Base.Idle")
				next = null;
			else if (!value && (next ?? state) == s)
				next = state == s ? "Base.Idle" : null;
		}

		public void SetTrigger(string name)
		{
			parameters[name] = true;
			next = StateFor(name);
			nextTrigger = name;
		}

		public void Play(string stateName) { next = FullName(stateName); }
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { fullName = state, time = stateTime };
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { fullName = next };
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			return new[] { new AnimatorClipInfo { m_Clip = Clip() } };
		}

		AnimationClip Clip()
		{
			string shortName = state.Substring(state.LastIndexOf('.') + 1);
			if (runtimeAnimatorController != null)
				foreach (AnimationClip c in runtimeAnimatorController.animationClips)
					if (c != null && c.name == shortName)
						return c;
			return AnimationClip.For(state);
		}

		protected internal override void EngineOff()
		{
			parameters.Clear();
			state = "Base.Idle";
			stateTime = 0f;
			next = nextTrigger = null;
		}

		protected internal override void EngineTick()
		{
			if (next != null)
			{
				state = next;
				stateTime = 0f;
				next = null;
				if (nextTrigger != null)
					parameters[nextTrigger] = false;
				nextTrigger = null;
			}
			float before = stateTime;
			stateTime += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
			foreach (AnimationEvent e in Clip().events)
				if (e.time >= before && e.time < stateTime)
					gameObject.SendMessage(e.functionName);
		}
	}
}
