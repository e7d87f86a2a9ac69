/*
 * Walks SimRoot's PvP, guild battle (GvG) and contest screens against a local GameServer.Server.
 * server_ builds that server with the shared home and deck replies and one reply per given path,
 * and each of those replies records its path and posted fields in sent. Tests then patch
 * SimParamManager's base data after startSimRoot_, move through the screens with the SimRootRun
 * helpers, and check lines of Host.Program.Screen() and the last request recorded. pvpHome_,
 * guildBattle_ and closeItemDialogs_ open the PvP home, open the guild's battle tab, and close
 * reward dialogs. Result tests start SimRoot from the battle's SimCallFrom and fill
 * battleParameter and soloBattleResult themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Simulation;
using UnityEngine;
using Xunit;
using static Game.Tests.SimRootRun;

namespace Game.Tests
{
	// PvP, GvG and contest: SimRoot started as the title leaves it, their requests answered by the game-server stand-in.
	[Collection("player")]
	public class PvPTests
	{
		/// <summary>
		/// The PvP home reply. Its hunteRank 2 and maxRank 3 are looked up in the hunterRank base
		/// data that the tests set, and they show as that data's names.
		/// </summary>
		const string pvpHome = """
			{"res":0,"msg":"","stat":0,"pvpData":{"hunteRank":2,"maxRank":3,"time":1800000000,"rate":"55%","rank":12,"rankRival":3,"stamina":4,"staminaMax":5}}
			""";
		// Two opponents, each with a formation (the monster at position 2 leads) and the monsters of its waves.
		const string opponents = """
			{"res":0,"msg":"","stat":0,"questId":9001,"searchGold":100,"battleHunterData":[
				{"id":41,"rank":2,"limit":60,"name":"Gai","rate":"40%","formation":[{"position":2,"positionOrder":1,"monsterId":0}],"monster":[{"num":1,"wave":1},{"num":2,"wave":2},{"num":1,"wave":3}]},
				{"id":42,"rank":3,"limit":90,"name":"Tora","rate":"70%","formation":[{"position":2,"positionOrder":1,"monsterId":0}],"monster":[{"num":2,"wave":1},{"num":2,"wave":2},{"num":3,"wave":3}]}]}
			""";
		/// <summary>
		/// The battle start reply: battlePlayer holds the player and the second opponent, and
		/// bgTexture ends up in SimParamManager.battleParameter.
		/// </summary>
		const string battle = """
			{"res":0,"msg":"","stat":0,"cp":3,"battleParameter":{"questId":9001,"bgTexture":"bg_arena",
				"battlePlayer":[{"userId":7,"name":"Rin"},{"userId":42,"name":"Tora"}]}}
			""";

		/// <summary>
		/// Paths in replies are relative to /socialsv/game/. Each closure captures its own
		/// KeyValuePair from the foreach, so every path returns its own value and records its own
		/// key. Home.do and GetDeckData.do are never recorded. A reply set later on server.replies
		/// for the same path replaces the recording closure, so its requests are not in sent.
		/// </summary>
		static GameServer.Server server_(List<(string, Dictionary<string, string>)> sent, Dictionary<string, string> replies)
		{
			var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting());
			server.replies["/socialsv/game/Home.do"] = _ => home;
			server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
			foreach (KeyValuePair<string, string> reply in replies)
				server.replies["/socialsv/game/" + reply.Key] = f => { lock (sent) sent.Add((reply.Key, f)); return reply.Value; };
			return server;
		}

		// The PvP home from the menu, its buttons armed.
		static SimUIPvpHome pvpHome_()
		{
			// until_ polls until the menu's PvP button has its press handler. The home is returned
			// only once its matching button is armed too, so a caller can tap any of its buttons
			// straight away.
			Func<SimUIButton> pvp = () => shown_<SimUIMenuButtons>()?.buttonPvp;
			until_(() => pvp()?.onPressOn != null);
			tap_(pvp());
			until_(() => shown_<SimUIPvpHome>()?.buttonMatching.onPressOn != null);
			return shown_<SimUIPvpHome>();
		}

		[Fact]
		public void PvPHomeLeadsThroughMatchingAndADeckToTheBattleStart()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", pvpHome }, { "pvp/PvPBattleHunter.do", opponents }, { "pvp/PvPBattleParameter.do", battle }, { "quest/QuestHelper.do", helpers } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				// Base data patched after startSimRoot_: rank names for ids 2 and 3, quest 9001
				// from the opponents' reply with no monsters, and a quest kind of type Compe for
				// it.
				SimParamManager.jsonGameBaseData.hunterRank = new[] { new SimJsonHunterRankBaseData { hunterRankId = 2, name = "Bronze" }, new SimJsonHunterRankBaseData { hunterRankId = 3, name = "Silver" } };
				SimParamManager.jsonQuestBaseDatas[9001] = new SimJsonQuestBaseData { questId = 9001, title = "Arena", monster = new int[0] };
				SimParamManager.AddQuestKind(9001, new SimQuestKind { questType = (int)SimQuestType.Compe });

				// The menu's PvP button opens the PvP home: the season's end and the player's rank from the reply.
				SimUIPvpHome home = pvpHome_();
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelRankName: Bronze", screen);
				Assert.Contains("_labelMaxRankName: Silver", screen);
				Assert.Contains("_labelRate: 55%", screen);

				// Matching shows the two opponents of the reply; the second one's battle opens the quest detail.
				tap_(home.buttonMatching);
				until_(() => shown_<SimUIPvpSearch>()?.batteHunter[1]._buttonBattle.onPressOn != null);
				screen = Host.Program.Screen();
				Assert.Contains("_labelName: Tora", screen);
				tap_(shown_<SimUIPvpSearch>().batteHunter[1]._buttonBattle);
				until_(() => shown_<SimUIPvpQuestDetail>()?.buttonSolo.onPressOn != null);
				tap_(shown_<SimUIPvpQuestDetail>().buttonSolo);

				// A helper, then the deck of two: OK sends the start request against that opponent, and the battle loads with its parameters.
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Count(c => c.button.onClick != null) == 2);
				helperAndDeck_(1);
				// Application.loadedLevelName turns to BattleScene once the start reply has been
				// read and the battle scene loaded.
				until_(() => Application.loadedLevelName == "BattleScene");
				(string path, Dictionary<string, string> start) = sent.Last();
				// With helperAndDeck_(1), the start request names the second opponent's id 42,
				// helper 32 and deck 1.
				Assert.Equal(("pvp/PvPBattleParameter.do", "42", "32", "1"), (path, start["rivalUserId"], start["helperUserId"], start["deckNo"]));
				Assert.Equal("bg_arena", SimParamManager.battleParameter.battleData.bgTexture);
				// The loaded battle is marked as a competition, and it is set to return to the
				// Competition result.
				Assert.True(SimParamManager.battleParameter.isCompe);
				Assert.Equal(SimCallFrom.Competition, SimParamManager.callOtherScene.callFrom);
			}
		}

		// A player with no best rank yet (maxRank 0, no such rank in the base data) still gets the PvP home.
		[Fact]
		public void PvPHomeOpensForAPlayerWithNoBestRankYet()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// maxRank 0 matches no hunterRankId of the base data, which holds only 2 and 3.
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", pvpHome.Replace("\"maxRank\":3", "\"maxRank\":0") } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				SimParamManager.jsonGameBaseData.hunterRank = new[] { new SimJsonHunterRankBaseData { hunterRankId = 2, name = "Bronze" }, new SimJsonHunterRankBaseData { hunterRankId = 3, name = "Silver" } };
				// The home opens, its buttons armed; the best rank's name stays blank.
				pvpHome_();
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelRate: 55%", screen);
				// No screen line at all begins with the max rank label's name.
				Assert.DoesNotContain(screen, l => l.StartsWith("_labelMaxRankName:"));
			}
		}

		// A re-search whose first opponent now leads with no monster takes the previous opponent's monster icon away.
		[Fact]
		public void ReSearchDropsTheMonsterIconOfAnOpponentWithNone()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// Interlocked.Increment returns the count after this call, so only the first
			// PvPBattleHunter.do gets withMonster. Every later call gets the plain list with the
			// first opponent renamed.
			int searches = 0;
			// The Replace hits both opponents' formation entries, so in the first reply each leads
			// with bred monster 1310000001.
			string withMonster = opponents.Replace("\"monsterId\":0}", "\"monsterId\":1310000001,\"breed\":{\"id\":1310000001,\"level\":5}}");
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", pvpHome } }))
			{
				// Set directly on server.replies, so these searches are not recorded in sent.
				server.replies["/socialsv/game/pvp/PvPBattleHunter.do"] = _ => Interlocked.Increment(ref searches) == 1 ? withMonster : opponents.Replace("Gai", "Ken");
				startSimRoot_(0, SimCallFrom.Title);
				SimParamManager.jsonGameBaseData.hunterRank = new[] { new SimJsonHunterRankBaseData { hunterRankId = 2, name = "Bronze" }, new SimJsonHunterRankBaseData { hunterRankId = 3, name = "Silver" } };
				tap_(pvpHome_().buttonMatching);
				until_(() => shown_<SimUIPvpSearch>()?.buttonReSearch.onPressOn != null);
				SimUIPvpSearch.ButtleHunter first = shown_<SimUIPvpSearch>().batteHunter[0];
				// icons counts the SimUICommonIcon components under the first row's _trsMonster
				// and leaves out any on _trsMonster itself.
				Func<int> icons = () => first._trsMonster.GetComponentsInChildren<SimUICommonIcon>().Count(c => c.transform != first._trsMonster);
				Assert.Equal(1, icons());

				tap_(shown_<SimUIPvpSearch>().buttonReSearch);
				// dialogButton_(2) answers the dialog that the re-search button opens.
				dialogButton_(2);
				// The first row's name changing to the second reply's shows the list redrawn
				// before the icons are counted again.
				until_(() => first._labelName.text == "Ken");
				Assert.Equal(0, icons());
			}
		}

		// Two monsters bred by the player, known to the base data.
		static void breedMonsters_()
		{
			// Base data for the two monster ids used across these tests: a name for each, a breed
			// entry for each and one max-level entry.
			SimParamManager.jsonGameBaseData.monster = new[] { new SimJsonMonsterBaseData { monsterId = 1310000001, name = "Wolf" }, new SimJsonMonsterBaseData { monsterId = 1320000001, name = "Bear" } };
			SimParamManager.jsonGameBaseData.breedMonsterBaseData = new[] { new SimJsonBreedMonsterBaseData { monsterId = 1310000001 }, new SimJsonBreedMonsterBaseData { monsterId = 1320000001 } };
			SimParamManager.jsonGameBaseData.breedMonsterMaxLevelData = new[] { new SimJsonBreedMonsterMaxLevelData { levelMax = 20 } };
		}
		/// <summary>
		/// The GetBreedMonsterData.do reply: the player's monsters of those two ids, with the
		/// nicknames the formation and the gallery show.
		/// </summary>
		const string breeds = """
			{"res":0,"msg":"","stat":0,"breedData":[{"id":1310000001,"level":5,"name":"Fang"},{"id":1320000001,"level":7,"name":"Paw"}]}
			""";

		[Fact]
		public void FormationSlotTakesABredMonsterChosenFromTheList()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// Two slots of the formation: the first holds the wolf, the second is empty; the change puts the bear there.
			const string formation = """
				{"res":0,"msg":"","stat":0,"formation":[{"position":0,"positionOrder":1,"monsterId":1310000001},{"position":1,"positionOrder":1,"monsterId":0}],
					"monster":[{"wave":1,"num":1,"limit":2},{"wave":2,"num":0,"limit":2}],
					"equipBonus":[{"iconId":1,"title":"Sword","text":"Swords hit harder","rate":"+10%"},{"iconId":2,"title":"Bow","text":"Bows hit harder","rate":"+5%"}],
					"monsterBonus":[{"iconId":3,"title":"Beast","text":"Beasts last longer","rate":"+20%"}]}
				""";
			// The PvPChangeFormation.do reply, with both slots filled; the formation is redrawn
			// from it.
			const string changed = """
				{"res":0,"msg":"","stat":0,"formation":[{"position":0,"positionOrder":1,"monsterId":1310000001},{"position":1,"positionOrder":1,"monsterId":1320000001}]}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", pvpHome }, { "pvp/PvPFormationList.do", formation }, { "breed/GetBreedMonsterData.do", breeds }, { "pvp/PvPChangeFormation.do", changed } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				breedMonsters_();
				tap_(pvpHome_().buttonFormation);

				// The formation shows its two slots, the first with the wolf's nickname; the empty one opens the list of bred monsters.
				Func<SimUIPvPMonsterCell[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUIPvPMonsterCell>();
				// Both slot cells are awaited, the second armed, before the screen is read.
				until_(() => cells().Length == 2 && cells()[1].button.onClick != null);
				Assert.Contains("_labelNickName: Fang", Host.Program.Screen());
				// The empty slot is clicked through the cell whose formation position is 1, not by
				// its index among the cells.
				UICamera.Click(cells().First(c => c.formation.position == 1).button.eventListener.gameObject);
				// bear looks through every icon for breed id 1320000001 with an armed button.
				// Icons without breedData or button are passed over through the null-conditional
				// reads.
				Func<SimUICommonIcon> bear = () => UnityEngine.Object.FindObjectsOfType<SimUICommonIcon>().FirstOrDefault(i => i.breedData?.id == 1320000001 && i.button?.onClick != null);
				// The gallery's own onClick is awaited as well, so a click on the icon is handled.
				until_(() => bear() != null && shown_<SimUIIconGalleryBreed>().onClick != null);
				UICamera.Click(bear().button.eventListener.gameObject);

				// The change is sent for that slot, and the formation comes back with the bear in it.
				until_(() => cells().Length == 2 && Host.Program.Screen().Contains("_labelNickName: Paw"));
				(string path, Dictionary<string, string> change) = sent.Last();
				// position 1 and positionOrder 1 are those of the slot clicked, and monsterId is
				// the chosen monster's.
				Assert.Equal(("pvp/PvPChangeFormation.do", "1320000001", "1", "1"), (path, change["monsterId"], change["position"], change["positionOrder"]));

				// The bonus button shows the reply's gear bonuses.
				Func<SimUIButton> bonus = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimMenuSubFormation") && b.onPressOn != null);
				until_(() => bonus() != null);
				tap_(bonus());
				// The first tab holds the reply's two equip bonuses; the monster bonus has one row
				// only.
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUIGvgBonusCell>().Length == 2);
				Assert.Contains("_labelBonus: +10%", Host.Program.Screen());
				Assert.Contains("_labelName: Bow", Host.Program.Screen());
			}
		}

		[Fact]
		public void ResultLogListsAttacksAndDefencesAndADefenceShowsItsWaves()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// Two attacks, ids 61 and 62, and two defences, ids 71 and 72, each with a rival name.
			const string records = """
				{"res":0,"msg":"","stat":0,"attackNum":2,"attackWin":1,"defenseNum":2,"defenseWin":1,
					"attackRecord":[{"id":61,"title":"Arena","rivalName":"Gai","badge":12,"rivalRank":2,"time":1700000000,"result":"WIN"},{"id":62,"title":"Arena","rivalName":"Tora","badge":0,"rivalRank":3,"time":1700100000,"result":"LOSE"}],
					"defenseRecord":[{"id":71,"title":"Arena","rivalName":"Mio","rate":"30%","rivalRank":2,"time":1700200000,"result":"WIN"},{"id":72,"title":"Arena","rivalName":"Sou","rate":"80%","rivalRank":3,"time":1700300000,"result":"LOSE"}]}
				""";
			// The detail of defence 72: two waves by monster id, the first cleared and the second
			// not.
			const string detail = """
				{"res":0,"msg":"","stat":0,"detail":{"title":"Arena","result":"LOSE","myRank":2,"rivalName":"Sou","rivalRank":3,"time":1700300000},
					"wave":[{"position":0,"monsterId":1310000001,"monsterLevel":10,"clearTime":42000,"isClear":true},{"position":1,"monsterId":1320000001,"monsterLevel":12,"clearTime":0,"isClear":false}]}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", pvpHome }, { "pvp/PvPRecord.do", records }, { "pvp/PvPRecordDetail.do", detail } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				breedMonsters_();
				tap_(pvpHome_().buttonResultLog);

				// The attacks first; the defence tab lists the defences, and one of them opens its waves.
				Func<SimUIPvPResultLogCell[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUIPvPResultLogCell>().Where(c => c.gameObject.activeInHierarchy).ToArray();
				until_(() => cells().Length == 2 && cells()[1].button.onClick != null);
				// The names are sorted because FindObjectsOfType gives no fixed order.
				Assert.Equal(new[] { "Gai", "Tora" }, cells().Select(c => c.GetComponentsInChildren<UILabel>().First(l => l.name == "_labelRivalName").text).OrderBy(n => n));
				tap_(shown_<SimUIPvPTab2>().tabButton[1].button);
				// A cell for record 72 appearing shows that the defence list has replaced the
				// attacks.
				until_(() => cells().Any(c => c.recordId == 72) && cells()[1].button.onClick != null);
				Assert.Equal(new long[] { 71, 72 }, cells().Select(c => c.recordId).OrderBy(n => n));
				UICamera.Click(cells().First(c => c.recordId == 72).button.eventListener.gameObject);
				// Both waves' monsters are named from breedMonsters_' base data by their ids.
				until_(() => Host.Program.Screen().Contains("_labelMonsterName: Bear"));
				Assert.Contains("_labelRivalName: Sou", Host.Program.Screen());
				Assert.Contains("_labelMonsterName: Wolf", Host.Program.Screen());
				(string path, Dictionary<string, string> asked) = sent.Last();
				// The detail request carries the record's id, with type 1 from the defence tab.
				Assert.Equal(("pvp/PvPRecordDetail.do", "72", "1"), (path, asked["id"], asked["type"]));
			}
		}

		[Fact]
		public void RankingShowsTheFirstAndTheRowsOfEachRound()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// One first place and two rows, so three cells and three names.
			const string ranking = """
				{"res":0,"msg":"","stat":0,"first":{"userId":50,"name":"Top"},"firstScore":900,"playerScore":300,"playerRank":12,
					"ranking":[{"userId":51,"name":"Gai","rank":2,"score":800},{"userId":52,"name":"Tora","rank":3,"score":700}]}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", pvpHome }, { "pvp/PvPRanking.do", ranking } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				tap_(pvpHome_().buttonRanking);
				Func<SimUIPvpRankingCell[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUIPvpRankingCell>().Where(c => c.gameObject.activeInHierarchy).ToArray();
				until_(() => shown_<SimUIPvpRankingTab>()?.buttonLast.onPressOn != null);
				Assert.Equal(new[] { "Gai", "Top", "Tora" }, cells().Select(c => c.GetComponentsInChildren<UILabel>().First(l => l.name == "_labelName").text).OrderBy(n => n));
				// The first PvPRanking.do asks for round 0.
				Assert.Equal("0", sent.Last().Item2["round"]);

				// The last round's tab asks again for that round.
				tap_(shown_<SimUIPvpRankingTab>().buttonLast);
				// sent then holds PvPHome.do and the two ranking requests.
				until_(() => sent.Count == 3 && shown_<SimUIPvpRankingTab>().buttonNow.onPressOn != null);
				Assert.Equal("1", sent.Last().Item2["round"]);
			}
		}

		[Fact]
		public void RewardDialogListsTheRankRewardsThenTheRivalRewards()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// The two reward lists are put into the PvPHome.do reply just before its pvpData key,
			// at the reply's top level.
			string home = pvpHome.Replace("\"pvpData\"", """
				"rankReward":[{"title":"Rank 1","detail":"Gold x3","iconId":10000001},{"title":"Rank 2","detail":"Gold x2","iconId":10000001}],
				"rivalReward":[{"title":"Beat 5","detail":"Gem x1","iconId":10000002},{"title":"Beat 10","detail":"Gem x2","iconId":10000002}],
				"pvpData"
				""");
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", home } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				tap_(pvpHome_().buttonRewardRank);
				Func<string[]> titles = () => UnityEngine.Object.FindObjectsOfType<SimUIGvgRewardCell>().Select(c => c.GetComponentsInChildren<UILabel>().First(l => l.name == "_labelName").text).OrderBy(n => n).ToArray();
				until_(() => shown_<SimUIGvgBonusDialogWindow>()?.buttonOk.onPressOn != null);
				// The rank rewards are on the dialog's first tab.
				Assert.Equal(new[] { "Rank 1", "Rank 2" }, titles());
				// The second tab replaces them with the rival rewards.
				tap_(shown_<SimUIGvgBonusDialogWindow>().buttonTab[1].button);
				until_(() => titles().Contains("Beat 5"));
				// Sorted as strings, "Beat 10" comes before "Beat 5", because '1' sorts before
				// '5'.
				Assert.Equal(new[] { "Beat 10", "Beat 5" }, titles());
			}
		}

		[Fact]
		public void PvPHomeShowsTheLastWeeksResultThenTheRankChangeThenGivesTheRewards()
		{
			// Adds a week's result, with one reward and one shared reward, and a rank change from
			// 2 to 3 to the home reply.
			string home = pvpHome.Replace("\"pvpData\"", """
				"weekResult":{"hunteRank":2,"badge":120,"ranking":5,"startTime":1800000000,"endTime":1800600000,"maxRank":3,
					"reward":[{"iconId":10000001,"text":"Gold x3","reward":[{"itemId":10000001,"num":3}]}],
					"allReward":[{"iconId":10000002,"text":"Potion x1","reward":[{"itemId":10000002,"num":1}]}],
					"rivalResult":{"ranking":4,"rankingMax":10,"bestRivals":[{"name":"Gai","hunterRank":2,"ranking":1,"badge":300},{"name":"Tora","hunterRank":3,"ranking":2,"badge":250}]}},
				"rankPerformance":{"isPromote":true,"beforeRank":2,"afterRank":3},
				"pvpData"
				""");
			using (GameServer.Server server = server_(new List<(string, Dictionary<string, string>)>(), new Dictionary<string, string> { { "pvp/PvPHome.do", home } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				SimParamManager.jsonGameBaseData.hunterRank = new[] { new SimJsonHunterRankBaseData { hunterRankId = 2, name = "Bronze" }, new SimJsonHunterRankBaseData { hunterRankId = 3, name = "Silver" } };
				// The menu is tapped here instead of through pvpHome_, whose wait for the matching
				// button would only end after the result, the rank change and the rewards.
				Func<SimUIButton> pvp = () => shown_<SimUIMenuButtons>()?.buttonPvp;
				until_(() => pvp()?.onPressOn != null);
				tap_(pvp());

				// The week's result: the rank reached, its reward; a touch, the best rivals; its close button ends it.
				Func<SimUIPvPResultCutIn02> week = () => shown_<SimUIPvPResultCutIn02>();
				until_(() => week() != null);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelRankName: Bronze", screen);
				Assert.Contains("_labelBestRankName: Silver", screen);
				Assert.Contains("_labelRewardName: Gold x3", screen);
				// touchUntil_ touches the screen until the rival result part is active.
				touchUntil_(() => week().goRivalResult.activeSelf);
				Assert.Contains("name: Tora", Host.Program.Screen());
				// The close button is found by its name among the cut-in's buttons.
				tap_(week().GetComponentsInChildren<SimUIButton>().First(b => b.name == "_buttonClose"));

				// The rank change, Bronze to Silver; its button ends it, then the two rewards are given and the home listens.
				Func<SimUIButton> end = () => shown_<SimUIPvPRankUp>()?.GetComponentsInChildren<SimUIButton>().First(b => b.name == "buttonEnd_");
				until_(() => end()?.onPressOn != null);
				Assert.Contains("labelAfter_: Silver", Host.Program.Screen());
				tap_(end());
				// Two item dialogs, one for reward and one for allReward, are closed before the
				// home is armed.
				closeItemDialogs_(2);
				until_(() => shown_<SimUIPvpHome>()?.buttonMatching.onPressOn != null);
			}
		}

		[Fact]
		public void PvPResultShowsTheWavesClearedThenTheBadgesAndRank()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// rivalQuestData gives three points and three clear times. Our clear time of 75000
			// falls between the first two of those times.
			const string result = """
				{"res":0,"msg":"","stat":0,"questResult":{"questId":9001,"wave":1,"rivalQuestData":{"getPoint":[30,20,10],"clearTime":[60000,90000,120000]},
					"rivalRateBadge":4,"myRateBadge":2,"getBadge":25,"totalBadge":140,"nowBadge":95,"rank":3,"nextPoint":15}}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "result/PvPResultQuestBattle.do", result } }))
			{
				// Started from Competition, SimRoot goes to the PvP result and not the home.
				startSimRoot_(0, SimCallFrom.Competition);
				// Silver is given rankNum 3, the rank that the result reply reaches.
				SimParamManager.jsonGameBaseData.hunterRank = new[] { new SimJsonHunterRankBaseData { hunterRankId = 2, name = "Bronze" }, new SimJsonHunterRankBaseData { hunterRankId = 3, name = "Silver", rankNum = 3 } };
				breedMonsters_();
				// As the PvP battle leaves things: its parameter (two waves) and its result.
				SimParamManager.battleParameter = new SimBattleParameter { isCompe = true, questName = "Arena", battleData = new SimJsonBattleParameterData { questId = 9001, bgTexture = "bg_arena",
					battleMonsterSet = new[] { new SimJsonBattleMonsterSet { monster = new[] { new SimJsonBattleMonsterData { monsterId = 1310000001, level = 10 } } }, new SimJsonBattleMonsterSet { monster = new[] { new SimJsonBattleMonsterData { monsterId = 1320000001, level = 12 } } } } } };
				// A win in 75000, which the result request sends.
				SimParamManager.soloBattleResult = new SimSoloBattleResult { isWin = true, clearTime = 75000 };

				// The second wave's level label shows that both waves are drawn.
				until_(() => Host.Program.Screen().Contains("_labelWord: Lv 12"));
				// A win is sent as result 1, together with the battle's clear time.
				Assert.Equal(("result/PvPResultQuestBattle.do", "1", "75000"), (sent[0].Item1, sent[0].Item2["result"], sent[0].Item2["clearTime"]));
				List<string> screen = Host.Program.Screen();
				// The reply's wave 1 is counted against the two monster sets.
				Assert.Contains("_labelClear: 1/2", screen);
				Assert.Contains("monsterName: Wolf", screen);
				Assert.Contains("monsterName: Bear", screen);
				// A touch goes on to the badges won against the rival's times and the rank reached; the next, home.
				touchUntil_(() => Host.Program.Screen().Contains("_labelGetBadge: 25"));
				screen = Host.Program.Screen();
				Assert.Contains("_labelGetBadge: 25", screen);
				// 01:30:00 is the rival's 90000 read as milliseconds and shown as minutes, seconds
				// and hundredths.
				Assert.Contains("_labelTime: 01:30:00", screen);
				Assert.Contains("_labelRank: 3", screen);
				// Further touches lead home; the run ends once Home.do has been asked.
				touchUntil_(() => server.asked.Contains("/socialsv/game/Home.do"));
			}
		}

		// The home's reply with a result to show before the home (startTime set: the result has not been seen).
		static GameServer.Server homeWith_(string result)
		{
			// server_ with no extra paths gives the shared home and deck replies.
			GameServer.Server server = server_(new List<(string, Dictionary<string, string>)>(), new Dictionary<string, string>());
			// The result is put into the shared home reply just before its userParam key.
			server.replies["/socialsv/game/Home.do"] = _ => home.Replace("\"userParam\"", result + ",\"userParam\"");
			return server;
		}

		// Each item dialog shown is closed with its OK, until the home's menu is back.
		static void closeItemDialogs_(int count)
		{
			// Each OK is awaited until it loses its handler before the next round, so the same
			// window is never tapped twice.
			for (int i = 0; i < count; i++)
			{
				Func<SimUIButton> ok = () => shown_<SimUIItemMultiGetWindow>()?.button;
				until_(() => ok()?.onPressOn != null);
				tap_(ok());
				until_(() => ok()?.onPressOn == null);
			}
			// Returns only once the menu's PvP button is armed again.
			until_(() => shown_<SimUIMenuButtons>()?.buttonPvp.onPressOn != null);
		}

		[Fact]
		public void GvGResultOfTheHomeShowsTheScoresThenGivesItsRewards()
		{
			// A won guild battle with a negative rank point gain and two rewards, in the home
			// reply.
			using (GameServer.Server server = homeWith_("""
				"gvgResultData":{"isWin":true,"title":"Dragon Arena","startTime":1800000000,"guildName":"Blue","rivalName":"Red","guildScore":5200,"rivalScore":4100,
					"rankPointGain":-12,"rankPoint":300,"guildPointRate":1.5,"guildPoint":80,"playerScore":900,"playerPointRate":2,"playerPoint":30,
					"reward":[{"title":"Win","reward":{"iconId":10000001,"text":"Gold x2","reward":[{"itemId":10000001,"num":2}]}},
						{"title":"Score","reward":{"iconId":10000002,"text":"Potion x1","reward":[{"itemId":10000002,"num":1}]}}]}
				"""))
			{
				startSimRoot_(0, SimCallFrom.Title);
				// The cut-in, then the scores counted up, then (a touch) the points and the two rewards.
				until_(() => Host.Program.Screen().Contains("_labelMyGuildScore: 5200"));
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelRivalGuildScore: 4100", screen);
				// The gain is written with a full-width minus and the rate with a multiplication
				// sign.
				Assert.Contains("_labelRankPointGain: －12", screen);
				Assert.Contains("_labelGuildPointRate: ×1.5", screen);
				// The reward titles are already on screen before the touch.
				Assert.Contains("labelTitle: Score", screen);
				// The touch goes on until the first item window is shown.
				touchUntil_(() => shown_<SimUIItemMultiGetWindow>() != null);
				closeItemDialogs_(2);
				// After the rewards, SimParamManager no longer holds the GvG result.
				Assert.Null(SimParamManager.gvgResultData);
			}
		}

		[Fact]
		public void ContestResultOfTheHomeShowsTheScoreAndRankThenGivesItsReward()
		{
			using (GameServer.Server server = homeWith_("""
				"contestResult":{"title":"Spring Contest","startTime":1800000000,"endTime":1800600000,"score":4200,"ranking":4,
					"reward":{"title":"Top 10","iconId":10000001,"reward":[{"itemId":10000001,"num":2},{"itemId":10000002,"num":1}]}}
				"""))
			{
				startSimRoot_(0, SimCallFrom.Title);
				// Item names for the reward list, set after startSimRoot_ and before the list is
				// drawn.
				SimParamManager.jsonGameBaseData.itemBase = new[] { new SimJsonItemBaseData { id = 10000001, name = "Gold" }, new SimJsonItemBaseData { id = 10000002, name = "Potion" } };
				// The cut-in, then the score, the rank and the reward list; closing it (its button listens from its first frame on) gives the reward.
				Func<SimUIPVPResultCutIn02Contest> result = () => shown_<SimUIPVPResultCutIn02Contest>();
				// The window and its reward label are awaited together, so the screen is read
				// after the labels are filled.
				until_(() => result() != null && Host.Program.Screen().Any(l => l.StartsWith("_labelReward: ")));
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelReward: Top 10", screen);
				Assert.Contains(screen, l => l.StartsWith("_labelRewardList: Gold") && l.Contains("Potion"));
				// Each poll taps the close button while the window is shown, and the wait ends
				// once the window is gone.
				until_(() => { if (result() != null) tap_(result().GetComponentsInChildren<SimUIButton>().First(b => b.name == "_buttonClose")); return result() == null; });
				closeItemDialogs_(1);
				// After the reward, SimParamManager no longer holds the contest result.
				Assert.Null(SimParamManager.contestResultData);
			}
		}

		[Fact]
		public void ContestHomeShowsItsRewardsAndItsRanking()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// The ContestTop.do reply, with two ranking rewards and the contest's quest.
			const string top = """
				{"res":0,"msg":"","stat":0,"status":2,"title":"Spring Contest","startTime":1800000000,"endTime":1800600000,"score":4200,"ranking":4,"questData":{"questId":9101},
					"rankingReward":[{"title":"Top 1","detail":"Gem x10","iconId":10000001},{"title":"Top 10","detail":"Gem x3","iconId":10000002}]}
				""";
			// The first place and two rows, in the same form as the PvP ranking.
			const string ranking = """
				{"res":0,"msg":"","stat":0,"first":{"userId":50,"name":"Top"},"firstScore":9000,"playerScore":4200,"playerRanking":4,
					"ranking":[{"userId":51,"name":"Gai","rank":2,"score":8000},{"userId":52,"name":"Tora","rank":3,"score":7000}]}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", pvpHome }, { "contest/ContestTop.do", top }, { "contest/ContestRanking.do", ranking } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				pvpHome_();
				// The PvP home's contest button opens the contest home of ContestTop.do.
				tap_(shown_<SimUIContestMenuButton>().button);
				Func<SimUIContestHome> contest = () => shown_<SimUIContestHome>();
				until_(() => contest()?.buttonRanking.onPressOn != null);
				Assert.Contains("_labelTitle: Spring Contest", Host.Program.Screen());

				// Its rewards: a row each.
				tap_(contest().buttonReward);
				Func<SimUIButton> ok = () => shown_<SimUIContestDialogWindow>()?.buttonOk;
				until_(() => ok()?.onPressOn != null);
				// One cell per reward of the reply, sorted because FindObjectsOfType gives no
				// fixed order.
				Assert.Equal(new[] { "Top 1", "Top 10" }, UnityEngine.Object.FindObjectsOfType<SimUIGvgRewardCell>().Select(c => c.GetComponentsInChildren<UILabel>().First(l => l.name == "_labelName").text).OrderBy(n => n));
				tap_(ok());

				// Its ranking: the first and the rows of ContestRanking.do.
				until_(() => contest()?.buttonRanking.onPressOn != null);
				tap_(contest().buttonRanking);
				until_(() => shown_<SimUIPvpRankingTab>()?.buttonLast.onPressOn != null);
				// The contest ranking uses the PvP ranking's tab and cells: the first place and
				// the two rows.
				Assert.Equal(new[] { "Gai", "Top", "Tora" }, UnityEngine.Object.FindObjectsOfType<SimUIPvpRankingCell>().Where(c => c.gameObject.activeInHierarchy).Select(c => c.GetComponentsInChildren<UILabel>().First(l => l.name == "_labelName").text).OrderBy(n => n));
			}
		}

		[Fact]
		public void ContestQuestStartsItsBattleWithAHelperAndADeck()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			const string top = """
				{"res":0,"msg":"","stat":0,"status":2,"title":"Spring Contest","endTime":4000000000,"questData":{"questId":9101,"message":"Beat the wolf fast"}}
				""";
			// The solo battle start reply for the contest's quest, with helper 32 as the second
			// battle player.
			const string battle = """
				{"res":0,"msg":"","stat":0,"cp":3,"contestEventType":0,"battleParameter":{"questId":9101,"bgTexture":"bg_contest",
					"battlePlayer":[{"userId":7,"name":"Rin"},{"userId":32,"name":"Bo"}]}}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", pvpHome }, { "contest/ContestTop.do", top }, { "quest/QuestHelper.do", helpers }, { "quest/QuestSoloBattleParameter.do", battle } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				// Base data for quest 9101, set after startSimRoot_ and before its detail opens.
				SimParamManager.jsonQuestBaseDatas[9101] = new SimJsonQuestBaseData { questId = 9101, title = "Wolf Hunt", monster = new int[0] };
				SimParamManager.AddQuestKind(9101, new SimQuestKind { questType = 11 });
				pvpHome_();
				tap_(shown_<SimUIContestMenuButton>().button);
				Func<SimUIContestHome> contest = () => shown_<SimUIContestHome>();
				until_(() => contest()?.buttonQuest.onPressOn != null);

				// The quest's detail, then a helper and the deck: the battle loads as the contest's.
				tap_(contest().buttonQuest);
				until_(() => shown_<SimUIContestQuestDetail>()?.buttonSolo.onPressOn != null);
				tap_(shown_<SimUIContestQuestDetail>().buttonSolo);
				// The two helper cells from QuestHelper.do are awaited before a helper and a deck
				// are chosen.
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Count(c => c.button.onClick != null) == 2);
				helperAndDeck_(1);
				until_(() => Application.loadedLevelName == "BattleScene");
				(string path, Dictionary<string, string> start) = sent.Last();
				// The start request names the contest's quest and helper 32.
				Assert.Equal(("quest/QuestSoloBattleParameter.do", "9101", "32"), (path, start["questId"], start["helperUserId"]));
				// The loaded battle is marked as the contest's, and it is set to return to the
				// Contest result.
				Assert.True(SimParamManager.battleParameter.isContest);
				Assert.Equal(SimCallFrom.Contest, SimParamManager.callOtherScene.callFrom);
			}
		}

		[Fact]
		public void ContestBattleResultShowsTheScoresAgainstTheBestAndTheRank()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// The score 4600 is above the highscore 4200. It has two parts, 2600 and 2000.
			const string result = """
				{"res":0,"msg":"","stat":0,"questResult":{"questId":9101,"score":4600,"highscore":4200,
					"normal":[{"iconId":1,"name":"Speed","param":"01:10","score":2600},{"iconId":2,"name":"No damage","param":"0","score":2000}]}}
				""";
			const string top = """
				{"res":0,"msg":"","stat":0,"status":2,"title":"Spring Contest","ranking":3,"nextScore":5000,"nextRanking":2,"questData":{"questId":9101,"message":"Beat the wolf fast"}}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "result/ContestResultQuestSoloBattle.do", result }, { "contest/ContestTop.do", top } }))
			{
				// Started from Contest, SimRoot goes to the contest result.
				startSimRoot_(0, SimCallFrom.Contest);
				// As the contest's battle leaves things: its parameter and result.
				SimParamManager.battleParameter = new SimBattleParameter { isContest = true, questName = "Wolf Hunt", battleData = new SimJsonBattleParameterData { questId = 9101, bgTexture = "bg_contest" } };
				// A win in 70000, which the result request sends.
				SimParamManager.soloBattleResult = new SimSoloBattleResult { isWin = true, clearTime = 70000 };

				// The score's parts, the task of the contest's quest and, the score beating the best, the new best; a touch goes home.
				until_(() => Host.Program.Screen().Contains("_labelTask: Beat the wolf fast"));
				// A win is sent as result 1, together with the clear time.
				Assert.Equal(("result/ContestResultQuestSoloBattle.do", "1", "70000"), (sent[0].Item1, sent[0].Item2["result"], sent[0].Item2["clearTime"]));
				List<string> screen = Host.Program.Screen();
				Assert.Contains("name: Speed", screen);
				Assert.Contains("param: 0", screen);
				// goScoreUpdate is active because the score beat the highscore.
				Assert.True(shown_<SimUIPVPResultContest>().goScoreUpdate.activeSelf);
				touchUntil_(() => server.asked.Contains("/socialsv/game/Home.do"));
			}
		}

		/// <summary>
		/// BadgeInfo.do's reply; guildBattle_ waits for its gvgStatus of 1 in jsonBadgeData.
		/// </summary>
		const string badge = """{"res":0,"msg":"","stat":0,"badgeData":{"gvgStatus":1}}""";
		/// <summary>
		/// The guild home with a guild battle open. Its gp of 30 out of maxGp 100 shows as 30/100.
		/// </summary>
		const string guild = """
			{"res":0,"msg":"","stat":0,"guild":{"id":5,"name":"Blue"},"gvgStatus":2,
				"gvgOpen":{"title":"Dragon Arena","rivalName":"Red","startTime":1800000000,"endTime":4000000000,"gp":30,"maxGp":100,"heatRateMax":10}}
			""";

		// Three quests (one a slot); the second's waves hold monsters found by the guild's hunters, and it costs more points than the guild has.
		const string gvgQuests = """
			{"res":0,"msg":"","stat":0,"damage":[100,200,300,400],"quest":[
				{"questId":9201,"gp":10,"rate":1.5},
				{"questId":9202,"gp":50,"rate":2,"monster":[
					{"wave":1,"num":3,"attackRate":"110","hpRate":"120","discover":[{"monsterId":1310000001,"lv":10,"hunter":"Gai","time":1800000000},{"monsterId":1320000001,"lv":12,"hunter":"Tora","time":1800000600}]},
					{"wave":2,"num":1},{"wave":3,"num":1}]},
				{"questId":9203,"gp":20,"rate":3}]}
			""";
		/// <summary>
		/// A title for each of the three quest ids, made from the id, with no monsters.
		/// </summary>
		static void gvgQuestBase_()
		{
			foreach (int id in new[] { 9201, 9202, 9203 })
				SimParamManager.jsonQuestBaseDatas[id] = new SimJsonQuestBaseData { questId = id, title = "Gate " + id, monster = new int[0] };
		}

		// The guild's battle tab (the badge tells of a guild battle), its buttons armed.
		static SimUIGuildHomeRoot03 guildBattle_()
		{
			// The guild's base data: a text for each category id the guild holds (0), a level.
			var any = new[] { new SimJsonGuildCategoryBaseData { id = 0, text = "Any" } };
			// Each category list is given the same single entry, and levelBase one default entry.
			SimParamManager.jsonGameBaseData.guildBase = new SimJsonGuildBaseData { activity = any, admission = any, activeTime = any, scale = any, level = any, position = any, gvgRank = any, levelBase = new[] { new SimJsonGuildLevelBaseData() } };
			Func<SimUIButton> guildButton = () => shown_<SimUIMenuButtons>()?.buttonGuild;
			// The tap also waits for jsonBadgeData's gvgStatus to be 1, which is only so once
			// BadgeInfo.do's reply has been read.
			until_(() => guildButton()?.onPressOn != null && SimParamManager.jsonBadgeData?.gvgStatus == 1);
			tap_(guildButton());
			// Returned once the quest button is armed, so callers can tap the tab's buttons
			// straight away.
			until_(() => shown_<SimUIGuildHomeRoot03>()?.buttonQuest.onPressOn != null);
			return shown_<SimUIGuildHomeRoot03>();
		}

		[Fact]
		public void GvGQuestsOfTheGuildShowTheirMonstersAndOneBeyondTheGuildsPointsIsRefused()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "home/BadgeInfo.do", badge }, { "guild/GuildHome.do", guild }, { "gvg/GvGQuestList.do", gvgQuests } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				breedMonsters_();
				gvgQuestBase_();

				// The guild's battle tab: its quest button lists the three quests with their points.
				tap_(guildBattle_().buttonQuest);
				// The second quest's button being armed shows the list drawn.
				until_(() => shown_<SimUIGvGQuestSelect>()?.buttons[1].onPressOn != null);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelGp: 30/100", screen);
				// Lines without a slash are the quests' own costs, sorted as strings. The guild's
				// own "30/100" line is left out.
				Assert.Equal(new[] { "10", "20", "50" }, screen.Where(l => l.StartsWith("_labelGp: ") && !l.Contains('/')).Select(l => l.Substring(10)).OrderBy(n => n));

				// The second quest's detail: its first wave's monsters found, by whom.
				tap_(shown_<SimUIGvGQuestSelect>().buttons[1]);
				Func<SimUIGvGQuestDetail> detail = () => shown_<SimUIGvGQuestDetail>();
				until_(() => detail()?.buttonSolo.onPressOn != null);
				// buttonDiscover[0] opens the first wave's discoveries, which come only from the
				// second quest.
				tap_(detail().buttonDiscover[0]);
				until_(() => shown_<SimUIGvGMonsterDiscoveryDialog>()?.button.onPressOn != null);
				screen = Host.Program.Screen();
				Assert.Contains("_labelMonster: Wolf", screen);
				Assert.Contains("_labelHunter: Tora", screen);
				// One of the two discoveries shows its monster name as question marks.
				Assert.Contains("_labelMonster: ??????", screen);
				tap_(shown_<SimUIGvGMonsterDiscoveryDialog>().button);

				// Its battle costs 50 points of the guild's 30: refused with a notice, nothing asked.
				until_(() => detail()?.buttonSolo.onPressOn != null);
				tap_(detail().buttonSolo);
				// dialogButton_(1) closes the refusal notice.
				dialogButton_(1);
				until_(() => detail()?.buttonSolo.onPressOn != null);
				// server.asked lists every path requested; no helper list was asked, so the battle
				// did not begin.
				Assert.DoesNotContain("/socialsv/game/quest/QuestHelper.do", server.asked);
			}
		}

		[Fact]
		public void GvGQuestWithinTheGuildsPointsStartsItsBattle()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			const string battle = """
				{"res":0,"msg":"","stat":0,"cp":3,"battleParameter":{"questId":9201,"isGvG":true,"bgTexture":"bg_gate","battlePlayer":[{"userId":7,"name":"Rin"},{"userId":31,"name":"Ann"}]}}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "home/BadgeInfo.do", badge }, { "guild/GuildHome.do", guild }, { "gvg/GvGQuestList.do", gvgQuests }, { "quest/QuestHelper.do", helpers }, { "quest/QuestSoloBattleParameter.do", battle } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				gvgQuestBase_();
				tap_(guildBattle_().buttonQuest);
				until_(() => shown_<SimUIGvGQuestSelect>()?.buttons[0].onPressOn != null);
				tap_(shown_<SimUIGvGQuestSelect>().buttons[0]);
				until_(() => shown_<SimUIGvGQuestDetail>()?.buttonSolo.onPressOn != null);
				tap_(shown_<SimUIGvGQuestDetail>().buttonSolo);

				// Its 10 points are within the guild's 30: a helper, the deck, and the battle loads as the guild's.
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Count(c => c.button.onClick != null) == 2);
				// helperAndDeck_(0) leads to helper 31 in the start request.
				helperAndDeck_(0);
				until_(() => Application.loadedLevelName == "BattleScene");
				(string path, Dictionary<string, string> start) = sent.Last();
				// The start request names the first quest, 9201, and helper 31.
				Assert.Equal(("quest/QuestSoloBattleParameter.do", "9201", "31"), (path, start["questId"], start["helperUserId"]));
				Assert.Equal("bg_gate", SimParamManager.battleParameter.battleData.bgTexture);
				// The loaded battle is set to return to the GvG result.
				Assert.Equal(SimCallFrom.GvG, SimParamManager.callOtherScene.callFrom);
			}
		}

		[Fact]
		public void GvGPersonalRankingAndRuleDialogsShowTheirRows()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// Two players for the home guild's personal ranking.
			const string ranking = """
				{"res":0,"msg":"","stat":0,"player":[{"userId":51,"name":"Gai","gvgRanking":1,"gvgScore":900,"hunter":{"weapon":{"id":1110001}}},{"userId":52,"name":"Tora","gvgRanking":2,"gvgScore":700,"hunter":{"weapon":{"id":1120001}}}]}
				""";
			// Two rows per tab of each rule dialog: two rewards of each kind, two bonuses of each
			// kind, and two regulations.
			const string rules = """
				{"res":0,"msg":"","stat":0,
					"guildReward":[{"title":"Win","detail":"Gold x3","iconId":10000001},{"title":"Lose","detail":"Gold x1","iconId":10000001}],
					"hunterReward":[{"title":"Top hunter","detail":"Gem x2","iconId":10000002},{"title":"Hunter","detail":"Gem x1","iconId":10000002}],
					"equipBonus":[{"iconId":1,"title":"Sword","text":"Swords hit harder","rate":"+10%"},{"iconId":2,"title":"Bow","text":"Bows hit harder","rate":"+5%"}],
					"monsterBonus":[{"iconId":3,"title":"Beast","text":"Beasts last longer","rate":"+20%"},{"iconId":4,"title":"Bird","text":"Birds fly","rate":"+3%"}],
					"regulation":[{"iconId":1,"title":"Speed","text":"Clear fast","bonus":[true,false]},{"iconId":2,"title":"Waves","text":"Clear waves","bonus":[false,true]}]}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "home/BadgeInfo.do", badge }, { "guild/GuildHome.do", guild }, { "gvg/GvGRankingList.do", ranking }, { "gvg/GvGRuleList.do", rules } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				SimUIGuildHomeRoot03 battle = guildBattle_();
				// names<T> reads the _labelName text of every active component of type T and sorts
				// it, so rows compare whatever their order in the scene.
				string[] names<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy).Select(c => c.GetComponentsInChildren<UILabel>().First(l => l.name == "_labelName").text).OrderBy(n => n).ToArray();
				// Each rule dialog from its button: its rows, tab by tab; its OK closes it, and the tab's buttons listen again.
				void dialog<T>(SimUIButton opener, Func<SimUIButton> ok, Func<SimUIEquipTabIcon[]> tabs, params string[][] rows) where T : Component
				{
					until_(() => opener.onPressOn != null);
					tap_(opener);
					for (int tab = 0; tab < rows.Length; tab++)
					{
						// The first tab shows on opening and later ones are tapped; tabs is only
						// called from the second tab on, so the single-tab score dialog passes
						// null.
						if (tab > 0) tap_(tabs()[tab].button);
						// Each tab is awaited until its names match the expected rows exactly, not
						// just until the OK is armed.
						until_(() => ok()?.onPressOn != null && names<T>().SequenceEqual(rows[tab]));
					}
					tap_(ok());
				}
				// The score dialog lists the regulation titles on one tab.
				dialog<SimUIGvgScoreCell>(battle.buttonScoreCondition, () => shown_<SimUIGvgScoreDialogWindow>()?.buttonOk, null, new[] { "Speed", "Waves" });
				// Equip bonuses first, then monster bonuses.
				dialog<SimUIGvgBonusCell>(battle.buttonRegulation, () => shown_<SimUIGvgBonusDialogWindow>()?.buttonOk, () => shown_<SimUIGvgBonusDialogWindow>().buttonTab, new[] { "Bow", "Sword" }, new[] { "Beast", "Bird" });
				// Guild rewards first, then hunter rewards, each sorted, so "Lose" comes before
				// "Win".
				dialog<SimUIGvgRewardCell>(battle.buttonReward, () => shown_<SimUIGvgRewardDialogWindow>()?.buttonOk, () => shown_<SimUIGvgRewardDialogWindow>().buttonTab, new[] { "Lose", "Win" }, new[] { "Hunter", "Top hunter" });

				// The home guild's personal scores: the two players of GvGRankingList.do.
				until_(() => battle.buttonHomePersonal.onPressOn != null);
				tap_(battle.buttonHomePersonal);
				// The two players' cells are awaited before their names are read.
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Length == 2);
				Assert.Equal(new[] { "Gai", "Tora" }, names<SimUICellFriend>());
				// The personal ranking of the home guild is asked with side 1.
				Assert.Equal(("gvg/GvGRankingList.do", "1"), (sent.Last().Item1, sent.Last().Item2["side"]));
			}
		}

		[Fact]
		public void GvGResultLogListsTheBattlesAndOneShowsItsScores()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// Two records, ids 81 and 82.
			const string records = """
				{"res":0,"msg":"","stat":0,"num":2,"win":1,"record":[{"id":81,"win":true,"time":1800000000,"title":"Week 1","rivalName":"Red","rank":"B"},{"id":82,"win":false,"time":1800600000,"title":"Week 2","rivalName":"Green","rank":"B"}]}
				""";
			// Record 82's log: the scores of both guilds and three battle scores.
			const string log = """
				{"res":0,"msg":"","stat":0,"record":{"win":false,"title":"Week 2","name":"Blue","rivalName":"Green","guildScore":4100,"rivalScore":5200,
					"battleScore":[1000,2000,1100],"guardBattle":[4,2,1],"guardDefeat":[1,1,0]}}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "home/BadgeInfo.do", badge }, { "guild/GuildHome.do", guild }, { "gvg/GvGRecord.do", records }, { "gvg/GvGRecordLog.do", log } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				tap_(guildBattle_().buttonLogDetail);
				Func<SimUIGvgResultLogCell[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUIGvgResultLogCell>();
				until_(() => cells().Length == 2 && cells()[1].button.onClick != null);
				Assert.Equal(new[] { "Week 1", "Week 2" }, cells().Select(c => c.GetComponentsInChildren<UILabel>().First(l => l.name == "_labelTitle").text).OrderBy(n => n));
				// The cell with buttonNo 1 is record 82, as the request below shows.
				UICamera.Click(cells().First(c => c.button.buttonNo == 1).button.eventListener.gameObject);
				// The rival's name on screen shows the log drawn from GvGRecordLog.do.
				until_(() => Host.Program.Screen().Contains("_labelRival: Green"));
				Assert.Equal(("gvg/GvGRecordLog.do", "82"), (sent.Last().Item1, sent.Last().Item2["id"]));
				Assert.Contains("_labelRivalScore: 5200", Host.Program.Screen());
				Assert.Contains("_labelBattleScore: 2000", Host.Program.Screen());
			}
		}

		[Fact]
		public void GvGBattleResultShowsTheWavesAndWhoFoundThemThenTheScore()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			// heat 35 and subtotal 800, beside playerScore 880 and a rate of 1.1.
			const string result = """
				{"res":0,"msg":"","stat":0,"questResult":{"questId":9202,"questType":1,"wave":1,"heat":35,"playerScore":880,"subtotal":800,
					"normal":[{"iconId":1,"name":"Speed","param":"01:10","score":500},{"iconId":2,"name":"Waves","param":"1","score":300}],
					"rate":[{"name":"Gate","rate":1.1}]}}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "result/GvGResultQuestSoloBattle.do", result } }))
			{
				// Started from GvG, SimRoot goes to the guild battle's result.
				startSimRoot_(0, SimCallFrom.GvG);
				breedMonsters_();
				// As the guild battle leaves things: its parameter (two waves of monsters found by the guild's hunters) and its result.
				SimParamManager.battleParameter = new SimBattleParameter { questName = "Gate", battleData = new SimJsonBattleParameterData { questId = 9202, isGvG = true, bgTexture = "bg_gate",
					battleMonsterSet = new[] { new SimJsonBattleMonsterSet { monster = new[] { new SimJsonBattleMonsterData { monsterId = 1310000001, level = 10, gvgHunterName = "Gai" } } }, new SimJsonBattleMonsterSet { monster = new[] { new SimJsonBattleMonsterData { monsterId = 1320000001, level = 12, gvgHunterName = "Tora" } } } } } };
				// A loss in 70000.
				SimParamManager.soloBattleResult = new SimSoloBattleResult { isWin = false, clearTime = 70000 };

				until_(() => Host.Program.Screen().Contains("_labelWord: Lv 12"));
				// A loss is sent as result 2.
				Assert.Equal(("result/GvGResultQuestSoloBattle.do", "2"), (sent[0].Item1, sent[0].Item2["result"]));
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelClear: 1/2", screen);
				// The reply's heat shows as the damage label.
				Assert.Contains("_labelDamage: 35", screen);
				// Each wave's monster shows the guild hunter set in its gvgHunterName.
				Assert.Contains("hunterName: Tora", screen);
				// A touch: the score's parts and the total; its OK, home.
				touchUntil_(() => Host.Program.Screen().Contains("_labelTotalScore: 800"));
				Assert.Contains("name: Waves", Host.Program.Screen());
				// Each poll clicks OK when it has an onClick, and the wait ends once Home.do has
				// been asked.
				until_(() => { SimUIButton ok = shown_<SimUIGvGResultRoot2>()?.okButton; if (ok?.onClick != null) UICamera.Click(ok.eventListener.gameObject); return server.asked.Contains("/socialsv/game/Home.do"); });
			}
		}
	}
}
