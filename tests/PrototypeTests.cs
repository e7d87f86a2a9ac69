using System;
using System.Linq;
using DRAROTEC;
using Rpg;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The prototype RPG scene ("Rpg"): its title, its menus (immediate-mode GUI), the online lobby over the Sphingo
	// facade on the native library's stand-in, and a round of battle, with clicks, presses and taps only.
	[Collection("player")]
	public class PrototypeTests
	{
		static void runUntil_(Func<bool> done, float seconds = 10f)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while (!done() && Time.realtimeSinceStartup < end) Player.RunFrame();
			Assert.True(done());
		}

		static RpgIfTitle title_()
		{
			return UnityEngine.Object.FindObjectsOfType<RpgIfTitle>().FirstOrDefault(t => t.gameObject.activeInHierarchy);
		}

		// The scene as the host starts it, tapped through its title and lecture to the first menu.
		static void startToTheMenu_()
		{
			Host.Scenes.Register();
			// As the program starts: nothing is kept from before (the residents an earlier scene left go, the last made first).
			foreach (GameObject go in Player.Live().Reverse()) UnityEngine.Object.Destroy(go);
			Player.RunFrame();
			SysBuildSettingUtil.LoadBuildSetting();
			Player.LoadSceneNow("Rpg");
			runUntil_(() => title_() != null && title_().name == "RpgTitle(Clone)");
			foreach (string next in new[] { "RpgProtoLecture(Clone)", null })
				runUntil_(() =>
				{
					if (title_() != null) UICamera.Press(title_().eventListener.gameObject, true);
					Player.RunFrame();
					return next == null ? GUI.shown.Contains("[ひとりで遊ぶ]") : title_() != null && title_().name == next;
				});
			Assert.Contains("[みんなで遊ぶ]", GUI.shown);
		}

		static void choose_(string item)
		{
			runUntil_(() => GUI.shown.Contains("[" + item + "]"));
			GUI.Press(item);
			Player.RunFrame();
		}

		[Fact]
		public void SoloRoundFromTheTitleToTheResult()
		{
			startToTheMenu_();
			choose_("ひとりで遊ぶ");
			choose_("ふつう");
			choose_("ランス(男)");
			runUntil_(() => RpgUnitManager.players.Length == 1 && RpgUnitManager.players[0].stateMachine.stateType == RpgUnitStateType.Idle);
			RpgUnit player = RpgUnitManager.players[0], enemy = RpgUnitManager.enemies.Single();
			Assert.Equal(RpgWeaponType.Lance, player.param.weaponParam.weaponType);
			Assert.Equal(RpgPrototypeParam.bossUnitId, enemy.unitId);

			// Each tap on an attack button hits once: the player's power (the weapon adds none) less half the enemy's defence.
			int damage = (int)(player.param.power - enemy.param.defence / 2f);
			GameObject button = RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Attack, 1).GetComponentsInChildren<UIEventListener>(true).Single().gameObject;
			while (enemy.param.currentLife > 0)
			{
				int life = enemy.param.currentLife;
				runUntil_(() =>
				{
					if (player.stateMachine.stateType == RpgUnitStateType.Idle) { UICamera.Press(button, true); UICamera.Press(button, false); }
					Player.RunFrame();
					return enemy.param.currentLife < life;
				});
				Assert.Equal(Math.Max(life - damage, 0), enemy.param.currentLife);
			}

			runUntil_(() => UnityEngine.Object.FindObjectsOfType<RpgIfResult>().Any(r => r.name == "RpgResultWin(Clone)"));
			runUntil_(() =>
			{
				Input.SetTouches(new Touch { phase = TouchPhase.Ended });
				Player.RunFrame();
				return Application.loadedLevelName == "Title";
			});
		}

		[Fact]
		public void OnlineRoomIsMadeLeftAndMadeAgain()
		{
			startToTheMenu_();
			try
			{
				choose_("みんなで遊ぶ");
				// The lobby is made (or entered) without asking; the room list is the next menu.
				choose_("ルームを作る");
				runUntil_(() => GUI.shown.Contains("[ゲームを開始する]"));
				string me = "[ユーザー0：" + RpgSpLogin.userSpid.ToString("X8") + "]";
				Assert.Contains(me, GUI.shown);
				choose_("ルームを抜ける");
				runUntil_(() => RpgSpLogin.state == RpgSpLoginState.SelectRoom && !RpgSpLogin.isQuery);
				Assert.Empty(RpgSpLogin.GetRoomList());
				choose_("ルームを作る");
				runUntil_(() => GUI.shown.Contains(me));
				Assert.True(RpgSpLogin.isCreatedRoom);

				// Game data that arrives goes to the packet's transfer by its id.
				int dodged = 0;
				RpgSpPacketTransfer<RpgSpPacketActivityDodge>.AddReceiveCallback((spid, packet) => dodged = packet.unitId);
				uint seqNo;
				Assert.True(Sphingo.instance.SendDataLoopback(new RpgSpPacketActivityDodge { unitId = 3 }, (int)RpgSpPacketId.ActivityDodge, 0, out seqNo));
				Assert.Equal(3, dodged);
			}
			finally
			{
				RpgSpLogin.Disconnect();
				for (int i = 0; i < 30; i++) Player.RunFrame();
				UnityEngine.Object.Destroy(Sphingo.instance.gameObject);
				Player.RunFrame();
			}
		}
	}
}
