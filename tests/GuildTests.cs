/*
 * Drives the guild screens of SimRoot end to end against a local GameServer.Server whose replies
 * are set per path. Each test registers its own reply lambdas before start_, which fakes the home,
 * decks and guild home and fills the guild base data, then taps its way in. The lambdas record
 * what the client sends into lists under a lock, because they can run off the test thread, and the
 * test waits for those lists to grow before asserting. The helpers make_, hall_, applicants_,
 * listed_ and back_ add navigation on top, and they only work in the order the screens open. All
 * tests share the "player" xunit collection, so they never run in parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Simulation;
using UnityEngine;
using Xunit;
using static Game.Tests.SimRootRun;

namespace Game.Tests
{
	// The guild, from the home's menu of SimRoot as the title leaves it.
	[Collection("player")]
	public class GuildTests
	{
		/// <summary>
		/// Guild home reply with guild id 0, which start_ treats as not yet a member.
		/// </summary>
		const string noGuild = """{"res":0,"msg":"","stat":0,"guild":{"id":0},"gvgOpen":{},"gvgClose":{}}""";
		/// <summary>
		/// Guild home reply for guild 5 with myPosition 1, the Leader row; its activeTime 2,
		/// activity 12 and admission 22 are the second row of each setting in the base data.
		/// </summary>
		const string wolves = """{"res":0,"msg":"","stat":0,"myPosition":1,"guild":{"id":5,"name":"Wolves","level":1,"memberNum":1,"activeTime":2,"activity":12,"admission":22,"comment":"Hunt together","memberMax":20,"leader":{"userId":7,"name":"Rin"}},"gvgOpen":{},"gvgClose":{}}""";

		// SimRoot with a player of that much gold, the guild base data (its fee, two rows of each setting), the guild's home
		// (the guild of the player once a member); the guild button of the menu leads to the guild's info (no guild yet).
		static void start_(GameServer.Server server, int gold, Func<bool> member)
		{
			// Adds the gold field after the exp field of the shared home reply; if the home text
			// had no "exp":150 the reply would carry no gold.
			server.replies["/socialsv/game/Home.do"] = _ => home.Replace("\"exp\":150", "\"exp\":150,\"gold\":" + gold);
			server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
			// member is called on every request, so a guild created during a test turns the next
			// GuildHome.do reply from noGuild into wolves.
			server.replies["/socialsv/game/guild/GuildHome.do"] = _ => member() ? wolves : noGuild;
			startSimRoot_(0, SimCallFrom.Title);
			// Every setting gets two rows, and the first row is what a new guild starts with (1,
			// 11, 21 in GuildMadeOpensItsHome).
			Func<int, string, SimJsonGuildCategoryBaseData> row = (id, text) => new SimJsonGuildCategoryBaseData { id = id, text = text };
			SimParamManager.jsonGameBaseData.guildBase = new SimJsonGuildBaseData
			{
				gold = 1000,
				activeTime = new[] { row(1, "Night"), row(2, "Day") },
				activity = new[] { row(11, "Casual"), row(12, "Hard") },
				admission = new[] { row(21, "Free"), row(22, "Approval") },
				position = new[] { row(1, "Leader"), row(3, "Member") },
				levelBase = new[] { new SimJsonGuildLevelBaseData { level = 1, icon = 1 }, new SimJsonGuildLevelBaseData { level = 2, icon = 2 }, new SimJsonGuildLevelBaseData { level = 3, icon = 3 } },
			};
			// A button with onPressOn set is taken as ready for input; tapping earlier could be
			// lost.
			until_(() => shown_<SimUIMenuButtons>()?.buttonGuild.onPressOn != null);
			tap_(shown_<SimUIMenuButtons>().buttonGuild);
			// The screen to wait for depends on membership: the not-a-member info with its make
			// button, or the guild home.
			if (!member()) until_(() => shown_<SimUIGuildNotBelong>()?.buttonMake.onPressOn != null);
			else until_(() => shown_<SimUIGuildHomeRoot01>()?.buttonHall.onPressOn != null);
		}

		// The guild's info, its make button to the make window.
		static void make_(GameServer.Server server, int gold, Func<Dictionary<string, string>, string> create)
		{
			// Starts false and is captured by start_'s member lambda.
			bool made = false;
			// Once any create reply has res 0, made stays true, so only a successful create
			// switches the guild home reply to wolves; refusals leave it at noGuild.
			server.replies["/socialsv/game/guild/GuildCreate.do"] = f => { string reply = create(f); made |= reply.Contains("\"res\":0"); return reply; };
			start_(server, gold, () => made);
			tap_(shown_<SimUIGuildNotBelong>().buttonMake);
			until_(() => shown_<SimUIGuildMake>()?.buttonMake.onPressOn != null);
		}

		/// <summary>
		/// Creates a guild with 1500 gold against the 1000 fee and checks both the sent fields and
		/// the home shown afterwards.
		/// </summary>
		[Fact]
		public void GuildMadeOpensItsHome()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// The create reply carries no guild, so the home shown afterwards comes from
				// GuildHome.do returning wolves once made is true.
				make_(server, 1500, f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; });
				Assert.Contains("_labelActiveTime: Night", Host.Program.Screen());
				shown_<SimUIGuildMake>().inputName.value = "Wolves";
				tap_(shown_<SimUIGuildMake>().buttonMake);
				yes_();
				until_(() => sent.Count == 1);
				dialogButton_(1);
				// Default settings are the first row of each list in the base data: activeTime 1,
				// activity 11, admission 21.
				Assert.Equal(("Wolves", "1", "11", "21"), (sent[0]["name"], sent[0]["activeTime"], sent[0]["activity"], sent[0]["admission"]));

				// The fee is paid, and the new guild's home shows the reply's guild.
				until_(() => shown_<SimUIGuildHomeRoot01>()?.buttonHall.onPressOn != null);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelName: Wolves", screen);
				Assert.Contains("_labelLeader: Rin", screen);
				// 1500 gold minus the 1000 fee gives 500.
				Assert.Contains("_labelResourceGold: 500", screen);
			}
		}

		/// <summary>
		/// Checks both refusals: the client's own check against the fee, and the server's refusal
		/// of an empty name.
		/// </summary>
		[Fact]
		public void GuildMakeRefused()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Without the fee, the notice is shown and nothing is sent.
				make_(server, 900, f => { lock (sent) sent.Add(f); return f["name"] == "" ? """{"res":1,"msg":"Name required","stat":0}""" : """{"res":0,"msg":"","stat":0}"""; });
				// 900 is below the 1000 fee, so no confirmation is asked and no request reaches
				// the server.
				tap_(shown_<SimUIGuildMake>().buttonMake);
				dialogButton_(1);
				until_(() => shown_<SimUIGuildMake>().buttonMake.onPressOn != null);
				Assert.Empty(sent);

				// With it, an empty name is sent and the server's refusal is shown; the make window stays.
				SimParamManager.jsonHome.userParam.gold = 1500;
				tap_(shown_<SimUIGuildMake>().buttonMake);
				yes_();
				// Waits for both the request and the refusal text, since the dialog appears only
				// after the reply.
				until_(() => sent.Count == 1 && Host.Program.Screen().Any(line => line.Contains("Name required")));
				dialogButton_(1);
				until_(() => shown_<SimUIGuildMake>().buttonMake.onPressOn != null);
				Assert.Null(shown_<SimUIGuildHomeTitle>());
				// A refused create leaves gold at 1500, so no fee was taken.
				Assert.Equal(1500, SimParamManager.jsonHome.userParam.gold);
			}
		}

		/// <summary>
		/// Searches twice, since the first reply is empty, then sends a join request to the first
		/// guild listed.
		/// </summary>
		[Fact]
		public void GuildFoundAndJoined()
		{
			var joined = new List<string>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				int searches = 0;
				// The counter makes only the first search return an empty guildData; every later
				// one returns guilds 5 and 6.
				server.replies["/socialsv/game/guild/GuildSearch.do"] = _ => ++searches == 1 ? """{"res":0,"msg":"","stat":0,"guildData":[]}""" : """{"res":0,"msg":"","stat":0,"guildData":[{"id":5,"name":"Wolves","level":3,"admission":21,"memberNum":4,"memberMax":20},{"id":6,"name":"Owls","level":2,"admission":22,"memberNum":9,"memberMax":20}]}""";
				// join false in the reply, so the player stays outside the guild after the
				// request.
				server.replies["/socialsv/game/guild/GuildJoinRequest.do"] = f => { lock (joined) joined.Add(f["id"]); return """{"res":0,"msg":"","stat":0,"join":false}"""; };
				start_(server, 0, () => false);

				// The search with every filter open; a join request is sent to a guild found.
				tap_(shown_<SimUIGuildNotBelong>().buttonSearch);
				// A search that finds nothing shows its notice and stays; the next lists the reply's guilds.
				until_(() => shown_<SimUIGuildSearch>()?.buttonSearch.onPressOn != null);
				tap_(shown_<SimUIGuildSearch>().buttonSearch);
				dialogButton_(1);
				until_(() => shown_<SimUIGuildSearch>()?.buttonSearch.onPressOn != null);
				tap_(shown_<SimUIGuildSearch>().buttonSearch);
				// Only active cells whose join button has a click handler count, so hidden or not
				// yet filled cells are left out.
				Func<SimUIGuildCell[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUIGuildCell>().Where(c => c.gameObject.activeInHierarchy && c.buttonJoin.onClick != null).ToArray();
				until_(() => cells().Length == 2);
				Assert.Contains("_labelName: Owls", Host.Program.Screen());
				// listIndex 0 is the first entry of the reply, guild 5, which is the id asserted
				// below.
				UICamera.Click(cells().First(c => c.listIndex == 0).buttonJoin.eventListener.gameObject);
				yes_();
				until_(() => joined.Count == 1);
				dialogButton_(1);
				until_(() => cells().Length == 2);
				Assert.Equal("5", joined.Single());
			}
		}
	
		/// <summary>
		/// The first lodge request is refused and the second accepted; both must carry the id of
		/// the player's guild.
		/// </summary>
		[Fact]
		public void GuildLodgeRefusedOnceAsksAgainForTheSameGuild()
		{
			var lodges = new List<string>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Records the id sent, or "none" if the form has none; the first call gets res 1
				// and every later one the two member list.
				server.replies["/socialsv/game/guild/GuildLodgeInfo.do"] = f => { lock (lodges) { lodges.Add(f.TryGetValue("id", out string id) ? id : "none"); return lodges.Count == 1 ? """{"res":1,"msg":"Busy","stat":0}""" : """{"res":0,"msg":"","stat":0,"lodge":{"level":1,"memberNum":2,"memberMax":20,"member":[{"userId":7,"name":"Rin","level":2,"guildPosition":1,"hunter":{"weapon":{"id":1110001}}},{"userId":41,"name":"Eve","level":6,"guildPosition":3,"hunter":{"weapon":{"id":1120001}}}]}}"""; } };
				start_(server, 0, () => true);

				// The refusal is shown; the lodge asked again is of the same guild.
				tap_(shown_<SimUIGuildHomeRoot01>().buttonMenber);
				dialogButton_(1);
				until_(() => listed_().Length == 2);
				// Both requests, the refused one and the retry, carried guild 5 from the wolves
				// home.
				Assert.Equal(new[] { "5", "5" }, lodges);
			}
		}

		// The guild's hall (the player leads Wolves), its cell of that type.
		static void hall_(SimGuildHallCellType type)
		{
			until_(() => shown_<SimUIGuildHomeRoot01>()?.buttonHall.onPressOn != null);
			tap_(shown_<SimUIGuildHomeRoot01>().buttonHall);
			// The hall's cells are looked up by their type's number.
			until_(() => cell_<SimUICellText>((int)type) != null);
			tap_(cell_<SimUICellText>((int)type));
			// The chosen cell disappearing means the hall has moved on to that cell's screen.
			until_(() => cell_<SimUICellText>((int)type) == null);
		}

		// The hall's offers, on the tab of those who asked to join.
		static void applicants_()
		{
			hall_(SimGuildHallCellType.Offer);
			// Tab 1 is the applicants tab; the scout tab is the other one.
			until_(() => shown_<SimUIGuildTab2>()?.tabButton[1].button.onPressOn != null);
			tap_(shown_<SimUIGuildTab2>().tabButton[1].button);
		}

		// The players listed, their cells taking taps.
		static SimUICellFriend[] listed_()
		{
			// Same filter as the guild cells: active friend cells with a click handler.
			return UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Where(c => c.gameObject.activeInHierarchy && c.button.onClick != null).ToArray();
		}

		/// <summary>
		/// Goes through the lodge, appoints a member, accepts one applicant, then rejects the rest
		/// with the all button.
		/// </summary>
		[Fact]
		public void GuildHallMembersAndOffers()
		{
			var sent = new List<string>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Builds a reply lambda that logs the tag and the form fields without param and
				// timestamp, such as "accept id=21", and answers res 0.
				Func<string, Func<Dictionary<string, string>, string>> log = what => f => { lock (sent) sent.Add(what + " " + string.Join(",", f.Where(p => p.Key != "param" && p.Key != "timestamp").Select(p => p.Key + "=" + p.Value))); return """{"res":0,"msg":"","stat":0}"""; };
				var lodges = new List<string>();
				server.replies["/socialsv/game/guild/GuildLodgeInfo.do"] = f => { lock (lodges) if (f.ContainsKey("id")) lodges.Add(f["id"]); return """{"res":0,"msg":"","stat":0,"lodge":{"level":1,"memberNum":2,"memberMax":20,"member":[{"userId":7,"name":"Rin","level":2,"guildPosition":1,"hunter":{"weapon":{"id":1110001}}},{"userId":41,"name":"Eve","level":6,"guildPosition":3,"hunter":{"weapon":{"id":1120001}}}]}}"""; };
				server.replies["/socialsv/game/guild/GuildPositionChange.do"] = log("position");
				string applicants = """[{"userId":21,"name":"Ann","level":9,"hunter":{"weapon":{"id":1110001}}},{"userId":22,"name":"Bo","level":11,"hunter":{"weapon":{"id":1120001}}}]""";
				server.replies["/socialsv/game/guild/GuildJoinRequestList.do"] = _ => """{"res":0,"msg":"","stat":0,"scoutPlayer":[{"userId":31,"name":"Cid","level":4,"hunter":{"weapon":{"id":1110001}}},{"userId":32,"name":"Dee","level":5,"hunter":{"weapon":{"id":1120001}}}],"player":""" + applicants + "}";
				// Each accept drops the first entry from the applicants text: after user 21 is
				// accepted the list becomes [{user 22}], so the next visit lists one player.
				server.replies["/socialsv/game/guild/GuildJoinAccept.do"] = f => { applicants = applicants.Substring(applicants.IndexOf(",{") + 1).Insert(0, "["); return log("accept")(f); };
				server.replies["/socialsv/game/guild/GuildJoinReject.do"] = log("reject");
				start_(server, 0, () => true);

				// The lodge of the home's member button lists GuildLodgeInfo.do's members of the guild.
				tap_(shown_<SimUIGuildHomeRoot01>().buttonMenber);
				// Two cells, the two members of the lodge reply.
				until_(() => listed_().Length == 2);
				Assert.Equal("5", lodges.Single());
				back_(() => shown_<SimUIGuildHomeRoot01>()?.buttonHall.onPressOn != null);

				// The members: the hall's member menu, a sub-leader appointed from the list of the guild's members.
				hall_(SimGuildHallCellType.Member);
				until_(() => cell_<SimUICellText>((int)SimGuildHallMembarCellType.Personnel) != null);
				tap_(cell_<SimUICellText>((int)SimGuildHallMembarCellType.Personnel));
				until_(() => listed_().Length == 2);
				Assert.Contains("_labelName: Eve", Host.Program.Screen());
				// listIndex 1 is user 41 in the member reply, giving the position request
				// id=41,position=2.
				UICamera.Click(listed_().First(c => c.listIndex == 1).button.eventListener.gameObject);
				yes_();
				until_(() => sent.Count == 1);
				dialogButton_(1);
				Assert.Equal("position id=41,position=2", sent[0]);

				// The offers: the scout tab lists the scouted, the other tab those who asked; one is accepted.
				applicants_();
				// The scout tab also lists two players, so the wait needs Bo's name as well, which
				// appears only on the applicants tab.
				until_(() => listed_().Length == 2 && Host.Program.Screen().Contains("_labelName: Bo"));
				// listIndex 0 is user 21, the first applicant.
				UICamera.Click(listed_().First(c => c.listIndex == 0).button.eventListener.gameObject);
				yes_();
				until_(() => sent.Count == 2);
				dialogButton_(1);
				Assert.Equal("accept id=21", sent[1]);

				// Back in the hall, the list is without the one accepted; the rest are refused.
				applicants_();
				until_(() => listed_().Length == 1);
				Assert.DoesNotContain("_labelName: Ann", Host.Program.Screen());
				// The single active info button whose all button is displayed rejects every
				// remaining applicant; with only user 22 left this sends id=22.
				tap_(UnityEngine.Object.FindObjectsOfType<SimUIGuildInfoButton>().Single(b => b.gameObject.activeInHierarchy && b.allButton.isDisplay).allButton);
				yes_();
				until_(() => sent.Count == 3);
				dialogButton_(1);
				Assert.Equal("reject id=22", sent[2]);
				// With no applicants left, the client returns to the guild home.
				until_(() => shown_<SimUIGuildHomeRoot01>()?.buttonHall.onPressOn != null);
			}
		}

		// The title's back button, pressed until the window it leads to takes input (a window answering a dialog of its own
		// command takes input again only once that command ends).
		static void back_(Func<bool> shown)
		{
			int frame = 0;
			until_(() =>
			{
				// Only clicks while the target is not shown, and only on frames 0, 10, 20 and so
				// on, which leaves the previous click time to take effect before another is sent.
				if (!shown() && frame++ % 10 == 0) UICamera.Click(SimUIManager.menuTitle.buttonBack.eventListener.gameObject);
				return shown();
			});
		}

		/// <summary>
		/// Scouts a player found by id, then opens the friend list, where a friend already in a
		/// guild is only told so.
		/// </summary>
		[Fact]
		public void GuildScoutSearchAndInvite()
		{
			var sent = new List<string>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/friend/FriendList.do"] = _ => """{"res":0,"msg":"","stat":0,"friendList":[{"userId":21,"name":"Aya","level":4,"hunter":{"weapon":{"id":1110001}}},{"userId":22,"name":"Ben","level":6,"isGuildMember":true,"hunter":{"weapon":{"id":1110001}}}]}""";
				// Takes the player id from the eighth character of friend_code on, so "100000031"
				// gives userId 31, the id expected in the scout request.
				server.replies["/socialsv/friend/FriendSearch.do"] = f => """{"res":0,"msg":"","stat":0,"player":{"userId":""" + f["friend_code"].Substring(7) + ""","name":"Cid","level":8,"hunter":{"weapon":{"id":1110001}}}}""";
				server.replies["/socialsv/game/guild/GuildScoutRequest.do"] = f => { lock (sent) sent.Add(f["id"]); return """{"res":0,"msg":"","stat":0}"""; };
				start_(server, 0, () => true);

				// The scout's search: the player of the id is found and invited.
				hall_(SimGuildHallCellType.Scout);
				until_(() => cell_<SimUICellText>((int)SimGuildScoutTopCellType.Search) != null);
				tap_(cell_<SimUICellText>((int)SimGuildScoutTopCellType.Search));
				Func<SimUIButton> search = () => shown_<SimUIGuildScoutSearchDialog>()?.button;
				until_(() => search()?.onPressOn != null);
				// The id input is found by its object name among the dialog's inputs.
				shown_<SimUIGuildScoutSearchDialog>().GetComponentsInChildren<UIInput>().Single(i => i.name == "_inputPlayerId").value = "100000031";
				tap_(search());
				until_(() => listed_().Length == 1);
				Assert.Contains("_labelName: Cid", Host.Program.Screen());
				UICamera.Click(listed_().Single().button.eventListener.gameObject);
				yes_();
				until_(() => sent.Count == 1);
				dialogButton_(1);
				until_(() => listed_().Length == 1);
				// The scout request carried the found player's id, 31.
				Assert.Equal("31", sent[0]);

				// Back to the scout's top, its friends: both listed, one already in a guild is only told so.
				back_(() => search()?.onPressOn != null);
				// Two back steps: the search dialog first, then the search list, until the scout
				// top's friend cell appears.
				back_(() => cell_<SimUICellText>((int)SimGuildScoutTopCellType.Friend) != null);
				tap_(cell_<SimUICellText>((int)SimGuildScoutTopCellType.Friend));
				until_(() => listed_().Length == 2);
				Assert.Contains("_labelName: Ben", Host.Program.Screen());
				// listIndex 1 is the friend with isGuildMember true; tapping gives only a dialog,
				// and the list stays at two afterwards.
				UICamera.Click(listed_().First(c => c.listIndex == 1).button.eventListener.gameObject);
				dialogButton_(1);
				until_(() => listed_().Length == 2);
			}
		}

		/// <summary>
		/// Covers the board, the ranking, the guild settings and the monster formation, each
		/// reached from the guild home and left with back_.
		/// </summary>
		[Fact]
		public void GuildBoardRankingSettingAndFormation()
		{
			var sent = new List<string>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// A request with lastLogId gets only post 13; one without it gets the first page,
				// posts 12 and 11 with lastLogId 12.
				server.replies["/socialsv/game/guild/GuildLogInfo.do"] = f => f.ContainsKey("lastLogId")
					? """{"res":0,"msg":"","stat":0,"lastLogId":13,"log":[{"id":13,"category":1,"text":"On my way","name":"Rin","userId":7}]}"""
					: """{"res":0,"msg":"","stat":0,"lastLogId":12,"stampId":[1,2],"log":[{"id":12,"category":1,"text":"Hunt at nine","name":"Eve","userId":41},{"id":11,"category":2,"text":"Eve joined"}]}""";
				var ranked = new List<Dictionary<string, string>>();
				var configs = new List<Dictionary<string, string>>();
				var changes = new List<Dictionary<string, string>>();
				// The change reply moves user 7 to position 2 and user 41 to 1, so the list can be
				// told apart from the one before.
				server.replies["/socialsv/game/gvg/GvGChangeFormation.do"] = f => { lock (changes) changes.Add(f); return """{"res":0,"msg":"","stat":0,"formation":[{"userId":7,"hunter":"Rin","position":2,"breed":{"id":1310000001,"level":5,"name":"Fang"}},{"userId":41,"hunter":"Eve","position":1,"breed":{"id":1320000001,"level":7,"name":"Paw"}}]}"""; };
				server.replies["/socialsv/game/gvg/GvGFormationList.do"] = _ => """{"res":0,"msg":"","stat":0,"formation":[{"userId":7,"hunter":"Rin","position":0,"breed":{"id":1310000001,"level":5,"name":"Fang"}},{"userId":41,"hunter":"Eve","position":1,"breed":{"id":1320000001,"level":7,"name":"Paw"}}],"monster":[{"wave":1,"limit":3},{"wave":2,"limit":2},{"wave":3,"limit":1}]}""";
				server.replies["/socialsv/game/guild/GuildConfig.do"] = f => { lock (configs) configs.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				server.replies["/socialsv/game/ranking/RankingEventLineup.do"] = _ => """{"res":0,"msg":"","stat":0,"currentEvents":[{"rankingId":21,"rankingName":"Spring hunt","status":5},{"rankingId":22,"rankingName":"Summer hunt","status":2}]}""";
				// Every page request gets the same two lines with maxPage 2, so next is allowed
				// once.
				server.replies["/socialsv/game/ranking/RankingList.do"] = f => { lock (ranked) ranked.Add(f); return """{"res":0,"msg":"","stat":0,"rankingList":"1 Wolves 900\n2 Owls 700\n","myInfo":"1 Wolves","currentPage":1,"maxPage":2}"""; };
				server.replies["/socialsv/game/guild/GuildLogPost.do"] = f => { lock (sent) sent.Add(f["text"]); return """{"res":0,"msg":"","stat":0}"""; };
				start_(server, 0, () => true);

				// The board lists GuildLogInfo.do's posts; a post sent is followed by the posts after the last one.
				tap_(shown_<SimUIGuildHomeRoot01>().buttonBoard);
				until_(() => shown_<SimUIBoardComment>()?.button.onClick != null);
				Assert.Contains("Hunt at nine", string.Join("|", Host.Program.Screen()));
				shown_<SimUIBoardComment>().input.value = "On my way";
				tap_(shown_<SimUIBoardComment>().button);
				// The new post appears only after the follow-up fetch with lastLogId returns post
				// 13.
				until_(() => sent.Count == 1 && Host.Program.Screen().Any(l => l.Contains("On my way")));
				Assert.Equal("On my way", sent[0]);
				back_(() => shown_<SimUIGuildHomeRoot01>()?.buttonHall.onPressOn != null);

				// The ranking's events (RankingEventLineup.do), one's ranking (RankingList.do's lines).
				tap_(shown_<SimUIBadgeButton>().button);
				Func<SimUICellGuildRankingBanner[]> events = () => UnityEngine.Object.FindObjectsOfType<SimUICellGuildRankingBanner>().Where(c => c.gameObject.activeInHierarchy && c.buttonRanking.onPressOn != null).ToArray();
				until_(() => events().Length == 2);
				// buttonNo 1 is the second event in the lineup, ranking 22, which the first
				// RankingList.do request carries.
				tap_(events().Single(c => c.buttonRanking.buttonNo == 1).buttonRanking);
				until_(() => shown_<SimUIGuildRanking>()?.buttonNext.onPressOn != null);
				Assert.Contains("2 Owls 700", string.Join("\n", Host.Program.Screen()));
				tap_(shown_<SimUIGuildRanking>().buttonNext);
				until_(() => ranked.Count == 2);
				// The first page request is page 1, and buttonNext asks for page 2.
				Assert.Equal(("22", "1", "2"), (ranked[0]["rankingEventId"], ranked[0]["page"], ranked[1]["page"]));
				back_(() => events().Length == 2);
				back_(() => shown_<SimUIGuildHomeRoot01>()?.buttonHall.onPressOn != null);

				// The setting: the policy chosen in its dialog, and the guild's setting sent on leaving.
				hall_(SimGuildHallCellType.Config);
				until_(() => shown_<SimUIGuildMake>()?.buttonPolicy.onPressOn != null);
				shown_<SimUIGuildMake>().inputComment.value = "Hunt at night";
				tap_(shown_<SimUIGuildMake>().buttonPolicy);
				Func<SimUIGuildSetupDialog> dialog = () => shown_<SimUIGuildSetupDialog>();
				until_(() => dialog()?.buttonChange.onPressOn != null);
				// buttons[0] is the first activity row, Casual (11), replacing Hard (12) from the
				// wolves home.
				tap_(dialog().buttons[0]);
				tap_(dialog().buttonChange);
				until_(() => shown_<SimUIGuildMake>()?.buttonPolicy.onPressOn != null);
				Assert.Contains("_labelPolicy: Casual", Host.Program.Screen());
				// Backing out of the setting window sends GuildConfig.do, so back_ stops once one
				// config is recorded.
				back_(() => configs.Count == 1);
				// activeTime 2 and admission 22 come unchanged from wolves, activity 11 from the
				// dialog, comment from the input.
				Assert.Equal(("Wolves", "Hunt at night", "2", "11", "22"), (configs[0]["name"], configs[0]["comment"], configs[0]["activeTime"], configs[0]["activity"], configs[0]["admission"]));
				until_(() => cell_<SimUICellText>((int)SimGuildHallCellType.Config) != null);
				back_(() => shown_<SimUIGuildHomeRoot01>()?.buttonHall.onPressOn != null);

				// The formation (no guild battle on, from the battle tab): GvGFormationList.do's monsters.
				SimParamManager.jsonGameBaseData.monster = new[] { new SimJsonMonsterBaseData { monsterId = 1310000001, name = "Wolf" }, new SimJsonMonsterBaseData { monsterId = 1320000001, name = "Bear" } };
				tap_(shown_<SimUIGuildHomeTab>().tabButton[1].button);
				until_(() => shown_<SimUIGuildHomeRoot02>()?.buttonFormation.onPressOn != null);
				tap_(shown_<SimUIGuildHomeRoot02>().buttonFormation);
				Func<SimUIGuildMonsterCell[]> monsters = () => UnityEngine.Object.FindObjectsOfType<SimUIGuildMonsterCell>().Where(c => c.gameObject.activeInHierarchy && c.button.onClick != null).ToArray();
				until_(() => monsters().Length == 2);
				// User 7 starts at position 0 in GvGFormationList.do.
				UICamera.Click(monsters().Single(c => c.formation.userId == 7).button.eventListener.gameObject);
				// Its change: a position chosen (the third), confirmed, sent with GvGChangeFormation.do; the list comes back changed.
				Func<MonoBehaviour, string, SimUIButton[]> buttons = (dialog, name) => dialog?.GetComponentsInChildren<SimUIButton>().Where(b => b.name == name && b.onPressOn != null).ToArray() ?? new SimUIButton[0];
				until_(() => buttons(shown_<SimUIGuildMonsterRoleChangeDialog01>(), "buttonPosition").Length == 3);
				// Index 2 is the third position button; position 2 is what the request is expected
				// to carry.
				tap_(buttons(shown_<SimUIGuildMonsterRoleChangeDialog01>(), "buttonPosition")[2]);
				until_(() => buttons(shown_<SimUIGuildMonsterRoleChangeDialog01>(), "_buttonOK").Length == 1);
				tap_(buttons(shown_<SimUIGuildMonsterRoleChangeDialog01>(), "_buttonOK")[0]);
				until_(() => buttons(shown_<SimUIGuildMonsterRoleChangeDialog02>(), "_buttonOK").Length == 1);
				tap_(buttons(shown_<SimUIGuildMonsterRoleChangeDialog02>(), "_buttonOK")[0]);
				// Position 2 occurs only in the change reply, so its appearance shows the list was
				// rebuilt from that reply.
				until_(() => changes.Count == 1 && monsters().Length == 2 && monsters().Any(c => c.formation.position == 2));
				Assert.Equal(("7", "2"), (changes[0]["userId"], changes[0]["position"]));
			}
		}
	}
}
