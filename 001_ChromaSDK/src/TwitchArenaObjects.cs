using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Twitch objects of the arena: the vote keys (with their mirror keys) and the spots that
/// crowd throws aim at on each team's side.
/// </summary>
public class TwitchArenaObjects : MonoBehaviour
{
	public TwitchIngameKey[] twitchActionKeys = new TwitchIngameKey[0];
	public List<Transform> team1ThrowSpots = new List<Transform>();
	public List<Transform> team2ThrowSpots = new List<Transform>();

	public void ToggleKeys(bool visible)
	{
		foreach (TwitchIngameKey key in twitchActionKeys)
		{
			if (key == null)
				continue;
			key.gameObject.SetActive(visible);
			if (key.mirrorKey != null)
				key.mirrorKey.gameObject.SetActive(visible);
		}
	}
}
