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
using Rpg.Battle;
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

		// With location polling on (as a user who granted it earlier, or the debug menu's toggle, leaves it), a desktop has no
		// location service: each dialog of the location step is answered with its first button (confirm, go on without a
		// location) until the step's caller is done.
		static void withoutLocation_(Func<bool> done, params Client[] clients)
		{
			var answered = new HashSet<SimUIMessageDialog>();
			RunUntil(() =>
			{
				SimUIMessageDialog dialog = shown_<SimUIMessageDialog>();
				SimUIButton button = dialog?.GetComponentsInChildren<SimUIButton>().FirstOrDefault(b => b.onPressOn != null);
				if (button != null && answered.Add(dialog)) tap_(button);
				return done();
			}, clients);
		}

		// The OK of the deck select shown.
		static SimUIButton ok_()
		{
			return UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name == "_buttonOK" && b.gameObject.activeInHierarchy);
		}

		static T Read<T>(IntPtr dataPtr) { return Marshal.PtrToStructure<T>(dataPtr); }

		// The co-op battle's parameter: the host's hunter and the guest's, each with its user's SPID, and one wave.
		static string battle_(uint hostSpid, uint guestSpid)
		{
			return """
				{"res":0,"msg":"","stat":0,"cp":5,"battleParameter":{"questId":102,"bgTexture":"bg_forest",
					"battlePlayer":[{"userId":7,"userSpid":HOST,"name":"Rin","hunter":{"hp":2000,"power":300,"weapon":{"id":1110001}}},
						{"userId":502,"userSpid":GUEST,"name":"Mio","hunter":{"hp":1800,"power":250,"weapon":{"id":1120001}}}],
					"battleMonsterSet":[{"isBoss":true,"monster":[{"monsterId":1,"hp":40,"power":50,"defence":10}]}]}}
				""".Replace("HOST", hostSpid.ToString()).Replace("GUEST", guestSpid.ToString());
		}

		// SimRoot as the title leaves it, with the base data a co-op quest reads: its requirement, monsters and loading tips.
		static void startCoop_()
		{
			startSimRoot_(0, SimCallFrom.Title);
			SimParamManager.jsonGameBaseData.requirementBase = new[] { new SimJsonRequirementBaseData { id = 1 }, new SimJsonRequirementBaseData { id = 2, kick = true, name = "Veterans" } };
			SimParamManager.jsonGameBaseData.monster = new[] { new SimJsonMonsterBaseData { monsterId = 1, name = "wolf" }, new SimJsonMonsterBaseData { monsterId = 2, name = "boar" } };
			SimParamManager.jsonGameBaseData.tipsBaseData = new[] { new SimJsonTipsBaseData { timing = 1, title = "Tip", text = "Guard" }, new SimJsonTipsBaseData { timing = 1, title = "Tip", text = "Combo" } };
		}

		// The game server's replies of the way to a co-op quest: the home, the decks, the quest list and quest 102's data
		// (up to four hunters).
		static GameServer.Server coopServer_()
		{
			var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting());
			server.replies["/socialsv/game/Home.do"] = _ => home;
			server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
			server.replies["/socialsv/game/quest/QuestList.do"] = _ => questList;
			server.replies["/socialsv/game/quest/QuestDataList.do"] = _ => """{"res":0,"msg":"","stat":0,"quest":[{"questId":102,"stamina":8,"QuestQualifyData":{"multi":[4,2]}},{"questId":103,"stamina":12}]}""";
			return server;
		}

		// From the home's map to quest 102's multi deck select.
		static void toMultiDeckSelect_()
		{
			UICamera.Click(toMap_()[1].button.eventListener.gameObject);
			until_(() => shown_<SimUIQuestDetail>()?.buttonMulti.onPressOn != null);
			tap_(shown_<SimUIQuestDetail>().buttonMulti);
		}

		/// <summary>A co-op quest by the game's path: the host goes home, quest, multi deck select (its saved keyword), the
		/// start request and the room window, which shows the quest; the guest, a second DalreNor client, joins with the
		/// keyword and is listed in the host's room; the room window's start takes both
		/// into the battle, whose packets pass each way; the round ends for both and the host's leaving closes the room.</summary>
		[Fact]
		public void HostAndGuestMeetInTheRoomWindowPlayTheBattleAndLeave()
		{
			using GameServer.Server server = coopServer_();
			using Client guest = new Client();
			server.replies["/socialsv/game/quest/QuestMultiBattleParameter.do"] = _ => battle_(RpgNegotiator.instance.UserSPID, guest.UserSPID);
			server.replies["/socialsv/game/quest/QuestMultiBattleStart.do"] = _ => """{"res":0,"msg":"","stat":0,"msHost":"127.0.0.1","msPort":5000}""";
			startCoop_();
			SimUIQuestMenuRoomKey.Save(true, 4321);
			toMultiDeckSelect_();
			until_(() => ok_()?.onPressOn != null);
			DRAROTEC.SysLocationManager.polling = true;
			tap_(ok_());
			RpgNegotiator host = RpgNegotiator.instance;
			withoutLocation_(() => host.RoomSPID != 0);
			Assert.Contains("_labelTitle: Quest 102", Host.Program.Screen());
			// The guest joins with the room's keyword and the host's room lists it.
			Assert.True(guest.Initialize());
			RunUntil(() => guest.IsJoinedDistributor, guest);
			Assert.True(guest.JoinLobby(host.LobbySPID));
			RunUntil(() => guest.LobbySPID != 0, guest);
			Assert.True(guest.JoinRoom(host.RoomSPID, "4321"));
			RunUntil(() => guest.RoomSPID == host.RoomSPID, guest);
			Assert.True(guest.QueryGameServer(guest.RoomSPID));
			RunUntil(() => guest.Distributor.GsSPID != 0, guest);
			uint joined = uint.MaxValue, dispatched = uint.MaxValue;
			guest.SetSystemDataResponse((uint)RpgNegotiator.CmdType.RSP_ROOM_JOIN, (uint v, ref IntPtr p) => joined = Read<RpgNegotiator.PacketJoinResponse>(p).resCode);
			guest.SetSystemDataResponse((uint)RpgNegotiator.CmdType.RSP_ACT_DISPATCH, (uint v, ref IntPtr p) => dispatched = Read<RpgNegotiator.PacketDispatchResponse>(p).resCode);
			var join = new RpgNegotiator.PacketRoomJoin { userId = 502, deckNo = 1 };
			Assert.True(guest.SendSystemData((uint)RpgNegotiator.CmdType.CMD_ROOM_JOIN, join, Marshal.SizeOf(join), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS));
			RunUntil(() => joined == 0, guest);
			SimUIQuestRoomMember[] members = shown_<SimUIQuestRoom>().members;
			RunUntil(() => members[1].spid == guest.UserSPID, guest);
			Assert.Equal(new[] { 7, 502 }, members.Take(2).Select(m => m.userId));

			// Start (the room window's button): the game server dispatches the battle to both; the host's battle is a multi one.
			Func<SimUIButton> start = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimQuestButtonStart"));
			RunUntil(() => start()?.onPressOn != null && start().isEnable, guest);
			tap_(start());
			RunUntil(() => dispatched == 0 && Application.loadedLevelName == "BattleScene", guest);
			Assert.True(SimParamManager.battleParameter.isMulti);

			// The battle: the host waits for the guest at the quest's intro and start (the guest's sync packets reach the
			// host, the host's ready packets reach the guest); the host's attack reaches the guest in a chunk of commands.
			int readies = 0, hostAttacks = 0, frame = 0;
			guest.SetDataResponse((int)RpgNegotiator.NegotiateCmdId.ReadyForSync, (int size, ref IntPtr p) => readies++, false);
			guest.SetDataResponse((int)BattleMaster.CommandId.ChunkData, (int size, ref IntPtr p) =>
			{
				for (int at = 0; at + 8 <= size; at += 8 + Read<DalreNor.DistributorDef.PacketHeader>(p + at).dataSize)
					if (Read<DalreNor.DistributorDef.PacketHeader>(p + at).id == (int)BattleMaster.CommandId.HunterAttack) hostAttacks++;
			}, false);
			Action<int> sync = key =>
			{
				var wait = new RpgNegotiator.PacketSyncWait { keyCode = key, syncValue = 1, userSpid = guest.UserSPID };
				int before = readies;
				RunUntil(() => (frame++ % 10 != 0 || guest.SendData(host.HostSPID, host.DataChannel, (int)RpgNegotiator.NegotiateCmdId.WaitForSync, wait, Marshal.SizeOf(wait), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS)) && readies > before, guest);
			};
			sync(1234);
			sync(3456);
			RunUntil(() => { BattleSceneTests.Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2); return hostAttacks > 0; }, guest);
			// The guest's hunter (battler 1) attacks: the host's battle plays its attack (HunterAttack: two ints, id, combo).
			byte[] attack = new byte[12];
			attack[8] = 1;
			Assert.True(guest.SendBuffInRoom(host.DataChannel, (int)BattleMaster.CommandId.HunterAttack, attack, attack.Length, SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS));
			Battler guestHunter = BattleSceneTests.Master().GetBattler(1);
			RunUntil(() => guestHunter.NowState == "OnAttack", guest);
			// The host's attacks kill the monster; at the quest's end each side waits for the other again, then each sends
			// its result and the game server answers both.
			RunUntil(() => { BattleSceneTests.Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2); return Host.Program.Screen().Contains("HpRemain: 0 / 40"); }, guest);
			sync(5678);
			uint ended = uint.MaxValue;
			guest.SetSystemDataResponse((uint)RpgNegotiator.CmdType.RSP_ACT_END, (uint v, ref IntPtr p) => ended = Read<RpgNegotiator.PacketResultResponse>(p).resCode);
			var result = new RpgNegotiator.PacketResult { result = 1, clearTime = 30, score = 900 };
			Assert.True(guest.SendSystemData((uint)RpgNegotiator.CmdType.CMD_ACT_END, result, Marshal.SizeOf(result), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS));
			RunUntil(() => ended == 0, guest);
			RunUntil(() => Host.Program.Screen().Contains("shown: ResultSuccess") && !Host.Program.Screen().Contains("shown: WaitForResponse"), guest);

			// Leaving: the host taps through its result and leaves the battle; the guest is told that the host left the room.
			uint hostUser = host.UserSPID, left = 0;
			guest.SetEvtResponse(SPE_SPCL_CMD.SPE_EVT_LEAVE_ROOM, (SPE_SPCL_CMD cmdNo, ref SPS_RECV_EVT_DATA evt) => left = evt.LeaveEvt.userSPID);
			RunUntil(() => { if (RpgUIManager.ctrlButton != null) BattleSceneTests.Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2); return left == hostUser; }, guest);
		}

		/// <summary>A co-op quest by the guest's game path: home, room search (with no location it goes on without one),
		/// the room list, the host's room, the guest deck select and its keyword (a wrong one is refused), then the guest's
		/// room window, which joins the room of the host (a second DalreNor client, in the negotiator's order) and is listed
		/// there; the host's start takes the guest into its multi battle.</summary>
		[Fact]
		public void GuestFindsTheRoomByItsSearchAndJoinsWithTheKeyword()
		{
			using GameServer.Server server = coopServer_();
			using Client host = new Client();
			server.replies["/socialsv/game/quest/QuestRoomList.do"] = _ => """
				{"res":0,"msg":"","stat":0,"room":[
					{"msHost":"127.0.0.1","msPort":5000,"lobbySpid":LOBBY,"roomSpid":ROOM,"questType":1,"questId":102,"joinNum":1,"isPassword":true,"userId":31,"requirement":1,"player":{"userId":31,"name":"Ann","hunter":{"weapon":{"id":1110001}}},"QuestQualifyData":{"multi":[4,2]}},
					{"msHost":"127.0.0.1","msPort":5000,"lobbySpid":1,"roomSpid":2,"questType":1,"questId":101,"joinNum":1,"userId":32,"requirement":1,"player":{"userId":32,"name":"Bo","hunter":{"weapon":{"id":1120001}}}}]}
				""".Replace("LOBBY", host.LobbySPID.ToString()).Replace("ROOM", host.RoomSPID.ToString());
			server.replies["/socialsv/game/quest/QuestMultiBattleParameter.do"] = _ => battle_(host.UserSPID, RpgNegotiator.instance.UserSPID);
			startCoop_();

			// The host's room, in the negotiator's order: a lobby opened to joining, a room on a game server with its
			// keyword, opened; the host is the game server's first member.
			bool done = false;
			Client.CbCmdResponse next = (SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr) => done = true;
			Action<Func<bool>> step = ask => { done = false; Assert.True(ask()); RunUntil(() => done, host); };
			Assert.True(host.Initialize());
			RunUntil(() => host.IsJoinedDistributor, host);
			var props = new SPS_PROP_DATA64[2];
			props[0].type = NativeConstants.SPD_PROP_MAX_USERS;
			props[0].length = sizeof(ushort);
			props[0].data.LobbyMaxUsers = 4;
			step(() => host.CreateLobby(next));
			step(() => host.JoinLobby(host.LobbySPID, next));
			step(() => host.SetProperty64(host.LobbySPID, ref props, 1, next));
			step(() => host.SetAttribute(host.LobbySPID, 0x80000000u, next));
			bool gs = false;
			host.SetSystemDataResponse((uint)RpgNegotiator.CmdType.EVT_GS_EXEC, (uint v, ref IntPtr p) => gs = true);
			step(() => host.CreateRoom(0x20000000u, RpgNegotiator.gameServerType, next));
			RunUntil(() => gs, host);
			props[1].type = NativeConstants.SPD_PROP_ROOM_LOCK_PASSWORD;
			props[1].length = 4;
			props[1].data.RoomPassword = Marshal.StringToHGlobalAnsi("4321");
			step(() => host.SetProperty64(host.RoomSPID, ref props, 2, next));
			Marshal.FreeHGlobal(props[1].data.RoomPassword);
			step(() => host.SetAttribute(host.RoomSPID, 0xC0000000u, next));
			var members = new RpgNegotiator.PacketUserProperty[0];
			host.SetSystemDataResponse((uint)RpgNegotiator.CmdType.EVT_USER_LIST, (uint v, ref IntPtr p) =>
			{
				IntPtr list = p;
				members = Enumerable.Range(0, 4).Select(i => Read<RpgNegotiator.PacketUserProperty>(list + i * Marshal.SizeOf<RpgNegotiator.PacketUserProperty>())).ToArray();
			}, false);
			var create = new RpgNegotiator.PacketRoomCreate { userId = 31, questId = 102, needPassword = 1, deckNo = 1 };
			Assert.True(host.SendSystemData((uint)RpgNegotiator.CmdType.CMD_ROOM_CREATE, create, Marshal.SizeOf(create), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS));
			RunUntil(() => members.Length > 0 && members[0].userSPID == host.UserSPID, host);

			// The guest: home's room search; with no location, the search goes on without one.
			DRAROTEC.SysLocationManager.polling = true;
			Func<SimUIButton> search = () => shown_<SimUILeadButtons>()?.buttonSearch;
			RunUntil(() => search()?.onPressOn != null, host);
			tap_(search());
			Func<SimUICellFriend[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Where(c => c.button.onClick != null).ToArray();
			withoutLocation_(() => cells().Length == 2, host);
			UICamera.Click(cells().First(c => c.listIndex == 0).button.eventListener.gameObject);

			// The guest deck select's OK asks the room's keyword; the guest's room window joins with it. A wrong keyword is
			// refused (wrong password): its error's button goes back to the deck select (other errors go to the search).
			foreach (string keyword in new[] { "1234", "4321" })
			{
				RunUntil(() => ok_()?.onPressOn != null, host);
				tap_(ok_());
				RunUntil(() => shown_<SimUIQuestKeywordInputDialog>()?.buttonYes.onPressOn != null, host);
				shown_<SimUIQuestKeywordInputDialog>().GetComponentsInChildren<UIInput>().Single().value = keyword;
				RunUntil(() => shown_<SimUIQuestKeywordInputDialog>().buttonYes.isEnable, host);
				tap_(shown_<SimUIQuestKeywordInputDialog>().buttonYes);
				if (keyword == "4321") break;
				Func<SimUIButton> error = () => shown_<SimUIMessageDialog>()?.GetComponentsInChildren<SimUIButton>().FirstOrDefault(b => b.onPressOn != null);
				RunUntil(() => error() != null, host);
				Assert.DoesNotContain(members, m => m.userSPID != 0 && m.userSPID != host.UserSPID);
				tap_(error());
			}
			RunUntil(() => members.Any(m => m.userSPID != 0 && m.userSPID == RpgNegotiator.instance.UserSPID), host);
			Assert.Equal(new[] { 31, 7 }, members.Take(2).Select(m => m.userId));
			SimUIQuestRoomMember[] shown = shown_<SimUIQuestRoom>().members;
			RunUntil(() => shown[1].spid == RpgNegotiator.instance.UserSPID, host);
			Assert.Equal(new[] { host.UserSPID, RpgNegotiator.instance.UserSPID }, shown.Take(2).Select(m => m.spid));

			// The host starts: the game server dispatches the battle and the guest's battle is a multi one; the host names
			// itself the battle's host, as the negotiator does, and the guest's wait for the quest's intro reaches it.
			var waits = new List<RpgNegotiator.PacketSyncWait>();
			host.SetDataResponse((int)RpgNegotiator.NegotiateCmdId.WaitForSync, (int size, ref IntPtr p) => waits.Add(Read<RpgNegotiator.PacketSyncWait>(p)), false);
			Assert.True(host.SendSystemData((uint)RpgNegotiator.CmdType.CMD_ACT_DISPATCH, null, 0, SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS));
			RunUntil(() => Application.loadedLevelName == "BattleScene", host);
			Assert.True(host.SendDataInRoom(RpgNegotiator.instance.DataChannel, (int)RpgNegotiator.NegotiateCmdId.ChangeHost, host.UserSPID, sizeof(uint), SPE_MULTICAST_MODE.SPE_MULTICAST_ALL));
			RunUntil(() => waits.Count > 0, host);
			Assert.True(SimParamManager.battleParameter.isMulti);
			Assert.Equal((1234, RpgNegotiator.instance.UserSPID), (waits[0].keyCode, waits[0].userSpid));
		}

		/// <summary>A URL room: the multi deck select's invite makes the room (URLMultiCreate.do) and offers its link; the link
		/// copied, the host's own tap on it (the debug menu's URL page stands in for the messenger) starts the room
		/// (URLMultiBattleStart.do) and the room window opens on it.</summary>
		[Fact]
		public void InvitationLinkTappedByItsHostOpensTheURLRoom()
		{
			using GameServer.Server server = coopServer_();
			server.replies["/socialsv/game/quest/URLMultiCreate.do"] = _ => """{"res":0,"msg":"","stat":0,"mid":"m7","message":"Join my hunt","line_url":"line://msg/m7"}""";
			server.replies["/socialsv/game/quest/URLMultiBattleStart.do"] = _ => """
				{"res":0,"msg":"","stat":0,"questId":102,"deckNo":1,"msHost":"127.0.0.1","msPort":5000,"requirement":1,
				"questData":{"questId":102,"stamina":8,"QuestQualifyData":{"multi":[4,2]}}}
				""";
			startCoop_();
			// The title's version check leaves its reply (invitations not hidden).
			SimParamManager.jsonVersionCheck = new SimJsonVersionCheck();
			toMultiDeckSelect_();
			Func<SimUIButton> invite = () => shown_<SimUIQuestButtonUrlInvite>()?.buttonInvite;
			until_(() => invite()?.onPressOn != null);
			tap_(invite());
			Func<SimUIButton> copy = () => shown_<SimUIURLMultiCreate>()?.buttonCopy;
			until_(() => copy()?.onPressOn != null);
			Assert.Contains("_labelMessage: Join my hunt", Host.Program.Screen());
			tap_(copy());
			dialogButton_(1);
			Assert.Equal("Join my hunt", CopyClipBoardPlugin.text);

			// The debug display's URL page taps the link of the room's id.
			openDebugDisplay_();
			foreach (string button in new[] { "Debug Menu", "Top", "Simulation", "URLマルチ" }) ViewerTests.press(button);
			GUI.Type("m7");
			Player.RunFrame();
			GUI.Press("tap");
			until_(() => RpgNegotiator.instance.RoomSPID != 0 && shown_<SimUIQuestRoom>() != null);
			Assert.Contains("_labelTitle: Quest 102", Host.Program.Screen());
			Assert.False(SimSNSHandler.isHandled);
			SimSNSHandler.my_mid = SimSNSHandler.tap_mid = string.Empty;
		}

		/// <summary>A user who refuses the location (the desktop refuses it when asked) still starts the co-op quest: the
		/// multi deck select's OK goes on without a location to the start request and the room window.</summary>
		[Fact]
		public void HostWhoRefusesTheLocationStillOpensTheRoom()
		{
			using GameServer.Server server = coopServer_();
			server.replies["/socialsv/game/quest/QuestMultiBattleStart.do"] = _ => """{"res":0,"msg":"","stat":0,"msHost":"127.0.0.1","msPort":5000}""";
			startCoop_();
			toMultiDeckSelect_();
			until_(() => ok_()?.onPressOn != null);
			tap_(ok_());
			withoutLocation_(() => RpgNegotiator.instance.RoomSPID != 0 && shown_<SimUIQuestRoom>() != null);
			Assert.Contains("/socialsv/game/quest/QuestMultiBattleStart.do", server.asked);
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

		// A server name that no lookup resolves ends the connection in an error.
		[Fact]
		public void AServerNameThatDoesNotResolveEndsInAnError()
		{
			string match = Context.matchAddr, login = Context.loginAddr;
			Context.matchAddr = Context.loginAddr = "multi.invalid";
			try
			{
				using (Client client = new Client())
				{
					Assert.True(client.Initialize());
					var clock = System.Diagnostics.Stopwatch.StartNew();
					while (client.NowPhase != Client.Phase.Error && clock.Elapsed.TotalSeconds < 10) client.Dispatch();
					Assert.Equal(Client.Phase.Error, client.NowPhase);
				}
			}
			finally { Context.matchAddr = match; Context.loginAddr = login; }
		}

		// Logged in at the login server (no matching server): the login polled again after its success still answers Ok.
		[Fact]
		public void ALoginPolledAgainAfterItsSuccessStillAnswersOk()
		{
			bool useMatchSrv = Context.useMatchSrv;
			Context.useMatchSrv = false;
			try
			{
				using (Client client = new Client())
				{
					Assert.True(client.Initialize());
					DispatchUntil(() => client.IsJoinedDistributor, client);
					Assert.IsType<LoginEx>(client.Connector);
					Assert.Equal((int)Connector.Status.Ok, client.Connector.Execute());
				}
			}
			finally { Context.useMatchSrv = useMatchSrv; }
		}

		// Of two guests in the host's lobby, data sent to one reaches that one alone.
		[Fact]
		public void DataSentToOneUserOfTheLobbyReachesThatUserAlone()
		{
			using (Client host = new Client())
			using (Client guest = new Client())
			using (Client other = new Client())
			{
				Client[] all = { host, guest, other };
				bool done = false;
				Client.CbCmdResponse next = (SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr) => done = true;
				Action<Func<bool>> step = ask => { done = false; Assert.True(ask()); DispatchUntil(() => done, all); };
				foreach (Client c in all) Assert.True(c.Initialize());
				DispatchUntil(() => all.All(c => c.IsJoinedDistributor), all);
				step(() => host.CreateLobby(next));
				step(() => host.JoinLobby(host.LobbySPID, next));
				step(() => host.SetAttribute(host.LobbySPID, 0x80000000u, next));
				step(() => guest.JoinLobby(host.LobbySPID, next));
				step(() => other.JoinLobby(host.LobbySPID, next));

				var got = new List<(Client, uint)>();
				guest.SetDataResponse(7, (int size, ref IntPtr p) => got.Add((guest, (uint)Marshal.ReadInt32(p))), false);
				other.SetDataResponse(7, (int size, ref IntPtr p) => got.Add((other, (uint)Marshal.ReadInt32(p))), false);
				Assert.True(host.SendDataToLobbyUser(guest.UserSPID, Context.appUseChList[0], 7, 42u, sizeof(uint)));
				DispatchUntil(() => got.Count > 0, all);
				for (int i = 0; i < 5; i++) foreach (Client c in all) c.Dispatch();
				Assert.Equal(new[] { (guest, 42u) }, got);
			}
		}

		// Two calls that fail, one after the other: the error history reads both, the latest first.
		[Fact]
		public void TheErrorHistoryHoldsTheLastTwoErrorsLatestFirst()
		{
			Assert.Equal(SPE_RETCODE.SPE_ERR, Dorbetor.Sphingo.spcsSetLoginTimeout(0));
			Assert.Equal(SPE_RETCODE.SPE_ERR, Dorbetor.Sphingo.spcsSetRsaPublicKey(IntPtr.Zero, 0, null));
			int[] hist = new int[2];
			Dorbetor.Sphingo.spcsGetLastErrHist(ref hist, 2);
			Assert.Equal(new[] { (int)SPE_ERRCODE.SPE_ERR_NULL_POINTER, (int)SPE_ERRCODE.SPE_ERR_INVALID_VALUE }, hist);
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
