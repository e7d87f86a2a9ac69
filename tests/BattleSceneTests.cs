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

		static BattleMaster StartBattle()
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
				battleData = SimJsonBattleParameterDataSerializer.DeserializeJsonReader(new SysJsonReader(BattleText)), questName = "quest", difficulty = 1,
			};
			SimParamManager.callOtherScene.callFrom = SimCallFrom.Home;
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

		static BattleMaster Master()
		{
			var list = (System.Collections.IList)typeof(SysCommandManager).GetField("executers_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SysCommandManager.instance);
			foreach (object e in list)
				if (e is SeqBattlePlay play) return (BattleMaster)typeof(SeqBattlePlay).GetField("battleMaster", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play);
			return null;
		}

		[Fact]
		public void QuestBattleMeetsItsFirstWaveWithTheTablesProfiles()
		{
			BattleMaster master = StartBattle();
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
	}
}
