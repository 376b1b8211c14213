// Stand-in for GameSparks.Api.Requests (GameSparks client SDK): each setter stores one attribute and returns
// the request; Send hands a copy of the attributes to the in-process backend (GameSparks.Backend), and the
// callback runs on a later frame with the backend's answer, never inside Send.
using System;
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public abstract class GSTypedRequest<TRequest, TResponse>
		where TRequest : GSTypedRequest<TRequest, TResponse>
		where TResponse : GSTypedResponse, new()
	{
		readonly string type;
		readonly GSData attributes = new GSData();

		protected GSTypedRequest(string type)
		{
			this.type = type;
		}

		protected TRequest Set(string key, object value)
		{
			attributes.Put(key, value);
			return (TRequest)this;
		}

		public void Send(Action<TResponse> callback)
		{
			Backend.Send(type, attributes.Clone(), body =>
			{
				TResponse response = new TResponse();
				response.Load(body);
				if (callback != null)
					callback(response);
			});
		}
	}

	public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
	{
		public LogEventRequest() : base("LogEvent") { }
		public LogEventRequest SetEventKey(string key) { return Set("eventKey", key); }
		public LogEventRequest SetEventAttribute(string key, string value) { return Set(key, value); }
		public LogEventRequest SetEventAttribute(string key, long value) { return Set(key, value); }
		public LogEventRequest SetEventAttribute(string key, GSData value) { return Set(key, value); }
		public LogEventRequest SetEventAttribute(string key, List<string> value) { return Set(key, value); }
		public LogEventRequest SetEventAttribute(string key, List<int> value) { return Set(key, value); }
		public LogEventRequest SetEventAttribute(string key, List<GSData> value) { return Set(key, value); }
	}

	public class SteamConnectRequest : GSTypedRequest<SteamConnectRequest, AuthenticationResponse>
	{
		public SteamConnectRequest() : base("SteamConnect") { }
		public SteamConnectRequest SetSessionTicket(string ticket) { return Set("sessionTicket", ticket); }
		public SteamConnectRequest SetDoNotLinkToCurrentPlayer(bool value) { return Set("doNotLinkToCurrentPlayer", value); }
		public SteamConnectRequest SetErrorOnSwitch(bool value) { return Set("errorOnSwitch", value); }
		public SteamConnectRequest SetSwitchIfPossible(bool value) { return Set("switchIfPossible", value); }
		public SteamConnectRequest SetSyncDisplayName(bool value) { return Set("syncDisplayName", value); }
	}

	public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
	{
		public AuthenticationRequest() : base("Authentication") { }
		public AuthenticationRequest SetUserName(string userName) { return Set("userName", userName); }
		public AuthenticationRequest SetPassword(string password) { return Set("password", password); }
	}

	public class ListChallengeRequest : GSTypedRequest<ListChallengeRequest, ListChallengeResponse>
	{
		public ListChallengeRequest() : base("ListChallenge") { }
		public ListChallengeRequest SetShortCode(string shortCode) { return Set("shortCode", shortCode); }
		public ListChallengeRequest SetState(string state) { return Set("state", state); }
	}

	public class WithdrawChallengeRequest : GSTypedRequest<WithdrawChallengeRequest, WithdrawChallengeResponse>
	{
		public WithdrawChallengeRequest() : base("WithdrawChallenge") { }
		public WithdrawChallengeRequest SetChallengeInstanceId(string id) { return Set("challengeInstanceId", id); }
		public WithdrawChallengeRequest SetMessage(string message) { return Set("message", message); }
	}

	public class DeclineChallengeRequest : GSTypedRequest<DeclineChallengeRequest, DeclineChallengeResponse>
	{
		public DeclineChallengeRequest() : base("DeclineChallenge") { }
		public DeclineChallengeRequest SetChallengeInstanceId(string id) { return Set("challengeInstanceId", id); }
		public DeclineChallengeRequest SetMessage(string message) { return Set("message", message); }
	}

	public class SendTeamChatMessageRequest : GSTypedRequest<SendTeamChatMessageRequest, SendTeamChatMessageResponse>
	{
		public SendTeamChatMessageRequest() : base("SendTeamChatMessage") { }
		public SendTeamChatMessageRequest SetTeamId(string teamId) { return Set("teamId", teamId); }
		public SendTeamChatMessageRequest SetMessage(string message) { return Set("message", message); }
	}

	public class GetTeamRequest : GSTypedRequest<GetTeamRequest, GetTeamResponse>
	{
		public GetTeamRequest() : base("GetTeam") { }
		public GetTeamRequest SetTeamId(string teamId) { return Set("teamId", teamId); }
	}
}
