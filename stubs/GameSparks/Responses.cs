// Stand-in for GameSparks.Api.Responses (GameSparks client SDK): typed views over the backend's answer
// (a GSData body: "error" when it failed, "scriptData", and the fields each response reads).
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class GSTypedResponse
	{
		protected GSData body = new GSData();

		internal void Load(GSData data)
		{
			body = data;
		}

		public bool HasErrors { get { return body.ContainsKey("error"); } }
		public GSData Errors { get { return body.GetGSData("error"); } }
		public GSData ScriptData { get { return body.GetGSData("scriptData"); } }
		public string JSONString { get { return body.JSON; } }

		// Each list element of body[key] made into a T.
		internal static GSEnumerable<T> Items<T>(GSData data, string key, System.Func<GSData, T> make)
		{
			List<GSData> list = data.GetGSDataList(key);
			return list == null ? null : new GSEnumerable<T>(list.ConvertAll(d => make(d)));
		}
	}

	public class LogEventResponse : GSTypedResponse { }
	public class WithdrawChallengeResponse : GSTypedResponse { }
	public class DeclineChallengeResponse : GSTypedResponse { }
	public class SendTeamChatMessageResponse : GSTypedResponse { }

	public class AuthenticationResponse : GSTypedResponse
	{
		public string UserId { get { return body.GetString("userId"); } }
		public string DisplayName { get { return body.GetString("displayName"); } }
	}

	public class ListChallengeResponse : GSTypedResponse
	{
		public GSEnumerable<_Challenge> ChallengeInstances
		{
			get { return Items(body, "challengeInstances", d => new _Challenge(d)); }
		}

		public class _Challenge : GSChallengeData
		{
			internal _Challenge(GSData d) : base(d) { }
		}
	}

	public class GetTeamResponse : GSTypedResponse
	{
		public GSEnumerable<_Team> Teams
		{
			get { return Items(body, "teams", d => new _Team(d)); }
		}

		public class _Team
		{
			internal _Team(GSData d)
			{
				Members = Items(d, "members", m => new _Player(m));
			}

			public GSEnumerable<_Player> Members { get; private set; }

			public class _Player
			{
				internal _Player(GSData d)
				{
					Id = d.GetString("id");
					DisplayName = d.GetString("displayName");
				}

				public string Id { get; private set; }
				public string DisplayName { get; private set; }
			}
		}
	}

	// The match the real-time session joins: host, port and accessToken (RemoteCtrl packs them itself).
	public class FindMatchResponse : GSTypedResponse
	{
		public FindMatchResponse(GSData data)
		{
			body = data;
		}

		public string Host { get { return body.GetString("host"); } }
		public int? Port { get { return body.GetInt("port"); } }
		public string AccessToken { get { return body.GetString("accessToken"); } }
	}
}
