/*
 * Drives the friend and blacklist screens of the simulated game from the title's home, against a
 * local game server. The server's replies table answers each social API path with canned JSON.
 * Tests reach screens and cells through the SimRootRun helpers, wait with until_ for the UI to
 * settle, then tap buttons and dialog buttons. Each request handler records what was sent under a
 * lock, so the test thread can read it safely while the server adds to it. Asserts then check the
 * recorded form fields and the screen text that Host.Program.Screen returns as name: value lines.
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
	// Friends, from the home of SimRoot as the title leaves it.
	[Collection("player")]
	public class FriendTests
	{
		/// <summary>
		/// The home reply the tests share: player 7, with a friend count of 2 out of 30 and a
		/// friend request count of 2.
		/// </summary>
		const string home = """
			{"res":0,"msg":"","stat":0,
			"friendList":[{"userId":7,"name":"Rin","level":2},{"userId":21,"name":"Aya","level":4,"hunter":{"weapon":{"id":1110001}}}],
			"userParam":{"userId":7,"name":"Rin","exp":150,"stamina":12,"staminaMax":20,"staminaStepTime":300,"staminaNextTime":120,"friendNum":2,"friendMax":30,"friendRequest":2,
				"license":3,"licenseMax":5,"licenseStepTime":600,"licenseNextTime":300}}
			""";
		/// <summary>
		/// Friend list reply: Aya (21) at list index 0 and Ben (22) at 1.
		/// </summary>
		const string friends = """{"res":0,"msg":"","stat":0,"friendList":[{"userId":21,"name":"Aya","level":4,"hunter":{"weapon":{"id":1110001}}},{"userId":22,"name":"Ben","level":6,"hunter":{"weapon":{"id":1110001}}}]}""";
		/// <summary>
		/// Offers received: Cid (31) at list index 0 and Dee (32) at 1.
		/// </summary>
		const string offered = """{"res":0,"msg":"","stat":0,"friendList":[{"userId":31,"name":"Cid","level":8,"hunter":{"weapon":{"id":1110001}}},{"userId":32,"name":"Dee","level":9,"hunter":{"weapon":{"id":1110001}}}],"offerList":[]}""";

		[Fact]
		public void OfferAcceptedJoinsTheFriendList()
		{
			// The form fields of each accept request, added by the server's handler under a lock.
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				// An inline deck reply of two decks with one empty hunter each, where the other
				// tests use SimRootRun.decks.
				server.replies["/socialsv/game/GetDeckData.do"] = _ => """{"res":0,"msg":"","stat":0,"mainDeckNo":1,"deckData":[{"deckId":1,"hunterData":[{}]},{"deckId":2,"hunterData":[{}]}]}""";
				// Once an accept is recorded, the list grows by Cid. Replace finds "]}" only at
				// the very end of friends, so Cid becomes a third entry, and three cells are
				// expected later.
				server.replies["/socialsv/friend/FriendList.do"] = _ => sent.Count == 0 ? friends : friends.Replace("]}", """,{"userId":31,"name":"Cid","level":8,"hunter":{"weapon":{"id":1110001}}}]}""");
				server.replies["/socialsv/friend/FriendOffered.do"] = _ => offered;
				server.replies["/socialsv/friend/FriendAccept.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);

				// The mini menu's option list leads to the friends' top, and it to the offers received.
				option_(SimHomeOptionCellType.Friend);
				until_(() => shown_<SimUIFriendTitle>() != null && cell_<SimUICellText>((int)SimFriendTopCellType.Offered) != null);
				tap_(cell_<SimUICellText>((int)SimFriendTopCellType.Offered));

				// The offers received: the first is accepted (its request sent), and it leaves the list.
				Func<SimUICellFriend[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Where(c => c.gameObject.activeInHierarchy && c.button.onClick != null).ToArray();
				// The cells filter keeps only cells active in the hierarchy whose button has a
				// click handler, so two means both offers are listed.
				until_(() => cells().Length == 2);
				Assert.Contains("_labelName: Dee", Host.Program.Screen());
				// List index 0 is Cid, the first offer; clicking the object of its button's event
				// listener opens its dialog.
				UICamera.Click(cells().First(c => c.listIndex == 0).button.eventListener.gameObject);
				// Dialog button 3 sends the accept; the request is awaited before the result
				// notice is closed with button 1.
				dialogButton_(3);
				until_(() => sent.Count == 1);
				dialogButton_(1);
				// The accepted offer leaves the list, so one cell, Dee's, remains.
				until_(() => cells().Length == 1);
				// fid carries the accepted player's user id.
				Assert.Equal("31", sent.Single()["fid"]);

				// Back on the friends' top, the list shows the friends with their names and levels.
				tap_(SimUIManager.menuTitle.buttonBack);
				// Back from the offers, the test waits until their cells are gone and the friend
				// list cell is there again.
				until_(() => cells().Length == 0 && cell_<SimUICellText>((int)SimFriendTopCellType.FriendList) != null);
				tap_(cell_<SimUICellText>((int)SimFriendTopCellType.FriendList));
				// Three cells: Aya and Ben, plus Cid, added by the FriendList reply now that an
				// accept was recorded.
				until_(() => cells().Length == 3);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelName: Cid", screen);
				Assert.Contains("_labelLevel: 8", screen);
			}
		}

		[Fact]
		public void OfferRefusedAndFriendRemoved()
		{
			// Each entry pairs the request path with its fid, so the asserts check which API was
			// called for whom.
			var sent = new List<(string path, string fid)>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				server.replies["/socialsv/friend/FriendList.do"] = _ => friends;
				server.replies["/socialsv/friend/FriendOffered.do"] = _ => offered;
				// Deny and remove share one handler. The foreach variable is fresh in each pass,
				// so each lambda records its own path.
				foreach (string path in new[] { "/socialsv/friend/FriendDeny.do", "/socialsv/friend/FriendRemove.do" })
					server.replies[path] = f => { lock (sent) sent.Add((path, f["fid"])); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);

				// The second offer received is refused (its request sent), and it leaves the list.
				Func<SimUICellFriend[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Where(c => c.gameObject.activeInHierarchy && c.button.onClick != null).ToArray();
				option_(SimHomeOptionCellType.Friend);
				until_(() => cell_<SimUICellText>((int)SimFriendTopCellType.Offered) != null);
				tap_(cell_<SimUICellText>((int)SimFriendTopCellType.Offered));
				until_(() => cells().Length == 2);
				// List index 1 is Dee (32); dialog button 2 sends the refusal.
				UICamera.Click(cells().First(c => c.listIndex == 1).button.eventListener.gameObject);
				dialogButton_(2);
				until_(() => sent.Count == 1);
				dialogButton_(1);
				until_(() => cells().Length == 1);
				// Cid, the offer left, is still listed.
				Assert.Contains("_labelName: Cid", Host.Program.Screen());

				// A friend of the list is removed with the dialog's remove button.
				tap_(SimUIManager.menuTitle.buttonBack);
				until_(() => cells().Length == 0 && cell_<SimUICellText>((int)SimFriendTopCellType.FriendList) != null);
				tap_(cell_<SimUICellText>((int)SimFriendTopCellType.FriendList));
				// Two cells, Aya and Ben: the FriendList reply never changes in this test.
				until_(() => cells().Length == 2);
				// Aya (21), at index 0, is removed through dialog button 2.
				UICamera.Click(cells().First(c => c.listIndex == 0).button.eventListener.gameObject);
				dialogButton_(2);
				until_(() => sent.Count == 2);
				dialogButton_(1);
				until_(() => cells().Length == 1);
				// Both requests, in the order they were made: the deny for Dee, then the remove
				// for Aya.
				Assert.Equal(new[] { ("/socialsv/friend/FriendDeny.do", "32"), ("/socialsv/friend/FriendRemove.do", "21") }, sent);
				// Ben is the friend left.
				Assert.Contains("_labelName: Ben", Host.Program.Screen());
			}
		}

		// The friend search of the friends' top, its dialog's input and search button.
		static void search_(string code)
		{
			// The search dialog's button, or null while that dialog is not shown.
			Func<SimUIButton> button = () => shown_<SimUIFriendSearchDialog>()?.button.button;
			// The input is filled only once the button can be pressed.
			until_(() => button()?.onPressOn != null);
			// Exactly one input must be named _inputPlayerId, or Single throws.
			shown_<SimUIFriendSearchDialog>().GetComponentsInChildren<UIInput>().Single(i => i.name == "_inputPlayerId").value = code;
			tap_(button());
		}

		/// <summary>
		/// Sets the replies a search needs and starts from the title's home. It opens the friends'
		/// top and taps its Search cell, then taps the given cell of the search top, by default its
		/// own Search.
		/// </summary>
		static void toSearch_(GameServer.Server server, Func<Dictionary<string, string>, string> search, SimFriendSearchTopCellType cell = SimFriendSearchTopCellType.Search)
		{
			server.replies["/socialsv/game/Home.do"] = _ => home;
			server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
			server.replies["/socialsv/game/guild/GuildHome.do"] = _ => """{"res":0,"msg":"","stat":0,"guild":{"id":0},"gvgOpen":{},"gvgClose":{}}""";
			// search may be null: the battle record test passes null because it never searches by
			// id.
			server.replies["/socialsv/friend/FriendSearch.do"] = search;
			startSimRoot_(0, SimCallFrom.Title);
			option_(SimHomeOptionCellType.Friend);
			until_(() => cell_<SimUICellText>((int)SimFriendTopCellType.Search) != null);
			tap_(cell_<SimUICellText>((int)SimFriendTopCellType.Search));
			// The search top's cells, once the friends' top has left its own.
			until_(() => cell_<SimUICellText>((int)SimFriendTopCellType.Search) == null && cell_<SimUICellText>((int)SimFriendSearchTopCellType.Search) != null);
			// cell_ takes a plain int, so a cell type of either screen resolves only against what
			// is shown; the wait above keeps the leaving screen's cell from being tapped.
			tap_(cell_<SimUICellText>((int)cell));
		}

		[Fact]
		public void FriendFoundByIdIsOffered()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// The offer handler records the form and answers with res 0.
				server.replies["/socialsv/friend/FriendOffer.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0,"offer_result":0}"""; };
				// Whatever id is searched, the reply finds Aya (21) with friend 0.
				toSearch_(server, f => """{"res":0,"msg":"","stat":0,"player":{"userId":21,"name":"Aya","level":4,"friend":0,"hunter":{"weapon":{"id":1110001}}}}""");

				// The player of the id found is listed, and tapped, sent an offer.
				search_("100000021");
				// The one live friend cell the search result shows, or null.
				Func<SimUICellFriend> cell = () => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.button.onClick != null);
				until_(() => cell() != null);
				Assert.Contains("_labelName: Aya", Host.Program.Screen());
				// Tapping the found player asks for confirmation; yes_ confirms, and the offer
				// request follows.
				UICamera.Click(cell().button.eventListener.gameObject);
				yes_();
				until_(() => sent.Count == 1);
				dialogButton_(1);
				// After the notice closes, the found player is still listed.
				until_(() => cell() != null);
				// The offer names the found player by user id 21.
				Assert.Equal("21", sent.Single()["fid"]);
			}
		}

		[Fact]
		public void FriendSearchRefusesBadAndUnknownIds()
		{
			var codes = new List<string>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Every search that reaches the server is logged, and each one gets res 1 with the
				// not-found message.
				toSearch_(server, f => { lock (codes) codes.Add(f["friend_code"]); return """{"res":1,"msg":"No such player","stat":0}"""; });

				// An id of eight digits is refused by the code, and nothing is sent.
				search_("12345678");
				// Closes the notice the code shows for the eight-digit id.
				dialogButton_(1);
				// An unknown id is sent, and the server's not-found notice is shown; the search stays.
				search_("100000099");
				// The server's msg text appears on screen.
				until_(() => Host.Program.Screen().Any(line => line.Contains("No such player")));
				dialogButton_(1);
				// The search dialog is back and pressable, so the search stays open.
				until_(() => shown_<SimUIFriendSearchDialog>()?.button.button.onPressOn != null);
				// Only the nine-digit id reached the server.
				Assert.Equal(new[] { "100000099" }, codes);
			}
		}

		[Fact]
		public void BlacklistedPlayerRemoved()
		{
			var removed = new List<string>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Gus (41) at list index 0 and Hal (42) at 1, under black_list.
				const string blacklist = """{"res":0,"msg":"","stat":0,"black_list":[{"userId":41,"name":"Gus","level":5,"hunter":{"weapon":{"id":1110001}}},{"userId":42,"name":"Hal","level":7,"hunter":{"weapon":{"id":1110001}}}]}""";
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				// After a removal, the reply drops Gus by deleting his entry together with its
				// trailing comma, which leaves a valid one-entry list for Hal.
				server.replies["/socialsv/game/blacklist/BlacklistInfo.do"] = _ => removed.Count == 0 ? blacklist : blacklist.Replace("""{"userId":41,"name":"Gus","level":5,"hunter":{"weapon":{"id":1110001}}},""", "");
				// The removal sends the player under the field name id, not fid.
				server.replies["/socialsv/game/blacklist/BlacklistRemove.do"] = f => { lock (removed) removed.Add(f["id"]); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);

				// The option list's blacklist shows its players; one is removed after its confirm.
				Func<SimUICellFriend[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Where(c => c.gameObject.activeInHierarchy && c.button.onClick != null).ToArray();
				option_(SimHomeOptionCellType.BlackList);
				until_(() => cells().Length == 2);
				Assert.Contains("_labelName: Hal", Host.Program.Screen());
				// Gus, at index 0, is tapped, and yes_ confirms the removal.
				UICamera.Click(cells().First(c => c.listIndex == 0).button.eventListener.gameObject);
				yes_();
				until_(() => removed.Count == 1);
				dialogButton_(1);
				// After the notice closes, the reloaded list shows only Hal.
				until_(() => cells().Length == 1);
				Assert.Equal("41", removed.Single());
				Assert.DoesNotContain("_labelName: Gus", Host.Program.Screen());
			}
		}

		[Fact]
		public void NearbySearchStopsAtTheDesktopsLocationRefusal()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				startSimRoot_(0, SimCallFrom.Title);
				// Resetting the saved LocationConfirm value to 0 makes the flow start the same way
				// whatever an earlier run saved.
				DRAROTEC.SysGlobalSaveData.SetInt("LocationConfirm", 0);

				// The nearby search asks once to allow the location; the desktop refuses it, and cancelled, the search
				// stays without registering the player nearby.
				option_(SimHomeOptionCellType.Friend);
				until_(() => cell_<SimUICellText>((int)SimFriendTopCellType.SuguFure) != null);
				tap_(cell_<SimUICellText>((int)SimFriendTopCellType.SuguFure));
				Func<SimUIButton> search = () => shown_<SimUIFriendSuguTap>()?.button;
				until_(() => search()?.onPressOn != null);
				tap_(search());
				// Closes the first dialog that follows the tap with its button 1.
				dialogButton_(1);
				// Counts the pressable buttons of the shown message dialog, or gives 0 when none
				// is shown.
				Func<int> buttons = () => shown_<SimUIMessageDialog>()?.GetComponentsInChildren<SimUIButton>().Count(b => b.onPressOn != null) ?? 0;
				// A dialog with three pressable buttons is the next step; its button 1 cancels.
				until_(() => buttons() == 3);
				dialogButton_(1);
				// The flow is done when no dialog is left and the search button can be pressed
				// again.
				until_(() => buttons() == 0 && search()?.onPressOn != null);
				// server.asked holds every requested path, so the nearby registration must never
				// have been asked for.
				Assert.DoesNotContain("/socialsv/friend/NearFriendRequestRegist.do", server.asked);
			}
		}

		[Fact]
		public void PlayerOfTheBattleRecordIsOffered()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Ivo (51) at list index 0 and Jun (52) at 1, under user_list.
				server.replies["/socialsv/friend/FriendBattleRecord.do"] = _ => """{"res":0,"msg":"","stat":0,"user_list":[{"userId":51,"name":"Ivo","level":3,"hunter":{"weapon":{"id":1110001}}},{"userId":52,"name":"Jun","level":5,"hunter":{"weapon":{"id":1110001}}}]}""";
				server.replies["/socialsv/friend/FriendOffer.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0,"offer_result":0}"""; };
				// No search reply is needed, since this test opens the Helper cell rather than
				// searching by id.
				toSearch_(server, null, SimFriendSearchTopCellType.Helper);

				// The players played with are listed; the second, tapped and confirmed, is sent an offer and leaves the list.
				Func<SimUICellFriend[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Where(c => c.gameObject.activeInHierarchy && c.button.onClick != null).ToArray();
				until_(() => cells().Length == 2);
				Assert.Contains("_labelName: Jun", Host.Program.Screen());
				// Jun, at index 1, is tapped, and yes_ confirms.
				UICamera.Click(cells().First(c => c.listIndex == 1).button.eventListener.gameObject);
				yes_();
				until_(() => sent.Count == 1);
				dialogButton_(1);
				until_(() => cells().Length == 1);
				// The offer carries Jun's user id 52, and Ivo stays listed.
				Assert.Equal("52", sent.Single()["fid"]);
				Assert.Contains("_labelName: Ivo", Host.Program.Screen());
			}
		}
	}
}
