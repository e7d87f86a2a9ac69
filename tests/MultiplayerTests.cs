using System;
using System.Runtime.InteropServices;
using DalreNor;
using Dorbetor.SphingoDef;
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
