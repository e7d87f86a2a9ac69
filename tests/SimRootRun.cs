using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rpg;
using Rpg.Battle;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The SimRoot scene as the title leaves it, and the player's steps through its windows, shared by the tests of its jobs.
	public static class SimRootRun
	{
		public const string home = """
			{"res":0,"msg":"","stat":0,"loginBonus":{"normal":{},"rookie":{},"comeback":{}},
			"friendList":[{"userId":7,"name":"Rin","level":2},{"userId":8,"name":"Kai","level":3}],
			"userParam":{"userId":7,"deckNo":1,"name":"Rin","exp":150,"stamina":30,"staminaMax":40,"staminaStepTime":300,"staminaNextTime":200,
				"license":3,"licenseMax":5,"licenseStepTime":600,"licenseNextTime":500}}
			""";
		public const string decks = """
			{"res":0,"msg":"","stat":0,"mainDeckNo":1,"deckData":[
				{"deckId":1,"name":"Deck 1","hunterData":[{"gender":1,"face":1,"totalPower":1200,"weapon":{"id":1110001}}]},
				{"deckId":2,"name":"Deck 2","hunterData":[{"gender":2,"face":2,"totalPower":900,"weapon":{"id":1120001}}]}]}
			""";
		// One world of three quests: 101 cleared, 102 open, 103 closed (not in the list).
		public const string questList = """
			{"res":0,"msg":"","stat":0,"newWorldId":1,"newQuestId":102,
			"world":[{"worldId":1,"isOpen":true,"quest":[{"questId":101,"clear":true},{"questId":102}]}],
			"friend":[{"questId":101,"name":"Kai"},{"questId":102,"name":"Mio"}]}
			""";
		static SimJsonQuestBaseData quest_(int id, params int[] monsters)
		{
			return new SimJsonQuestBaseData { questId = id, title = "Quest " + id, property = 1, difficulty = 1, monster = monsters, monsterLv = monsters.Select(m => 10).ToArray() };
		}

		public const string helpers = """
			{"res":0,"msg":"","stat":0,"helper":[{"userId":31,"name":"Ann","level":9,"hunter":{"weapon":{"id":1110001}}},
				{"userId":32,"name":"Bo","level":11,"hunter":{"weapon":{"id":1120001}}}]}
			""";

		// As the program starts: nothing is kept from an earlier test's scenes (the last made goes first).
		public static void clearScenes_()
		{
			Host.Scenes.Register();
			foreach (GameObject go in Player.Live().Reverse()) UnityEngine.Object.Destroy(go);
			Player.RunFrame();
		}

		// The SimRoot scene with the state the title leaves: login, base data (read by SimSeqUpdateGameBaseData's rules).
		public static void startSimRoot_(int nextTutorialId, SimCallFrom callFrom)
		{
			clearScenes_();
			Player.LoadSceneNow("SimRoot");
			SimParamManager.jsonLoginData = new SimJsonLogin { nextTutorialId = nextTutorialId };
			SimParamManager.jsonGameBaseData = new SimJsonGameBaseData
			{
				levelBaseData = new SimJsonLevelBaseData { playerLevel = new[] { 0, 100, 300, 600 } },
				gearBase = new[] { new SimJsonGearBaseData { id = 1110001, type = 111 }, new SimJsonGearBaseData { id = 1120001, type = 112 } },
				worldBase = new[] { new SimJsonWorldBaseData { worldId = 1, title = "World 1", questBase = new[] { quest_(101, 5001), quest_(102, 5002, 5003), quest_(103, 5004) } } },
				eventQuestData = new[] { quest_(201, 5005), quest_(202, 5006) },
			};
			foreach (SimJsonQuestBaseData quest in SimParamManager.jsonGameBaseData.worldBase[0].questBase.Concat(SimParamManager.jsonGameBaseData.eventQuestData))
			{
				SimParamManager.jsonQuestBaseDatas[quest.questId] = quest;
				SimParamManager.AddQuestKind(quest.questId, new SimQuestKind { questType = quest.questId < 200 ? 1 : 3, worldId = 1 });
			}
			SimParamManager.callOtherScene.callFrom = callFrom;
		}

		// Frames run (the requests go over loopback) until the condition holds.
		public static void until_(Func<bool> done)
		{
			for (var end = DateTime.Now.AddSeconds(40); DateTime.Now < end && !done();)
			{
				Player.RunFrame();
				Thread.Sleep(1);
			}
			Assert.True(done());
		}

		// Touches, one every other frame, until the condition holds.
		public static void touchUntil_(Func<bool> done)
		{
			int frame = 0;
			until_(() =>
			{
				if (++frame % 2 == 0) Input.SetMouseButton(0, Vector2.zero);
				return done();
			});
		}

		// Taps on the attack button while the battle plays, until it goes back to SimRoot: its result, and whether an error was
		// shown on the way (a logged error shows the debug display).
		public static (BattleMaster.BattleResult, bool) battleByTaps_()
		{
			int frame = 0;
			bool errorShown = false;
			var result = BattleMaster.BattleResult.Invalid;
			until_(() =>
			{
				BattleMaster master = BattleSceneTests.Master();
				if (master?.IsPlaying == true) BattleSceneTests.Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2);
				result = master?.Result ?? result;
				errorShown |= DRAROTEC.SysDebugDisplayManager.show;
				return Application.loadedLevelName == "SimRoot";
			});
			return (result, errorShown);
		}

		public static T shown_<T>() where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
		}

		// A button shown in this frame takes presses from its first Start on.
		// The button, listened to, of the shown cell of that type numbered so (an option list's entry).
		public static SimUIButton cell_<T>(int buttonNo) where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy).SelectMany(c => c.GetComponentsInChildren<SimUIButton>()).FirstOrDefault(b => b.buttonNo == buttonNo && b.onPressOn != null);
		}

		public static void tap_(SimUIButton button)
		{
			until_(() => button.eventListener.onClick != null);
			UICamera.Click(button.eventListener.gameObject);
		}

		// The home's mini menu, then the option list's cell of that type (the list's cells left once it has taken the tap).
		public static void option_(SimHomeOptionCellType type)
		{
			until_(() => shown_<SimUITopButtons>()?.buttonMiniMenu.onPressOn != null);
			tap_(shown_<SimUITopButtons>().buttonMiniMenu);
			until_(() => cell_<SimUICellText>((int)type) != null);
			tap_(cell_<SimUICellText>((int)type));
			until_(() => cell_<SimUICellText>((int)type) == null);
		}

		// The Yes of the confirmation dialog shown.
		public static void yes_()
		{
			dialogButton_(2);
		}

		// The button of the message dialog shown, numbered from 1.
		public static void dialogButton_(int buttonNo)
		{
			Func<SimUIButton> button = () => shown_<SimUIMessageDialog>()?.GetComponentsInChildren<SimUIButton>().FirstOrDefault(b => b.buttonNo == buttonNo);
			until_(() => button()?.onPressOn != null);
			tap_(button());
		}

		// A helper of the list chosen, then the deck select (the two decks) confirmed with OK.
		public static void helperAndDeck_(int listIndex)
		{
			UICamera.Click(UnityEngine.Object.FindObjectsOfType<SimUICellFriend>().First(c => c.listIndex == listIndex).button.eventListener.gameObject);
			Func<SimUIButton> ok = () => UnityEngine.Object.FindObjectsOfType<SimUIButton>().FirstOrDefault(b => b.name.StartsWith("SimQuestButtonOK"));
			until_(() => ok()?.onPressOn != null);
			Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<SimUICellQuestDeck>().Length);
			tap_(ok());
		}

		// From the home's story button to the map's icons.
		public static List<SimUIQuestIconRoot> toMap_()
		{
			Func<SimUIButton> story = () => shown_<SimUIMainHomeQuest>()?.buttonInfos.First(b => b._type == SimQuestType.Normal)._button;
			until_(() => story()?.onPressOn != null);
			tap_(story());
			until_(() => SimUIManager.questMap.questMap?.normalIcons.Count == 3 && SimUIManager.questMap.questMap.normalIcons[1].button.onClick != null);
			return SimUIManager.questMap.questMap.normalIcons;
		}

		// The debug display, opened by the middle button (or a three-finger touch).
		public static void openDebugDisplay_()
		{
			for (int i = 0; i < 5 && !Host.Program.Screen().Contains("gui: [Debug Menu]"); i++)
			{
				Input.SetMouseButton(2, Vector2.zero);
				Player.RunFrame();
				Player.RunFrame();
			}
		}
	}
}
