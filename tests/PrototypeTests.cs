using System;
using Rpg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The prototype's login (RpgSpLogin over the Sphingo facade) on the native library's stand-in.
	[Collection("player")]
	public class PrototypeTests
	{
		static void runUntil_(Func<bool> done)
		{
			for (int i = 0; i < 300 && !done(); i++) Player.RunFrame();
			Assert.True(done());
		}

		[Fact]
		public void LoginReachesTheLobbyAndARoom()
		{
			var sphingo = new GameObject("Sphingo").AddComponent<Sphingo>();
			var login = new GameObject("RpgSpLogin").AddComponent<RpgSpLogin>();
			try
			{
				Player.RunFrame();
				Assert.Equal(RpgSpLoginState.None, RpgSpLogin.state);

				RpgSpLogin.Login();
				runUntil_(() => RpgSpLogin.state == RpgSpLoginState.SelectLobby && !RpgSpLogin.isQuery);
				Assert.Empty(RpgSpLogin.GetLobbyList());

				RpgSpLogin.CreateLobby();
				runUntil_(() => RpgSpLogin.state == RpgSpLoginState.SelectRoom && !RpgSpLogin.isQuery);
				Assert.Empty(RpgSpLogin.GetRoomList());

				RpgSpLogin.CreateRoom();
				runUntil_(() => RpgSpLogin.state == RpgSpLoginState.InRoom);
				Assert.True(RpgSpLogin.isCreatedRoom);
				Assert.Equal(new[] { RpgSpLogin.userSpid }, RpgSpLogin.GetUserList());

				// Game data that arrives goes to the packet's transfer by its id.
				int dodged = 0;
				RpgSpPacketTransfer<RpgSpPacketActivityDodge>.RegistPacket(RpgSpPacketId.ActivityDodge, RpgSpPacketActivityDodge.ToPacket);
				RpgSpPacketTransfer<RpgSpPacketActivityDodge>.AddReceiveCallback((spid, packet) => dodged = packet.unitId);
				uint seqNo;
				Assert.True(sphingo.SendDataLoopback(new RpgSpPacketActivityDodge { unitId = 3 }, (int)RpgSpPacketId.ActivityDodge, 0, out seqNo));
				Assert.Equal(3, dodged);
				RpgSpPacketTransfer<RpgSpPacketActivityDodge>.UnRegistPacket();
			}
			finally
			{
				RpgSpLogin.Disconnect();
				for (int i = 0; i < 30; i++) Player.RunFrame();
				UnityEngine.Object.Destroy(login.gameObject);
				UnityEngine.Object.Destroy(sphingo.gameObject);
				Player.RunFrame();
			}
		}
	}
}
