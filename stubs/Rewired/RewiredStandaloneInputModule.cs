// Stand-in for Rewired.Integration.UnityUI.RewiredStandaloneInputModule (Rewired input package): the
// UI input module that reads Rewired player 0's actions each frame: Submit/Cancel go to the
// selection, Up/Down/Left/Right move it (one step per press, or repeating while held after 0.5 s
// every 0.1 s unscaled when MoveOneElementPerAxisPress is off). Pointer events come from the
// EventSystem's extra Click/PointerEnter.
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rewired.Integration.UnityUI
{
	public class RewiredStandaloneInputModule : PointerInputModule
	{
		static readonly string[] directions = { "Left", "Up", "Right", "Down" };

		public bool MoveOneElementPerAxisPress = true;
		float nextRepeat;

		public override void Process()
		{
			EventSystem es = eventSystem;
			Player p = ReInput.players.GetPlayer(0);
			if (es == null || p == null) return;
			if (p.GetButtonDown("Submit")) es.Submit();
			if (p.GetButtonDown("Cancel")) es.Cancel();
			for (int i = 0; i < directions.Length; i++)
			{
				if (p.GetButtonDown(directions[i]))
				{
					nextRepeat = Time.unscaledTime + 0.5f;
					es.Move((MoveDirection)i);
				}
				else if (!MoveOneElementPerAxisPress && p.GetButton(directions[i]) && Time.unscaledTime >= nextRepeat)
				{
					nextRepeat = Time.unscaledTime + 0.1f;
					es.Move((MoveDirection)i);
				}
			}
		}
	}
}
