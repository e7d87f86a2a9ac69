using System;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The title's account steps and the home, begun behind the end-date check (which stays in force):
	// the title root starts as the check leaves it, the server's replies registered on the stand-in.
	[Collection("player")]
	public class TitleAccountTests : IDisposable
	{
		// The title saves the account it registers or finds, as the program does; other tests start with none.
		public void Dispose()
		{
			SysAccount.AddAccountList(SysBuildSetting.serverName, new SysAccountData());
			SysGlobalSaveData.Save();
			SysAccount.accountId = null;
			SysAccount.uuid = null;
		}

		// The title root past its end-date check, with the state the check set.
		class TitleBehindTheCheck : SimSeqTitleRoot
		{
			readonly int endingState_;

			public TitleBehindTheCheck(int endingState) { endingState_ = endingState; }

			protected override void cmdEntry()
			{
				if (phase == 0) { SimParamManager.endingState = endingState_; phase = 1; }
				base.cmdEntry();
			}
		}

		// The Title scene, its root replaced by the one behind the check.
		static void startTitle_(int endingState)
		{
			Host.Scenes.Register();
			SysBuildSettingUtil.LoadBuildSetting();
			// What another test left (residents, with the commands they run) goes first, as at a fresh start.
			foreach (GameObject go in Player.Live().ToArray()) if (go && go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
			Player.LoadSceneNow("Title");
			foreach (SimTitleRoot root in UnityEngine.Object.FindObjectsOfType<SimTitleRoot>()) UnityEngine.Object.DestroyImmediate(root.gameObject);
			SimParamManager.jsonLoginData = null;
			new TitleBehindTheCheck(endingState);
		}

		static bool runUntil_(Func<bool> done, int frames = 600)
		{
			for (int i = 0; i < frames && !done(); i++)
			{
				Player.RunFrame();
				System.Threading.Thread.Sleep(2);
			}
			return done();
		}

		static void click_(SimUIButton button)
		{
			UICamera.Click(button.eventListener.gameObject);
		}

		// The shown dialog's button with that number (1 = first).
		static SimUIDialogButton dialogButton_(int number)
		{
			return UnityEngine.Object.FindObjectsOfType<SimUIDialogButton>().FirstOrDefault(b => b.gameObject.activeInHierarchy && b.button.buttonNo == number);
		}

		// Presses the title's start button once the title takes presses (its transfer button is shown
		// and the start button's press is listened to).
		static void pressStart_()
		{
			SimUIButton start = null;
			Assert.True(runUntil_(() => UnityEngine.Object.FindObjectOfType<SimUITitleTransferButton>() != null
				&& (start = UnityEngine.Object.FindObjectOfType<SimUITitle>().buttonGameStart).isDisplay && start.eventListener.onPress != null));
			click_(start);
		}

		// Presses the shown dialog's button (1 = first) until the dialog takes it and closes.
		static void pressDialog_(int number)
		{
			SimUIDialogButton button = null;
			Assert.True(runUntil_(() => (button = dialogButton_(number)) != null));
			Assert.True(runUntil_(() => { if (button) click_(button.button); return !button; }));
		}

		static bool onScreen_(string text)
		{
			return Host.Program.Screen().Any(line => line.Contains(text));
		}

		const string versionCheck = @"{""res"":0,""msg"":"""",""stat"":0,""result"":1,""name"":""local"",""keepAlive"":false,
			""checkCode"":4711,""policyVersion"":2,""policyURL"":""http://127.0.0.1/policy/2.html""}";

		// Base data with its hash: two items (gold and a potion).
		const string gameBaseData = @"{""res"":0,""msg"":"""",""stat"":0,""hash"":""base-7"",
			""itemBase"":[{""id"":1,""name"":""Gold"",""unit"":""G""},{""id"":101,""name"":""Potion"",""unit"":""""}],
			""levelBaseData"":{""playerLevel"":[0,100,300,600]}}";

		[Fact]
		public void NewUserAcceptsTheTermsRegistersAfterARefusalAndReachesSimRoot()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				var registrations = new List<Dictionary<string, string>>();
				var logins = new List<Dictionary<string, string>>();
				server.replies["/socialsv/game/VersionCheck.do"] = fields => versionCheck;
				server.replies["/socialsv/game/account/RegistAccount.do"] = fields =>
				{
					lock (registrations)
					{
						registrations.Add(fields);
						if (registrations.Count == 1) return @"{""res"":1,""msg"":""Registration is closed for a moment"",""stat"":0}";
						server.keys.Add("acct-2002");
						return @"{""res"":0,""msg"":"""",""stat"":0,""account"":""acct-2002"",""uuid"":""uuid-2002""}";
					}
				};
				server.replies["/socialsv/game/account/Login.do"] = fields =>
				{
					lock (logins) logins.Add(fields);
					return @"{""res"":0,""msg"":"""",""stat"":0,""nextTutorialId"":0,""assetVersion"":""0""}";
				};
				server.replies["/socialsv/game/GameBaseData.do"] = fields => gameBaseData;
				SysAccount.accountId = string.Empty;
				SysAccount.uuid = string.Empty;
				SysGlobalSaveData.SetInt("AcceptPolicy", 0);
				startTitle_(0);

				// The terms show the version check's policy page; declining asks again and registers nothing.
				pressStart_();
				Assert.True(runUntil_(() => dialogButton_(2) != null));
				Assert.True(onScreen_("http://127.0.0.1/policy/2.html"));
				pressDialog_(1);
				pressDialog_(1);
				Assert.Equal(0, SysGlobalSaveData.GetInt("AcceptPolicy", 0));
				Assert.Empty(registrations);

				// Accepted: the policy version is kept; the first registration is refused with the server's message.
				pressStart_();
				pressDialog_(2);
				Assert.True(runUntil_(() => onScreen_("Registration is closed for a moment")));
				Assert.Equal(2, SysGlobalSaveData.GetInt("AcceptPolicy", 0));
				pressDialog_(1);
				Assert.Equal(string.Empty, SysAccount.accountId);

				// Again, with no terms: the account is kept and logged in with the check code, and SimRoot loads.
				pressStart_();
				Assert.True(runUntil_(() => Application.loadedLevelName == "SimRoot"));
				Assert.Equal(2, registrations.Count);
				Assert.Equal("2", registrations[1]["platform"]);
				Assert.Equal("acct-2002", SysAccount.accountId);
				Assert.Equal("uuid-2002", SysAccount.uuid);
				Assert.Single(logins);
				Assert.Equal("acct-2002", logins[0]["account"]);
				Assert.Equal("uuid-2002", logins[0]["uuid"]);
				Assert.Equal("4711", logins[0]["check_code"]);
				Assert.Equal(SimCallFrom.Title, SimParamManager.callOtherScene.callFrom);
				Assert.NotNull(SimParamManager.jsonLoginData);
			}
		}

		[Fact]
		public void AfterTheServiceEndedARefusedAccountQueryShowsItsMessageAndTheTitleAgain()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				var queries = new List<Dictionary<string, string>>();
				server.keys.Add("acct-5005");
				server.replies["/socialsv/game/VersionCheck.do"] = fields => versionCheck;
				server.replies["/socialsv/game/account/AfterClose.do"] = fields =>
				{
					lock (queries) queries.Add(fields);
					return @"{""res"":1,""msg"":""The account could not be found"",""stat"":0}";
				};
				SysAccount.accountId = "acct-5005";
				SysAccount.uuid = "uuid-5005";
				SysGlobalSaveData.SetInt("AcceptPolicy", 2);
				startTitle_(2);

				// The refusal's message shows; after it the title takes the start again, and no account screen is shown.
				SimUIButton start = null;
				Func<bool> startListened = () => (start = UnityEngine.Object.FindObjectOfType<SimUITitle>()?.buttonGameStart) != null && start.isDisplay && start.onPressOn != null;
				Assert.True(runUntil_(startListened));
				click_(start);
				Assert.True(runUntil_(() => onScreen_("The account could not be found")));
				pressDialog_(1);
				Assert.True(runUntil_(startListened));
				Assert.Equal("acct-5005", queries.Single()["account"]);
				Assert.Null(UnityEngine.Object.FindObjectOfType<SimUITitleEndingUserInfo>());
			}
		}

		// Home of a player at level 3 (350 exp) with a normal login bonus: gold on day 1 (taken), potions on day 2.
		const string home = @"{""res"":0,""msg"":"""",""stat"":0,
			""userParam"":{""userId"":3003,""name"":""Kiri"",""exp"":350,""gold"":12345,
				""stamina"":20,""staminaMax"":30,""staminaStepTime"":300,""staminaNextTime"":120,""license"":3,""licenseMax"":5,""licenseStepTime"":600,""licenseNextTime"":200},
			""friendList"":[{""userId"":3003,""name"":""Kiri"",""level"":3},{""userId"":4004,""name"":""Sora"",""level"":9}],
			""tickers"":[""Double drops today"",""Maintenance on Friday""],
			""loginBonus"":{""normal"":{""month"":12,""days"":2,""rewards"":[
				{""day"":1,""status"":2,""rewards"":[{""itemId"":1,""num"":500}]},
				{""day"":2,""status"":1,""rewards"":[{""itemId"":101,""num"":2}]}]}}}";

		// Two decks of two hunters; the first is the main deck.
		const string deckData = @"{""res"":0,""msg"":"""",""stat"":0,""mainDeckNo"":1,""deckData"":[
			{""deckId"":1,""name"":""Main"",""hunterData"":[{""gender"":0,""face"":1,""hp"":500},{""gender"":1,""face"":2,""hp"":450}]},
			{""deckId"":2,""name"":""Spare"",""hunterData"":[{""gender"":1,""face"":3,""hp"":400},{""gender"":0,""face"":4,""hp"":420}]}]}";

		[Fact]
		public void SavedAccountLogsInAndTheHomeShowsAfterAnErrorWithTheLoginBonus()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				var logins = new List<Dictionary<string, string>>();
				var baseDataAsked = new List<Dictionary<string, string>>();
				var homes = new List<Dictionary<string, string>>();
				server.keys.Add("acct-3003");
				server.replies["/socialsv/game/VersionCheck.do"] = fields => versionCheck;
				server.replies["/socialsv/game/account/Login.do"] = fields =>
				{
					lock (logins) logins.Add(fields);
					return @"{""res"":0,""msg"":"""",""stat"":0,""nextTutorialId"":0,""assetVersion"":""0""}";
				};
				server.replies["/socialsv/game/GameBaseData.do"] = fields =>
				{
					lock (baseDataAsked) baseDataAsked.Add(fields);
					return @"{""res"":0,""msg"":"""",""stat"":0,""hash"":""""}";
				};
				server.replies["/socialsv/game/GetDeckData.do"] = fields => deckData;
				server.replies["/socialsv/game/Home.do"] = fields =>
				{
					lock (homes)
					{
						homes.Add(fields);
						return homes.Count == 1 ? @"{""res"":1,""msg"":""The home is being rebuilt"",""stat"":0}" : home;
					}
				};
				// A later start: the account, the accepted terms and the base data with its hash are kept.
				SysBuildSettingUtil.LoadBuildSetting();
				SysAccount.AddAccountList("local", new SysAccountData { accountId = "acct-3003", uuid = "uuid-3003" });
				SysAccount.accountId = null;
				SysAccount.uuid = null;
				SysGlobalSaveData.SetInt("AcceptPolicy", 2);
				SysFileStorage.WriteText("BaseData.txt", gameBaseData, SysFileStorageType.Temporary);
				SysFileStorage.WriteText("BaseHash.txt", "base-7", SysFileStorageType.Temporary);
				startTitle_(0);

				pressStart_();
				Assert.True(runUntil_(() => Application.loadedLevelName == "SimRoot"));
				Assert.DoesNotContain("/socialsv/game/account/RegistAccount.do", server.asked);
				Assert.Equal("acct-3003", logins.Single()["account"]);
				Assert.Equal("base-7", baseDataAsked.Single()["hash"]);
				Assert.Equal(new[] { 0, 100, 300, 600 }, SimParamManager.jsonGameBaseData.levelBaseData.playerLevel);

				// The home's error is shown, and the home is asked again.
				Assert.True(runUntil_(() => onScreen_("The home is being rebuilt")));
				pressDialog_(1);
				Assert.True(runUntil_(() => homes.Count == 2));
				// Requests after the login go under the account's key.
				Assert.Equal("acct-3003", homes[1]["potato"]);

				// The normal login bonus shows a cell per reward; today's item dialog closes with OK, then a touch closes the bonus.
				Assert.True(runUntil_(() => UnityEngine.Object.FindObjectsOfType<SimUICellLoginBonus>().Length == 2));
				SimUIItemGetWindow item = null;
				Assert.True(runUntil_(() => (item = UnityEngine.Object.FindObjectOfType<SimUIItemGetWindow>()) != null));
				Assert.True(runUntil_(() => { if (item) click_(item.OkButtonSingle); return !item; }));
				Assert.True(runUntil_(() =>
				{
					Input.SetMouseButton(0, Vector2.zero);
					return UnityEngine.Object.FindObjectOfType<SimUILoginBonus>() == null;
				}));

				// The home: the player's name, gold and level, the tickers, the menu buttons.
				Assert.True(runUntil_(() => SimUIManager.menuButtons.isDisplay && SimUIManager.ticker.isDisplay));
				Assert.Contains("_labelResourceName: Kiri", Host.Program.Screen());
				Assert.Contains("_labelResourceGold: 12345", Host.Program.Screen());
				Assert.Contains("_labelResourceLevel: 3", Host.Program.Screen());
				Assert.Equal(new[] { "Double drops today", "Maintenance on Friday" }, SimUIManager.ticker.texts);
				Assert.Contains(Host.Program.Screen(), line => line == "_labelTicker: Double drops today" || line == "_labelTicker: Maintenance on Friday");
				Assert.Contains("shown: SimMenuButtons", Host.Program.Screen());
			}
		}
	}
}
