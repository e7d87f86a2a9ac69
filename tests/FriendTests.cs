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
		const string home = """
			{"res":0,"msg":"","stat":0,
			"friendList":[{"userId":7,"name":"Rin","level":2},{"userId":21,"name":"Aya","level":4,"hunter":{"weapon":{"id":1110001}}}],
			"userParam":{"userId":7,"name":"Rin","exp":150,"stamina":12,"staminaMax":20,"staminaStepTime":300,"staminaNextTime":120,"friendNum":2,"friendMax":30,"friendRequest":2,
				"license":3,"licenseMax":5,"licenseStepTime":600,"licenseNextTime":300}}
			""";
		const string friends = """{"res":0,"msg":"","stat":0,"friendList":[{"userId":21,"name":"Aya","level":4,"hunter":{"weapon":{"id":1110001}}},{"userId":22,"name":"Ben","level":6,"hunter":{"weapon":{"id":1110001}}}]}""";
		const string offered = """{"res":0,"msg":"","stat":0,"friendList":[{"userId":31,"name":"Cid","level":8,"hunter":{"weapon":{"id":1110001}}},{"userId":32,"name":"Dee","level":9,"hunter":{"weapon":{"id":1110001}}}],"offerList":[]}""";

		[Fact]
		public void OfferAcceptedJoinsTheFriendList()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => """{"res":0,"msg":"","stat":0,"mainDeckNo":1,"deckData":[{"deckId":1,"hunterData":[{}]},{"deckId":2,"hunterData":[{}]}]}""";
				server.replies["/socialsv/friend/FriendList.do"] = _ => sent.Count == 0 ? friends : friends.Replace("]}", """,{"userId":31,"name":"Cid","level":8,"hunter":{"weapon":{"id":1110001}}}]}""");
				server.replies["/socialsv/friend/FriendOffered.do"] = _ => offered;
				server.replies["/socialsv/friend/FriendAccept.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);

				// The mini menu's option list leads to the friends' top, and it to the offers received.
				until_(() => shown_<SimUITopButtons>()?.buttonMiniMenu.onPressOn != null);
				tap_(shown_<SimUITopButtons>().buttonMiniMenu);
				until_(() => cell_<SimUICellText>((int)SimHomeOptionCellType.Friend) != null);
				tap_(cell_<SimUICellText>((int)SimHomeOptionCellType.Friend));
				until_(() => shown_<SimUIFriendTitle>() != null && cell_<SimUICellText>((int)SimFriendTopCellType.Offered) != null);
				tap_(cell_<SimUICellText>((int)SimFriendTopCellType.Offered));

				// The offers received: the first is accepted (its request sent), and it leaves the list.
				Func<SimUICellFriend[]> cells = () => UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().Where(c => c.gameObject.activeInHierarchy && c.button.onClick != null).ToArray();
				until_(() => cells().Length == 2);
				Assert.Contains("_labelName: Dee", Host.Program.Screen());
				UICamera.Click(cells().First(c => c.listIndex == 0).button.eventListener.gameObject);
				dialogButton_(3);
				until_(() => sent.Count == 1);
				dialogButton_(1);
				until_(() => cells().Length == 1);
				Assert.Equal("31", sent.Single()["fid"]);

				// Back on the friends' top, the list shows the friends with their names and levels.
				tap_(SimUIManager.menuTitle.buttonBack);
				until_(() => cells().Length == 0 && cell_<SimUICellText>((int)SimFriendTopCellType.FriendList) != null);
				tap_(cell_<SimUICellText>((int)SimFriendTopCellType.FriendList));
				until_(() => cells().Length == 3);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_labelName: Cid", screen);
				Assert.Contains("_labelLevel: 8", screen);
			}
		}
	}
}
