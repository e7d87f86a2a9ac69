using System.Collections.Generic;
using DRAROTEC;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The debug menus outside the battle, in SimRoot started as the title leaves it, driven by their OnGUI buttons.
	[Collection("player")]
	public class DebugMenuTests
	{
		static List<string> press(string text)
		{
			GUI.Press(text);
			Player.RunFrame();
			Player.RunFrame();
			return Host.Program.Screen();
		}

		[Fact]
		public void DebugMenuMovesThroughItsTreeAndChangesItsItems()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				Host.Scenes.Register();
				Player.LoadSceneNow("SimRoot");
				SimParamManager.jsonLoginData = new SimJsonLogin();
				SimParamManager.jsonGameBaseData = new SimJsonGameBaseData();
				SimParamManager.callOtherScene.callFrom = SimCallFrom.Title;
				for (int i = 0; i < 300 && (SysDebugMenu.rootWindow == null || SysDebugMenu.rootWindow.FindByTitle("Simulation") == null); i++) Player.RunFrame();
				// The debug display opens by the middle button (or a three-finger touch).
				for (int i = 0; i < 5 && !Host.Program.Screen().Contains("gui: [Debug Menu]"); i++)
				{
					Input.SetMouseButton(2, Vector2.zero);
					Player.RunFrame();
					Player.RunFrame();
				}

				press("Debug Menu");
				Assert.Contains("gui: Top / ", press("Top"));
				Assert.Contains("gui: [各種パラメータ]", press("Simulation"));
				List<string> screen = press("各種パラメータ");
				Assert.Contains("gui: Top / Simulation / 各種パラメータ / ", screen);
				Assert.Contains("gui: ギアアイコンのラベル切替え時間", screen);
				GUI.Type("2.5");
				Player.RunFrame();
				Assert.Equal(2.5f, SimUIGearIcon.CountTime);
				Assert.Contains("gui: Top / Simulation / ", press("Back"));

				press("Top");
				press("System");
				Assert.Contains("gui: [ダウンロード時のファイル検査を無効化]", press("ダウンロード"));
				bool flag = SysDebugFlag.GetFlag(SysDebugFlagType.SysDebugDisableDownloadCheck);
				press("ダウンロード時のファイル検査を無効化");
				Assert.Equal(!flag, SysDebugFlag.GetFlag(SysDebugFlagType.SysDebugDisableDownloadCheck));

				// The log page shows what reaches the engine's log.
				UnityEngine.Debug.Log("a line of the log");
				Assert.Contains(press("Debug Log [Log]"), line => line.StartsWith("gui: ") && line.Contains("\na line of the log\n"));
			}
		}
	}
}
