using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using DalreNor;
using Dorbetor.SphingoDef;
using SphingoSample;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// DalreNor over the native library's stand-in (stubs/sphingo): clients of one process meet in
	/// its in-process servers. Client.Initialize resets the library, so both clients are set up
	/// before either dispatches.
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

		static bool CreateJoinRoom(Client client, Action<SPS_RECV_CREATEJOIN_RES> onJoined)
		{
			SPS_QUERYPARAM qparam = new SPS_QUERYPARAM();
			qparam.LobbyAttr = NativeConstantsAttr.Lobby;
			qparam.RoomAttr = NativeConstantsAttr.Room;
			SPS_CREATEPARAM cparam = new SPS_CREATEPARAM();
			cparam.LobbyMaxUser = 16;
			cparam.RoomMaxUser = 4;
			return client.CreateJoinRoom(ref qparam, ref cparam,
				(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr) => onJoined(response.CreateJoinCmdRes));
		}

		static class NativeConstantsAttr
		{
			public const uint Lobby = Dorbetor.NativeConstants.SPD_ATTR_LOBBY_PERMIT_JOIN;
			public const uint Room = Dorbetor.NativeConstants.SPD_ATTR_ROOM_PERMIT_JOIN;
		}

		[Fact]
		public void TwoClientsMeetInARoomAndGameDataReachesTheOther()
		{
			using (Client host = new Client())
			using (Client guest = new Client())
			{
				Assert.True(host.Initialize());
				Assert.True(guest.Initialize());
				DispatchUntil(() => host.IsJoinedDistributor && guest.IsJoinedDistributor, host, guest);
				Assert.NotEqual(host.UserSPID, guest.UserSPID);

				int joined = 0;
				Assert.True(CreateJoinRoom(host, res => { Assert.Equal(0, res.result); joined++; }));
				DispatchUntil(() => joined == 1, host, guest);
				Assert.True(CreateJoinRoom(guest, res => { Assert.Equal(0, res.result); joined++; }));
				DispatchUntil(() => joined == 2, host, guest);
				Assert.NotEqual(0u, host.RoomSPID);
				Assert.Equal(host.RoomSPID, guest.RoomSPID);

				byte[] got = null;
				guest.SetDataResponse(7, (int dataSize, ref IntPtr dataPtr) =>
				{
					got = new byte[dataSize];
					Marshal.Copy(dataPtr, got, 0, dataSize);
				});
				byte[] sent = { 1, 2, 3, 4, 5 };
				Assert.True(host.SendBuffInRoom(Context.appUseChList[0], 7, sent, sent.Length, SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS));
				DispatchUntil(() => got != null, host, guest);
				Assert.Equal(sent, got);
				Assert.Equal(host.UserSPID, guest.LastSender);
			}
		}

		static string RunUntil(Func<string, bool> shown, params Client[] clients)
		{
			for (int i = 0; i < 600 && !Host.Program.Screen().Any(shown); i++)
			{
				Player.RunFrame();
				foreach (Client c in clients) c.Dispatch();
			}
			string line = Host.Program.Screen().FirstOrDefault(shown);
			Assert.True(line != null, string.Join("\n", Host.Program.Screen()));
			return line;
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
				RunUntil(l => guest.IsJoinedDistributor, guest);
				uint listed = 0;
				var onCmd = guest.Distributor.onCmdResponse;
				guest.Distributor.onCmdResponse = (ushort ticket, SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr) =>
				{
					if (cmdNo == SPE_SPCL_CMD.SPE_CMD_QUERY_ROOM_IN_LOBBY && response.QueryCmdRes.objnum > 0) listed = response.QueryCmdRes.data.objSPID;
					return onCmd(ticket, cmdNo, ref response, ref dataPtr);
				};
				Assert.True(guest.JoinLobby(lobby));
				RunUntil(l => guest.LobbySPID == lobby, guest);
				Assert.NotEqual((ushort)0, guest.Distributor.Query(Dorbetor.NativeConstants.SPD_OBJ_ROOM, lobby, 0, 0xBEEF, 0xBEEF));
				RunUntil(l => listed != 0, guest);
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
					RunUntil(l => got.Count == n + 1, guest);
					Assert.Equal(RunUntil(l => l.StartsWith("gui: Send Packet " + (n % 2 + 1) + ": ")).Substring(20), got[n]);
				}

				GUI.Press("Leave");
				RunUntil(l => l == "gui: [Create]", guest);
				GUI.Press("Disconnect");
				RunUntil(l => l == "gui: [Connect]", guest);
			}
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
