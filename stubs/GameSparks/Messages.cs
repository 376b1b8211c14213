// Stand-in for GameSparks.Api.Messages (GameSparks client SDK): messages the backend pushes to a player.
// For the game's own session each is raised through its class's static Listener from the frame loop;
// for other sessions it is kept in Backend.Client.Received. A world reset drops every Listener.
using System;
using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Api.Messages
{
	public abstract class GSMessage
	{
		internal abstract void Raise();
	}

	public abstract class GSMessage<T> : GSMessage where T : GSMessage<T>
	{
		public static event Action<T> Listener;

		static GSMessage()
		{
			EngineLoop.WorldReset += () => Listener = null;
		}

		internal override void Raise()
		{
			Action<T> listener = Listener;
			if (listener != null)
				listener((T)this);
		}
	}

	// A challenge as the backend reports it (the Challenge* messages and ListChallengeResponse).
	public class GSChallengeData
	{
		internal GSChallengeData(GSData d)
		{
			ShortCode = d.GetString("shortCode");
			ChallengeId = d.GetString("challengeId");
			Challenger = new _PlayerDetail(d.GetGSData("challenger"));
			Challenged = d.GetGSDataList("challenged").ConvertAll(p => new _PlayerDetail(p));
		}

		public string ShortCode { get; private set; }
		public string ChallengeId { get; private set; }
		public _PlayerDetail Challenger { get; private set; }
		public List<_PlayerDetail> Challenged { get; private set; }

		public class _PlayerDetail
		{
			internal _PlayerDetail(GSData d)
			{
				Id = d.GetString("id");
				Name = d.GetString("name");
			}

			public string Id { get; private set; }
			public string Name { get; private set; }
		}
	}

	public abstract class GSChallengeMessage<T> : GSMessage<T> where T : GSChallengeMessage<T>
	{
		public _Challenge Challenge { get; internal set; }

		public class _Challenge : GSChallengeData
		{
			internal _Challenge(GSData d) : base(d) { }
		}
	}

	public class ChallengeIssuedMessage : GSChallengeMessage<ChallengeIssuedMessage> { }
	public class ChallengeWaitingMessage : GSChallengeMessage<ChallengeWaitingMessage> { }
	public class ChallengeExpiredMessage : GSChallengeMessage<ChallengeExpiredMessage> { }
	public class ChallengeAcceptedMessage : GSChallengeMessage<ChallengeAcceptedMessage> { }
	public class ChallengeStartedMessage : GSChallengeMessage<ChallengeStartedMessage> { }
	public class ChallengeWithdrawnMessage : GSChallengeMessage<ChallengeWithdrawnMessage> { }

	public class ChallengeDeclinedMessage : GSChallengeMessage<ChallengeDeclinedMessage>
	{
		public string Message { get; internal set; }
	}

	public class TeamChatMessage : GSMessage<TeamChatMessage>
	{
		public string Message { get; internal set; }
		public string FromId { get; internal set; }
	}

	public class ScriptMessage : GSMessage<ScriptMessage>
	{
		public string ExtCode { get; internal set; }
		public GSData Data { get; internal set; }
	}
}
