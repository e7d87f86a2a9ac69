using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rpg.Battle;
using Simulation;
using UnityEngine;
using Xunit;
using static Game.Tests.SimRootRun;

namespace Game.Tests
{
	// Quests from the home to the battle and back, and the tutorial: SimRoot started as the title leaves it
	// (login and base data set), its requests answered by the game-server stand-in.
	[Collection("player")]
	public class QuestTests
	{
		const string questData = """{"res":0,"msg":"","stat":0,"quest":[{"questId":102,"stamina":8},{"questId":103,"stamina":12}]}""";
		const string battle = """
			{"res":0,"msg":"","stat":0,"cp":5,"battleParameter":{"questId":102,"bgTexture":"bg_forest",
				"battlePlayer":[{"userId":7,"name":"Rin"},{"userId":31,"name":"Ann"}]}}
			""";
		const string result = """
			{"res":0,"msg":"","stat":0,"questResult":{"questId":102,"exp":60,"gold":300,"clearTime":95,
				"beforeLevel":2,"beforeExp":150,"afterLevel":2,"afterExp":210,
				"dropItems":[{"itemId":10000001,"num":2},{"itemId":10000002,"num":1}],
				"stranger":[{"userId":31,"name":"Ann","level":9,"hunter":{"weapon":{"id":1110001}}},{"userId":32,"name":"Bo","level":11,"hunter":{"weapon":{"id":1120001}}}]}}
			""";

		static GameServer.Server server_(List<Dictionary<string, string>> sent)
		{
			var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting());
			server.replies["/socialsv/game/Home.do"] = _ => home;
			server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
			server.replies["/socialsv/game/quest/QuestList.do"] = _ => questList;
			foreach (string path in new[] { "quest/QuestDataList.do", "quest/QuestSoloBattleParameter.do", "result/ResultQuestSoloBattle.do", "tutorial/EndTutorial.do", "tutorial/FaceSet.do", "tutorial/UserNameRegist.do", "tutorial/EquipSet.do" })
				server.replies["/socialsv/game/" + path] = f => { lock (sent) sent.Add(f); return replies_[path]; };
			return server;
		}

		static readonly Dictionary<string, string> replies_ = new Dictionary<string, string>
		{
			{ "quest/QuestDataList.do", questData }, { "quest/QuestSoloBattleParameter.do", battle }, { "result/ResultQuestSoloBattle.do", result },
			{ "tutorial/EndTutorial.do", """{"res":0,"msg":"","stat":0,"nextTutorialId":3}""" }, { "tutorial/FaceSet.do", """{"res":0,"msg":"","stat":0,"nextTutorialId":4}""" },
			{ "tutorial/UserNameRegist.do", """{"res":0,"msg":"","stat":0,"nextTutorialId":5}""" }, { "tutorial/EquipSet.do", """{"res":0,"msg":"","stat":0,"nextTutorialId":6}""" },
		};

		// The tutorial's arrow shown on that object.
		static bool arrowOn_(Component target)
		{
			return target.transform.Cast<Transform>().Any(t => t.name.StartsWith("SimTutorialArrow") && t.gameObject.activeInHierarchy);
		}

		// A gear of each kind (weapons 111 and 112, head, body, arm) with its monster, and the gear level tables.
		static void gearTables_()
		{
			SimJsonGameBaseData data = SimParamManager.jsonGameBaseData;
			data.gearBase = data.gearBase.Concat(new[] { 111, 112, 101, 102, 103 }.Select(type => new SimJsonGearBaseData { id = type * 10000000 + 1, type = type, rarity = 3, monsterId = 1300000001, classisText = "Class " + type })).ToArray();
			data.levelBaseData.limitLevelMax3 = new[] { 50, 60 };
			var calc = new[] { new SimJsonLevelCalcData { growth = 0, param = new float[] { 10, 1, 2, 1, 1 } }, new SimJsonLevelCalcData { growth = 1, param = new float[] { 20, 1, 3, 1, 1 } } };
			data.levelBaseData.power = data.levelBaseData.critical = data.levelBaseData.hp = data.levelBaseData.attack = data.levelBaseData.defence = calc;
			data.monster = new[] { new SimJsonMonsterBaseData { monsterId = 1300000001, name = "Wolf" }, new SimJsonMonsterBaseData { monsterId = 1300000002, name = "Boar" } };
		}

		// The tutorial's two decks of three hunters, each wearing the four gear (ids with their kind); deck 1's first hunter holds weapon w (12 the lance, else the sword).
		static string tutorialDecks_(int w)
		{
			Func<int, string> hunter = u => "{\"gender\":1,\"face\":1,\"weapon\":{\"id\":" + (u == 12 ? 1120000001 : 1110000001) + ",\"uniqueId\":" + u + ",\"level\":1},\"helmet\":{\"id\":1010000001,\"uniqueId\":21},\"armor\":{\"id\":1020000001,\"uniqueId\":22},\"gauntlet\":{\"id\":1030000001,\"uniqueId\":23}}";
			return "\"deckData\":[{\"deckId\":1,\"name\":\"Deck 1\",\"hunterData\":[" + hunter(w) + "," + hunter(0) + "," + hunter(0) + "]},{\"deckId\":2,\"name\":\"Deck 2\",\"hunterData\":[" + hunter(0) + "," + hunter(0) + "," + hunter(0) + "]}]";
		}

		[Fact]
		public void QuestChosenOnTheMapStartsItsBattle()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/quest/QuestHelper.do"] = _ => helpers;
				startSimRoot_(0, SimCallFrom.Title);

				// The home's story button opens the map: an icon for each quest of the world, as the list says.
				List<SimUIQuestIconRoot> icons = toMap_();
				Assert.Equal(new[] { 101, 102, 103 }, icons.Select(i => i.questId));
				Assert.Equal(new[] { true, true, false }, icons.Select(i => i.isOpen));
				Assert.Equal(new[] { false, true, false }, icons.Select(i => i.isNew));
				Assert.Null(icons[2].button.onClick);

				// The detail shows the quest and its monsters; Solo opens the helper list, a helper the deck select.
				UICamera.Click(icons[1].button.eventListener.gameObject);
				until_(() => shown_<SimUIQuestDetail>()?.buttonSolo.onPressOn != null);
				Assert.Equal("102", sent.Last()["questId"]);
				Assert.Contains("_labelStamina: 8", Host.Program.Screen());
				Assert.Equal(3, shown_<SimUIQuestDetail>().GetComponentsInChildren<SimUIGearIcon>().Length);
				tap_(shown_<SimUIQuestDetail>().buttonSolo);
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Count(c => c.button.onClick != null) == 2);
				Assert.Contains("_labelName: Bo", Host.Program.Screen());

				// OK sends the start request with the quest, the helper and the deck; the battle reads its reply.
				helperAndDeck_(0);
				until_(() => Application.loadedLevelName == "BattleScene");
				Assert.Equal(("102", "31", "1"), (sent.Last()["questId"], sent.Last()["helperUserId"], sent.Last()["deckNo"]));
				Assert.Equal("bg_forest", SimParamManager.battleParameter.battleData.bgTexture);
				Assert.Equal(22, SimParamManager.jsonHome.userParam.stamina);
			}
		}

		[Fact]
		public void TutorialQuestLeadsFromTheMapThroughItsDetailAndHelpersToTheBattle()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				// Step 9: two normal missions that lead to the map; the world's first quest open, the others closed.
				Func<string, string, string> row = (id, title) => "{\"missionId\":" + id + ",\"title\":\"" + title + "\",\"transition\":2,\"progressBase\":1,\"reward\":{\"itemId\":10000001,\"num\":100}}";
				server.replies["/socialsv/game/mission/Mission.do"] = _ => """{"res":0,"msg":"","stat":0,"normalMission":{"mission":[""" + row("41", "Hunt") + "," + row("42", "Clear") + "]}}";
				server.replies["/socialsv/game/quest/QuestList.do"] = _ => questList.Replace("\"newQuestId\":102", "\"newQuestId\":101").Replace(",\"clear\":true},{\"questId\":102}", "}");
				server.replies["/socialsv/game/quest/QuestDataList.do"] = _ => questData.Replace("102", "101").Replace("103", "102");
				server.replies["/socialsv/game/Home.do"] = _ => home.Replace("\"stamina\":30", "\"stamina\":5");
				server.replies["/socialsv/game/quest/QuestHelper.do"] = _ => helpers;
				startSimRoot_(TutorialDef.START_QUEST_ZAKO, SimCallFrom.Title);

				// The home's arrow leads to the missions, their arrow to the first one, which opens the map, its arrow on the first quest.
				until_(() => shown_<SimUILeadButtons>() is SimUILeadButtons lead && arrowOn_(lead.buttonDailyMission) && lead.buttonDailyMission.onPressOn != null);
				tap_(shown_<SimUILeadButtons>().buttonDailyMission);
				Func<SimUICellDailyMission> hunt = () => UnityEngine.Object.FindObjectsOfType<SimUICellDailyMission>().FirstOrDefault(c => c.buttonMission.onClick != null && c.labelMissionTitle.text == "Hunt");
				until_(() => hunt() != null && arrowOn_(hunt()));
				tap_(hunt().buttonMission);
				until_(() => SimUIManager.questMap?.questMap?.normalIcons.Count == 3 && arrowOn_(SimUIManager.questMap.questMap.normalIcons[0]) && SimUIManager.questMap.questMap.normalIcons[0].button.onClick != null);
				UICamera.Click(SimUIManager.questMap.questMap.normalIcons[0].button.eventListener.gameObject);

				// The tutorial's detail takes Solo whatever stamina is left; its helper list (scenario 10013 played) takes
				// the helper chosen, its deck select (scenario 10014 played) OK.
				until_(() => shown_<SimUIQuestDetail>()?.buttonSolo.onPressOn?.GetInvocationList().Any(d => d.Target is SimQuestDetailTutorialWindow) == true);
				tap_(shown_<SimUIQuestDetail>().buttonSolo);
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Count(c => c.button.onClick?.GetInvocationList().Any(d => d.Target is SimQuestHelperListTutorialWindow) == true) == 2);
				helperAndDeck_(1);
				until_(() => Application.loadedLevelName == "BattleScene");
				Assert.Equal(("101", "32", "1"), (sent.Last()["questId"], sent.Last()["helperUserId"], sent.Last()["deckNo"]));
			}
		}

		// The home's quest button of that type, once it takes presses.
		static void homeQuestButton_(SimQuestType type)
		{
			Func<SimUIButton> button = () => shown_<SimUIMainHomeQuest>()?.buttonInfos.First(b => b._type == type)._button;
			until_(() => button()?.onPressOn != null);
			tap_(button());
		}

		// The cells shown whose buttons are listened to.
		static T[] cells_<T>(Func<T, SimUIButton> button) where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>().Where(c => button(c).onClick != null).ToArray();
		}

		[Fact]
		public void TowerShowsWhatOpensAFloorAndUnlocksOneWithItsItem()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/quest/TowerQuestList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"questData":[
						{"towerQuestId":61,"title":"Sky Tower","isSatisfied":true,"isLock":true,"unlockItemId":10000001,"unlockItemNum":2,"unlockTime":30,"questData":{"questId":102}},
						{"towerQuestId":62,"title":"Deep Tower","isSatisfied":false,"questData":{"questId":103,"qualify":"Sky Tower cleared"}}]}
					""";
				server.replies["/socialsv/game/ItemGet.do"] = _ => """{"res":0,"msg":"","stat":0,"items":[{"id":10000001,"num":3},{"id":10000002,"num":1}]}""";
				server.replies["/socialsv/game/quest/TowerQuestOpen.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);
				homeQuestButton_(SimQuestType.Tower);
				Func<int, SimUITowerQuestCell> tower = id => cells_<SimUITowerQuestCell>(c => c.button).FirstOrDefault(c => c.jsonData.towerQuestId == id);
				until_(() => tower(61) != null && tower(62) != null);

				// A floor whose condition is not met shows the condition; closed, the list takes presses again.
				tap_(tower(62).button);
				until_(() => shown_<SimTowerQuestPreconditionDialog>()?.buttonClose.onPressOn != null);
				Assert.Contains("_floorText: Sky Tower cleared", Host.Program.Screen());
				tap_(shown_<SimTowerQuestPreconditionDialog>().buttonClose);
				until_(() => shown_<SimTowerQuestPreconditionDialog>() == null && tower(61) != null);

				// A locked floor asks to spend its item; Yes unlocks it and opens its quest.
				tap_(tower(61).button);
				yes_();
				until_(() => shown_<SimUIQuestDetail>()?.buttonSolo.onPressOn != null);
				Assert.Equal("61", sent.First(f => f.ContainsKey("towerQuestId"))["towerQuestId"]);
				Assert.Equal("102", sent.Last()["questId"]);
				Assert.Equal(1, SimParamManager.jsonItemGet.items.First(i => i.id == 10000001).num);
			}
		}

		[Fact]
		public void TowerResetTheServerRefusesTakesItsPanelAway()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/quest/TowerQuestList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"questData":[
						{"towerQuestId":61,"title":"Sky Tower","isSatisfied":true,"enableReset":true,"bestFloor":3,"questData":{"questId":102}},
						{"towerQuestId":62,"title":"Deep Tower","isSatisfied":true,"questData":{"questId":103}}]}
					""";
				server.replies["/socialsv/game/quest/TowerQuestReset.do"] = _ => """{"res":1,"msg":"Not now","stat":0}""";
				startSimRoot_(0, SimCallFrom.Title);
				homeQuestButton_(SimQuestType.Tower);
				Func<int, SimUITowerQuestCell> tower = id => cells_<SimUITowerQuestCell>(c => c.button).FirstOrDefault(c => c.jsonData.towerQuestId == id);
				until_(() => tower(61) != null);

				// Reset, Yes, the refusal's message closed: the reset panel is gone and the list takes presses again.
				tap_(tower(61).buttonReset);
				until_(() => shown_<SimUITowerReset>()?.buttonReset.onPressOn != null);
				tap_(shown_<SimUITowerReset>().buttonReset);
				yes_();
				until_(() => Host.Program.Screen().Contains("_labelMessage: Not now"));
				dialogButton_(1);
				until_(() => shown_<SimUITowerReset>() == null && tower(61) != null);
			}
		}

		[Fact]
		public void TowerResetShowsTheCurrentFloorAndTheBestFloorEachByItsLine()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/quest/TowerQuestList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"questData":[
						{"towerQuestId":61,"title":"Sky Tower","isSatisfied":true,"enableReset":true,"floor":2,"bestFloor":3,"questData":{"questId":102}},
						{"towerQuestId":62,"title":"Deep Tower","isSatisfied":true,"questData":{"questId":103}}]}
					""";
				startSimRoot_(0, SimCallFrom.Title);
				homeQuestButton_(SimQuestType.Tower);
				Func<int, SimUITowerQuestCell> tower = id => cells_<SimUITowerQuestCell>(c => c.button).FirstOrDefault(c => c.jsonData.towerQuestId == id);
				until_(() => tower(61) != null);
				// Made-up lines of the text table (it ships empty) for the floor now and the best floor.
				DRAROTEC.SysTextData.AddJson("""{"tower_dialog_lock_message_1":"Now [arg 0]F","tower_dialog_lock_message_2":"Best [arg 0]F"}""");

				tap_(tower(61).buttonReset);
				until_(() => shown_<SimUITowerReset>()?.buttonReset.onPressOn != null);
				Assert.Contains("_labelScore1: Now 2F", Host.Program.Screen());
				Assert.Contains("_labelScore2: Best 3F", Host.Program.Screen());
			}
		}

		[Fact]
		public void RuinsOpenTheChosenPageAndRefuseAQuestWithNoTriesLeft()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/quest/QuestMenu.do"] = _ => """
					{"res":0,"msg":"","stat":0,"advent":[{"pageId":71,"title":"Old Ruins","bannerId":1},{"pageId":72,"title":"Deep Ruins","bannerId":2}]}
					""";
				server.replies["/socialsv/game/quest/AdventQuestList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"lastPage":71,"page":[
						{"id":71,"title":"Old Ruins","itemId":10000001,"numItem":1,"questData":[{"monsterId":5001,"key":1,"remain":3,"questData":[{"questId":101}]}],"superQuestData":{"monsterId":5003}},
						{"id":72,"title":"Deep Ruins","itemId":10000001,"numItem":1,"questData":[{"monsterId":5004,"key":1,"remain":0,"questData":[{"questId":101}]},
							{"monsterId":5005,"key":1,"remain":2,"questData":[{"questId":102},{"questId":103}]}],"superQuestData":{"monsterId":5006}}]}
					""";
				startSimRoot_(0, SimCallFrom.Title);

				// The ruins' banners; the second opens its page.
				homeQuestButton_(SimQuestType.Advent);
				until_(() => cells_<SimUIQuestRuinsCell>(c => c.button).Length == 2);
				tap_(cells_<SimUIQuestRuinsCell>(c => c.button).First(c => c.jsonData.pageId == 72).button);
				Func<SimUIAdventCell[]> quests = () => cells_<SimUIAdventCell>(c => c.button).OrderBy(c => c.button.buttonNo).ToArray();
				until_(() => quests().Length == 2);
				Assert.Contains("_labelSuperTitle: Deep Ruins", Host.Program.Screen());

				// A quest with no tries left is refused with a message; one with tries opens its difficulties.
				tap_(quests()[0].button);
				dialogButton_(1);
				until_(() => shown_<SimUIMessageDialog>() == null && quests().Length == 2);
				Assert.DoesNotContain("/socialsv/game/quest/QuestDataList.do", server.asked);
				tap_(quests()[1].button);
				until_(() => Host.Program.Screen().Contains("_labelStamina: 12"));
				Assert.Contains("_labelStamina: 8", Host.Program.Screen());
			}
		}

		[Fact]
		public void RegionQuestsNeedALocationThatTheDesktopRefuses()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				startSimRoot_(0, SimCallFrom.Title);
				DRAROTEC.SysGlobalSaveData.SetInt("LocationConfirm", 0);

				// Asked once to allow the location; the desktop's plug-in refuses it, and the error offers cancel, retry
				// and help. Retried, it is refused again; cancelled, the home stays and no region quest is asked.
				homeQuestButton_(SimQuestType.Region);
				dialogButton_(1);
				Func<int> buttons = () => shown_<SimUIMessageDialog>()?.GetComponentsInChildren<SimUIButton>().Count(b => b.onPressOn != null) ?? 0;
				until_(() => buttons() == 3);
				dialogButton_(2);
				until_(() => buttons() == 0);
				until_(() => buttons() == 3);
				dialogButton_(1);
				until_(() => buttons() == 0 && shown_<SimUIMainHomeQuest>()?.buttonInfos.First(b => b._type == SimQuestType.Region)._button.onPressOn != null);
				Assert.DoesNotContain("/socialsv/game/quest/RegionQuestList.do", server.asked);
			}
		}

		[Fact]
		public void SupportItemChosenReplacesTheActiveOneAfterAsking()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home.Replace("\"license\":3", "\"activeSupportItem\":{\"itemId\":10000002,\"limitTime\":600},\"license\":3");
				server.replies["/socialsv/game/quest/QuestMenu.do"] = _ => """{"res":0,"msg":"","stat":0,"supportItem":[{"itemId":10000001,"itemNum":2},{"itemId":10000002,"itemNum":1}]}""";
				server.replies["/socialsv/game/quest/ItemUse.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);
				SimParamManager.jsonGameBaseData.itemBase = new[] { new SimJsonItemBaseData { id = 10000001, name = "Whetstone" }, new SimJsonItemBaseData { id = 10000002, name = "Drum" } };

				// The resources' support button lists the support items; one chosen shows its detail.
				until_(() => shown_<SimUIResources>()?.buttonSupport.onPressOn != null);
				tap_(shown_<SimUIResources>().buttonSupport);
				until_(() => cells_<SimUIItem>(c => c.button).Length == 2);
				tap_(cells_<SimUIItem>(c => c.button).First(c => c.GetComponentsInChildren<UILabel>().Any(l => l.text == "Whetstone")).button);
				until_(() => shown_<SimUIItemDetail>()?.buttonUse.onClick != null);

				// Used while another is active: asked first, then sent; the list closes after the notice.
				tap_(shown_<SimUIItemDetail>().buttonUse);
				yes_();
				until_(() => sent.Any(f => f.ContainsKey("itemId")));
				Assert.Equal("10000001", sent.Last()["itemId"]);
				dialogButton_(1);
				until_(() => shown_<SimUISupportDialog>() == null && shown_<SimUIMessageDialog>() == null);
			}
		}

		[Fact]
		public void EventQuestsShowTheirRankingRewardsAndDifficulties()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/quest/EventQuestList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"regionQuest":true,"questData":[{"eventQuestId":901,"title":"Fire Fest","tab":1,"questData":[{"questId":201},{"questId":202}]},
						{"eventQuestId":902,"title":"Ice Fest","tab":1,"questData":[{"questId":203}]}]}
					""";
				server.replies["/socialsv/game/ranking/RankingListTop2.do"] = _ => """
					{"res":0,"msg":"","stat":0,"playerScore":120,"playerRanking":5,"ranking":[{"score":900},{"score":800}],
					"rankingReward":[{"title":"Top 10","reward":[{"itemId":10000001,"num":3}]},{"title":"Top 100","reward":[{"itemId":10000002,"num":1}]}]}
					""";
				server.replies["/socialsv/game/quest/QuestDataList.do"] = _ => """{"res":0,"msg":"","stat":0,"quest":[{"questId":201,"stamina":5},{"questId":202,"stamina":10}]}""";
				for (int pass = 0; pass < 2; pass++)
				{
					startSimRoot_(0, SimCallFrom.Title);
					Func<SimUIButton> events = () => shown_<SimUIMainHomeQuest>()?.buttonInfos.First(b => b._type == SimQuestType.Event)._button;
					until_(() => events()?.onPressOn != null);
					tap_(events());
					Func<SimUIEventQuestCell[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUIEventQuestCell>().Where(c => c.button.onClick != null).ToArray();
					until_(() => cells().Length == 2);
					if (pass == 0)
					{
						// The ranking, and its reward dialog with a cell for each reward.
						Func<SimUIButton> ranking = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimMenuSubGuildRanking"));
						tap_(ranking());
						Func<SimUIButton> rewards = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimMenuSubReward") && b.onPressOn != null);
						until_(() => rewards() != null);
						Assert.Contains("_playerScore: 120", Host.Program.Screen());
						tap_(rewards());
						until_(() => shown_<SimUIGvgBonusDialogWindow>()?.buttonOk.onPressOn != null);
						Assert.Contains("_labelName: Top 10", Host.Program.Screen());
						Assert.Contains("_labelName: Top 100", Host.Program.Screen());
						continue;
					}
					// An event's difficulties, as the quest data list gives them.
					UICamera.Click(cells().First(c => c.GetComponentsInChildren<UILabel>().Any(l => l.text == "Fire Fest")).button.eventListener.gameObject);
					until_(() => Host.Program.Screen().Contains("_labelStamina: 10"));
					Assert.Contains("/socialsv/game/quest/QuestDataList.do", server.asked);
					Assert.Contains("_labelStamina: 5", Host.Program.Screen());
				}
			}
		}

		[Fact]
		public void QuestNeedingMoreStaminaThanLeftIsRefused()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home.Replace("\"stamina\":30", "\"stamina\":5");
				startSimRoot_(0, SimCallFrom.Title);
				UICamera.Click(toMap_()[1].button.eventListener.gameObject);
				until_(() => shown_<SimUIQuestDetail>()?.buttonSolo.onPressOn != null);

				// Solo asks to recover the stamina first; declined, the detail stays and no helper is asked.
				tap_(shown_<SimUIQuestDetail>().buttonSolo);
				Func<SimUIButton> no = () => shown_<SimUIMessageDialog>()?.GetComponentsInChildren<SimUIButton>().FirstOrDefault(b => b.buttonNo == 1);
				until_(() => no()?.onPressOn != null);
				tap_(no());
				until_(() => shown_<SimUIQuestDetail>()?.buttonSolo.onPressOn != null);
				Assert.DoesNotContain("/socialsv/game/quest/QuestHelper.do", server.asked);
				Assert.Equal(5, SimParamManager.jsonHome.userParam.stamina);
			}
		}

		[Fact]
		public void ResultScreensLeadBackToTheQuestMap()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				startSimRoot_(0, SimCallFrom.QuestMap);
				// As the battle leaves things: its parameter and result.
				SimParamManager.callOtherScene.questId = 102;
				SimParamManager.battleParameter = new SimBattleParameter { battleData = new SimJsonBattleParameterData { questId = 102,
					battlePlayer = new[] { new SimJsonBattlePlayerData { userId = 7 }, new SimJsonBattlePlayerData { userId = 31 } } } };
				SimParamManager.jsonPlayerData = new SimJsonPlayerData { userId = 7, name = "Rin" };
				SimParamManager.soloBattleResult = new SimSoloBattleResult { isWin = true, clearTime = 95, dropItemIds = new[] { 10000001, 10000002 } };

				// The result window shows the gains; its next button leads to the helpers who are no friends.
				Func<SimUIButton> next = () => shown_<SimUIResultRoot>()?.reward.buttonNext;
				until_(() => next()?.onPressOn != null);
				Assert.Equal(("1", "95", "10000001,10000002"), (sent[0]["result"], sent[0]["clearTime"], sent[0]["items"]));
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelGold: 300", screen);
				Assert.Contains("_labelExp: 60", screen);
				Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<SimUIItemIcon>().Length);
				tap_(next());
				until_(() => shown_<SimUIResultFriend>()?.buttonClose.onClick != null);
				Assert.Equal(new[] { "Ann", "Bo" }, UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Select(c => c.GetComponentsInChildren<UILabel>().First(l => l.name == "_labelName").text).OrderBy(n => n));

				// Closing it returns to the quest map the battle was started from.
				tap_(shown_<SimUIResultFriend>().buttonClose);
				until_(() => Host.Program.Screen().Contains("shown: SimQuestMap_1"));
				Assert.Contains("/socialsv/game/quest/QuestList.do", server.asked);
			}
		}

		[Fact]
		public void EventQuestRetryShortOfStaminaAsksTheChargeThenBuysTheRecovery()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home.Replace("\"stamina\":30", "\"stamina\":4,\"potStamina\":2");
				server.replies["/socialsv/game/result/ResultQuestSoloBattle.do"] = _ => result.Replace("\"questId\":102", "\"questId\":201");
				server.replies["/socialsv/shop/ShopBuy.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0,"old_val":4,"new_val":40,"effect_msg":"Recovered"}"""; };
				startSimRoot_(0, SimCallFrom.QuestMap);
				// As the deck select and the battle of the event quest leave things.
				SimParamManager.callOtherScene.questId = 201;
				SimParamManager.jsonQuestData = new SimJsonQuestData { questId = 201, stamina = 10 };
				SimParamManager.battleParameter = new SimBattleParameter { battleData = new SimJsonBattleParameterData { questId = 201,
					battlePlayer = new[] { new SimJsonBattlePlayerData { userId = 7 }, new SimJsonBattlePlayerData { userId = 31 } } } };
				SimParamManager.jsonPlayerData = new SimJsonPlayerData { userId = 7, name = "Rin" };
				SimParamManager.soloBattleResult = new SimSoloBattleResult { isWin = true, clearTime = 95, dropItemIds = new[] { 10000001 } };
				Func<SimUIButton> next = () => shown_<SimUIResultRoot>()?.reward.buttonNext;
				until_(() => next()?.onPressOn != null);
				tap_(next());
				until_(() => shown_<SimUIResultFriend>()?.buttonRetry.onClick != null);

				// Retry with 4 stamina for a quest of 10: the charge dialog shows the stamina pots held.
				tap_(shown_<SimUIResultFriend>().buttonRetry);
				Func<int, SimUIButton> charge = n => shown_<SimUIChargeDialog>()?.GetComponentsInChildren<SimUIButton>().FirstOrDefault(b => b.buttonNo == n);
				until_(() => charge(1)?.onPressOn != null);
				Assert.Contains(Host.Program.Screen(), l => l.Contains("_labelItemAmount: 2"));

				// Its first button buys the recovery: one pot spent, the stamina the reply's.
				tap_(charge(1));
				until_(() => sent.Any(f => f.ContainsKey("id")));
				Assert.Equal("2000", sent.Last()["id"]);
				dialogButton_(1);
				until_(() => SimParamManager.jsonHome.userParam.stamina == 40 && shown_<SimUIChargeDialog>() == null);
				Assert.Equal(1, SimParamManager.jsonHome.userParam.potStamina);
			}
		}

		[Fact]
		public void EventRankingQuestResultShowsTheGainsThenTheRankingThenTheEventQuests()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/result/ResultEventQuestRankingSolo.do"] = f => { lock (sent) sent.Add(f); return """
					{"res":0,"msg":"","stat":0,"questResult":{"questId":201,"exp":40,"gold":200,"clearTime":80,"dropItems":[{"itemId":10000001,"num":1},{"itemId":10000002,"num":2}]},
					"questResultRanking":{"questId":201,"score":700,"scoreSum":1500,"nowScoreSumRank":12,"nextScoreSum":1800,"nextScoreSumRank":11,"normal":[{"score":300},{"score":400}]}}
					"""; };
				server.replies["/socialsv/game/quest/EventQuestList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"questData":[{"eventQuestId":901,"title":"Fire Fest","tab":1,"questData":[{"questId":201}]},{"eventQuestId":902,"title":"Ice Fest","tab":1,"questData":[{"questId":202}]}]}
					""";
				startSimRoot_(0, SimCallFrom.EventQuest);
				SimParamManager.jsonPlayerData = new SimJsonPlayerData { userId = 7, name = "Rin" };
				SimParamManager.battleParameter = new SimBattleParameter { isContest = true, contestEventType = 1, battleData = new SimJsonBattleParameterData { questId = 201,
					battlePlayer = new[] { new SimJsonBattlePlayerData { userId = 7 }, new SimJsonBattlePlayerData { userId = 31 } } } };
				SimParamManager.soloBattleResult = new SimSoloBattleResult { isWin = true, score = 700, clearTime = 80, dropItemIds = new[] { 10000001, 10000002 } };

				// The gains, then the event's ranking with a row for each score (the prefab holds one).
				Func<SimUIButton> next = () => shown_<SimUIResultRoot>()?.reward.buttonNext;
				until_(() => next()?.onPressOn != null);
				Assert.Equal(("1", "700"), (sent[0]["result"], sent[0]["score"]));
				tap_(next());
				Func<SimUIButton> rankingNext = () => shown_<SimUIEventQuestRankingResult>()?.transform.Cast<Transform>().Select(t => t.GetComponent<SimUIButton>()).FirstOrDefault(b => b?.onPressOn != null);
				until_(() => rankingNext() != null);
				Assert.Equal(2, shown_<SimUIEventQuestRankingResult>().scoreNormal.Count);

				// Next leads on to the helper met, then back to the event quests the battle was started from.
				tap_(rankingNext());
				until_(() => shown_<SimUIResultFriend>()?.buttonClose.onClick != null);
				tap_(shown_<SimUIResultFriend>().buttonClose);
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUIEventQuestCell>().Count(c => c.button.onClick != null) == 2);
			}
		}

		[Fact]
		public void TutorialGoesFromItsBattleThroughTheFaceTheNameAndTheDeckToTheHome()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				// My hunter and the guide's, a wave of a wolf, then the boss's.
				server.replies["/socialsv/game/tutorial/TutorialBattleParameter.do"] = _ => """
					{"res":0,"msg":"","stat":0,"battleParameter":{"questId":1,"bgTexture":"bg_tutorial",
						"battlePlayer":[{"userId":7,"name":"Rin","hunter":{"hp":2000,"power":300,"defence":40,"weapon":{"id":1110000001}}},{"userId":0,"name":"Navi","isNpc":true,"hunter":{"hp":2000,"power":300,"defence":40,"weapon":{"id":1120000001}}}],
						"battleMonsterSet":[{"monster":[{"monsterId":1,"hp":100,"power":50,"defence":10}]},{"isBoss":true,"monster":[{"monsterId":1,"hp":200,"power":50,"defence":10}]}]}}
					""";
				server.replies["/socialsv/game/tutorial/FaceList.do"] = _ => """{"res":0,"msg":"","stat":0,"faces":[{"face_id":11,"face_name":"A"},{"face_id":12,"face_name":"B"}]}""";
				// Two sets of three hunters (a set's deck shows all three).
				server.replies["/socialsv/game/tutorial/EquipList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"equipSet":[{"feature":"Swift","spAttck":"Slash","deckData":{"deckId":1,"hunterData":[{"gender":1,"weapon":{"id":1110000001}},{"gender":1,"weapon":{"id":1120000001}},{"gender":1,"weapon":{"id":1120000001}}]}},
						{"feature":"Far","spAttck":"Volley","deckData":{"deckId":2,"hunterData":[{"gender":1,"weapon":{"id":1120000001}},{"gender":1,"weapon":{"id":1110000001}},{"gender":1,"weapon":{"id":1110000001}}]}}]}
					""";
				startSimRoot_(1, SimCallFrom.Title);
				SimParamManager.jsonGameBaseData.gearBase = new[] { new SimJsonGearBaseData { id = 1110000001, type = 111 }, new SimJsonGearBaseData { id = 1120000001, type = 112 } };
				SimParamManager.jsonGameBaseData.monster = new[] { new SimJsonMonsterBaseData { monsterId = 1, name = "Wolf" }, new SimJsonMonsterBaseData { monsterId = 2, name = "Boar" } };

				// A new account's first battle.
				until_(() => Application.loadedLevelName == "BattleScene");
				Assert.Equal("bg_tutorial", SimParamManager.battleParameter.battleData.bgTexture);
				Assert.Equal(SimCallFrom.TutorialBattle, SimParamManager.callOtherScene.callFrom);

				// It plays its scenario (no error shown) and my taps on the attack button win it; the battle goes back to SimRoot,
				// which sends the tutorial's end, and the face select shows the two faces, each for both genders.
				Assert.Equal((BattleMaster.BattleResult.Win, false), battleByTaps_());
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUIFaceChange>().Any(f => f.decideButton.onPressOn != null));
				Assert.Equal("1", sent[0]["tutorialId"]);
				Assert.Equal(3, SimParamManager.jsonLoginData.nextTutorialId);
				SimUIFaceHunterModel[] faces = UnityEngine.Object.FindObjectsOfType<SimUIFaceHunterModel>();
				Assert.Equal(new[] { 11, 12 }, faces.Select(f => f.faceData.face_id).OrderBy(id => id));
				Assert.All(faces, f => Assert.Equal(2, f.hunterModels.Length));

				// The face chosen is set; the hunter's name comes next, then the tutorial's deck select.
				tap_(shown_<SimUIFaceChange>().decideButton);
				yes_();
				until_(() => shown_<SimUIHunterName>()?.okButton.onPressOn != null);
				Assert.Equal(("11", 4), (sent.Last()["face"], SimParamManager.jsonLoginData.nextTutorialId));
				shown_<SimUIHunterName>().nameInput.value = "Rin";
				until_(() => shown_<SimUIHunterName>().okButton.isEnable);
				tap_(shown_<SimUIHunterName>().okButton);
				yes_();
				Func<SimUITutorialWeaponSelect> sets = () => shown_<SimUITutorialWeaponSelect>();
				until_(() => sets()?.buttonRight.onPressOn != null);
				Assert.Contains("_labelFeatures: Swift", Host.Program.Screen());
				Assert.Equal(("Rin", 5), (sent.Last()["user_name"], SimParamManager.jsonLoginData.nextTutorialId));

				// The second set chosen and confirmed: its deck comes in, the choice is set, and the home's tutorial
				// points at the daily missions.
				tap_(sets().buttonRight);
				until_(() => Host.Program.Screen().Contains("_labelFeatures: Far"));
				tap_(UnityEngine.Object.FindObjectsOfType<SimUIButton>().First(b => b.name.StartsWith("SimGearSetSelect")));
				yes_();
				until_(() => shown_<SimUILeadButtons>() is SimUILeadButtons lead && arrowOn_(lead.buttonDailyMission));
				Assert.Equal(("1", 6), (sent.Last()["idx"], SimParamManager.jsonLoginData.nextTutorialId));
			}
		}

		[Fact]
		public void TutorialBattleParameterRefusedOnceIsAskedAgain()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				// The first ask is refused (its message shown); the second's parameter starts the battle.
				server.replies["/socialsv/game/tutorial/TutorialBattleParameter.do"] = f => { lock (sent) { sent.Add(f); return sent.Count == 1 ? """{"res":1,"msg":"Busy","stat":0}""" : """{"res":0,"msg":"","stat":0,"battleParameter":{"questId":1,"bgTexture":"bg_tutorial"}}"""; } };
				startSimRoot_(1, SimCallFrom.Title);
				dialogButton_(1);
				until_(() => Application.loadedLevelName == "BattleScene");
				Assert.Equal((2, "bg_tutorial"), (sent.Count, SimParamManager.battleParameter.battleData.bgTexture));
			}
		}

		[Fact]
		public void TutorialDeckTheServerRefusesShowsTheSetsAgainToChooseOnceMore()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/tutorial/EquipList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"equipSet":[{"feature":"Swift","deckData":{"deckId":1,"hunterData":[{"gender":1,"weapon":{"id":1110000001}},{"gender":1,"weapon":{"id":1120000001}},{"gender":1,"weapon":{"id":1120000001}}]}},
						{"feature":"Far","deckData":{"deckId":2,"hunterData":[{"gender":1,"weapon":{"id":1120000001}},{"gender":1,"weapon":{"id":1110000001}},{"gender":1,"weapon":{"id":1110000001}}]}}]}
					""";
				int tries = 0;
				server.replies["/socialsv/game/tutorial/EquipSet.do"] = f => { lock (sent) sent.Add(f); return Interlocked.Increment(ref tries) == 1 ? """{"res":1,"msg":"Busy","stat":0}""" : replies_["tutorial/EquipSet.do"]; };
				startSimRoot_(5, SimCallFrom.Title);
				SimParamManager.jsonGameBaseData.gearBase = new[] { new SimJsonGearBaseData { id = 1110000001, type = 111 }, new SimJsonGearBaseData { id = 1120000001, type = 112 } };
				Func<SimUITutorialWeaponSelect> sets = () => shown_<SimUITutorialWeaponSelect>();
				Func<SimUIButton> select = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().First(b => b.name.StartsWith("SimGearSetSelect"));

				// The first set (its lances' models too) confirmed, refused, its message closed: the sets show again, and the set chosen again is set.
				until_(() => sets()?.buttonRight.onPressOn != null);
				tap_(select());
				yes_();
				until_(() => Host.Program.Screen().Contains("_labelMessage: Busy"));
				dialogButton_(1);
				until_(() => sets()?.buttonRight.onPressOn != null);
				tap_(select());
				yes_();
				until_(() => SimParamManager.jsonLoginData.nextTutorialId == 6);
				Assert.Equal(new[] { "0", "0" }, sent.Where(f => f.ContainsKey("idx")).Select(f => f["idx"]));
			}
		}

		[Fact]
		public void TutorialMissionLeadsToItsBattleAndBackToItsRewardThenToTheEquipment()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				// Two extra missions that each start a tutorial battle (the first is cleared once its battle is won), two normal ones.
				bool won = false;
				Func<string, string, string> row = (id, title) => "{\"missionId\":" + id + ",\"title\":\"" + title + "\",\"transition\":1,\"transitionParam\":" + (id == "1" ? 2 : 5)
					+ (id == "1" && won ? ",\"isClear\":true" : "") + ",\"progressBase\":1,\"reward\":{\"itemId\":10000001,\"num\":100}}";
				server.replies["/socialsv/game/mission/Mission.do"] = _ => """{"res":0,"msg":"","stat":0,"normalMission":{"mission":[""" + row("41", "Bow") + "," + row("42", "Lance")
					+ """]},"eventMission":{"mission":[""" + row("1", "Sword") + "," + row("2", "Gun") + "]}}";
				server.replies["/socialsv/game/mission/EventMissionRewardGet.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0,"nextTutorialId":8,"eventMission":{"mission":[""" + row("2", "Gun") + "," + row("3", "Axe") + "]}}"; };
				// My hunter and the guide's, a wave of a wolf, then the boss's.
				server.replies["/socialsv/game/tutorial/TutorialBattleParameter.do"] = f => { lock (sent) sent.Add(f); return """
					{"res":0,"msg":"","stat":0,"battleParameter":{"questId":2,"bgTexture":"bg_mission",
						"battlePlayer":[{"userId":7,"name":"Rin","hunter":{"hp":2000,"power":300,"defence":40,"weapon":{"id":1110000001}}},{"userId":0,"name":"Navi","isNpc":true,"hunter":{"hp":2000,"power":300,"defence":40,"weapon":{"id":1120000001}}}],
						"battleMonsterSet":[{"monster":[{"monsterId":1,"hp":100,"power":50,"defence":10}]},{"isBoss":true,"monster":[{"monsterId":1,"hp":200,"power":50,"defence":10}]}]}}
					"""; };
				server.replies["/socialsv/game/tutorial/TutorialBattleResult.do"] = _ => { won = true; return """{"res":0,"msg":"","stat":0,"nextTutorialId":7}"""; };
				// The decks read again after the battle: the tutorial's, as step 8 shows them.
				server.replies["/socialsv/game/GetDeckData.do"] = _ => "{\"res\":0,\"msg\":\"\",\"stat\":0,\"mainDeckNo\":1," + tutorialDecks_(11) + "}";
				startSimRoot_(TutorialDef.START_HOME_1, SimCallFrom.Title);
				gearTables_();
				SimParamManager.jsonGameBaseData.tipsBaseData = new[] { new SimJsonTipsBaseData { timing = 1, title = "Tip 1" }, new SimJsonTipsBaseData { timing = 1, title = "Tip 2" } };
				SimParamManager.jsonGameBaseData.monster = SimParamManager.jsonGameBaseData.monster.Append(new SimJsonMonsterBaseData { monsterId = 1, name = "Wolf" }).ToArray();

				// The home's arrow leads to the missions, opened on the extra ones; the first one's battle, confirmed, is asked for and loaded.
				until_(() => shown_<SimUILeadButtons>() is SimUILeadButtons lead && arrowOn_(lead.buttonDailyMission) && lead.buttonDailyMission.onPressOn != null);
				tap_(shown_<SimUILeadButtons>().buttonDailyMission);
				Func<SimUICellDailyMission> sword = () => UnityEngine.Object.FindObjectsOfType<SimUICellDailyMission>().FirstOrDefault(c => c.buttonMission.onClick != null && c.labelMissionTitle.text == "Sword");
				until_(() => sword() != null && arrowOn_(sword()));
				tap_(sword().buttonMission);
				yes_();
				until_(() => Application.loadedLevelName == "BattleScene");
				Assert.Equal("2", sent.Last()["questId"]);
				Assert.Equal(("bg_mission", SimCallFrom.TutorialBattle), (SimParamManager.battleParameter.battleData.bgTexture, SimParamManager.callOtherScene.callFrom));

				// It plays its scenario (no error shown) and my taps on the attack button win it; the battle goes back to SimRoot,
				// which sends the battle's result, and its next step shows the missions again, the first one cleared.
				Assert.Equal((BattleMaster.BattleResult.Win, false), battleByTaps_());
				until_(() => won && sword() != null);
				Assert.Equal(7, SimParamManager.jsonLoginData.nextTutorialId);

				// Its reward is taken: the item-get dialog, then the next step's arrow on the equipment menu.
				tap_(sword().buttonMission);
				until_(() => shown_<SimUIItemGetWindow>()?.OkButtonSingle.onPressOn != null);
				Assert.Equal("1", sent.Last()["missionId"]);
				tap_(shown_<SimUIItemGetWindow>().OkButtonSingle);
				until_(() => arrowOn_(SimUIManager.menuButtons.GetTransform(SimMenuButtonSelect.Equip)));
				Assert.Equal((8, 100), (SimParamManager.jsonLoginData.nextTutorialId, SimParamManager.jsonHome.userParam.gold));
			}
		}

		[Fact]
		public void TutorialEquipmentStepChangesTheWeaponThenPointsHome()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				server.replies["/socialsv/game/GetDeckData.do"] = _ => "{\"res\":0,\"msg\":\"\",\"stat\":0,\"mainDeckNo\":1," + tutorialDecks_(11) + "}";
				server.replies["/socialsv/game/equip/GetEquipData.do"] = _ => """{"res":0,"msg":"","stat":0,"tutorialGearUniqueId":12,"gear":[{"id":1110000001,"uniqueId":11,"level":1},{"id":1120000001,"uniqueId":12,"level":1}]}""";
				server.replies["/socialsv/game/ItemGet.do"] = _ => """{"res":0,"msg":"","stat":0,"items":[{"id":10000001,"num":3},{"id":10000002,"num":1}]}""";
				server.replies["/socialsv/game/equip/ChangeEquip.do"] = f => { lock (sent) sent.Add(f); return "{\"res\":0,\"msg\":\"\",\"stat\":0,\"nextTutorialId\":9," + tutorialDecks_(12) + "}"; };
				startSimRoot_(TutorialDef.START_EQUIP, SimCallFrom.Title);
				gearTables_();
				// The equipment menu's arrow is on its first cell (gear equip), which alone takes taps.
				Func<bool> arrow = () => Host.Program.Screen().Contains("shown: SimTutorialArrow");
				Func<SimUIButton> equipCell = () => UnityEngine.Object.FindObjectsOfType<SimUICellText>().Select(c => c.button).FirstOrDefault(b => b.buttonNo == 0 && b.onClick != null);
				until_(() => equipCell() != null && arrow());
				tap_(equipCell());
				// The deck's screen: its arrow on the first hunter's edit button.
				until_(() => shown_<SimUIEquipGearEdit>() is SimUIEquipGearEdit gear && arrowOn_(gear.buttonEquipEdits[0]) && gear.buttonEquipEdits[0].onPressOn != null);
				tap_(shown_<SimUIEquipGearEdit>().buttonEquipEdits[0]);
				// The hunter's detail: its arrow on the weapon's change button; the weapon list's on the tutorial's gear.
				until_(() => shown_<SimUIDetailEquipPlates>() is SimUIDetailEquipPlates plates && arrowOn_(plates.equipPlates[0].buttonEquip) && plates.equipPlates[0].buttonEquip.onPressOn != null);
				// Its weapon's icon takes turns at the gear's level and class.
				Func<string, bool> weaponShows = text => shown_<SimUIDetailEquipPlates>().equipPlates[0].gearIcon.GetComponentsInChildren<UILabel>().Any(l => l.text == text);
				until_(() => weaponShows("Lv 1/50"));
				until_(() => weaponShows("Class 111"));
				tap_(shown_<SimUIDetailEquipPlates>().equipPlates[0].buttonEquip);
				Func<SimUICommonIcon> gear = () => shown_<SimUIIconGalleryGear>()?.FindIcon(1);
				until_(() => gear() != null && shown_<SimUIIconGalleryGear>().onClickWithoutDim != null && arrow());
				Assert.False(shown_<SimUIIconGalleryGear>().FindIcon(0).gearIcon.button.isEnable);
				tap_(gear().button);
				// The change window's arrow on its OK: OK sends the change, whose reply moves the tutorial on.
				Func<SimUIButton> ok = () => shown_<SimUIEquipGearChangeWindow>()?.buttonOk;
				until_(() => ok()?.onPressOn != null && arrowOn_(ok()));
				tap_(ok());
				until_(() => SimParamManager.jsonLoginData.nextTutorialId == 9);
				Assert.StartsWith("1,1,12,21,22,23,", sent.Last()["equip"]);
				// Back on the hunter's detail, the ability button's arrow: its two presses show the burst, then the abilities.
				Func<SimUIButton> ability = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimAbilityButton"));
				for (int press = 0; press < 2; press++)
				{
					until_(() => ability()?.onPressOn != null && ability().isEnable && arrow());
					tap_(ability());
				}
				// Then the arrow is on the Home menu button, for step 9.
				until_(() => arrowOn_(SimUIManager.menuButtons.GetTransform(SimMenuButtonSelect.Home)));
			}
		}

		[Fact]
		public void TutorialQuestWonLeadsThroughTheMapsGachaToTheTutorialsEnd()
		{
			var sent = new List<Dictionary<string, string>>();
			using (GameServer.Server server = server_(sent))
			{
				// The boss quest's result moves the tutorial on to the gacha; the list holds the world's gacha quest (104), cleared.
				server.replies["/socialsv/game/result/ResultQuestSoloBattle.do"] = _ => result.Replace("\"res\":0,", "\"res\":0,\"nextTutorialId\":11,");
				server.replies["/socialsv/game/quest/QuestList.do"] = _ => questList.Replace("{\"questId\":102}", "{\"questId\":102,\"clear\":true},{\"questId\":104,\"clear\":true}");
				string gacha = "{\"gachaId\":ID,\"gachaType\":2,\"bannerId\":BANNER,\"title\":\"Gacha ID\",\"isSingle\":true,\"singleItemId\":10000002,\"singleItemNum\":5,\"isMulti\":true,\"multiItemId\":10000002,\"multiItemNum\":50,\"multiNum\":10,\"rate\":[80,15,5]}";
				Func<int, int, string> lineup = (id, banner) => gacha.Replace("ID", id.ToString()).Replace("BANNER", banner.ToString());
				server.replies["/socialsv/game/gacha/GachaLineup.do"] = _ => "{\"res\":0,\"msg\":\"\",\"stat\":0,\"items\":[{\"id\":10000002,\"num\":50},{\"id\":10000004,\"num\":30}],\"gachaLineup\":["
					+ "{\"lineupId\":1,\"isOpen\":true,\"title\":\"Premium\",\"gacha\":[" + lineup(101, 1) + "]},{\"lineupId\":100,\"isOpen\":true,\"title\":\"Chapter 1\",\"gacha\":[" + lineup(1001, 1) + "," + lineup(1002, 2) + "]}]}";
				server.replies["/socialsv/game/gacha/GachaPurchase.do"] = f => { lock (sent) sent.Add(f); return """
					{"res":0,"msg":"","stat":0,"nextTutorialId":12,"capsule":[{"id":1110000001,"num":1,"rarity":3,"capsuleColor":1},{"id":10000004,"num":2,"rarity":4,"capsuleColor":1}]}
					"""; };
				server.replies["/socialsv/game/tutorial/EndTutorial.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0,"nextTutorialId":0}"""; };
				startSimRoot_(TutorialDef.START_QUEST_BOSS, SimCallFrom.QuestMap);
				// As the tutorial's boss quest leaves things, with the gear drawn and its level tables.
				SimParamManager.callOtherScene.questId = 102;
				SimParamManager.battleParameter = new SimBattleParameter { battleData = new SimJsonBattleParameterData { questId = 102,
					battlePlayer = new[] { new SimJsonBattlePlayerData { userId = 7 }, new SimJsonBattlePlayerData { userId = 31 } } } };
				SimParamManager.jsonPlayerData = new SimJsonPlayerData { userId = 7, name = "Rin" };
				SimParamManager.soloBattleResult = new SimSoloBattleResult { isWin = true, clearTime = 95, dropItemIds = new[] { 10000001, 10000002 } };
				gearTables_();
				SimParamManager.jsonGameBaseData.itemBase = new[] { new SimJsonItemBaseData { id = 10000004, name = "Pot" }, new SimJsonItemBaseData { id = 10000005, name = "Key" } };

				// Past the result, the map's arrow is on its gacha icon, which opens the tutorial's gacha (lineup 100).
				until_(() => shown_<SimUIResultRoot>()?.reward.buttonNext.onPressOn != null);
				tap_(shown_<SimUIResultRoot>().reward.buttonNext);
				until_(() => shown_<SimUIResultFriend>()?.buttonClose.onClick != null);
				tap_(shown_<SimUIResultFriend>().buttonClose);
				Func<SimUIQuestIconRoot> gachaIcon = () => SimUIManager.questMap?.questMap?.gachaIcon;
				until_(() => gachaIcon()?.button.onClick != null && arrowOn_(gachaIcon()));
				Assert.Equal(11, SimParamManager.jsonLoginData.nextTutorialId);
				UICamera.Click(gachaIcon().button.eventListener.gameObject);

				// Its arrow is on the first draw; drawn and confirmed, the draw is sent and its gains shown.
				Func<SimUIGachaFrame> first = () => UnityEngine.Object.FindObjectsOfType<SimUIGachaFrame>().FirstOrDefault(f => f.buttonSingleGacha.onClick != null);
				until_(() => first() != null && arrowOn_(first().buttonSingleGacha));
				tap_(first().buttonSingleGacha);
				yes_();
				Func<SimUIButton> ok = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimGachaButtonOK") && b.onPressOn != null);
				until_(() => ok() != null);
				Assert.Equal(("1001", 12), (sent.Last()["gachaId"], SimParamManager.jsonLoginData.nextTutorialId));
				Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<SimUICapsuleIcon>().Length);

				// OK leads home, where the tutorial's end is sent; the home then takes its buttons as usual.
				tap_(ok());
				until_(() => SimParamManager.jsonLoginData.nextTutorialId == 0 && shown_<SimUIMainHomeQuest>()?.buttonInfos[0]._button.onPressOn != null);
				Assert.Equal("12", sent.Last()["tutorialId"]);
			}
		}
	}
}
