/*
 * Loads the SimRoot scene as if entered from the title, with a loopback server answering the home
 * and deck requests. It runs frames until the home window is shown, then checks the level, name
 * and stamina labels it displays.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("player")]
	public class SimRootTests
	{
		/// <summary>
		/// Reply to the home request: with exp 150 and level thresholds 0, 100 and 300 set below,
		/// the test expects level 2; stamina 12 over staminaMax 20 is expected as "12/20".
		/// </summary>
		const string home = """
			{"res":0,"msg":"","stat":0,"exploreIconStatus":1,
			"friendList":[{"userId":7,"name":"Hanta","level":2},{"userId":8,"name":"Kari","level":5}],
			"userParam":{"userId":7,"name":"Hanta","exp":150,"stamina":12,"staminaMax":20,"staminaStepTime":300,"staminaNextTime":120,
				"license":3,"licenseMax":5,"licenseStepTime":600,"licenseNextTime":300}}
			""";
		const string decks = """
			{"res":0,"msg":"","stat":0,"mainDeckNo":1,"deckData":[{"deckId":1,"hunterData":[{},{}]},{"deckId":2,"hunterData":[{},{}]}]}
			""";

		// SimRoot started as by a test: no resident of another test's scenes stays, and its own (the home's clocks among
		// them) go with it.
		static void clear()
		{
			// Only root objects are destroyed, because each child goes with its root.
			foreach (GameObject go in Player.Live()) if (go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
		}

		[Fact]
		public void SimRootReachedFromTheTitleShowsTheHome()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				Host.Scenes.Register();
				clear();
				Player.LoadSceneNow("SimRoot");
				SimParamManager.jsonLoginData = new SimJsonLogin();
				SimParamManager.jsonGameBaseData = new SimJsonGameBaseData { levelBaseData = new SimJsonLevelBaseData { playerLevel = new[] { 0, 100, 300 } } };
				// Cleared so no home data from an earlier test is on hand, and the shown labels
				// must come from the server's replies.
				SimParamManager.jsonHome = null;
				// Makes the scene follow the route it takes when the title hands over.
				SimParamManager.callOtherScene.callFrom = SimCallFrom.Title;
				try
				{
					// The home's requests go to the server over loopback: frames run until the home window is shown.
					List<string> screen = Host.Program.Screen();
					// Polls for up to 30 seconds of wall-clock time, rereading the screen after
					// every frame; Thread.Sleep(1) leaves time for the loopback replies to arrive.
					for (var until = DateTime.Now.AddSeconds(30); DateTime.Now < until && !screen.Contains("shown: SimMainHomeQuest"); screen = Host.Program.Screen())
					{
						Player.RunFrame();
						Thread.Sleep(1);
					}
					Assert.Contains("shown: SimMainHomeQuest", screen);
					Assert.Contains("_labelResourceLevel: 2", screen);
					Assert.Contains("_labelResourceName: Hanta", screen);
					Assert.Contains("_labelResourceStamina: 12/20", screen);
				}
				finally
				{
					// Runs even when an assertion fails, so the next test in the "player"
					// collection does not inherit this scene's residents.
					clear();
				}
			}
		}
	}
}
