using System.Collections.Generic;
using DRAROTEC;
using Simulation;
using UnityEngine;
using Xunit;
using static Game.Tests.SimRootRun;

namespace Game.Tests
{
	// The debug menus outside the battle, in SimRoot started as the title leaves it, driven by their OnGUI buttons.
	[Collection("player")]
	public class DebugMenuTests
	{
		[Fact]
		public void DebugMenuMovesThroughItsTreeAndChangesItsItems()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				startSimRoot_(0, SimCallFrom.Title);
				// The home shown (its requests answered), the debug menus hold their windows.
				until_(() => shown_<SimUIMainHomeQuest>() != null);
				Assert.NotNull(SysDebugMenu.rootWindow.FindByTitle("Simulation"));
				openDebugDisplay_();

				ViewerTests.press("Debug Menu");
				Assert.Contains("gui: Top / ", ViewerTests.press("Top"));
				Assert.Contains("gui: [各種パラメータ]", ViewerTests.press("Simulation"));
				List<string> screen = ViewerTests.press("各種パラメータ");
				Assert.Contains("gui: Top / Simulation / 各種パラメータ / ", screen);
				Assert.Contains("gui: ギアアイコンのラベル切替え時間", screen);
				GUI.Type("2.5");
				Player.RunFrame();
				Assert.Equal(2.5f, SimUIGearIcon.CountTime);
				Assert.Contains("gui: Top / Simulation / ", ViewerTests.press("Back"));

				ViewerTests.press("Top");
				ViewerTests.press("System");
				Assert.Contains("gui: [ダウンロード時のファイル検査を無効化]", ViewerTests.press("ダウンロード"));
				bool flag = SysDebugFlag.GetFlag(SysDebugFlagType.SysDebugDisableDownloadCheck);
				ViewerTests.press("ダウンロード時のファイル検査を無効化");
				Assert.Equal(!flag, SysDebugFlag.GetFlag(SysDebugFlagType.SysDebugDisableDownloadCheck));

				// The log page shows what reaches the engine's log.
				UnityEngine.Debug.Log("a line of the log");
				Assert.Contains(ViewerTests.press("Debug Log [Log]"), line => line.StartsWith("gui: ") && line.Contains("\na line of the log\n"));
				// The middle button closes the display again.
				Input.SetMouseButton(2, Vector2.zero);
				Player.RunFrame();
				Assert.False(SysDebugDisplayManager.show);
			}
		}
	}
}
