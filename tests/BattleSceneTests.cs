using System;
using System.Reflection;
using DRAROTEC;
using Rpg;
using Rpg.Battle;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;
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
			// Nothing is kept from an earlier test (a SimRoot scene's recovery timer would count down this home's zero step times).
			SimRootRun.clearScenes_();
			if (!added_)
			{
				added_ = true;
				// SimRoot's residents, as the title leaves them.
				Player.AddScene("BattleHandOver", () =>
				{
					foreach (Type t in new[] { typeof(SysResidentManager), typeof(SysCommandManager), typeof(SysThreadPool), typeof(SysUIRoot), typeof(SysUIPanelManager),
						typeof(SysTextData), typeof(SimParamManager), typeof(SimSeqHttpRequestManager), typeof(SimLoading), typeof(SimUIManager), typeof(SimResourceLoadManager), typeof(UICamera),
						typeof(InAppPurchaseControlPotato), typeof(InAppPurchaseInitMain), typeof(SimLobiSetting) })
						Host.Scenes.Create(t);
				});
			}
			SysBuildSettingUtil.LoadBuildSetting();
			Application.targetFrameRate = 30;
			Player.LoadSceneNow("BattleHandOver");
			for (int i = 0; i < 10 && !SimUIManager.isReady; i++) Player.RunFrame();
			// The home's system info: how often and how patiently the battle's link speaks (in ms); its user as SimRoot's home leaves it.
			SimParamManager.jsonHome = SimJsonHomeSerializer.DeserializeJsonReader(new SysJsonReader(SimRootRun.home));
			SimParamManager.jsonHome.systemInfo = new SimJsonSystemInfo { sp_frequency = 100, sp_threshold = 3000, sp_range = 3 };
			SimParamManager.jsonGameBaseData = new SimJsonGameBaseData
			{
				monster = new[] { new SimJsonMonsterBaseData { monsterId = 1, name = "wolf" }, new SimJsonMonsterBaseData { monsterId = 2, name = "boar" } },
				gearBase = new[]
				{
					new SimJsonGearBaseData { id = 1, type = 111, rarity = 3, gearBurstId = 1, monsterId = 1 }, new SimJsonGearBaseData { id = 2, type = 2, rarity = 3, gearBurstId = 1, monsterId = 1 },
					new SimJsonGearBaseData { id = 3, type = 3, rarity = 3, gearBurstId = 1, monsterId = 1 }, new SimJsonGearBaseData { id = 4, type = 4, rarity = 3, gearBurstId = 1, monsterId = 1 },
					new SimJsonGearBaseData { id = 5, type = 112, rarity = 3, gearBurstId = 1 },
				},
				tipsBaseData = new[] { new SimJsonTipsBaseData { timing = 1, title = "Tip", text = "Guard" }, new SimJsonTipsBaseData { timing = 1, title = "Tip", text = "Combo" },
					new SimJsonTipsBaseData { timing = 2, title = "Tip", text = "Poison" }, new SimJsonTipsBaseData { timing = 2, title = "Tip", text = "Gear" } },
				// The wolf's core: a set of the four gear made from it holds its monster burst (effect type 3).
				abilityMoncoreBase = new[] { new SimJsonAbilityMoncoreBaseData { monsterId = 1, effect_type = 3, effect_id = 2, level_max = 10, level_curve = 1, damage_max_min = 1000, damage_max_max = 9999 },
					new SimJsonAbilityMoncoreBaseData { monsterId = 2, effect_type = 3, effect_id = 2, level_max = 10, level_curve = 1 } },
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
			UICamera.Notify(Listener(type, no), "OnPress", pressed);
		}

		static GameObject Listener(RpgIfButtonType type, int no)
		{
			RpgIfButton button = RpgUIManager.ctrlButton.GetButton(type, no);
			return ((UIEventListener)typeof(RpgIfButton).GetField("_eventListener", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button)).gameObject;
		}

		internal static BattleMaster Master()
		{
			var list = (System.Collections.IList)typeof(SysCommandManager).GetField("executers_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SysCommandManager.instance);
			foreach (object e in list)
				if (e is SeqBattlePlay play) return (BattleMaster)typeof(SeqBattlePlay).GetField("battleMaster", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play);
			return null;
		}

		[Fact]
		public void QuestBattleWonByTapsHandsItsResultBackToSimRoot()
		{
			using (new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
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
				// The helmet's burst waits for its gauge: its button does nothing before my hits fill it.
				int[] bursts = BattleContext.Instance.InvokeGearBurstNum;
				UICamera.Click(Listener(RpgIfButtonType.GearBurst, 1));
				Run(master, 10, () => false);
				Assert.Equal(0, bursts[(int)GearType.Helmet]);
				// My taps on the attack button strike the wave's monster, combo after combo, until a blow of mine lands (the friend's
				// may kill the first wave's monster first, and mine then lands on the next wave's).
				int frame = 0;
				Run(master, 1200, () => me.Status.GetBurstGauge(GearType.Helmet) > 0, () => Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2));
				Assert.True(wolf.Status.Life < wolf.Status.MaxLife);
				Assert.True(BattleContext.Instance.AttackCount > 0);
				// My hit fills the gauge by its combo row's share (500 of 1000 for the first blow).
				Assert.Equal(500, me.Status.GetBurstGauge(GearType.Helmet));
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
	

		// The menu entry shown, pressed (the debug menu draws one window a pass).
		static void Choose(BattleMaster master, string item)
		{
			Run(master, 30, () => GUI.shown.Contains("[" + item + "]"));
			GUI.Press(item);
			Player.RunFrame();
		}

		[Fact]
		public void DebugMenuOnThreeFingersActsOnTheBattleAndFullGaugesFireTheBursts()
		{
			// My gear, each a core of the wolf.
			string cores = ",\"moncoreWeapon\":[{\"id\":1,\"moncoreLevel\":1}],\"moncoreHelmet\":[{\"id\":2,\"moncoreLevel\":1}],\"moncoreArmor\":[{\"id\":3,\"moncoreLevel\":1}],\"moncoreGauntlet\":[{\"id\":4,\"moncoreLevel\":1}]}";
			BattleMaster master = StartBattle(BattleText.Replace(Hunter(1), Hunter(1).Remove(Hunter(1).Length - 1) + cores));
			var wolf = (Monster)master.GetBattler(4);
			Assert.False(SysDebugDisplayManager.show);
			// Three fingers on the screen show the debug display, with the menu's top window.
			Input.SetTouches(new Touch { fingerId = 0 }, new Touch { fingerId = 1 }, new Touch { fingerId = 2 });
			Player.RunFrame();
			Assert.True(SysDebugDisplayManager.show);
			// Battle → コンボ設定: the fixed combo count takes the number typed, and text that is no number as 0.
			Choose(master, "Battle");
			Choose(master, "コンボ設定");
			Player.RunFrame();
			Assert.Contains("コンボ固定値", GUI.shown);
			GUI.Type("12");
			Player.RunFrame();
			Assert.Equal(12, Rpg.Battle.Debug.ComboSettingMenu.ComboFixCount);
			GUI.Type("abc");
			Player.RunFrame();
			Assert.Equal(0, Rpg.Battle.Debug.ComboSettingMenu.ComboFixCount);
			// Top → RPG → Debug Flag → Monster No Damage: my hit lands (enough to kill), and the monster's life stays.
			Choose(master, "Top");
			Choose(master, "RPG");
			Choose(master, "Debug Flag");
			Choose(master, "Monster No Damage");
			Assert.True(RpgDebugFlag.GetFlag(RpgDebugFlagType.MonsterNoDamage));
			var me = (Hunter)master.GetBattler(0);
			int frame = 0;
			Run(master, 300, () => me.Status.NormalDamageNum > 0, () => Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2));
			Assert.True(me.Status.TotalDamage >= wolf.Status.MaxLife);
			Assert.Equal(wolf.Status.MaxLife, wolf.Status.Life);
			// The monster standing, my next hit fills the helmet's gauge, and its button fires the burst.
			int[] bursts = BattleContext.Instance.InvokeGearBurstNum;
			Run(master, 300, () => me.Status.IsMaxBurstGauge(GearType.Helmet), () => Press(RpgIfButtonType.Attack, 1, frame++ % 4 < 2));
			// A long press on the button shows the burst's info: its release is no tap, and the burst is not fired.
			GameObject burst = Listener(RpgIfButtonType.GearBurst, 1);
			UICamera.Press(burst, true);
			UICamera.Notify(burst, "OnLongTap", null);
			UICamera.Press(burst, false);
			UICamera.Notify(burst, "OnClick", null);
			Run(master, 30, () => false);
			Assert.Equal(0, bursts[(int)GearType.Helmet]);
			Run(master, 90, () => bursts[(int)GearType.Helmet] > 0, () => { if (frame++ % 10 == 0) UICamera.Click(Listener(RpgIfButtonType.GearBurst, 1)); });
			Assert.Equal(1, bursts[(int)GearType.Helmet]);
			// The wolf's core gives my monster burst; the same hits filled its gauge, and its button fires it (the gauge spent).
			Assert.True(me.Status.IsMaxMonsterBurstGauge());
			Run(master, 150, () => me.Status.GetMonsterBurstGauge() == 0, () => { if (frame++ % 10 == 0) UICamera.Click(Listener(RpgIfButtonType.MonsterBurst, 1)); });
			Assert.Equal(0, me.Status.GetMonsterBurstGauge());
		}

		// A button of the dialog on screen, clicked.
		static void Click<T>(string field) where T : ConfirmDialog
		{
			// A dialog answers once it has opened, a few frames after it appears.
			for (int i = 0; i < 30; i++) Player.RunFrame();
			UICamera.Click(Button<T>(field).eventListener.gameObject);
		}

		static SimUIButton Button<T>(string field) where T : ConfirmDialog
		{
			return (SimUIButton)typeof(ConfirmDialog).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UnityEngine.Object.FindObjectOfType<T>());
		}

		[Fact]
		public void QuestBattleLostWhenTheContinueIsNotPaidFor()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// The store sells continues; the purchase control fetches them from the game server.
				server.replies["/socialsv/iap/CpProductList.do"] = fields => "{\"res\":0,\"msg\":\"\",\"stat\":0,\"product_list\":["
					+ "{\"product_id\":\"cp5\",\"item_name\":\"5 stones\",\"price\":120,\"add_cp_buy\":5},"
					+ "{\"product_id\":\"cp50\",\"item_name\":\"50 stones\",\"price\":1000,\"add_cp_buy\":50}]}";
				// A monster too strong for the party: it strikes hard, and its second action poisons.
				BattleMaster master = StartBattle(BattleText.Replace("\"hp\":300,\"power\":50", "\"hp\":300000,\"power\":3000"));
				var me = (Hunter)master.GetBattler(0);
				bool poisoned = false;
				Run(master, 1800, () => UnityEngine.Object.FindObjectOfType<ContinueDialog>() != null, () => poisoned |= me.Condition.Check(Rpg.Battle.Hunter.ConditionFactor.Poison));
				Assert.True(poisoned);
				Assert.False(me.Status.IsAlive);
				Assert.False(((Hunter)master.GetBattler(1)).Status.IsAlive);
				// The continue is offered; taking it opens the shop, as no continue is paid for yet.
				Click<ConfirmDialog>("okButton");
				Run(master, 300, () => UnityEngine.Object.FindObjectOfType<ShopDialog>() != null);
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<ShopDialog>());
				// Its back button answers once the shop has loaded.
				Run(master, 300, () => Button<ShopDialog>("cancelButton").isEnable);
				Click<ShopDialog>("cancelButton");
				Run(master, 300, () => UnityEngine.Object.FindObjectOfType<ContinueDialog>() != null);
				Assert.Equal(0, master.Negotiator.RemainContinueNum);
				// Refused, then the return confirmed: the battle ends lost.
				Click<ContinueDialog>("cancelButton");
				Run(master, 60, () => false);
				Click<ContinueDialog>("okButton");
				// After the loss, a tip, read and closed.
				Run(master, 600, () => UnityEngine.Object.FindObjectOfType<TipsDialog>() != null);
				Click<TipsDialog>("okButton");
				Run(master, 1800, () => Player.loadedLevelName == "SimRoot");
				Assert.Equal(BattleMaster.BattleResult.Lose, master.Result);
				Assert.Equal("SimRoot", Player.loadedLevelName);
				Assert.False(SimParamManager.soloBattleResult.isWin);
			}
		}

		[Fact]
		public void MultiplayerRetireConfirmedWithYesRetiresTheBattle()
		{
			using (new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				BattleMaster master = StartBattle(BattleText.Replace("\"hp\":300,\"power\":50", "\"hp\":300000,\"power\":3000"));
				Run(master, 1800, () => UnityEngine.Object.FindObjectOfType<ContinueDialog>() != null);
				// The continue refused; then, as in a room whose other hunter has not decided, the return confirmed.
				Click<ContinueDialog>("cancelButton");
				Run(master, 60, () => false);
				typeof(RpgNegotiator).GetProperty("IsMultiPlay").SetValue(master.Negotiator, true);
				((System.Collections.Generic.List<uint>)typeof(RpgNegotiator).GetField("roomUserList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(master.Negotiator)).Add(99);
				Click<ContinueDialog>("okButton");
				// The notice of the waiting room: retiring, and Yes to its confirmation.
				Run(master, 60, () => false);
				Click<ContinueDialog>("okButton");
				SimRootRun.yes_();
				Run(master, 60, () => master.IsAbort);
				Assert.True(master.IsAbort);
			}
		}
	}
}
