// Stand-in for the game's online backend behind the GameSparks client API (extra: not part of the SDK).
// A plain in-process server kept in memory, answering from its state:
// - Clients: Backend.Game is the game's own session; NewClient() makes a session for another player, whose
//   requests are sent inside client.Act(...) and whose pushed messages land in client.Received.
// - Requests are handled on a later frame (EngineLoop.AfterUpdate), then their callback runs; pushed
//   messages are delivered on the frame after they are made. A world reset empties everything and puts the
//   settings back to their defaults.
// - Sign-in: SteamConnect asks the Steam stand-in whose session ticket it is (SteamStandIn.TicketOwner);
//   the player is made on first sign-in (user name = Steam id, display name = the persona name when the
//   owner is Steam's signed-in user, else the Steam id). Authentication makes the user on first sign-in
//   with that password, and then wants the same password.
// - Parties are teams "<leaderId>.party" (up to 4). Invites are challenges "InviteQuickParty" that expire
//   after ChallengeExpiry seconds. Joining a party sends team chat UPDATE_PARTY, leaving or being removed
//   REMOVE_FROM_PARTY:<id>. Team chat reaches every member, the sender too.
// - FindMatch queues the player's party (or the player) for a MatchType; two teams are made from waiting
//   groups with the same FunMode whose average ratings differ by no more than both groups' windows
//   (EloWindowStart + EloWindowGrowth x seconds waited). MatchFound goes to every player with the same
//   data except "token", which names the match and that player's peer id (1..n, team 1 first).
// - UpdateRating: standard Elo on the team averages (K = EloK x the Modifier* attribute of the side's
//   result). With "Teams" {Team1,Team2: [{playerID}]} and "MatchType", Winner 0/1 is Team1/Team2; else the
//   match "MatchID" is rated once, Winner being the team number (1/2); other values are a draw. Custom and
//   local matches are not rated.
// - Each match's RTSession relays the real-time packets of its peers; peer 0 is the match's server
//   (RTServer.cs), whose ready waits end after ReadyTimeout seconds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GameSparks.Api.Messages;
using GameSparks.Core;
using GameSparks.RT;
using Steamworks;
using UnityEngine;

namespace GameSparks
{
	public static partial class Backend
	{
		public static int VersionMajor, VersionMinor, VersionBuild;
		public static bool OnlineEnabled, CrossplayEnabled;
		public static string RTHost;
		public static int RTPort, ArenaCount;
		public static float DefaultRating, EloK, RetryTime, ChallengeExpiry, EloWindowStart, EloWindowGrowth, ReadyTimeout;

		static readonly string[] RatedTypes = { "Unranked1vs1", "Unranked2vs2", "Ranked1vs1", "Ranked2vs2" };
		const string InviteCode = "InviteQuickParty", Issued = "ISSUED";
		const int MaxParty = 4;

		public sealed class Player
		{
			public string Id, UserName, DisplayName, Password, ExternalId, Character = "";
			public int[] Version;
			public readonly Dictionary<string, float> Ratings = new Dictionary<string, float>();
			public readonly List<Player> Friends = new List<Player>();

			public float Rating(string matchType)
			{
				float r;
				return Ratings.TryGetValue(matchType, out r) ? r : DefaultRating;
			}

			public bool Online { get { return clients.Exists(c => c.Player == this); } }
		}

		public sealed class Client
		{
			public Player Player { get; internal set; }
			public readonly List<GSMessage> Received = new List<GSMessage>();

			// Requests sent inside `sends` (and inside their callbacks) are this client's.
			public void Act(Action sends)
			{
				Client previous = acting;
				acting = this;
				try
				{
					sends();
				}
				finally
				{
					acting = previous;
				}
			}
		}

		// The real-time session of one match: a relay between its peers. Packets addressed to peer 0 go to
		// the match's server (RTServer).
		public sealed class RTSession
		{
			internal readonly Dictionary<int, GameSparksRTUnity> peers = new Dictionary<int, GameSparksRTUnity>();
			internal readonly RTServer server;

			internal RTSession(int size)
			{
				server = new RTServer(this, size);
			}

			internal void Join(GameSparksRTUnity c, int peer)
			{
				GameSparksRTUnity old;
				if (peers.TryGetValue(peer, out old) && old != c)
					Leave(old);
				c.session = this;
				c.peerId = peer;
				peers[peer] = c;
				foreach (KeyValuePair<int, GameSparksRTUnity> kv in peers)
				{
					if (kv.Value != c)
						Call(kv.Value, kv.Value.onPlayerConnect, peer);
					Call(c, c.onPlayerConnect, kv.Key);
				}
				Call(c, c.onReady, true);
			}

			internal void Leave(GameSparksRTUnity c)
			{
				peers.Remove(c.peerId);
				c.session = null;
				foreach (GameSparksRTUnity other in peers.Values)
					Call(other, other.onPlayerDisconnect, c.peerId);
			}

			internal void Route(int sender, int opCode, RTData data, byte[] bytes, int[] targets)
			{
				if (targets == null || targets.Length == 0)
					targets = peers.Keys.Where(k => k != sender).ToArray();
				foreach (int t in targets)
				{
					RTPacket p = new RTPacket { OpCode = opCode, Sender = sender, Data = data == null ? null : data.Copy() };
					if (bytes != null)
					{
						p.Stream = new MemoryStream(bytes, false);
						p.StreamLength = bytes.Length;
					}
					GameSparksRTUnity c;
					if (t == 0)
						Later(() => server.Receive(p));
					else if (peers.TryGetValue(t, out c))
						Call(c, c.onPacket, p);
				}
			}

			void Call<T>(GameSparksRTUnity c, Action<T> callback, T arg)
			{
				Later(() =>
				{
					if (c.session == this && callback != null)
						callback(arg);
				});
			}
		}

		sealed class Party
		{
			public string Leader;
			public readonly List<Player> Members = new List<Player>();
			public string TeamId { get { return Leader + ".party"; } }
		}

		sealed class Challenge
		{
			public string Id, State = Issued;
			public Player Challenger, Challenged;
			public float Expires;
		}

		sealed class Queued
		{
			public List<Player> Players;
			public string Type;
			public int Fun;
			public float Since, Rating;
		}

		sealed class Match
		{
			public string Id, Type;
			public List<Player> Players;
			public List<int> Teams;
			public bool Rated;
			public RTSession Session;
		}

		static readonly List<Client> clients = new List<Client>();
		static readonly List<Player> players = new List<Player>();
		static readonly List<Party> parties = new List<Party>();
		static readonly List<Challenge> challenges = new List<Challenge>();
		static readonly List<Queued> queue = new List<Queued>();
		static readonly List<float> waits = new List<float>();
		static readonly Dictionary<string, Match> matches = new Dictionary<string, Match>();
		static readonly Dictionary<string, KeyValuePair<RTSession, int>> tokens = new Dictionary<string, KeyValuePair<RTSession, int>>();
		static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
		static Client acting;
		static int nextId;
		static System.Random random;

		public static Client Game { get; private set; }

		static Backend()
		{
			Reset();
			EngineLoop.AfterUpdate += Tick;
			EngineLoop.WorldReset += Reset;
		}

		static void Reset()
		{
			VersionMajor = VersionMinor = VersionBuild = 0;
			OnlineEnabled = CrossplayEnabled = true;
			RTHost = "localhost";
			RTPort = 5000;
			ArenaCount = 4;
			DefaultRating = 800f;
			EloK = 32f;
			RetryTime = 10f;
			ChallengeExpiry = 60f;
			EloWindowStart = 100f;
			EloWindowGrowth = 10f;
			ReadyTimeout = 30f;
			clients.Clear();
			players.Clear();
			parties.Clear();
			challenges.Clear();
			queue.Clear();
			waits.Clear();
			matches.Clear();
			tokens.Clear();
			later.Clear();
			acting = null;
			nextId = 0;
			random = new System.Random(1);
			Game = NewClient();
		}

		// ------------------------------------------------------------ extra API for the host and tests

		public static Client NewClient()
		{
			Client c = new Client();
			clients.Add(c);
			return c;
		}

		public static void MakeFriends(Player a, Player b)
		{
			if (!a.Friends.Contains(b))
			{
				a.Friends.Add(b);
				b.Friends.Add(a);
			}
		}

		// ------------------------------------------------------------ plumbing

		static float Now { get { return Time.realtimeSinceStartup; } }

		static string NewId()
		{
			return (++nextId).ToString("x24");
		}

		static void Later(Action a)
		{
			later.Add(new KeyValuePair<int, Action>(EngineLoop.FrameCount, a));
		}

		static void Tick()
		{
			int frame = EngineLoop.FrameCount;
			List<KeyValuePair<int, Action>> due = later.FindAll(x => x.Key < frame);
			later.RemoveAll(x => x.Key < frame);
			foreach (KeyValuePair<int, Action> x in due)
			{
				try
				{
					x.Value();
				}
				catch (Exception e)
				{
					EngineLoop.ReportException(e);
				}
			}
			foreach (Challenge ch in challenges)
			{
				if (ch.State == Issued && Now >= ch.Expires)
				{
					ch.State = "EXPIRED";
					Push(ch.Challenger, MakeChallenge<ChallengeExpiredMessage>(ch));
					Push(ch.Challenged, MakeChallenge<ChallengeExpiredMessage>(ch));
				}
			}
			foreach (Match m in matches.Values)
				if (m.Session != null)
					m.Session.server.Tick();
			Matchmake();
		}

		internal static void Send(string type, GSData attributes, Action<GSData> reply)
		{
			Client c = acting ?? Game;
			Later(() =>
			{
				GSData body = Handle(c, type, attributes);
				c.Act(() => reply(body));
			});
		}

		static void Push(Player p, GSMessage m)
		{
			foreach (Client c in clients)
			{
				if (c.Player != p)
					continue;
				Client to = c;
				Later(() =>
				{
					if (to == Game)
						m.Raise();
					else
						to.Received.Add(m);
				});
			}
		}

		internal static void RTConnect(GameSparksRTUnity c, string host, int? port, string token)
		{
			KeyValuePair<RTSession, int> t;
			if (host == RTHost && port == RTPort && token != null && tokens.TryGetValue(token, out t))
				t.Key.Join(c, t.Value);
			else
				Debug.LogWarning("GameSparksRTUnity: no real-time session at " + host + ":" + port);
		}

		static GSData Error(string text)
		{
			return new GSData().Put("error", new GSData().Put("error", text));
		}

		static GSData Reply(GSData scriptData)
		{
			return new GSData().Put("scriptData", scriptData);
		}

		static GSData Status(string status)
		{
			return Reply(new GSData().Put("Status", status));
		}

		static GSData Ratings(Player p)
		{
			GSData d = new GSData();
			foreach (string t in RatedTypes)
				d.Put("Rating_" + t, p.Rating(t));
			return d;
		}

		static Party PartyOf(Player p)
		{
			return parties.Find(x => x.Members.Contains(p));
		}

		static Player ById(string id)
		{
			return players.Find(p => p.Id == id);
		}

		static Player AddPlayer(string userName, string displayName, string password, string externalId)
		{
			Player p = new Player { Id = NewId(), UserName = userName, DisplayName = displayName, Password = password, ExternalId = externalId };
			players.Add(p);
			return p;
		}

		// ------------------------------------------------------------ requests

		static GSData Handle(Client c, string type, GSData a)
		{
			if (type == "SteamConnect")
			{
				ulong owner = SteamStandIn.TicketOwner(a.GetString("sessionTicket"));
				if (owner == 0)
					return Error("INVALID_TICKET");
				string steamId = owner.ToString(CultureInfo.InvariantCulture);
				string persona = owner == SteamStandIn.SteamId ? SteamStandIn.PersonaName : steamId;
				Player p = players.Find(x => x.ExternalId == steamId) ?? AddPlayer(steamId, persona, null, steamId);
				// Only syncDisplayName is read from SteamConnect's flags. GameSparks'
				// doNotLinkToCurrentPlayer, doNotCreateNewPlayer, errorOnSwitch and
				// switchIfPossible have no effect in this stub.
				if (a.GetBoolean("syncDisplayName") == true)
					p.DisplayName = persona;
				return SignIn(c, p);
			}
			if (type == "Authentication")
			{
				string user = a.GetString("userName"), password = a.GetString("password");
				if (string.IsNullOrEmpty(user))
					return Error("UNRECOGNISED");
				// GameSparks' own AuthenticationRequest answers an unknown user name with
				// UNRECOGNISED and leaves creating accounts to RegistrationRequest. Here an
				// unknown name is registered with the given password.
				Player p = players.Find(x => x.UserName == user && x.ExternalId == null) ?? AddPlayer(user, user, password, null);
				return p.Password == password ? SignIn(c, p) : Error("UNRECOGNISED");
			}
			Player me = c.Player;
			if (me == null)
				return Error("NOT_AUTHENTICATED");
			switch (type)
			{
				case "LogEvent":
					return Event(me, a.GetString("eventKey"), a);
				case "ListChallenge":
				{
					// Only the RECEIVED state is asked for: challenges waiting for this player's answer.
					string code = a.GetString("shortCode");
					return new GSData().Put("challengeInstances", challenges
						.FindAll(x => x.Challenged == me && x.State == Issued && (code == null || code == InviteCode))
						.ConvertAll(ChallengeData));
				}
				case "DeclineChallenge":
				{
					Challenge ch = challenges.Find(x => x.Id == a.GetString("challengeInstanceId") && x.Challenged == me && x.State == Issued);
					if (ch == null)
						return Error("UNKNOWN_CHALLENGE");
					ch.State = "DECLINED";
					ChallengeDeclinedMessage m = MakeChallenge<ChallengeDeclinedMessage>(ch);
					m.Message = a.GetString("message");
					Push(ch.Challenger, m);
					return new GSData();
				}
				case "WithdrawChallenge":
				{
					Challenge ch = challenges.Find(x => x.Id == a.GetString("challengeInstanceId") && x.Challenger == me);
					if (ch == null)
						return Error("UNKNOWN_CHALLENGE");
					challenges.Remove(ch);
					if (ch.State == Issued)
						Push(ch.Challenged, MakeChallenge<ChallengeWithdrawnMessage>(ch));
					return new GSData();
				}
				case "SendTeamChatMessage":
				{
					Party party = parties.Find(x => x.TeamId == a.GetString("teamId"));
					if (party == null || !party.Members.Contains(me))
						return Error("NOT_A_MEMBER");
					TeamChat(party, me, a.GetString("message"));
					return new GSData();
				}
				case "GetTeam":
				{
					Party party = parties.Find(x => x.TeamId == a.GetString("teamId"));
					List<GSData> teams = new List<GSData>();
					if (party != null)
						teams.Add(new GSData().Put("members", party.Members.ConvertAll(m => new GSData().Put("id", m.Id).Put("displayName", m.DisplayName))));
					return new GSData().Put("teams", teams);
				}
			}
			return Error("UNKNOWN_REQUEST");
		}

		/// <summary>
		/// The response has no authToken or newPlayer field, both of which GameSparks'
		/// authentication responses include.
		/// </summary>
		static GSData SignIn(Client c, Player p)
		{
			c.Player = p;
			Party party = PartyOf(p);
			GSData version = new GSData().Put("major", VersionMajor).Put("minor", VersionMinor).Put("build", VersionBuild);
			return new GSData().Put("userId", p.Id).Put("displayName", p.DisplayName).Put("scriptData", new GSData()
				.Put("ServerVersion", version)
				.Put("OnlineEnabled", OnlineEnabled)
				.Put("CrossplayEnabled", CrossplayEnabled)
				.Put("PartyLeader", party != null ? party.Leader : "")
				.Put("Ratings", Ratings(p)));
		}

		static GSData Event(Player me, string key, GSData a)
		{
			switch (key)
			{
				case "SetPlayerVersion":
					me.Version = new[] { a.GetInt("major") ?? 0, a.GetInt("minor") ?? 0, a.GetInt("build") ?? 0 };
					return new GSData();
				case "SetStriker":
					me.Character = a.GetString("Character") ?? "";
					return new GSData();
				case "GetFriendList":
					return Reply(new GSData().Put("friends", me.Friends.ConvertAll(f =>
					{
						GSData d = new GSData().Put("id", f.Id).Put("displayName", f.DisplayName).Put("userName", f.UserName)
							.Put("online", f.Online).Put("ratings", Ratings(f)).Put("source", f.ExternalId != null ? "steam" : "gamesparks");
						return f.ExternalId != null ? d.Put("externalId", f.ExternalId) : d;
					})));
				case "GetGSID":
				{
					string id = a.GetString("PlatformID");
					Player p = players.Find(x => id != null && (x.ExternalId == id || x.UserName == id));
					return p == null ? Error("UNKNOWN_PLAYER") : Reply(new GSData().Put("UserID", p.Id));
				}
				case "GetRatings":
				{
					Player p = ById(a.GetString("PlayerID"));
					return p == null ? Error("UNKNOWN_PLAYER") : Reply(new GSData().Put("PlayerID", p.Id).Put("Ratings", Ratings(p)));
				}
				case "InvitePlayerByUsername":
				{
					string name = a.GetString("PlayerUsername");
					Player p = players.Find(x => x.UserName == name);
					if (p == null || p == me)
						return Error("UNKNOWN_PLAYER");
					Challenge ch = new Challenge { Id = NewId(), Challenger = me, Challenged = p, Expires = Now + ChallengeExpiry };
					challenges.Add(ch);
					Push(p, MakeChallenge<ChallengeIssuedMessage>(ch));
					return Reply(new GSData().Put("userDisplayName", p.DisplayName).Put("userId", p.Id).Put("userName", p.UserName));
				}
				case "PartyAccept":
				{
					Challenge ch = challenges.Find(x => x.Id == a.GetString("partyRequestId") && x.Challenged == me && x.State == Issued);
					if (ch == null)
						return Error("UNKNOWN_CHALLENGE");
					Party party = PartyOf(ch.Challenger);
					if (party != null && party.Members.Count >= MaxParty)
						return Error("PARTY_FULL");
					if (party == null)
					{
						party = new Party { Leader = ch.Challenger.Id };
						party.Members.Add(ch.Challenger);
						parties.Add(party);
					}
					if (PartyOf(me) != party)
					{
						Leave(me, me);
						party.Members.Add(me);
					}
					ch.State = "ACCEPTED";
					Push(ch.Challenger, MakeChallenge<ChallengeAcceptedMessage>(ch));
					TeamChat(party, me, "UPDATE_PARTY");
					return new GSData();
				}
				case "ClearParty":
					Leave(me, me);
					return new GSData();
				case "RemovePlayerByID":
				{
					Player p = ById(a.GetString("PlayerID"));
					if (p == null)
						return Error("UNKNOWN_PLAYER");
					Party party = PartyOf(p);
					if (party != null && p != me && party.Leader != me.Id)
						return Error("NOT_LEADER");
					Leave(p, me);
					return new GSData();
				}
				case "ChangePartyLeader":
				case "ForceChangePartyLeader":
				{
					Player p = ById(a.GetString("PlayerID"));
					Party party = PartyOf(me);
					if (p == null || party == null || !party.Members.Contains(p) || (key == "ChangePartyLeader" && party.Leader != me.Id))
						return Error("NOT_ALLOWED");
					party.Leader = p.Id;
					return new GSData();
				}
				case "FindMatch":
					return FindMatch(me, a);
				case "CreateCustomMatch":
				{
					List<string> ids = a.GetStringList("players"), characters = a.GetStringList("characters");
					List<int> teams = a.GetIntList("teams");
					if (ids == null || teams == null || characters == null || ids.Count != teams.Count || ids.Count != characters.Count)
						return Status("BadCustomMatch");
					List<Player> ps = ids.ConvertAll(ById);
					if (ps.Contains(null) || !ps.Contains(me))
						return Status("UnknownPlayer");
					queue.RemoveAll(x => x.Players.Exists(ps.Contains));
					StartMatch("Custom", a.GetInt("funMode") ?? 0, a.GetInt("arena") ?? 0, ps, teams, characters);
					return Status("MatchFound");
				}
				case "WithdrawFromQueue":
				{
					Queued q = queue.Find(x => x.Players.Contains(me));
					if (q != null)
					{
						queue.Remove(q);
						foreach (Player p in q.Players)
							Push(p, new ScriptMessage { ExtCode = "QueueWithdraw", Data = new GSData() });
					}
					return new GSData();
				}
				case "AddLocalMatch":
				{
					Match m = new Match { Id = NewId(), Type = "Local", Players = new List<Player> { me }, Teams = new List<int> { 0 } };
					matches[m.Id] = m;
					return Reply(new GSData().Put("MatchID", m.Id));
				}
				case "UpdateRating":
					return UpdateRating(me, a);
				case "LogLatency":
					return matches.ContainsKey(a.GetString("matchID") ?? "") ? new GSData() : Error("UNKNOWN_MATCH");
			}
			return Error("UNKNOWN_EVENT");
		}

		// ------------------------------------------------------------ parties and challenges

		static void TeamChat(Party party, Player from, string text)
		{
			foreach (Player m in party.Members)
				Push(m, new TeamChatMessage { Message = text, FromId = from.Id });
		}

		static void Leave(Player p, Player by)
		{
			Party party = PartyOf(p);
			if (party == null)
				return;
			TeamChat(party, by, "REMOVE_FROM_PARTY:" + p.Id);
			party.Members.Remove(p);
			if (party.Members.Count < 2)
				parties.Remove(party);
		}

		static GSData Detail(Player p)
		{
			return new GSData().Put("id", p.Id).Put("name", p.DisplayName);
		}

		static GSData ChallengeData(Challenge ch)
		{
			return new GSData().Put("shortCode", InviteCode).Put("challengeId", ch.Id)
				.Put("challenger", Detail(ch.Challenger)).Put("challenged", new List<GSData> { Detail(ch.Challenged) });
		}

		static M MakeChallenge<M>(Challenge ch) where M : GSChallengeMessage<M>, new()
		{
			return new M { Challenge = new GSChallengeMessage<M>._Challenge(ChallengeData(ch)) };
		}

		// ------------------------------------------------------------ matchmaking and ratings

		static int TeamSize(string type)
		{
			return type.EndsWith("2vs2", StringComparison.Ordinal) ? 2 : 1;
		}

		static float Window(Queued q)
		{
			return EloWindowStart + EloWindowGrowth * (Now - q.Since);
		}

		static GSData Pending(Queued q)
		{
			return new GSData().Put("TimeWaiting", Now - q.Since).Put("AvgWaitTime", waits.Count == 0 ? 0f : waits.Average())
				.Put("ELOWindowSize", Window(q));
		}

		static GSData FindMatch(Player me, GSData a)
		{
			string type = a.GetString("MatchType");
			if (Array.IndexOf(RatedTypes, type) < 0)
				return Status("UnknownMatchType");
			Party party = PartyOf(me);
			List<Player> group = party != null ? new List<Player>(party.Members) : new List<Player> { me };
			if (group.Count > TeamSize(type))
				return Status("PartyTooLarge");
			int fun = a.GetInt("FunMode") ?? 0;
			Queued q = queue.Find(x => x.Players.Contains(me));
			if (q == null || q.Type != type || q.Fun != fun)
			{
				queue.RemoveAll(x => x.Players.Exists(group.Contains));
				q = new Queued { Players = group, Type = type, Fun = fun, Since = Now, Rating = group.Average(p => p.Rating(type)) };
				queue.Add(q);
				foreach (Player p in group)
					if (p != me)
						Push(p, new ScriptMessage { ExtCode = "MatchPending", Data = Pending(q) });
				Matchmake();
			}
			if (!queue.Contains(q))
				return Status("MatchFound");
			return Reply(Pending(q).Put("Status", "Pending").Put("RecommendedRetryTime", RetryTime));
		}

		static void Matchmake()
		{
			foreach (Queued anchor in queue.ToArray())
			{
				if (!queue.Contains(anchor))
					continue;
				int size = TeamSize(anchor.Type), n1 = 0, n2 = 0;
				List<Queued> team1 = new List<Queued>(), team2 = new List<Queued>();
				foreach (Queued q in queue)
				{
					if (q.Type != anchor.Type || q.Fun != anchor.Fun || Math.Abs(q.Rating - anchor.Rating) > Math.Min(Window(q), Window(anchor)))
						continue;
					if (n1 + q.Players.Count <= size)
					{
						team1.Add(q);
						n1 += q.Players.Count;
					}
					else if (n2 + q.Players.Count <= size)
					{
						team2.Add(q);
						n2 += q.Players.Count;
					}
					if (n1 == size && n2 == size)
						break;
				}
				if (n1 != size || n2 != size)
					continue;
				List<Player> ps = new List<Player>();
				List<int> teams = new List<int>();
				foreach (Queued q in team1.Concat(team2))
				{
					queue.Remove(q);
					waits.Add(Now - q.Since);
					ps.AddRange(q.Players);
					teams.AddRange(q.Players.Select(p => team1.Contains(q) ? 1 : 2));
				}
				StartMatch(anchor.Type, anchor.Fun, random.Next(ArenaCount), ps, teams, ps.ConvertAll(p => p.Character));
			}
		}

		static void StartMatch(string type, int fun, int arena, List<Player> ps, List<int> teams, List<string> characters)
		{
			Match m = new Match { Id = NewId(), Type = type, Players = ps, Teams = teams, Session = new RTSession(ps.Count) };
			matches[m.Id] = m;
			List<int> numbers = teams.Select((t, i) => teams.Take(i + 1).Count(x => x == t)).ToList();
			GSData data = new GSData()
				.Put("peerIDs", Enumerable.Range(1, ps.Count).ToList())
				.Put("teams", teams)
				.Put("numbersOnTeam", numbers)
				.Put("characters", characters)
				.Put("names", ps.ConvertAll(p => p.DisplayName))
				.Put("players", ps.ConvertAll(p => p.Id))
				.Put("ratings", ps.ConvertAll(Ratings))
				.Put("matchType", type)
				.Put("funMode", fun)
				.Put("matchID", m.Id)
				.Put("port", RTPort)
				.Put("host", RTHost)
				.Put("arenaSelect", arena)
				.Put("arenaSeed", random.Next());
			for (int i = 0; i < ps.Count; i++)
			{
				string token = NewId();
				tokens[token] = new KeyValuePair<RTSession, int>(m.Session, i + 1);
				Push(ps[i], new ScriptMessage { ExtCode = "MatchFound", Data = data.Clone().Put("token", token) });
			}
		}

		static List<Player> Side(List<GSData> team)
		{
			if (team == null)
				return null;
			List<Player> ps = team.ConvertAll(d => ById(d.GetString("playerID")));
			return ps.Contains(null) ? null : ps;
		}

		static GSData UpdateRating(Player me, GSData a)
		{
			int winner = a.GetInt("Winner") ?? -1, result;
			string type;
			List<Player> sideA, sideB;
			GSData teams = a.GetGSData("Teams");
			if (teams != null)
			{
				type = a.GetString("MatchType");
				sideA = Side(teams.GetGSDataList("Team1"));
				sideB = Side(teams.GetGSDataList("Team2"));
				if (sideA == null || sideB == null)
					return Error("UNKNOWN_PLAYER");
				result = winner == 0 ? 1 : winner == 1 ? -1 : 0;
			}
			else
			{
				Match m;
				if (!matches.TryGetValue(a.GetString("MatchID") ?? "", out m) || !m.Players.Contains(me))
					return Error("UNKNOWN_MATCH");
				if (m.Rated)
					return new GSData();
				m.Rated = true;
				type = m.Type;
				sideA = m.Players.Where((p, i) => m.Teams[i] == 1).ToList();
				sideB = m.Players.Where((p, i) => m.Teams[i] == 2).ToList();
				result = winner == 1 ? 1 : winner == 2 ? -1 : 0;
			}
			if (Array.IndexOf(RatedTypes, type) < 0 || sideA.Count == 0 || sideB.Count == 0)
				return new GSData();
			float ratingA = sideA.Average(p => p.Rating(type)), ratingB = sideB.Average(p => p.Rating(type));
			float expectedA = 1f / (1f + (float)Math.Pow(10, (ratingB - ratingA) / 400f));
			Rate(sideA, type, result, expectedA, a);
			Rate(sideB, type, -result, 1f - expectedA, a);
			return new GSData();
		}

		static void Rate(List<Player> side, string type, int result, float expected, GSData a)
		{
			float modifier;
			string text = a.GetString(result > 0 ? "ModifierWinner" : result < 0 ? "ModifierLoser" : "ModifierDraw");
			if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out modifier))
				modifier = 1f;
			foreach (Player p in side)
				p.Ratings[type] = p.Rating(type) + EloK * modifier * ((result + 1) / 2f - expected);
		}
	}
}
