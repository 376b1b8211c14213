// Stand-in for WelneBex.Twitch (the game's Twitch chat library): the streamer's session with the
// Twitch service stand-in (TwitchService). TryLogin/RevokeAccessToken answer on a later frame,
// never inside the call; chat lines put into TwitchService reach OnChatRecieved from Update while
// ONLINE. A saved token is tried at Start. The twitchInteraction field is in Twitch.Interaction.cs(.pending).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelneBex
{
	public partial class Twitch : MonoBehaviour
	{
		public enum TwitchState { OFFLINE, INITIALIZING, ONLINE }

		public static Twitch instance;
		public static event Action<TwitchChatter.TwitchChatMessage> OnChatRecieved;

		public TwitchAccountDetails accountDetails;
		[NonSerialized] public TwitchState state = TwitchState.OFFLINE;

		readonly List<KeyValuePair<int, Action>> replies = new List<KeyValuePair<int, Action>>();

		static Twitch()
		{
			EngineLoop.WorldReset += () => OnChatRecieved = null;
		}

		void Awake()
		{
			if (instance != null && instance != this)
			{
				Destroy(gameObject);
				return;
			}
			instance = this;
			DontDestroyOnLoad(gameObject);
			if (accountDetails == null) accountDetails = ScriptableObject.CreateInstance<TwitchAccountDetails>();
		}

		void Start()
		{
			if (!string.IsNullOrEmpty(accountDetails.oAuth)) TryLogin(m => Debug.Log("Twitch: " + m));
		}

		/// <summary>"login" (state ONLINE, userName set), "needToken" or "tokenError" (state OFFLINE).</summary>
		public void TryLogin(Action<string> callback)
		{
			state = TwitchState.INITIALIZING;
			Later(() =>
			{
				string token = accountDetails.oAuth;
				string user = TwitchService.UserOf(token);
				state = user != null ? TwitchState.ONLINE : TwitchState.OFFLINE;
				if (user != null) accountDetails.userName = user;
				callback(string.IsNullOrEmpty(token) ? "needToken" : user != null ? "login" : "tokenError");
			});
		}

		/// <summary>"logout" after the service revokes the held token (it is forgotten); "error" when the service does not know it.</summary>
		public void RevokeAccessToken(Action<string> callback)
		{
			Later(() =>
			{
				if (!TwitchService.Revoke(accountDetails.oAuth))
				{
					callback("error");
					return;
				}
				accountDetails.oAuth = string.Empty;
				state = TwitchState.OFFLINE;
				callback("logout");
			});
		}

		void Later(Action reply)
		{
			replies.Add(new KeyValuePair<int, Action>(EngineLoop.FrameCount, reply));
		}

		void Update()
		{
			foreach (KeyValuePair<int, Action> r in replies.ToArray())
			{
				if (r.Key >= EngineLoop.FrameCount) continue;
				replies.Remove(r);
				r.Value();
			}
			TwitchChatter.TwitchChatMessage m;
			while ((m = TwitchService.NextChat()) != null)
			{
				if (state != TwitchState.ONLINE) continue;
				if (OnChatRecieved != null) OnChatRecieved(m);
			}
		}

		void OnDestroy()
		{
			if (instance == this) instance = null;
		}
	}

	public static class TwitchChatter
	{
		public class TwitchChatMessage
		{
			public string userName;
			public string chatMessagePlainText;
			public bool isSubscriber;
		}
	}
}
