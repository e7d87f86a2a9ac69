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
				until_(() => sent.Count == 1 && shown_<SimOptionProfileFront>()?.buttonChangeComment.onPressOn != null);
				Assert.Equal(("Good hunting", "Thanks"), (sent[0]["comment"], sent[0]["commentHelper"]));
			}
		}

		[Fact]
		public void SoundOptionsAreKept()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				startSimRoot_(0, SimCallFrom.Title);

				// The option list's sound settings: the BGM slider sets the volume, the cut-in pair hides and shows the cut-in, each saved.
				option_(SimHomeOptionCellType.Option);
				Func<string, object> field = name => typeof(SimOptionSound).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shown_<SimOptionSound>());
				Func<int, SimUIButton> cutIn = i => (SimUIButton)((Array)field("osButtonCutIn_")).GetValue(i).GetType().GetField("button").GetValue(((Array)field("osButtonCutIn_")).GetValue(i));
				until_(() => shown_<SimOptionSound>() != null && cutIn(1).onClick != null);
				((UISlider)field("BGMVolume")).value = 0.25f;
				Assert.Equal(0.25f, DRAROTEC.SysAudioPlayer.BGMMasterVolume);
				UICamera.Click(cutIn(1).eventListener.gameObject);
				Assert.True(Rpg.Battle.BattleContext.Instance.HideGearBurstCutin);
				Assert.Equal(1, DRAROTEC.SysGlobalSaveData.GetInt("HideGearBurstCutin"));
				((UISlider)field("BGMVolume")).value = 1f;
				UICamera.Click(cutIn(0).eventListener.gameObject);
				Assert.False(Rpg.Battle.BattleContext.Instance.HideGearBurstCutin);
				Assert.Equal(0, DRAROTEC.SysGlobalSaveData.GetInt("HideGearBurstCutin"));
			}
		}

		[Fact]
		public void PurchaseInfoShowsThePaidAndFreeGear()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home.Replace("\"stamina\":30", "\"rainbowGearPaid\":12,\"rainbowGearFree\":34,\"stamina\":30");
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				startSimRoot_(0, SimCallFrom.Title);

				// The option list's purchase info shows the home's paid and free rainbow gear.
				option_(SimHomeOptionCellType.History);
				until_(() => shown_<SimOptionPurchaseInfo>() != null && Host.Program.Screen().Any(l => l.Contains("_paidGear: 12")));
				Assert.Contains(Host.Program.Screen(), l => l.Contains("_freeGear: 34"));
			}
		}
	}
}
