// Stand-in for Rewired's controller types (Rewired input package): the keyboard, the mouse and
// joysticks are plain objects handed to players; the mouse keeps its button times for the host.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public enum ControllerType { Keyboard, Mouse, Joystick }

	public class Controller
	{
		public readonly ControllerType type;

		internal Controller(ControllerType type)
		{
			this.type = type;
		}
	}

	public sealed class Keyboard : Controller
	{
		internal Keyboard() : base(ControllerType.Keyboard) { }
	}

	public sealed class Joystick : Controller
	{
		internal Joystick() : base(ControllerType.Joystick) { }
	}

	/// <summary>Button times are unscaled seconds; a button never pressed has been up since time 0.</summary>
	public sealed class Mouse : Controller
	{
		readonly Dictionary<int, float> releasedAt = new Dictionary<int, float>();
		readonly HashSet<int> held = new HashSet<int>();

		internal Mouse() : base(ControllerType.Mouse) { }

		/// <summary>Extra (host/tests): presses or releases a mouse button now.</summary>
		public void SetButton(int button, bool pressed)
		{
			if (pressed) held.Add(button);
			else if (held.Remove(button)) releasedAt[button] = Time.unscaledTime;
		}

		/// <summary>Seconds since the button was released; 0 while it is held.</summary>
		public float GetButtonTimeUnpressed(int button)
		{
			if (held.Contains(button)) return 0f;
			float t;
			return Time.unscaledTime - (releasedAt.TryGetValue(button, out t) ? t : 0f);
		}
	}
}
