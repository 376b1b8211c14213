// Stand-in for the Twitch service (API and chat) behind WelneBex.Twitch. Extra API for the host and
// tests: which tokens it accepts and for which user, and chat lines to put in. Cleared on
// EngineLoop.WorldReset.
using System.Collections.Generic;
using UnityEngine;

namespace WelneBex
{
	public static class TwitchService
	{
		static readonly Dictionary<string, string> users = new Dictionary<string, string>();
		static readonly Queue<TwitchChatter.TwitchChatMessage> chat = new Queue<TwitchChatter.TwitchChatMessage>();

		static TwitchService()
		{
			EngineLoop.WorldReset += () => { users.Clear(); chat.Clear(); };
		}

		/// <summary>The service accepts this token as the given user's.</summary>
		public static void AcceptToken(string token, string userName)
		{
			users[token] = userName;
		}

		/// <summary>A chat line, handed to the game on the next Twitch update while it is ONLINE (dropped otherwise).</summary>
		public static void Chat(string userName, string text, bool isSubscriber = false)
		{
			chat.Enqueue(new TwitchChatter.TwitchChatMessage { userName = userName, chatMessagePlainText = text, isSubscriber = isSubscriber });
		}

		internal static string UserOf(string token)
		{
			string user;
			return token != null && users.TryGetValue(token, out user) ? user : null;
		}

		internal static bool Revoke(string token)
		{
			return token != null && users.Remove(token);
		}

		internal static TwitchChatter.TwitchChatMessage NextChat()
		{
			return chat.Count > 0 ? chat.Dequeue() : null;
		}
	}
}
