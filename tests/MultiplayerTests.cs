using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using DalreNor;
using Dorbetor;
using Dorbetor.SphingoDef;
using Rpg;
using Simulation;
using SphingoSample;
using UnityEngine;
using Xunit;

using static Game.Tests.SimRootRun;

namespace Game.Tests
{
	/// <summary>
	/// DalreNor over the native library's stand-in (stubs/sphingo): clients of one process meet in
	/// its in-process servers; the other side of a game is played by a second DalreNor client.
	/// </summary>
	[Collection("player")]
	public class MultiplayerTests
	{
		static void DispatchUntil(Func<bool> done, params Client[] clients)
		{
			for (int i = 0; i < 500 && !done(); i++)
			{
				foreach (Client c in clients) c.Dispatch();
			}
			Assert.True(done());
		}

		static void RunUntil(Func<bool> done, params Client[] clients)
		{
			for (int i = 0; i < 600 && !done(); i++)
			{
				Player.RunFrame();
				foreach (Client c in clients) c.Dispatch();
			}
			Assert.True(done());
		}

		// Taps the first button of a dialog not answered yet.
		static bool Answered(SimUIMessageDialog dialog, HashSet<SimUIMessageDialog> answered)
		{
			SimUIButton button = dialog?.GetComponentsInChildren<SimUIButton>().FirstOrDefault(b => b.onPressOn != null);
			if (button != null && answered.Add(dialog)) tap_(button);
			return false;
		}

		// The guest's steps into the host's room, keyword 4321: a wrong keyword first (refused), then the right one.
		static void EnterTheRoom(RpgNegotiator host, Client guest)
		{
			foreach (string keyword in new[] { "1234", "4321" })
			{
				Assert.True(guest.Initialize());
				RunUntil(() => guest.IsJoinedDistributor, guest);
				Assert.True(guest.JoinLobby(host.LobbySPID));
				RunUntil(() => guest.LobbySPID != 0, guest);
				Assert.True(guest.JoinRoom(host.RoomSPID, keyword));
				if (keyword == "4321") break;
				RunUntil(() => guest.NowPhase == Client.Phase.Error, guest);
				Assert.Equal(NativeConstants.SPD_WRONG_PASSWORD, guest.LastResCode);
				guest.Dispose();
			}
			RunUntil(() => guest.RoomSPID == host.RoomSPID, guest);
			Assert.True(guest.QueryGameServer(guest.RoomSPID));
			RunUntil(() => guest.Distributor.GsSPID != 0, guest);
		}

		static T Read<T>(IntPtr dataPtr) { return Marshal.PtrToStructure<T>(dataPtr); }

		static bool added_;

		/// <summary>A co-op quest room: the host is the game's negotiator, as the room window starts it; the
		/// guest follows the negotiator's guest steps. They meet, start, pass a packet each way and end.</summary>
		[Fact]
		public void HostAndGuestMeetInARoomStartTheBattleAndEndIt()
		{
			Host.Scenes.Register();
			if (!added_)
			{
				added_ = true;
				Player.AddScene("CoopTest", () => { Host.Scenes.Create(typeof(SimParamManager)); Host.Scenes.Create(typeof(RpgNegotiator)); });
			}
			Player.LoadSceneNow("CoopTest");
			Player.RunFrame();
			SimParamManager.jsonPlayerData = new SimJsonPlayerData { userId = 501 };
			RpgNegotiator host = RpgNegotiator.instance;
			var roomInfo = new SimQuestRoomInfo { questId = 1101, deckId = 2, isLocked = true, keyword = 4321, msHost = "127.0.0.1", msPort = 5000, maxPlayer = 4 };
			RpgNegotiator.PacketUserProperty[] members = null;
			bool started = false;
			Assert.True(host.Connect(roomInfo, props => members = props, () => started = true, (err, res, gsRes) => Assert.Fail("host error " + res + "/" + gsRes)));
			RunUntil(() => members != null);
			Assert.NotEqual(0L, host.RoomID);
			Assert.Equal(new[] { 501, 0 }, new[] { members[0].userId, members[1].userId });

			using (Client guest = new Client())
			{
				// A wrong keyword is refused (wrong password); the right one joins and the host lists the guest.
				EnterTheRoom(host, guest);
				uint joined = uint.MaxValue, dispatched = uint.MaxValue, ended = uint.MaxValue;
				guest.SetSystemDataResponse((uint)RpgNegotiator.CmdType.RSP_ROOM_JOIN, (uint v, ref IntPtr p) => joined = Read<RpgNegotiator.PacketJoinResponse>(p).resCode);
				guest.SetSystemDataResponse((uint)RpgNegotiator.CmdType.RSP_ACT_DISPATCH, (uint v, ref IntPtr p) => dispatched = Read<RpgNegotiator.PacketDispatchResponse>(p).resCode);
				guest.SetSystemDataResponse((uint)RpgNegotiator.CmdType.RSP_ACT_END, (uint v, ref IntPtr p) => ended = Read<RpgNegotiator.PacketResultResponse>(p).resCode);
				var join = new RpgNegotiator.PacketRoomJoin { userId = 502, deckNo = 1 };
				Assert.True(guest.SendSystemData((uint)RpgNegotiator.CmdType.CMD_ROOM_JOIN, join, Marshal.SizeOf(join), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS));
				RunUntil(() => joined == 0 && members[1].userSPID == guest.UserSPID, guest);
				Assert.Equal(502, members[1].userId);

				// Start: the host closes the room and the game server dispatches the battle to both.
				host.Close();
				RunUntil(() => started && dispatched == 0, guest);

				// One packet each way (a stamp), then the round result and the end.
				RpgNegotiator.PacketStamp toGuest = default(RpgNegotiator.PacketStamp), toHost = new RpgNegotiator.PacketStamp { senderId = 502, stampId = 9 };
				guest.SetDataResponse((int)RpgNegotiator.NegotiateCmdId.Stamp, (int size, ref IntPtr p) => toGuest = Read<RpgNegotiator.PacketStamp>(p));
				int hostGot = 0;
				host.onStamp = (sender, stamp) => hostGot = sender * 100 + stamp;
				Assert.True(host.SendStamp(501, 7));
				Assert.True(guest.SendDataInRoom(host.DataChannel, (int)RpgNegotiator.NegotiateCmdId.Stamp, toHost, Marshal.SizeOf(toHost), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS));
				RunUntil(() => toGuest.stampId == 7 && hostGot == 50209, guest);
				Assert.Equal(501, toGuest.senderId);
				bool hostEnded = false;
				host.SendRoundResult(1, 1, 0, 30);
				host.SendResult(1200, 30, 1, () => hostEnded = true);
				var result = new RpgNegotiator.PacketResult { result = 1, clearTime = 30, score = 900 };
				Assert.True(guest.SendSystemData((uint)RpgNegotiator.CmdType.CMD_ACT_END, result, Marshal.SizeOf(result), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS));
				RunUntil(() => hostEnded && ended == 0, guest);

				// Leaving: the guest is told that the host left the room.
				uint hostUser = host.UserSPID, left = 0;
				guest.SetEvtResponse(SPE_SPCL_CMD.SPE_EVT_LEAVE_ROOM, (SPE_SPCL_CMD cmdNo, ref SPS_RECV_EVT_DATA evt) => left = evt.LeaveEvt.userSPID);
				host.Disconnect();
				RunUntil(() => left == hostUser, guest);
			}
			UnityEngine.Object.Destroy(host.gameObject);
			Player.RunFrame();
		}

		/// <summary>The host's way to a room: home, quest, multi deck select (its saved keyword), the start request
		/// and the game's room window, which shows the quest; a guest with a wrong keyword is refused, one with the
		/// right keyword joins the game server.</summary>
		[Fact]
		public void HostsRoomWindowShowsItsQuestAndAdmitsTheKeywordOnly()
		{
			using var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting());
			server.replies["/socialsv/game/Home.do"] = _ => home;
			server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
			server.replies["/socialsv/game/quest/QuestList.do"] = _ => questList;
			server.replies["/socialsv/game/quest/QuestDataList.do"] = _ => """{"res":0,"msg":"","stat":0,"quest":[{"questId":102,"stamina":8,"QuestQualifyData":{"multi":[4,2]}},{"questId":103,"stamina":12}]}""";
			server.replies["/socialsv/game/quest/QuestMultiBattleStart.do"] = _ => """{"res":0,"msg":"","stat":0,"msHost":"127.0.0.1","msPort":5000}""";
			startSimRoot_(0, SimCallFrom.Title);
			SimParamManager.jsonGameBaseData.requirementBase = new[] { new SimJsonRequirementBaseData { id = 1 }, new SimJsonRequirementBaseData { id = 2, kick = true, name = "Veterans" } };
			SimUIQuestMenuRoomKey.Save(true, 4321);
			UICamera.Click(toMap_()[1].button.eventListener.gameObject);
			until_(() => shown_<SimUIQuestDetail>()?.buttonMulti.onPressOn != null);
			tap_(shown_<SimUIQuestDetail>().buttonMulti);
			Func<SimUIButton> ok = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name == "_buttonOK" && b.gameObject.activeInHierarchy);
			until_(() => ok()?.onPressOn != null);
			DRAROTEC.SysLocationManager.polling = true;
			tap_(ok());
			RpgNegotiator host = RpgNegotiator.instance;
			// With location polling on (as a user who granted it earlier, or the debug menu's toggle, leaves it), a desktop
			// has no location service: each dialog of the location step is answered (confirm, go on without a location).
			var answered = new HashSet<SimUIMessageDialog>();
			until_(() => host.RoomSPID != 0 || Answered(shown_<SimUIMessageDialog>(), answered));
			Assert.Contains("_labelTitle: Quest 102", Host.Program.Screen());
			using (Client guest = new Client())
			{
				// A wrong keyword is refused (wrong password); the right one joins the game server.
				EnterTheRoom(host, guest);
				uint joined = uint.MaxValue;
				guest.SetSystemDataResponse((uint)RpgNegotiator.CmdType.RSP_ROOM_JOIN, (uint v, ref IntPtr p) => joined = Read<RpgNegotiator.PacketJoinResponse>(p).resCode);
				var join = new RpgNegotiator.PacketRoomJoin { userId = 502, deckNo = 1 };
				Assert.True(guest.SendSystemData((uint)RpgNegotiator.CmdType.CMD_ROOM_JOIN, join, Marshal.SizeOf(join), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS));
				RunUntil(() => joined == 0, guest);
				SimUIQuestRoomMember[] members = shown_<SimUIQuestRoom>().members;
				RunUntil(() => members[1].spid == guest.UserSPID, guest);
				Assert.Equal(new[] { 7, 502 }, members.Take(2).Select(m => m.userId));

				host.Disconnect();
			}
		}

		static string RunUntil(Func<string, bool> shown, params Client[] clients)
		{
			RunUntil(() => Host.Program.Screen().Any(shown), clients);
			return Host.Program.Screen().First(shown);
		}

		static uint ShownSpid(string what)
		{
			return uint.Parse(RunUntil(l => l.StartsWith("gui: " + what + " SPID : ")).Split(": ")[2], NumberStyles.HexNumber);
		}

		/// <summary>The old facade's sample: its buttons make a lobby and a locked room; a DalreNor client lists
		/// the room and joins it with the sample's password; the sample's Test1 and Test2 reach it intact.</summary>
		[Fact]
		public void SampleSphingoMakesARoomThatAnotherClientJoinsAndItsTestPacketsArrive()
		{
			Host.Scenes.Register();
			Player.LoadSceneNow("SampleSphingo");
			UnityEngine.Random.seed = 1;
			GUI.Press("Connect");
			RunUntil(l => l == "gui: [Create]");
			GUI.Press("Create");
			uint lobby = ShownSpid("Lobby");
			RunUntil(l => l == "gui: [Leave]");
			GUI.Press("Create");
			uint room = ShownSpid("Room");
			RunUntil(l => l == "gui: [Send Test2]");

			using (Client guest = new Client())
			{
				Assert.True(guest.Initialize());
				RunUntil(() => guest.IsJoinedDistributor, guest);
				uint listed = 0;
				var onCmd = guest.Distributor.onCmdResponse;
				guest.Distributor.onCmdResponse = (ushort ticket, SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr) =>
				{
					if (cmdNo == SPE_SPCL_CMD.SPE_CMD_QUERY_ROOM_IN_LOBBY && response.QueryCmdRes.objnum > 0) listed = response.QueryCmdRes.data.objSPID;
					return onCmd(ticket, cmdNo, ref response, ref dataPtr);
				};
				Assert.True(guest.JoinLobby(lobby));
				RunUntil(() => guest.LobbySPID == lobby, guest);
				Assert.NotEqual((ushort)0, guest.Distributor.Query(Dorbetor.NativeConstants.SPD_OBJ_ROOM, lobby, 0, 0xBEEF, 0xBEEF));
				RunUntil(() => listed != 0, guest);
				Assert.Equal(room, listed);
				Assert.True(guest.JoinRoom(room, "abcdefg"));
				RunUntil(l => l == "gui: [" + guest.UserSPID.ToString("X8") + "]", guest);

				// The facade's header (seqNo, dataSize, id, padding: 16 bytes) reaches DalreNor as its own
				// 8-byte header; the facade's id and the packet follow.
				var got = new List<string>();
				guest.Distributor.onDataResponse = (ref DalreNor.DistributorDef.PacketHeader header, ref IntPtr dataPtr) =>
				{
					int id = IPAddress.NetworkToHostOrder(Marshal.ReadInt32(dataPtr));
					IntPtr packet = dataPtr + 8;
					got.Add(id == 0 ? Marshal.PtrToStructure<SamplePacketTest1>(packet).ToString() : Marshal.PtrToStructure<SamplePacketTest2>(packet).ToString());
					return true;
				};
				for (int n = 0; n < 4; n++)
				{
					GUI.Press("Send Test" + (n % 2 + 1));
					RunUntil(() => got.Count == n + 1, guest);
					Assert.Equal(RunUntil(l => l.StartsWith("gui: Send Packet " + (n % 2 + 1) + ": ")).Substring(20), got[n]);
				}

				GUI.Press("Leave");
				RunUntil(l => l == "gui: [Create]", guest);
				GUI.Press("Disconnect");
				RunUntil(l => l == "gui: [Connect]", guest);
			}
			UnityEngine.Object.Destroy(Sphingo.instance.gameObject);
			Player.RunFrame();
		}

		[Fact]
		public void SendingOnAClosedConnectionFails()
		{
			using (Client client = new Client())
			{
				Assert.True(client.Initialize());
				DispatchUntil(() => client.IsJoinedDistributor, client);
				uint user = client.UserSPID;
				Assert.NotEqual((ushort)0, client.Distributor.LeaveDistributor());
				DispatchUntil(() => client.NowPhase == Client.Phase.Offline, client);
				Assert.False(client.Distributor.SendBuff(user, Context.appUseChList[0], 7, new byte[] { 1 }, 1, SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS));
				Assert.Equal(SPE_ERRCODE.SPE_ERR_ILLEGAL_HANDLE, client.LastError);
			}
		}
	}
}
