using System;
using System.Collections.Generic;
using System.Linq;
using Simulation;
using UnityEngine;
using Xunit;
using static Game.Tests.SimRootRun;

namespace Game.Tests
{
	// The profile and the options, from the home's option list of SimRoot as the title leaves it.
	[Collection("player")]
	public class ProfileOptionTests
	{
		const string profile = """{"res":0,"msg":"","stat":0,"userName":"Rina","level":2,"comment":"Hello","commentHelper":"Thanks","degree":{"id":1,"name":"Rookie"},"degrees":[{"id":1,"name":"Rookie"},{"id":2,"name":"Hunter"}]}""";

		static SimUIButton cell_(int buttonNo)
		{
			return UnityEngine.Object.FindObjectsOfType<SimUICellText>().Where(c => c.gameObject.activeInHierarchy).SelectMany(c => c.GetComponentsInChildren<SimUIButton>()).FirstOrDefault(b => b.buttonNo == buttonNo && b.onPressOn != null);
		}

		// The home's mini menu, then the option list's cell of that type.
		static void option_(SimHomeOptionCellType type)
		{
			until_(() => shown_<SimUITopButtons>()?.buttonMiniMenu.onPressOn != null);
			tap_(shown_<SimUITopButtons>().buttonMiniMenu);
			until_(() => cell_((int)type) != null);
			tap_(cell_((int)type));
		}

		[Fact]
		public void ProfileCommentEditedIsSent()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				server.replies["/socialsv/game/option/Profile.do"] = _ => profile;
				server.replies["/socialsv/game/option/UpdateProfile.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);

				// The profile shows the reply's name and degree; its comment window sends the one typed.
				option_(SimHomeOptionCellType.Profile);
				until_(() => shown_<SimOptionProfileFront>()?.buttonChangeComment.onPressOn != null);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_userName: Rina", screen);
				Assert.Contains("_labelName: Rookie", screen);
				tap_(shown_<SimOptionProfileFront>().buttonChangeComment);
				until_(() => shown_<SimOptionProfileComment>() != null && SimUIManager.menuTitle.buttonBack.onPressOn != null);
				UnityEngine.Object.FindObjectsOfType<UIInput>().First(i => i.label == shown_<SimOptionProfileComment>().labelHome).value = "Good hunting";
				tap_(SimUIManager.menuTitle.buttonBack);
				until_(() => sent.Count == 1);
				Assert.Equal(("Good hunting", "Thanks"), (sent[0]["comment"], sent[0]["commentHelper"]));
			}
		}
	}
}
