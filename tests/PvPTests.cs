using System;
using System.Collections.Generic;
using System.Linq;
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
		const string pvpHome = """
			{"res":0,"msg":"","stat":0,"pvpData":{"hunteRank":2,"maxRank":3,"time":1800000000,"rate":"55%","rank":12,"rankRival":3,"stamina":4,"staminaMax":5}}
			""";
		// Two opponents, each with a formation (the monster at position 2 leads) and the monsters of its waves.
		const string opponents = """
			{"res":0,"msg":"","stat":0,"questId":9001,"searchGold":100,"battleHunterData":[
				{"id":41,"rank":2,"limit":60,"name":"Gai","rate":"40%","formation":[{"position":2,"positionOrder":1,"monsterId":0}],"monster":[{"num":1,"wave":1},{"num":2,"wave":2},{"num":1,"wave":3}]},
				{"id":42,"rank":3,"limit":90,"name":"Tora","rate":"70%","formation":[{"position":2,"positionOrder":1,"monsterId":0}],"monster":[{"num":2,"wave":1},{"num":2,"wave":2},{"num":3,"wave":3}]}]}
			""";
		const string battle = """
			{"res":0,"msg":"","stat":0,"cp":3,"battleParameter":{"questId":9001,"bgTexture":"bg_arena",
				"battlePlayer":[{"userId":7,"name":"Rin"},{"userId":42,"name":"Tora"}]}}
			""";

		static GameServer.Server server_(List<(string, Dictionary<string, string>)> sent, Dictionary<string, string> replies)
		{
			var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting());
			server.replies["/socialsv/game/Home.do"] = _ => home;
			server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
			foreach (KeyValuePair<string, string> reply in replies)
				server.replies["/socialsv/game/" + reply.Key] = f => { lock (sent) sent.Add((reply.Key, f)); return reply.Value; };
			return server;
		}

		[Fact]
		public void PvPHomeLeadsThroughMatchingAndADeckToTheBattleStart()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "pvp/PvPHome.do", pvpHome }, { "pvp/PvPBattleHunter.do", opponents }, { "pvp/PvPBattleParameter.do", battle }, { "quest/QuestHelper.do", helpers } }))
			{
				startSimRoot_(0, SimCallFrom.Title);
				SimParamManager.jsonGameBaseData.hunterRank = new[] { new SimJsonHunterRankBaseData { hunterRankId = 2, name = "Bronze" }, new SimJsonHunterRankBaseData { hunterRankId = 3, name = "Silver" } };
				SimParamManager.jsonQuestBaseDatas[9001] = new SimJsonQuestBaseData { questId = 9001, title = "Arena", monster = new int[0] };
				SimParamManager.AddQuestKind(9001, new SimQuestKind { questType = (int)SimQuestType.Compe });

				// The menu's PvP button opens the PvP home: the season's end and the player's rank from the reply.
				Func<SimUIButton> pvp = () => shown_<SimUIMenuButtons>()?.buttonPvp;
				until_(() => pvp()?.onPressOn != null);
				tap_(pvp());
				until_(() => shown_<SimUIPvpHome>()?.buttonMatching.onPressOn != null);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelRankName: Bronze", screen);
				Assert.Contains("_labelMaxRankName: Silver", screen);
				Assert.Contains("_labelRate: 55%", screen);

				// Matching shows the two opponents of the reply; the second one's battle opens the quest detail.
				tap_(shown_<SimUIPvpHome>().buttonMatching);
				until_(() => shown_<SimUIPvpSearch>()?.batteHunter[1]._buttonBattle.onPressOn != null);
				screen = Host.Program.Screen();
				Assert.Contains("_labelName: Tora", screen);
				tap_(shown_<SimUIPvpSearch>().batteHunter[1]._buttonBattle);
				until_(() => shown_<SimUIPvpQuestDetail>()?.buttonSolo.onPressOn != null);
				tap_(shown_<SimUIPvpQuestDetail>().buttonSolo);

				// A helper, then the deck of two: OK sends the start request against that opponent, and the battle loads with its parameters.
				until_(() => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Count(c => c.button.onClick != null) == 2);
				helperAndDeck_(1);
				until_(() => Application.loadedLevelName == "BattleScene");
				(string path, Dictionary<string, string> start) = sent.Last();
				Assert.Equal(("pvp/PvPBattleParameter.do", "42", "32", "1"), (path, start["rivalUserId"], start["helperUserId"], start["deckNo"]));
				Assert.Equal("bg_arena", SimParamManager.battleParameter.battleData.bgTexture);
				Assert.True(SimParamManager.battleParameter.isCompe);
				Assert.Equal(SimCallFrom.Competition, SimParamManager.callOtherScene.callFrom);
			}
		}

		[Fact]
		public void PvPResultShowsTheWavesClearedThenTheBadgesAndRank()
		{
			var sent = new List<(string, Dictionary<string, string>)>();
			const string result = """
				{"res":0,"msg":"","stat":0,"questResult":{"questId":9001,"wave":1,"rivalQuestData":{"getPoint":[30,20,10],"clearTime":[60000,90000,120000]},
					"rivalRateBadge":4,"myRateBadge":2,"getBadge":25,"totalBadge":140,"nowBadge":95,"rank":3,"nextPoint":15}}
				""";
			using (GameServer.Server server = server_(sent, new Dictionary<string, string> { { "result/PvPResultQuestBattle.do", result } }))
			{
				startSimRoot_(0, SimCallFrom.Competition);
				SimParamManager.jsonGameBaseData.hunterRank = new[] { new SimJsonHunterRankBaseData { hunterRankId = 2, name = "Bronze" }, new SimJsonHunterRankBaseData { hunterRankId = 3, name = "Silver", rankNum = 3 } };
				SimParamManager.jsonGameBaseData.monster = new[] { new SimJsonMonsterBaseData { monsterId = 1310000001, name = "Wolf" }, new SimJsonMonsterBaseData { monsterId = 1320000001, name = "Bear" } };
				// As the PvP battle leaves things: its parameter (two waves) and its result.
				SimParamManager.battleParameter = new SimBattleParameter { isCompe = true, questName = "Arena", battleData = new SimJsonBattleParameterData { questId = 9001, bgTexture = "bg_arena",
					battleMonsterSet = new[] { new SimJsonBattleMonsterSet { monster = new[] { new SimJsonBattleMonsterData { monsterId = 1310000001, level = 10 } } }, new SimJsonBattleMonsterSet { monster = new[] { new SimJsonBattleMonsterData { monsterId = 1320000001, level = 12 } } } } } };
				SimParamManager.soloBattleResult = new SimSoloBattleResult { isWin = true, clearTime = 75000 };

				until_(() => Host.Program.Screen().Contains("_labelWord: Lv 12"));
				Assert.Equal(("result/PvPResultQuestBattle.do", "1", "75000"), (sent[0].Item1, sent[0].Item2["result"], sent[0].Item2["clearTime"]));
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelClear: 1/2", screen);
				Assert.Contains("monsterName: Wolf", screen);
				Assert.Contains("monsterName: Bear", screen);
				// A touch goes on to the badges won against the rival's times and the rank reached; the next, home.
				touchUntil_(() => Host.Program.Screen().Contains("_labelGetBadge: 25"));
				screen = Host.Program.Screen();
				Assert.Contains("_labelGetBadge: 25", screen);
				Assert.Contains("_labelTime: 01:30:00", screen);
				Assert.Contains("_labelRank: 3", screen);
				touchUntil_(() => server.asked.Contains("/socialsv/game/Home.do"));
			}
		}
	}
}
