// Stand-in for the Steam client as seen through Steamworks.NET (SteamAPI, SteamUser, SteamFriends,
// SteamUtils): a sign-in stand-in answering from the settings in SteamStandIn. No ownership or DRM
// check is made; auth tickets are random bytes remembered with the signed-in id.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
	public enum EPersonaState
	{
		k_EPersonaStateOffline = 0,
		k_EPersonaStateOnline = 1,
		k_EPersonaStateBusy = 2,
		k_EPersonaStateAway = 3,
		k_EPersonaStateSnooze = 4
	}

	public struct CSteamID
	{
		public ulong m_SteamID;
		public CSteamID(ulong id) { m_SteamID = id; }
	}

	public struct CGameID
	{
		public ulong m_GameID;
		public CGameID(ulong id) { m_GameID = id; }
		public static bool operator ==(CGameID a, CGameID b) { return a.m_GameID == b.m_GameID; }
		public static bool operator !=(CGameID a, CGameID b) { return a.m_GameID != b.m_GameID; }
		public override bool Equals(object o) { return o is CGameID && ((CGameID)o).m_GameID == m_GameID; }
		public override int GetHashCode() { return m_GameID.GetHashCode(); }
	}

	public struct FriendGameInfo_t
	{
		public CGameID m_gameID;
	}

	/// <summary>Extra (host/tests): what the Steam client reports. Defaults come back on EngineLoop.WorldReset.</summary>
	public static class SteamStandIn
	{
		internal sealed class Friend
		{
			public string name;
			public EPersonaState state;
			public ulong gamePlayed;
		}

		public static bool Running;
		public static bool LoggedOn;
		public static string PersonaName;
		public static ulong SteamId;
		internal static readonly Dictionary<ulong, Friend> friends = new Dictionary<ulong, Friend>();
		static readonly Dictionary<string, ulong> tickets = new Dictionary<string, ulong>();
		static System.Random random;
		internal static int TicketCount { get { return tickets.Count; } }

		static SteamStandIn()
		{
			EngineLoop.WorldReset += Defaults;
			Defaults();
		}

		static void Defaults()
		{
			Running = true;
			LoggedOn = true;
			PersonaName = "Player";
			SteamId = 76561190000000001UL;
			friends.Clear();
			tickets.Clear();
			random = new System.Random(1);
		}

		/// <summary>Adds or replaces a friend; gamePlayed 0 means not in a game.</summary>
		public static void AddFriend(ulong id, string name, EPersonaState state, ulong gamePlayed)
		{
			friends[id] = new Friend { name = name, state = state, gamePlayed = gamePlayed };
		}

		/// <summary>The Steam id that was given this ticket (hex, upper case), or 0 if none was.</summary>
		public static ulong TicketOwner(string hexTicket)
		{
			ulong id;
			return hexTicket != null && tickets.TryGetValue(hexTicket.ToUpperInvariant(), out id) ? id : 0UL;
		}

		internal static uint NewTicket(byte[] buffer, int max)
		{
			int size = Math.Min(Math.Min(max, buffer.Length), 128);
			byte[] t = new byte[size];
			random.NextBytes(t);
			Array.Copy(t, buffer, size);
			tickets[BitConverter.ToString(t).Replace("-", "")] = SteamId;
			return (uint)size;
		}

		/// <summary>Avatar handles: 1 for the signed-in user, friends from 2 on; 0 means none.</summary>
		internal static int AvatarOf(ulong id)
		{
			if (id == SteamId) return 1;
			int i = 2;
			foreach (ulong f in friends.Keys)
			{
				if (f == id) return i;
				i++;
			}
			return 0;
		}
	}

	public static class SteamAPI
	{
		public static bool IsSteamRunning() { return SteamStandIn.Running; }

		/// <summary>No callbacks are registered by the game, so there is nothing to dispatch.</summary>
		public static void RunCallbacks() { }
	}

	public static class SteamUser
	{
		public static bool BLoggedOn() { return SteamStandIn.Running && SteamStandIn.LoggedOn; }

		public static CSteamID GetSteamID() { return new CSteamID(SteamStandIn.SteamId); }

		/// <summary>Fills fresh random bytes; returns a handle (0 when not signed in, with no ticket).</summary>
		public static uint GetAuthSessionTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
		{
			pcbTicket = BLoggedOn() ? SteamStandIn.NewTicket(pTicket, cbMaxTicket) : 0u;
			return pcbTicket == 0 ? 0u : (uint)SteamStandIn.TicketCount;
		}
	}

	public static class SteamFriends
	{
		public static string GetPersonaName() { return SteamStandIn.PersonaName; }

		public static EPersonaState GetFriendPersonaState(CSteamID id)
		{
			SteamStandIn.Friend f;
			return SteamStandIn.friends.TryGetValue(id.m_SteamID, out f) ? f.state : EPersonaState.k_EPersonaStateOffline;
		}

		/// <summary>False unless the friend is online and in a game.</summary>
		public static bool GetFriendGamePlayed(CSteamID id, out FriendGameInfo_t info)
		{
			SteamStandIn.Friend f;
			info = new FriendGameInfo_t();
			if (!SteamStandIn.friends.TryGetValue(id.m_SteamID, out f) || f.state == EPersonaState.k_EPersonaStateOffline || f.gamePlayed == 0)
				return false;
			info.m_gameID = new CGameID(f.gamePlayed);
			return true;
		}

		public static int GetMediumFriendAvatar(CSteamID id) { return SteamStandIn.AvatarOf(id.m_SteamID); }

		public static void ActivateGameOverlay(string dialog)
		{
			Debug.Log("Steam overlay: " + dialog);
		}
	}

	public static class SteamUtils
	{
		/// <summary>Every avatar is a blank (opaque grey) 64x64 RGBA image.</summary>
		public static bool GetImageRGBA(int image, byte[] dest, int destBufferSize)
		{
			int size = 64 * 64 * 4;
			if (image <= 0 || dest == null || destBufferSize < size || dest.Length < size) return false;
			for (int i = 0; i < size; i++) dest[i] = (i & 3) == 3 ? (byte)255 : (byte)128;
			return true;
		}
	}
}
