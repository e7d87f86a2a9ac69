/*
 * Tests that drive the game's option screens against a local GameServer.Server. Each test maps
 * endpoint paths to canned JSON replies or to handlers that record the posted form fields. It then
 * starts the root scene from the title, opens one home option cell, and steps the UI by tapping
 * buttons and waiting on conditions. Assertions read the screen text from Host.Program.Screen, the
 * recorded forms, and saved settings. The helpers and the home and decks replies come from the
 * static import of SimRootRun.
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
	// The profile and the options, from the home's option list of SimRoot as the title leaves it.
	[Collection("player")]
	public class ProfileOptionTests
	{
		/// <summary>
		/// The current degree (id 1) is also the first entry of degrees. Any Replace of the text
		/// "id 1, Rookie}" rewrites both places, because string.Replace changes every occurrence.
		/// </summary>
		const string profile = """{"res":0,"msg":"","stat":0,"userName":"Rina","level":2,"comment":"Hello","commentHelper":"Thanks","degree":{"id":1,"name":"Rookie"},"degrees":[{"id":1,"name":"Rookie"},{"id":2,"name":"Hunter"}]}""";

		[Fact]
		public void ProfileCommentEditedIsSent()
		{
			// Each handler appends under a lock on this list, and the test reads the list's Count
			// in its wait conditions.
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				server.replies["/socialsv/game/option/Profile.do"] = _ => profile;
				// Records the posted fields and answers with res 0 and no other data.
				server.replies["/socialsv/game/option/UpdateProfile.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);

				// The profile shows the reply's name and degree; its comment window sends the one typed.
				option_(SimHomeOptionCellType.Profile);
				// The ?. keeps the condition false while the front is not shown yet. A press
				// handler on its button marks the screen as ready for taps.
				until_(() => shown_<SimOptionProfileFront>()?.buttonChangeComment.onPressOn != null);
				List<string> screen = Host.Program.Screen();
				Assert.Contains("_userName: Rina", screen);
				Assert.Contains("_labelName: Rookie", screen);
				tap_(shown_<SimOptionProfileFront>().buttonChangeComment);
				until_(() => shown_<SimOptionProfileComment>() != null && SimUIManager.menuTitle.buttonBack.onPressOn != null);
				// Sets the comment on the UIInput bound to the window's labelHome label, instead
				// of typing it.
				UnityEngine.Object.FindObjectsOfType<UIInput>().First(i => i.label == shown_<SimOptionProfileComment>().labelHome).value = "Good hunting";
				tap_(SimUIManager.menuTitle.buttonBack);
				// Back both sends the update and returns to the front, so the test waits for both.
				until_(() => sent.Count == 1 && shown_<SimOptionProfileFront>()?.buttonChangeComment.onPressOn != null);
				// Only the comment changes. commentHelper is sent back exactly as the profile
				// reply gave it.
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
				// Reads a private instance field of whichever SimOptionSound is shown at the
				// moment of the call, by reflection.
				Func<string, object> field = name => typeof(SimOptionSound).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shown_<SimOptionSound>());
				// Takes element i of the private osButtonCutIn_ array and reads its public field
				// button through the element's runtime type. Index 1 hides the cut-in and index 0
				// shows it, as the asserts below check.
				Func<int, SimUIButton> cutIn = i => (SimUIButton)((Array)field("osButtonCutIn_")).GetValue(i).GetType().GetField("button").GetValue(((Array)field("osButtonCutIn_")).GetValue(i));
				until_(() => shown_<SimOptionSound>() != null && cutIn(1).onClick != null);
				((UISlider)field("BGMVolume")).value = 0.25f;
				// The slider's value reaches the master volume at once, with no frame run in
				// between.
				Assert.Equal(0.25f, DRAROTEC.SysAudioPlayer.BGMMasterVolume);
				UICamera.Click(cutIn(1).eventListener.gameObject);
				Assert.True(Rpg.Battle.BattleContext.Instance.HideGearBurstCutin);
				// The hidden state is saved as 1, and the show button at 0 below saves 0.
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
				// Inserts paid 12 and free 34 just before the stamina field. If the home reply
				// lacked that text, Replace would change nothing and the wait below would never
				// hold.
				server.replies["/socialsv/game/Home.do"] = _ => home.Replace("\"stamina\":30", "\"rainbowGearPaid\":12,\"rainbowGearFree\":34,\"stamina\":30");
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				startSimRoot_(0, SimCallFrom.Title);

				// The option list's purchase info shows the home's paid and free rainbow gear.
				option_(SimHomeOptionCellType.History);
				// Waits on the screen text itself, since the window may show before its labels are
				// filled.
				until_(() => shown_<SimOptionPurchaseInfo>() != null && Host.Program.Screen().Any(l => l.Contains("_paidGear: 12")));
				Assert.Contains(Host.Program.Screen(), l => l.Contains("_freeGear: 34"));
			}
		}

		[Fact]
		public void FaceChosenFromTheProfileIsSent()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				// Both decks hold three hunters: gender 1 with face 11, gender 1 with face 11, and
				// gender 2 with face 12.
				server.replies["/socialsv/game/GetDeckData.do"] = _ => """
					{"res":0,"msg":"","stat":0,"mainDeckNo":1,"deckData":[{"deckId":1,"hunterData":[{"gender":1,"face":11},{"gender":1,"face":11},{"gender":2,"face":12}]},
						{"deckId":2,"hunterData":[{"gender":1,"face":11},{"gender":1,"face":11},{"gender":2,"face":12}]}]}
					""";
				server.replies["/socialsv/game/option/Profile.do"] = _ => profile;
				// Only two faces are offered, 11 and 12, so one right step from 11 lands on 12.
				server.replies["/socialsv/game/option/OptionFaceList.do"] = _ => """{"res":0,"msg":"","stat":0,"faces":[{"face_id":11,"face_name":"A"},{"face_id":12,"face_name":"B"}]}""";
				server.replies["/socialsv/game/option/OptionFaceSet.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);

				// The profile's face button opens the face select: the first hunter takes the next face, the third the male
				// model; decided and confirmed, each hunter changed is sent.
				option_(SimHomeOptionCellType.Profile);
				until_(() => shown_<SimOptionProfileFront>()?.buttonChangeFace.onPressOn != null);
				tap_(shown_<SimOptionProfileFront>().buttonChangeFace);
				Func<SimUIFaceChange> face = () => shown_<SimUIFaceChange>();
				until_(() => face()?.decideButton.onPressOn != null);
				// The first hunter, selected as the screen opens, steps from face 11 to face 12.
				tap_(face().rButton);
				until_(() => face().faceData.face_id == 12);
				// A frame passes between the player's taps (the select keeps the shown face for the hunter each frame).
				Player.RunFrame();
				// Selecting the third hunter shows its gender 2. The male button then turns that
				// hunter to gender 1.
				tap_(face().hunterButton[2]);
				until_(() => face().nowGender == 2);
				tap_(face().maleButton);
				until_(() => face().nowGender == 1);
				tap_(face().decideButton);
				// Confirms the decide dialog, which sends one request per hunter changed.
				yes_();
				until_(() => sent.Count == 2 && shown_<SimOptionProfileFront>()?.buttonChangeFace.onPressOn != null);
				// Hunter 0 went from face 11 to 12 and hunter 2 from gender 2 to 1. Hunter 1 is
				// unchanged and not sent. The two requests are sorted by position because their
				// order is not fixed.
				Assert.Equal(new[] { ("0", "12", "1"), ("2", "12", "1") }, sent.Select(f => (f["position"], f["face"], f["gender"])).OrderBy(f => f.Item1));
				// The player's own hunter follows the first hunter's new face.
				Assert.Equal(12, SimParamManager.jsonPlayerData.hunter.face);
			}
		}

		[Fact]
		public void NoticeSwitchesAreKept()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				// The saved switches: stamina on (1) and friend off (0).
				server.replies["/socialsv/game/OptionGet.do"] = _ => """{"res":0,"msg":"","stat":0,"param_array":[{"key":"stamina","val":1},{"key":"friend","val":0}]}""";
				server.replies["/socialsv/game/OptionSet.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);
				// Set after start but before the notice screen opens, which pairs the reply's keys
				// with these base entries.
				SimParamManager.jsonGameBaseData.optionSettingBase = new[] { new SimJsonOptionSettingBaseData { id = 1, name = "stamina" }, new SimJsonOptionSettingBaseData { id = 3, name = "friend" } };

				// The notice setup shows the reply's switches; stamina turned off and friend on are sent on leaving.
				option_(SimHomeOptionCellType.Notice);
				Func<SimUINoticeSetup> notice = () => shown_<SimUINoticeSetup>();
				until_(() => notice()?.staminaButton[1].onPressOn != null);
				// The button for the current state is disabled. Stamina at 1 disables button 0
				// (on), and friend at 0 disables button 1 (off).
				Assert.False(notice().staminaButton[0].isEnable);
				Assert.False(notice().friendButton[1].isEnable);
				// Stamina goes off and friend goes on, so each switch flips its state.
				tap_(notice().staminaButton[1]);
				tap_(notice().friendButton[0]);
				Assert.False(notice().staminaButton[1].isEnable);
				tap_(SimUIManager.menuTitle.buttonBack);
				until_(() => sent.Count == 1);
				// Pairs are sent as key,value and joined by colons, in the order of the reply.
				Assert.Equal("stamina,0:friend,1", sent[0]["p"]);
			}
		}

		[Fact]
		public void DeviceChangeSendsItsPassword()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				server.replies["/socialsv/game/account/Password.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0}"""; };
				startSimRoot_(0, SimCallFrom.Title);

				// The device change shows the account's id; the password typed twice (eight characters) is sent, and the caution follows.
				option_(SimHomeOptionCellType.ChangePlatform);
				Func<SimOptionKisyuhenFront> front = () => shown_<SimOptionKisyuhenFront>();
				// The id is set before the front is shown so that its label shows it. The id is
				// also added to the server's keys.
				DRAROTEC.SysAccount.accountId = "acct-4004";
				server.keys.Add("acct-4004");
				until_(() => front()?.setupButton.onPressOn != null);
				Assert.Contains("_changeID: " + DRAROTEC.SysAccount.accountId, Host.Program.Screen());
				front().Password01 = "abcd1234";
				// A mismatched second entry must leave setup disabled after a frame.
				front().Password02 = "abcd1235";
				Player.RunFrame();
				Assert.False(front().setupButton.isEnable);
				front().Password02 = "abcd1234";
				// With both entries equal, the eight-character password enables setup.
				until_(() => front().setupButton.isEnable);
				tap_(front().setupButton);
				// The caution is found by its name prefix among all SimUIButtons, and is null
				// while no caution exists.
				Func<SimUIButton> caution = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimOptionKisyuhenCaution"));
				until_(() => sent.Count == 1 && caution()?.onClick != null);
				Assert.Equal("abcd1234", sent[0]["password"]);
				// The caution's button goes back to the device change, its fields emptied.
				tap_(caution());
				until_(() => caution() == null && front()?.setupButton.onPressOn != null);
				Assert.Equal("", front().Password01);
				// Cleared so the account id does not carry into later tests.
				DRAROTEC.SysAccount.accountId = null;
			}
		}

		[Fact]
		public void ScenarioChapterAndPrologueArePlayed()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				// Chapter 1 holds Dawn and Dusk, and the locked Chapter 2 holds the rest.
				server.replies["/socialsv/game/scenario/ChapterScenarioList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"scenario":[{"name":"Chapter 1","scenarioSub":[{"scenarioId":1,"name":"Dawn"},{"scenarioId":10003,"name":"Dusk"}]},
						{"name":"Chapter 2","isLock":true,"scenarioSub":[{"scenarioId":10004,"name":"Night"},{"scenarioId":10005,"name":"Day"}]}]}
					""";
				startSimRoot_(0, SimCallFrom.Title);

				// The scenario list's chapters open their scenarios; one is played (its talk ends at once) and the list stays.
				Func<int, SimUIButton> cell = no => UnityEngine.Object.FindObjectsOfType<SimUICellText>().Where(c => c.gameObject.activeInHierarchy).Select(c => c.button).FirstOrDefault(b => b.buttonNo == no && b.onClick != null);
				Func<bool> talking = () => shown_<SimUITalkPuppet>() != null;
				// Taps a scenario, waits for the talk puppet to appear, then waits for it to go
				// and the list to be tappable again.
				Action<int> play = no =>
				{
					tap_(cell(no));
					until_(talking);
					until_(() => !talking() && cell(no) != null);
				};
				option_(SimHomeOptionCellType.Scenario);
				until_(() => cell((int)SimOptionScenarioTopCellType.Chapter) != null);
				tap_(cell((int)SimOptionScenarioTopCellType.Chapter));
				until_(() => Host.Program.Screen().Any(l => l.Contains("Chapter 1")) && cell(0) != null);
				tap_(cell(0));
				// In the chapter's list, cell 1 is the second scenario, Dusk.
				until_(() => Host.Program.Screen().Any(l => l.Contains("Dusk")) && cell(1) != null);
				// The talk of a scenario played gives back the prefabs it loaded.
				Func<int> balloonUsers = () => { var r = DRAROTEC.SysResourceLoader.Load("Assets/Common Assets/Interfaces/Prefabs/Talk/SimTalkBalloonLarge.prefab"); r.UnloadAsset(); return r.refCount; };
				int users = balloonUsers();
				play(1);
				// The talk must release every balloon it took, so the count returns to its value
				// before play.
				Assert.Equal(users, balloonUsers());

				// The events' prologue plays its scenario too.
				tap_(SimUIManager.menuTitle.buttonBack);
				until_(() => !Host.Program.Screen().Any(l => l.Contains("Dusk")) && cell(1) != null);
				tap_(SimUIManager.menuTitle.buttonBack);
				until_(() => !Host.Program.Screen().Any(l => l.Contains("Chapter 1")) && cell((int)SimOptionScenarioTopCellType.Event) != null);
				tap_(cell((int)SimOptionScenarioTopCellType.Event));
				// The top list must go first, since its cell numbers can overlap the event list's.
				until_(() => cell((int)SimOptionScenarioTopCellType.Chapter) == null);
				until_(() => cell((int)SimOptionScenarioEventCellType.Mission) != null);
				tap_(cell((int)SimOptionScenarioEventCellType.Prologue));
				// The prologue's scenario list replaces the event list.
				until_(() => cell((int)SimOptionScenarioEventCellType.Mission) == null && cell(0) != null);
				play(0);
			}
		}

		[Fact]
		public void HunterNameOverTheFieldIsCutAndSent()
		{
			var sent = new List<Dictionary<string, string>>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.replies["/socialsv/game/Home.do"] = _ => home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				// Answers with tutorial 5 next, which leads on to the weapon select.
				server.replies["/socialsv/game/tutorial/UserNameRegist.do"] = f => { lock (sent) sent.Add(f); return """{"res":0,"msg":"","stat":0,"nextTutorialId":5}"""; };
				server.replies["/socialsv/game/tutorial/EquipList.do"] = _ => """
					{"res":0,"msg":"","stat":0,"equipSet":[{"feature":"Swift","deckData":{"deckId":1,"hunterData":[{"gender":1,"weapon":{"id":1110001}},{"gender":1,"weapon":{"id":1120001}},{"gender":1,"weapon":{"id":1120001}}]}},
						{"feature":"Far","deckData":{"deckId":2,"hunterData":[{"gender":1,"weapon":{"id":1120001}},{"gender":1,"weapon":{"id":1110001}},{"gender":1,"weapon":{"id":1110001}}]}}]}
					""";
				// Starting at 4 instead of 0 opens on the hunter name screen, as the wait below
				// shows.
				startSimRoot_(4, SimCallFrom.Title);

				// The hunter name: what passes the field's one line is cut as typed, and the name shown is sent.
				until_(() => shown_<SimUIHunterName>()?.okButton.onPressOn != null);
				// The 21 typed characters are cut to 16 at assignment, with no frame needed.
				shown_<SimUIHunterName>().nameInput.value = "Rinnosuke Hunterfield";
				Assert.Equal("Rinnosuke Hunter", shown_<SimUIHunterName>().nameInput.value);
				until_(() => shown_<SimUIHunterName>().okButton.isEnable);
				tap_(shown_<SimUIHunterName>().okButton);
				yes_();
				// Confirming sends the name and closes the screen.
				until_(() => sent.Count == 1 && shown_<SimUIHunterName>() == null);
				Assert.Equal("Rinnosuke Hunter", sent[0]["user_name"]);
				// The tutorial goes on to its deck select.
				until_(() => shown_<SimUITutorialWeaponSelect>()?.buttonRight.onPressOn != null);
			}
		}

		[Fact]
		public void DegreeGotAtHomeOpensTheProfile()
		{
			var got = new List<string>();
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Only the first home reply carries the two new degrees. After a DegreeGet is
				// recorded, later home replies are plain, so the degrees do not come again.
				server.replies["/socialsv/game/Home.do"] = _ => got.Count == 0 ? home.Replace("\"stamina\":30", "\"newDegrees\":[{\"id\":1,\"name\":\"Rookie\",\"reward\":{\"itemId\":10000001,\"num\":2}},{\"id\":2,\"name\":\"Hunter\",\"reward\":{\"itemId\":10000002,\"num\":1}}],\"stamina\":30") : home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => decks;
				server.replies["/socialsv/game/home/DegreeGet.do"] = f => { lock (got) got.Add(f["degreeId"]); return """{"res":0,"msg":"","stat":0}"""; };
				// Both the current degree and the first list entry become Hunter with id 2, so the
				// profile shows the degree just got.
				server.replies["/socialsv/game/option/Profile.do"] = _ => profile.Replace("\"id\":1,\"name\":\"Rookie\"}", "\"id\":2,\"name\":\"Hunter\"}");
				startSimRoot_(0, SimCallFrom.Title);
				// Names the two reward items by id so that their windows can show them.
				SimParamManager.jsonGameBaseData.itemBase = new[] { new SimJsonItemBaseData { id = 10000001, name = "Whetstone" }, new SimJsonItemBaseData { id = 10000002, name = "Drum" } };

				// Each degree got: its reward shown, then its dialog (the degree read); OK goes on to the next, whose change
				// button opens the profile with it.
				Func<SimUIItemGetWindow> reward = () => shown_<SimUIItemGetWindow>();
				Func<SimUIDegreeDialog> dialog = () => shown_<SimUIDegreeDialog>();
				until_(() => reward()?.OkButtonSingle.onPressOn != null);
				tap_(reward().OkButtonSingle);
				until_(() => dialog()?.buttonOK.onPressOn != null);
				tap_(dialog().buttonOK);
				until_(() => reward()?.OkButtonSingle.onPressOn != null);
				tap_(reward().OkButtonSingle);
				until_(() => dialog()?.buttonChange.onPressOn != null);
				tap_(dialog().buttonChange);
				until_(() => dialog() == null && Host.Program.Screen().Contains("_labelName: Hunter"));
				// Each degree is reported once, in the order the home reply listed them.
				Assert.Equal(new[] { "1", "2" }, got);
			}
		}
	}
}
