/*
 * Checks the game's online data code, rating parsing, structured message encoding, message tables
 * and the rating test screen, against the backend run inside EngineLoop. Requests sent plainly act
 * as the game's own player, and Backend.Client.Act sends them as a second player. Replies arrive
 * through callbacks on later frames, so Wait, FindMatch and Match send a request and then step the
 * loop until a reply or message arrives or a second passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GameSparks;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.RT;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's online data code (ELORating, StructuredData, NetworkDefs, the TestElo screen) against the
// GameSparks stand-in.
public class BackendTests
{
	static BackendTests()
	{
		// The message and attribute tables are filled once for the class; the tests read them
		// only.
		NetworkDefs.Init();
	}

	public BackendTests()
	{
		// xUnit builds an instance for each test, so EngineLoop is reset before every test.
		EngineLoop.Reset();
	}

	/// <summary>
	/// T is a class so that null means no reply yet. The callback stores the reply, and the loop
	/// runs until it is set.
	/// </summary>
	static T Wait<T>(Action<Action<T>> send) where T : class
	{
		T got = null;
		send(r => got = r);
		Assert.True(EngineLoop.RunUntil(() => got != null, 1f));
		return got;
	}

	static LogEventResponse FindMatch(Backend.Client client, string type)
	{
		LogEventResponse got = null;
		client.Act(() => new LogEventRequest().SetEventKey("FindMatch").SetEventAttribute("MatchType", type).Send(r => got = r));
		Assert.True(EngineLoop.RunUntil(() => got != null, 1f));
		return got;
	}

	// The game (ann) and bob sign in and queue for a match; returns ann's MatchFound data and bob's.
	static GSData[] Match(string type, out string annId, out Backend.Client bob)
	{
		GSData found = null;
		// The listener keeps the data of the last MatchFound message and ignores other script
		// messages.
		ScriptMessage.Listener += m => found = m.ExtCode == "MatchFound" ? m.Data : found;
		annId = Wait<AuthenticationResponse>(cb => new AuthenticationRequest().SetUserName("ann").SetPassword("a").Send(cb)).UserId;
		Backend.Client b = bob = Backend.NewClient();
		b.Act(() => new AuthenticationRequest().SetUserName("bob").SetPassword("b").Send(r => { }));
		// The first player to queue is told Pending; the match forms once bob queues too, and
		// bob's first received message carries his MatchFound data.
		Assert.Equal("Pending", FindMatch(Backend.Game, type).ScriptData.GetString("Status"));
		FindMatch(b, type);
		Assert.True(EngineLoop.RunUntil(() => found != null && b.Received.Count > 0, 1f));
		return new[] { found, ((ScriptMessage)b.Received[0]).Data };
	}

	[Fact]
	public void RankedWinChangesOnlyTheRankedSlotsTheGameParses()
	{
		string annId;
		Backend.Client bob;
		GSData found = Match("Ranked1vs1", out annId, out bob)[0];
		// Ann's team is read from the teams list at the position of her id in the players list.
		int annTeam = found.GetIntList("teams")[found.GetStringList("players").IndexOf(annId)];
		Wait<LogEventResponse>(cb => new LogEventRequest().SetEventKey("UpdateRating").SetEventAttribute("ModifierWinner", "1")
			.SetEventAttribute("ModifierLoser", "1").SetEventAttribute("ModifierDraw", "1")
			.SetEventAttribute("MatchID", found.GetString("matchID")).SetEventAttribute("Winner", annTeam).Send(cb));
		GSData ratings = Wait<LogEventResponse>(cb => new LogEventRequest().SetEventKey("GetRatings").SetEventAttribute("PlayerID", annId).Send(cb))
			.ScriptData.GetGSData("Ratings");

		ELORating elo = new ELORating();
		elo.Parse(ratings);
		// Of the four rating slots, only index 2 moves, from 800 to 816 after the ranked win.
		Assert.Equal(new[] { 800f, 800f, 816f, 800f }, elo.rating);
		// Parsing data with one key changes only that slot, here index 1 to 905.5. Parsing null
		// leaves every slot as it was.
		elo.Parse(new GSData(new Dictionary<string, object> { { "Rating_Unranked2vs2", 905.5 } }));
		elo.Parse(null);
		Assert.Equal(new[] { 800f, 905.5f, 816f, 800f }, elo.rating);
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void StructuredDataCrossesTheRealTimeRelayIntact()
	{
		string annId;
		Backend.Client bob;
		GSData[] found = Match("Unranked1vs1", out annId, out bob);
		RTPacket got = null;
		// One real-time link is the game's own and one is bob's, each set up from its own side's
		// MatchFound port, host and token.
		GameSparksRTUnity[] links = { GameSparksRTUnity.Instance, new GameObject("bob").AddComponent<GameSparksRTUnity>() };
		for (int i = 0; i < 2; i++)
		{
			GSRequestData match = new GSRequestData().AddNumber("port", found[i].GetDouble("port").Value)
				.AddString("host", found[i].GetString("host")).AddString("accessToken", found[i].GetString("token"));
			// The last callback stores the packet that arrives on either link.
			links[i].Configure(new FindMatchResponse(match), p => { }, p => { }, r => { }, p => got = p);
			links[i].Connect();
		}
		EngineLoop.Run(2);

		StructuredData obj = new StructuredData(NetworkDefs.MESSAGE_OBJECT_UPDATE_DATA);
		obj.SetString(NetworkDefs.OBJECT_NETWORK_ID, "Barbarian_1");
		obj.SetVector3(NetworkDefs.OBJECT_POS, new Vector3(1.5f, -2f, 0f));
		obj.SetQuaternion(NetworkDefs.OBJECT_ORI, new Quaternion(0f, 0f, 0.6f, 0.8f));
		obj.SetInt(NetworkDefs.CHARACTER_STATE, 3);
		StructuredData update = new StructuredData(NetworkDefs.MESSAGE_OBJECT_UPDATE);
		update.SetInt(NetworkDefs.UPDATE_OWNER_ID, 1);
		update.SetFloat(NetworkDefs.UPDATE_REMOTE_TIME, 12.25f);
		update.SetDouble(NetworkDefs.REMOTE_SERVER_TIME, 1234.5);
		update.SetArray(NetworkDefs.UPDATE_OBJECTS, new List<StructuredData> { obj });
		MemoryStream ms = new MemoryStream();
		update.Serialize(ms);
		// The update holds a nested object array and is sent unreliably from ann's link. The
		// packet is then decoded from its stream, and its length must match the bytes sent.
		links[0].SendBytes((int)NetworkDefs.MESSAGE_OBJECT_UPDATE, GameSparksRT.DeliveryIntent.UNRELIABLE, new ArraySegment<byte>(ms.ToArray()));
		Assert.True(EngineLoop.RunUntil(() => got != null, 1f));

		StructuredData back = new StructuredData(got.Stream);
		Assert.Equal((int)ms.Length, got.StreamLength);
		Assert.Equal(NetworkDefs.MESSAGE_OBJECT_UPDATE, back.type);
		Assert.Equal(1, back.GetInt(NetworkDefs.UPDATE_OWNER_ID));
		Assert.Equal(12.25f, back.GetFloat(NetworkDefs.UPDATE_REMOTE_TIME));
		Assert.Equal(1234.5, back.GetDouble(NetworkDefs.REMOTE_SERVER_TIME));
		StructuredData o = back.GetArray(NetworkDefs.UPDATE_OBJECTS)[0];
		Assert.Equal("Barbarian_1", o.GetString(NetworkDefs.OBJECT_NETWORK_ID));
		Assert.Equal(new Vector3(1.5f, -2f, 0f), o.GetVector3(NetworkDefs.OBJECT_POS));
		Assert.Equal(0.8f, o.GetQuaternion(NetworkDefs.OBJECT_ORI).w);
		Assert.Equal(3, o.GetInt(NetworkDefs.CHARACTER_STATE));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}

	[Fact]
	public void NetworkDefsNamesMessagesAndFixesTheServerOpcodes()
	{
		Assert.Equal("event", NetworkDefs.GetMessageName(NetworkDefs.MESSAGE_EVENT));
		Assert.Equal("streamer_message", NetworkDefs.GetMessageName(NetworkDefs.MESSAGE_STREAMER_EVENT));
		// The server opcodes must keep these exact values.
		Assert.Equal(new uint[] { 512, 513, 528, 529 }, new[] { NetworkDefs.MESSAGE_SERVER_LATENCY,
			NetworkDefs.MESSAGE_SERVER_CLIENT_READY, NetworkDefs.MESSAGE_SERVER_START_COUNTDOWN_READY, NetworkDefs.MESSAGE_SERVER_LOG });
		Assert.Equal(NetworkDefs.AttrType.ARRAY_DATA, NetworkDefs.gAttrDecls[NetworkDefs.UPDATE_OBJECTS].type);
		Assert.True(NetworkDefs.gMessageDecls[NetworkDefs.MESSAGE_EVENT].attrs.ContainsKey(NetworkDefs.MESSAGE_ID));
	}

	[Fact]
	public void TestEloScreenShowsEachPlayersRatingAndItsChangeAfterAMatch()
	{
		List<string> ids = new List<string>();
		foreach (string name in new[] { "p1", "p2" })
		{
			Backend.Client c = Backend.NewClient();
			// Each player signs in through a client of its own so the two ids differ.
			ids.Add(Wait<AuthenticationResponse>(cb => c.Act(() => new AuthenticationRequest().SetUserName(name).SetPassword("x").Send(cb))).UserId);
		}
		TestElo screen = null;
		List<Text> shown = new List<Text>();
		// Every field of the screen is set inside the one deferred call, including for each player
		// row an id field, a team dropdown set to its index and a rating text.
		EngineLoop.Deferred(() =>
		{
			screen = new GameObject("TestElo").AddComponent<TestElo>();
			screen.matchType = new GameObject("MatchType").AddComponent<Dropdown>();
			screen.matchType.value = 2;
			screen.winner = new GameObject("Winner").AddComponent<Dropdown>();
			screen.players = new List<GameObject>();
			for (int i = 0; i < 2; i++)
			{
				GameObject player = new GameObject("Player" + i);
				new GameObject("Id").AddComponent<InputField>().transform.SetParent(player.transform);
				player.GetComponentInChildren<InputField>().text = ids[i];
				new GameObject("Team").AddComponent<Dropdown>().transform.SetParent(player.transform);
				player.GetComponentInChildren<Dropdown>().value = i;
				shown.Add(new GameObject("Rating").AddComponent<Text>());
				shown[i].transform.SetParent(player.transform);
				screen.players.Add(player);
			}
		});
		// Before any match, both rows show 800 with 800 in brackets.
		Assert.True(EngineLoop.RunUntil(() => shown.TrueForAll(t => t.text == "Rating: 800 (800)"), 1f));

		screen.PlayGame();
		// With the winner dropdown left at 0, the team-0 player must rise 16 to 816 and the other
		// fall 16 to 784.
		Assert.True(EngineLoop.RunUntil(() => shown[0].text == "Rating: 816 (16)" && shown[1].text == "Rating: 784 (-16)", 1f));
		Assert.Equal(0, EngineLoop.ExceptionCount);
	}
}
