/*
 * Starts the program from scene 0 against a local server and checks where the title ends up. A
 * normal start asks the server for the time and ends on the title's ending notice. A start without
 * the time shows a network error dialog that reappears after it is closed. A logged error opens
 * the debug display on the error log.
 */
using System.Linq;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The start from level 0 on the game-server stand-in (stubs/GameServer), which also answers the time.
	[Collection("player")]
	public class TitleTests
	{
		/// <summary>
		/// Registers the scenes, destroys every root object left from before, loads scene 0 and
		/// runs the given number of frames.
		/// </summary>
		static void start_(int frames)
		{
			Host.Scenes.Register();
			// As the program starts: nothing is kept from before.
			foreach (GameObject go in Player.Live()) if (go.transform.parent == null) Object.DestroyImmediate(go);
			Player.LoadSceneNow(Player.SceneName(0));
			for (int i = 0; i < frames; i++) Player.RunFrame();
		}

		[Fact]
		public void StartEndsAtTheServiceEndedNotice()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				start_(120);

				// The server records each path it was asked for, so this shows the time was
				// requested.
				Assert.Contains(GameServer.Server.TimePath, server.asked);
				Assert.Equal("Title", Application.loadedLevelName);
				// Checked against the value the completed start leaves.
				Assert.Equal(3, SimParamManager.endingState);
				Assert.Contains(Object.FindObjectsOfType<SimUITitle>(), t => t.gameObject.activeInHierarchy && t.name.StartsWith("TitleEnding"));
				Assert.Contains("_labelVersion: Ver：1.0.0", Host.Program.Screen());
			}
		}

		[Fact]
		public void WithoutTheTimeTheTitleShowsItsNetworkErrorDialog()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Makes the server withhold the time, so the title's check cannot complete.
				server.answerTime = false;
				start_(120);

				Assert.Equal("Title", Application.loadedLevelName);
				Assert.Empty(Object.FindObjectsOfType<SimUITitle>());
				Assert.Contains(Host.Program.Screen(), line => line.Contains("通信エラーが発生しました。"));

				// Its button closes it; the check, still without the time, shows it again.
				SimUIMessageDialog dialog = Object.FindObjectsOfType<SimUIMessageDialog>().Single();
				// Exactly one dialog button is expected; the click goes to its event listener's
				// game object.
				UICamera.Click(Object.FindObjectsOfType<SimUIDialogButton>().Single().button.eventListener.gameObject);
				// A destroyed Unity object compares as false, so the loop ends once the dialog is
				// gone.
				for (int i = 0; i < 30 && dialog; i++) Player.RunFrame();
				Assert.False(dialog);
				// Waits up to 30 frames for the repeated check to open a new dialog.
				for (int i = 0; i < 30 && !Object.FindObjectsOfType<SimUIMessageDialog>().Any(); i++) Player.RunFrame();
				Assert.Contains(Host.Program.Screen(), line => line.Contains("通信エラーが発生しました。"));
				Assert.Empty(Object.FindObjectsOfType<SimUITitle>());
			}
		}

		[Fact]
		public void ALoggedErrorOpensTheDebugDisplayOnItsErrorLog()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				start_(10);
				Assert.DoesNotContain("gui: [Debug Log [Error]]", Host.Program.Screen());

				UnityEngine.Debug.LogError("the error");
				// A single frame is enough for the logged error to show up in the debug display.
				Player.RunFrame();
				Assert.Contains("gui: [Debug Log [Error]]", Host.Program.Screen());
				Assert.Contains(Host.Program.Screen(), line => line.StartsWith("gui: ") && line.Contains("the error"));
			}
		}
	}
}
