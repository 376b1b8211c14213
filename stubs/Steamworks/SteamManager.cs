// Stand-in for SteamManager (the Steamworks.NET helper script, global namespace): the component
// that starts the Steam API. Initialized is true while a live SteamManager found Steam running when
// it woke.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	static SteamManager current;
	static bool initialized;

	public static bool Initialized { get { return initialized && current != null; } }

	void Awake()
	{
		if (current != null && current != this)
		{
			Destroy(this);
			return;
		}
		current = this;
		initialized = SteamAPI.IsSteamRunning();
		if (!initialized) Debug.LogWarning("SteamManager: Steam is not running");
	}

	void OnDestroy()
	{
		if (current == this)
		{
			current = null;
			initialized = false;
		}
	}
}
