// Stand-in for Rewired.Player (Rewired input package): one input player with named actions (any
// string) and its assigned controllers. Button and axis changes are queued by ReInput's extra API
// and applied at the start of a frame; Down/Up hold for that one frame.
using System.Collections.Generic;

namespace Rewired
{
	public sealed class Player
	{
		sealed class ActionState
		{
			public bool held, down, up;
			public float axis;
			public ControllerType? source;
			public readonly Queue<bool> pending = new Queue<bool>();
			public ControllerType pendingSource;
			public float? pendingAxis;
		}

		readonly Dictionary<string, ActionState> actions = new Dictionary<string, ActionState>();
		public readonly int id;
		public readonly ControllerHelper controllers;

		internal Player(int id)
		{
			this.id = id;
			controllers = new ControllerHelper(this);
		}

		ActionState State(string action)
		{
			ActionState s;
			if (!actions.TryGetValue(action, out s))
			{
				s = new ActionState();
				actions[action] = s;
			}
			return s;
		}

		bool Read(string action, int which)
		{
			ActionState s;
			if (!actions.TryGetValue(action, out s)) return false;
			return which == 0 ? s.held : which == 1 ? s.down : s.up;
		}

		public bool GetButton(string action) { return Read(action, 0); }
		public bool GetButtonDown(string action) { return Read(action, 1); }
		public bool GetButtonUp(string action) { return Read(action, 2); }

		/// <summary>
		/// Returns the value last given through ReInput.SetAxis, unchanged; Rewired would apply the
		/// dead zones and input behaviors from its settings first, and this stub applies none.
		/// </summary>
		public float GetAxis(string action)
		{
			ActionState s;
			return actions.TryGetValue(action, out s) ? s.axis : 0f;
		}

		/// <summary>True when the action's last change came from a controller of this type.</summary>
		public bool IsCurrentInputSource(string action, ControllerType controllerType)
		{
			ActionState s;
			return actions.TryGetValue(action, out s) && s.source == controllerType;
		}

		internal void Queue(string action, bool press, ControllerType source)
		{
			ActionState s = State(action);
			s.pending.Enqueue(press);
			if (press) s.pendingSource = source;
		}

		internal void QueueAxis(string action, float value, ControllerType source)
		{
			ActionState s = State(action);
			s.pendingAxis = value;
			s.pendingSource = source;
		}

		internal void BeginFrame()
		{
			foreach (ActionState s in actions.Values)
			{
				s.down = s.up = false;
				if (s.pendingAxis.HasValue)
				{
					s.axis = s.pendingAxis.Value;
					s.pendingAxis = null;
					s.source = s.pendingSource;
				}
				if (s.pending.Count == 0) continue;
				bool press = s.pending.Dequeue();
				// A press while the action is already held, or a release while it is up, is used
				// up here without raising Down or Up.
				if (press && !s.held)
				{
					s.held = s.down = true;
					s.source = s.pendingSource;
				}
				else if (!press && s.held)
				{
					s.held = false;
					s.up = true;
				}
			}
		}

		public sealed class ControllerHelper
		{
			readonly Player owner;
			readonly List<Controller> list = new List<Controller>();

			internal ControllerHelper(Player owner)
			{
				this.owner = owner;
			}

			public bool hasKeyboard { get { return Keyboard != null; } }
			public bool hasMouse { get { return Mouse != null; } }
			public Keyboard Keyboard { get { return (Keyboard)list.Find(c => c is Keyboard); } }
			public Mouse Mouse { get { return (Mouse)list.Find(c => c is Mouse); } }
			public int joystickCount { get { return Joysticks.Count; } }
			public IList<Joystick> Joysticks { get { return list.FindAll(c => c is Joystick).ConvertAll(c => (Joystick)c).AsReadOnly(); } }
			public IEnumerable<Controller> Controllers { get { return list.AsReadOnly(); } }

			/// <summary>Assigns the controller to this player (null is ignored), optionally taking it from every other player.</summary>
			public void AddController(Controller controller, bool removeFromOtherPlayers)
			{
				if (controller == null) return;
				if (removeFromOtherPlayers)
					foreach (Player p in ReInput.players.All)
						if (p != owner) p.controllers.list.Remove(controller);
				if (!list.Contains(controller)) list.Add(controller);
			}
		}
	}
}
