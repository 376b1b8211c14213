// Stand-in for the game's real-time server (extra: not part of the SDK): peer 0 of a match's session
// (Backend.RTSession). It answers the RTData packets the game's clients send to peer 0, each answer in the
// form RemoteCtrl and RemoteCtrlSE read back, on the backend's clock (ms of Time.realtimeSinceStartup).
// Rules:
// - CLIENT_READY (513) from every peer of the match: CLIENT_READY to each peer; then START_COUNTDOWN_READY
//   (528) from every peer: START_COUNTDOWN_READY to each peer (later ones of either are ignored).
// - READY_FOR_NEXT_ROUND (525, 1: the sender's StageUI.ReadyState): 525 to each peer, 1: how many peers the
//   next round still waits for; at 0 the round starts and readiness starts over.
// - A wait of these three not over ReadyTimeout seconds after it began (the first: with the session; the
//   next round's: at its first ready) ends with READY_TIMEOUT (514) to each peer.
// - SERVER_LATENCY (512) goes back to its sender as it came, followed by SERVER_TIME (524: 1 the server
//   time, 2 the time since the session began).
// - ARENA_EVENT (526: 1 name, 2 first delay, 3 min and 4 max interval, in s) starts that event once per
//   name: when due, 526 to each peer (1 name, 2 its server time, 3 its number from 0, 4 a seed in [0, 1)),
//   the next due after a random interval.
// - PUPSPAWNER_LIST (520: 1 count, then per spawner: id, min and max interval in ms, type count, types)
//   (re)starts each spawner: PUPSPAWNER_PREPARE_SPAWN (521: 1 id, 2 ms to go) to each peer, and when due
//   PUPSPAWNER_SPAWN (522: 1 id, 2 one of its types, 3 the power-up's name, 4 the lowest connected peer,
//   which moves it). PUP_CATCH (523) goes on to the other peers; its spawner then prepares the next one.
// - OBSTACLE_LIST (516: 1 count, then per obstacle: id, destructible, HP, revivable, min and max revive
//   time in ms) (re)registers obstacles at full HP, OBSTACLE_UNREGISTER (527: 1 id) drops one. OBSTACLE_HIT
//   (517: 1 id, 2 weapon, 3 damage, 4 impact, 6 hit id) on a destructible one takes the damage once per hit
//   id (-1: every time) and goes to each peer as 1 id, 2 weapon, 3 damage, 4 headshot (0), 5 HP left,
//   6 hit id; at 0 HP, OBSTACLE_DIE (518: 1 id, 2 impact, 3 hit id), and a revivable one comes back at full
//   HP after a random revive time (OBSTACLE_REVIVE 519: 1 id).
// - SERVER_LOG (529: 1 text) is written to the log.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.RT;
using UnityEngine;

namespace GameSparks
{
	public static partial class Backend
	{
		internal sealed class RTServer
		{
			const int Latency = 512, ClientReady = 513, ReadyTimeoutOp = 514, ObstacleList = 516, ObstacleHit = 517,
				ObstacleDie = 518, ObstacleRevive = 519, PupList = 520, PupPrepare = 521, PupSpawn = 522, PupCatch = 523,
				ServerTime = 524, NextRound = 525, ArenaEvent = 526, ObstacleUnregister = 527, CountdownReady = 528, Log = 529;

			sealed class Timed
			{
				public string Id, Pup;
				public float Due = float.MaxValue, Min, Max, HP, FullHP;
				public int Count;
				public bool Destructible, Revivable;
				public List<int> Types = new List<int>();
				public HashSet<float> Hits = new HashSet<float>();
			}

			readonly RTSession session;
			readonly int size;
			readonly float start = Now;
			readonly HashSet<int> readied = new HashSet<int>();
			readonly Dictionary<string, Timed> events = new Dictionary<string, Timed>(), spawners = new Dictionary<string, Timed>(),
				obstacles = new Dictionary<string, Timed>();
			int waiting = ClientReady;
			float since = Now;

			public RTServer(RTSession session, int size)
			{
				this.session = session;
				this.size = size;
			}

			void Send(int opCode, RTData data, IEnumerable<int> targets = null)
			{
				foreach (int t in (targets ?? session.peers.Keys).ToList())
					session.Route(0, opCode, data, null, new[] { t });
			}

			public void Receive(RTPacket p)
			{
				RTData d = p.Data ?? new RTData();
				switch (p.OpCode)
				{
					case Latency:
						Send(Latency, d, new[] { p.Sender });
						RTData time = new RTData();
						time.SetFloat(1, Now * 1000f);
						time.SetFloat(2, (Now - start) * 1000f);
						Send(ServerTime, time, new[] { p.Sender });
						break;
					case ClientReady:
					case CountdownReady:
						if (p.OpCode != waiting)
							break;
						readied.Add(p.Sender);
						if (readied.Count == size)
						{
							Send(waiting, new RTData());
							waiting = waiting == ClientReady ? CountdownReady : NextRound;
							readied.Clear();
							since = waiting == CountdownReady ? Now : -1f;
						}
						break;
					case NextRound:
						if (waiting != NextRound)
							break;
						if (d.GetInt(1) == 1)
							readied.Add(p.Sender);
						else
							readied.Remove(p.Sender);
						RTData left = new RTData();
						left.SetFloat(1, size - readied.Count);
						Send(NextRound, left);
						if (readied.Count == size)
							readied.Clear();
						since = readied.Count == 0 ? -1f : since < 0f ? Now : since;
						break;
					case ArenaEvent:
					{
						string name = d.GetString(1);
						if (name != null && !events.ContainsKey(name))
							events[name] = new Timed { Id = name, Due = Now + (d.GetFloat(2) ?? 0f), Min = d.GetFloat(3) ?? 0f, Max = d.GetFloat(4) ?? 0f };
						break;
					}
					case PupList:
						for (uint i = 2, n = 0; n < (d.GetFloat(1) ?? 0f); n++)
						{
							Timed s = new Timed { Id = d.GetString(i), Min = (d.GetFloat(i + 1) ?? 0f) / 1000f, Max = (d.GetFloat(i + 2) ?? 0f) / 1000f };
							int types = (int)(d.GetFloat(i + 3) ?? 0f);
							for (i += 4; types-- > 0; i++)
								s.Types.Add((int)(d.GetFloat(i) ?? 0f));
							if (s.Id != null)
								Prepare(spawners[s.Id] = s);
						}
						break;
					case PupCatch:
					{
						Send(PupCatch, d, session.peers.Keys.Where(k => k != p.Sender));
						Timed s = spawners.Values.FirstOrDefault(x => x.Pup != null && x.Pup == d.GetString(1));
						if (s != null)
							Prepare(s);
						break;
					}
					case ObstacleList:
						for (uint i = 2, n = 0; n < (d.GetFloat(1) ?? 0f); n++, i += 6)
						{
							Timed o = new Timed { Id = d.GetString(i), Destructible = d.GetFloat(i + 1) == 1f, HP = d.GetFloat(i + 2) ?? 0f,
								Revivable = d.GetFloat(i + 3) == 1f, Min = (d.GetFloat(i + 4) ?? 0f) / 1000f, Max = (d.GetFloat(i + 5) ?? 0f) / 1000f };
							o.FullHP = o.HP;
							if (o.Id != null)
								obstacles[o.Id] = o;
						}
						break;
					case ObstacleUnregister:
						obstacles.Remove(d.GetString(1) ?? "");
						break;
					case ObstacleHit:
						Hit(d);
						break;
					case Log:
						Debug.Log("RT server log: " + d.GetString(1));
						break;
				}
			}

			void Prepare(Timed s)
			{
				s.Pup = null;
				float wait = s.Min + (float)random.NextDouble() * (s.Max - s.Min);
				s.Due = Now + wait;
				RTData d = new RTData();
				d.SetString(1, s.Id);
				d.SetFloat(2, wait * 1000f);
				Send(PupPrepare, d);
			}

			void Hit(RTData d)
			{
				Timed o;
				float id = d.GetFloat(6) ?? -1f;
				if (!obstacles.TryGetValue(d.GetString(1) ?? "", out o) || !o.Destructible || o.HP <= 0f || (id != -1f && !o.Hits.Add(id)))
					return;
				o.HP = Math.Max(0f, o.HP - (d.GetFloat(3) ?? 0f));
				RTData hit = new RTData();
				hit.SetString(1, o.Id);
				hit.SetString(2, d.GetString(2) ?? "");
				hit.SetFloat(3, d.GetFloat(3) ?? 0f);
				hit.SetFloat(4, 0f);
				hit.SetFloat(5, o.HP);
				hit.SetFloat(6, id);
				Send(ObstacleHit, hit);
				if (o.HP > 0f)
					return;
				RTData die = new RTData();
				die.SetString(1, o.Id);
				die.SetVector2(2, d.GetVector2(4) ?? Vector2.zero);
				die.SetFloat(3, id);
				Send(ObstacleDie, die);
				if (o.Revivable)
					o.Due = Now + o.Min + (float)random.NextDouble() * (o.Max - o.Min);
			}

			public void Tick()
			{
				if (since >= 0f && Now - since > ReadyTimeout)
				{
					Send(ReadyTimeoutOp, new RTData());
					readied.Clear();
					since = -1f;
					if (waiting != NextRound)
						waiting = 0;
				}
				foreach (Timed e in events.Values.Where(x => Now >= x.Due).ToList())
				{
					RTData d = new RTData();
					d.SetString(1, e.Id);
					d.SetFloat(2, e.Due * 1000f);
					d.SetFloat(3, e.Count++);
					d.SetFloat(4, (float)random.NextDouble());
					Send(ArenaEvent, d);
					e.Due += e.Min + (float)random.NextDouble() * (e.Max - e.Min);
				}
				foreach (Timed s in spawners.Values.Where(x => Now >= x.Due && x.Types.Count > 0 && session.peers.Count > 0).ToList())
				{
					s.Pup = s.Id + "_pup" + s.Count++;
					s.Due = float.MaxValue;
					RTData d = new RTData();
					d.SetString(1, s.Id);
					d.SetFloat(2, s.Types[random.Next(s.Types.Count)]);
					d.SetString(3, s.Pup);
					d.SetFloat(4, session.peers.Keys.Min());
					Send(PupSpawn, d);
				}
				foreach (Timed o in obstacles.Values.Where(x => Now >= x.Due).ToList())
				{
					o.HP = o.FullHP;
					o.Due = float.MaxValue;
					o.Hits.Clear();
					RTData d = new RTData();
					d.SetString(1, o.Id);
					Send(ObstacleRevive, d);
				}
			}
		}
	}
}
