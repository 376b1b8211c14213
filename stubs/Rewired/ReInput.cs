// Stand-in for Rewired.ReInput (Rewired input package): players are made on first use; one
// keyboard and one mouse exist, assigned to player 0; joysticks are connected by the host.
// Actions are plain strings. Extra (host/tests): Press/Release/SetAxis per player and action,
// ConnectJoystick. Press/Release take effect at the start of the next frame (one queued change per
// action per frame), so a press reads as Down for exactly one frame and a release as Up for one.
// Everything is cleared on EngineLoop.WorldReset.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		public static readonly PlayerHelper players = new PlayerHelper();
		public static readonly ControllerHelper controllers = new ControllerHelper();

		static ReInput()
		{
			EngineLoop.BeforeFrame += () => players.BeginFrame();
			EngineLoop.WorldReset += () => { players.Clear(); controllers.Clear(); };
			controllers.Clear();
		}

		public static void Press(int player, string action, ControllerType source = ControllerType.Keyboard)
		{
			players.GetPlayer(player).Queue(action, true, source);
		}

		public static void Release(int player, string action)
		{
			players.GetPlayer(player).Queue(action, false, ControllerType.Keyboard);
		}

		/// <summary>Sets an action's axis value (kept until set again), read from the next frame on.</summary>
		public static void SetAxis(int player, string action, float value, ControllerType source = ControllerType.Joystick)
		{
			players.GetPlayer(player).QueueAxis(action, value, source);
		}

		/// <summary>Connects a new joystick and gives it to the lowest player 0-3 without one.</summary>
		public static Joystick ConnectJoystick()
		{
			Joystick j = new Joystick();
			controllers.joysticks.Add(j);
			for (int i = 0; i < 4; i++)
			{
				Player p = players.GetPlayer(i);
				if (p.controllers.joystickCount == 0)
				{
					p.controllers.AddController(j, true);
					break;
				}
			}
			return j;
		}

		public sealed class PlayerHelper
		{
			readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

			/// <summary>Null for a negative id, as there is no such player.</summary>
			public Player GetPlayer(int playerId)
			{
				if (playerId < 0) return null;
				Player p;
				if (!byId.TryGetValue(playerId, out p))
				{
					p = new Player(playerId);
					byId[playerId] = p;
					if (playerId == 0)
					{
						p.controllers.AddController(controllers.Keyboard, false);
						p.controllers.AddController(controllers.Mouse, false);
					}
				}
				return p;
			}

			internal IEnumerable<Player> All { get { return byId.Values; } }

			internal void BeginFrame()
			{
				foreach (Player p in byId.Values) p.BeginFrame();
			}

			internal void Clear()
			{
				byId.Clear();
			}
		}

		public sealed class ControllerHelper
		{
			internal readonly List<Joystick> joysticks = new List<Joystick>();

			public Keyboard Keyboard { get; private set; }
			public Mouse Mouse { get; private set; }
			public int joystickCount { get { return joysticks.Count; } }
			public IList<Joystick> Joysticks { get { return joysticks.AsReadOnly(); } }

			internal void Clear()
			{
				Keyboard = new Keyboard();
				Mouse = new Mouse();
				joysticks.Clear();
			}
		}
	}
}
