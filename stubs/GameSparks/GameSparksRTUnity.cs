// Stand-in for GameSparksRTUnity (GameSparks real-time SDK, Unity component): one player's connection to
// the real-time session of a found match, in-process. Rule: Configure takes the match's host, port and
// accessToken (each player's token names the match and the player's peer id); Connect joins the session
// (Backend.RTSession) when they match the backend's settings, then on a later frame calls onPlayerConnect
// for every connected peer (itself included) and onReady(true); the peers already there get
// onPlayerConnect for the newcomer. SendData/SendBytes go to the listed peers (0 = the match's server,
// Backend's RTServer), or with no targets to every other connected peer, on a later frame.
// Instance is the game's own connection, made on first use; other players' connections are further
// components Configured with their own tokens.
using System;
using GameSparks;
using GameSparks.Api.Responses;
using GameSparks.RT;
using UnityEngine;

public class GameSparksRTUnity : MonoBehaviour
{
	static GameSparksRTUnity instance;

	public static GameSparksRTUnity Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("GameSparksRTUnity");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<GameSparksRTUnity>();
			}
			return instance;
		}
	}

	FindMatchResponse match;
	internal Action<int> onPlayerConnect, onPlayerDisconnect;
	internal Action<bool> onReady;
	internal Action<RTPacket> onPacket;
	internal Backend.RTSession session;
	internal int peerId;

	public void Configure(FindMatchResponse match, Action<int> onPlayerConnect, Action<int> onPlayerDisconnect,
		Action<bool> onReady, Action<RTPacket> onPacket)
	{
		this.match = match;
		this.onPlayerConnect = onPlayerConnect;
		this.onPlayerDisconnect = onPlayerDisconnect;
		this.onReady = onReady;
		this.onPacket = onPacket;
	}

	public void Connect()
	{
		Disconnect();
		if (match != null)
			Backend.RTConnect(this, match.Host, match.Port, match.AccessToken);
	}

	public void Disconnect()
	{
		if (session != null)
			session.Leave(this);
	}

	public void SendData(int opCode, global::GameSparksRT.DeliveryIntent intent, RTData data, params int[] targets)
	{
		if (session != null)
			session.Route(peerId, opCode, data.Copy(), null, targets);
	}

	public void SendData(int opCode, GameSparks.RT.GameSparksRT.DeliveryIntent intent, RTData data, params int[] targets)
	{
		if (session != null)
			session.Route(peerId, opCode, data.Copy(), null, targets);
	}

	public void SendBytes(int opCode, global::GameSparksRT.DeliveryIntent intent, ArraySegment<byte> data, params int[] targets)
	{
		if (session == null)
			return;
		byte[] bytes = new byte[data.Count];
		Array.Copy(data.Array, data.Offset, bytes, 0, data.Count);
		session.Route(peerId, opCode, null, bytes, targets);
	}

	void OnDestroy()
	{
		Disconnect();
	}
}
