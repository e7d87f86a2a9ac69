using System;
using System.Reflection;
using DRAROTEC;
using Rpg;
using Rpg.Battle;
using Rpg.Battle.Data;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The quest battle as SimRoot hands it over: SimRoot's residents, the game's base data, the quest's battle
	// parameter read by its serializer, then the BattleScene, whose tables load from the shipped assets.
	[Collection("player")]
	public class BattleSceneTests
	{
		// A hunter of four gear: the weapon (whose base data gives its type), helmet, armor and gauntlet.
		static string Hunter(int weapon) { return "{\"hp\":2000,\"power\":300,\"defence\":40,\"weapon\":{\"id\":" + weapon + "},\"helmet\":{\"id\":2},\"armor\":{\"id\":3},\"gauntlet\":{\"id\":4}}"; }
		const string Monster = "{\"monsterId\":1,\"hp\":300,\"power\":50,\"defence\":10}";
		static readonly string BattleText = "{\"questId\":1001,\"continuableNum\":1,"
			+ "\"battlePlayer\":[{\"userId\":1,\"name\":\"me\",\"hunter\":" + Hunter(1) + "},{\"userId\":2,\"isNpc\":true,\"name\":\"friend\",\"hunter\":" + Hunter(5) + "}],"
			+ "\"battleMonsterSet\":[{\"monster\":[" + Monster + "]},{\"monster\":[" + Monster + "]},"
			+ "{\"isBoss\":true,\"monster\":[{\"monsterId\":1,\"hp\":500,\"power\":50,\"defence\":10,\"dropItems\":[{\"itemId\":7,\"itemNum\":1}]}]}]}";

		static bool added_;

		static BattleMaster StartBattle(string battleText)
		{
			Host.Scenes.Register();
			if (!added_)
			{
				added_ = true;
				// SimRoot's residents, as the title leaves them.
				Player.AddScene("BattleHandOver", () =>
				{
					foreach (Type t in new[] { typeof(SysResidentManager), typeof(SysCommandManager), typeof(SysThreadPool), typeof(SysUIRoot), typeof(SysUIPanelManager),
						typeof(SysTextData), typeof(SimParamManager), typeof(SimSeqHttpRequestManager), typeof(SimLoading), typeof(SimUIManager), typeof(SimResourceLoadManager), typeof(UICamera) })
						Host.Scenes.Create(t);
				});
			}
			SysBuildSettingUtil.LoadBuildSetting();
			Application.targetFrameRate = 30;
			Player.LoadSceneNow("BattleHandOver");
			for (int i = 0; i < 10 && !SimUIManager.isReady; i++) Player.RunFrame();
			SimParamManager.jsonGameBaseData = new SimJsonGameBaseData
			{
				monster = new[] { new SimJsonMonsterBaseData { monsterId = 1, name = "wolf" }, new SimJsonMonsterBaseData { monsterId = 2, name = "boar" } },
				gearBase = new[]
				{
					new SimJsonGearBaseData { id = 1, type = 111, rarity = 3, gearBurstId = 1 }, new SimJsonGearBaseData { id = 2, type = 2, rarity = 3, gearBurstId = 1 },
					new SimJsonGearBaseData { id = 3, type = 3, rarity = 3, gearBurstId = 1 }, new SimJsonGearBaseData { id = 4, type = 4, rarity = 3, gearBurstId = 1 },
					new SimJsonGearBaseData { id = 5, type = 112, rarity = 3, gearBurstId = 1 },
				},
				tipsBaseData = new[] { new SimJsonTipsBaseData { timing = 1, title = "Tip", text = "Guard" }, new SimJsonTipsBaseData { timing = 1, title = "Tip", text = "Combo" } },
				gearBurstBase = new[] { new SimJsonGearBurstBaseData { id = 1, capacity = 1000, damageExp = 300, damageMax = 99999 }, new SimJsonGearBurstBaseData { id = 2, capacity = 1000 } },
			};
			SimParamManager.battleParameter = new SimBattleParameter
			{
				battleData = SimJsonBattleParameterDataSerializer.DeserializeJsonReader(new SysJsonReader(battleText)), questName = "quest", difficulty = 1,
			};
			// The quest map's quest window hands the battle over, and SimRoot comes back to it.
			SimParamManager.callOtherScene.callFrom = SimCallFrom.QuestMap;
			Application.LoadLevel("BattleScene");
			SimLoading.Show(true);
			SimLoading.ShowTips(SimLoadingTipsType.Tips);
			BattleMaster master = null;
			for (int i = 0; i < 600 && (master == null || master.GetBattler(4) == null); i++)
			{
				Player.RunFrame();
				master = Master();
			}
			Assert.NotNull(master);
			return master;
		}

		static void Run(BattleMaster master, int frames, Func<bool> until, Action each = null)
		{
			for (int i = 0; i < frames && !until(); i++)
			{
				if (each != null) each();
				Player.RunFrame();
			}
		}

		// A touch on one of the battle's buttons, pressed then released, as NGUI delivers it.
		internal static void Press(RpgIfButtonType type, int no, bool pressed)
		{
			RpgIfButton button = RpgUIManager.ctrlButton.GetButton(type, no);
			var listener = (UIEventListener)typeof(RpgIfButton).GetField("_eventListener", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);
			UICamera.Notify(listener.gameObject, "OnPress", pressed);
		}

		internal static BattleMaster Master()
		{
			var list = (System.Collections.IList)typeof(SysCommandManager).GetField("executers_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SysCommandManager.instance);
			foreach (object e in list)
				if (e is SeqBattlePlay play) return (BattleMaster)typeof(SeqBattlePlay).GetField("battleMaster", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play);
			return null;
		}

		[Fact]
		public void QuestBattleMeetsItsFirstWaveWithTheTablesProfiles()
		{
			BattleMaster master = StartBattle(BattleText);
			var me = (Hunter)master.GetBattler(0);
			var friend = (Hunter)master.GetBattler(1);
			var wolf = (Monster)master.GetBattler(4);
			// Each hunter takes the profile of its weapon's type from the hunter table, and its life from the quest.
			Assert.Equal(BattleWeapon.Sword, me.Status.Profile.option.weaponType);
			Assert.Equal(BattleWeapon.Lance, friend.Status.Profile.option.weaponType);
			Assert.Equal(2000, me.Status.MaxLife);
			// The first wave's monster acts by its profile's action order in the monster table.
			Assert.Equal(300, wolf.Status.MaxLife);
			Assert.Equal(new[] { 1, 12 }, Array.ConvertAll(wolf.Status.Profile.monsterData.actionOrders[0].orders, o => o.actionType));
			Assert.Equal(1, master.Judgment.NowStage);
			Assert.Equal(3, master.Judgment.MaxStage);
		}
	

		[Fact]
		public void QuestBattleWonByTapsHandsItsResultBackToSimRoot()
		{
			using (new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				BattleMaster master = StartBattle(BattleText);
				var wolf = (Monster)master.GetBattler(4);
				// My taps on the attack button strike the wave's monster, combo after combo.
				int frame = 0;
				Run(master, 600, () => wolf.Status.Life < wolf.Status.MaxLife, () => Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2));
				Assert.True(wolf.Status.Life < wolf.Status.MaxLife);
				Assert.True(BattleContext.Instance.AttackCount > 0);
				// The wave ends when its monster dies, and the next wave comes, then the boss.
				Run(master, 1800, () => master.Judgment.NowStage == 3, () => Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2));
				Assert.Equal(3, master.Judgment.NowStage);
				Run(master, 1800, () => Player.loadedLevelName == "SimRoot", () => { if (RpgUIManager.ctrlButton != null) Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2); });
				// The battle is won and its result handed back to SimRoot, which loads for the quest map.
				Assert.Equal("SimRoot", Player.loadedLevelName);
				SimSoloBattleResult result = SimParamManager.soloBattleResult;
				Assert.True(result.isWin);
				Assert.False(result.isAbort);
				Assert.Contains(7, result.dropItemIds);
				Assert.Equal(SimCallFrom.QuestMap, SimParamManager.callOtherScene.callFrom);
			}
		}
	}
}
