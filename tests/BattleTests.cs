using System.Collections;
using DRAROTEC;
using Rpg;
using Rpg.Battle;
using Rpg.Battle.Data;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The battle's rules, on a battle built as SeqBattlePlay builds it: the quest's parameters read by
	// the game's serializer, a BattleMaster, then a hunter and a monster made by its own creators.
	[Collection("player")]
	public class BattleTests
	{
		const string BattleText = "{\"questId\":1,"
			+ "\"battlePlayer\":[{\"name\":\"hunter\",\"hunter\":{\"hp\":2000,\"power\":300,\"defence\":40,\"defenceFire\":50}}],"
			+ "\"battleMonsterSet\":[{\"monster\":[{\"monsterId\":1,\"hp\":10000,\"power\":500,\"defence\":20,\"option\":{\"baseModel\":\"em_base\",\"model\":\"em_001\"}}]}]}";

		BattleMaster master_;
		Hunter hunter_;
		Monster monster_;

		static void run_(IEnumerator task)
		{
			for (int i = 0; i < 100 && task.MoveNext(); i++) Player.RunFrame();
		}

		void setUp_(int profileId = 111)
		{
			// Nothing of an earlier test's scenes runs beside the battle.
			SimRootRun.clearScenes_();
			// The battle scene's singletons, as its table lists them (but the debug flags, which only a debug menu fills).
			foreach (string singleton in new[] { "DRAROTEC.SysResidentManager", "DRAROTEC.SysCommandManager", "DRAROTEC.SysThreadPool",
				"DRAROTEC.SysUIRoot", "DRAROTEC.SysUIPanelManager", "DRAROTEC.SysTextData", "DRAROTEC.SysDebugDisplayManager", "Simulation.SimParamManager",
				"Rpg.RpgNegotiator", "Rpg.RpgUIManager", "Rpg.RpgResourceManager", "Rpg.RpgParamManager", "Rpg.Battle.TutorialFlag" })
			{
				System.Type t = typeof(RpgNegotiator).Assembly.GetType(singleton);
				if (UnityEngine.Object.FindObjectOfType(t) == null)
				{
					var go = UnityEngine.Object.Instantiate(Player.Placeholder(t.Name));
					go.AddComponent(t);
				}
			}
			// The UI root's camera, which the battle's interface keeps from one scene to the next.
			if (UnityEngine.Object.FindObjectOfType<UICamera>() == null) UnityEngine.Object.DontDestroyOnLoad(Host.Scenes.Create(typeof(UICamera)).gameObject);
			// Frames at the rate the battle's counts assume, whatever rate a scene before set.
			Application.targetFrameRate = 30;
			Player.RunFrame();
			// The tables the battle reads load from the shipped assets, as the scene clears them for a new battle.
			BattleRules.ClearInstance();
			ChainComboData.ClearInstance();
			HunterData.ClearInstance();
			// The battle's interface, as SeqBattlePlay sets it up before the battle is made.
			RpgUIManager.Setup();

			SimJsonBattleParameterData battleData = SimJsonBattleParameterDataSerializer.DeserializeJsonReader(new SysJsonReader(BattleText));
			var judgment = new BattleJudgment(1, battleData);
			master_ = new BattleMaster(judgment, new GameObject("root").transform, "quest", "normal", 0);

			var hp = new HunterProfile();
			hp.hunterData = battleData.battlePlayer[0].hunter;
			hp.userName = battleData.battlePlayer[0].name;
			HunterData.Profile profile = HunterData.Instance.GetProfile(profileId);
			hp.biAttackData = profile.biAttack;
			hp.option = profile.option;
			hp.isResponsible = true;
			// The helmet's burst, as SeqBattlePlay looks it up from the gear's base data: a gauge of 1000, a combined burst (damage expression 11).
			hp.helmetGBBaseData = new SimJsonGearBurstBaseData { id = 1, capacity = 1000, damageExp = 11 };
			run_(master_.CreateHunter(0, hp));
			hunter_ = (Hunter)master_.GetBattler(0);

			SimJsonBattleMonsterData monsterData = battleData.battleMonsterSet[0].monster[0];
			var mp = new MonsterProfile();
			mp.monsterData = monsterData;
			mp.orderAttackData = new OrderAttackData(monsterData.actionParams, monsterData.actionJudges, monsterData.actionOrders);
			run_(master_.CreateMonster(4, 1, mp));
			monster_ = (Monster)master_.GetBattler(4);
		}

		[Fact]
		public void MonsterHitOnHunterFollowsTheDefenceCurve()
		{
			setUp_();
			BattleJudgment j = master_.Judgment;
			// Rules stand at alpha 10, beta 1, gamma 0.1, kept scaled by 100.
			Assert.Equal(1000, j.fixedDamageMagicNumberAlpha);
			UnityEngine.Random.seed = 5;
			int rand = 95 + UnityEngine.Random.Range(0, 11);
			UnityEngine.Random.seed = 5;
			// power 500 at rate 100, fire hit: 500*1000/(100*40+1000) - (40*100 + 50*10)/100 = 100 - 45 = 55.
			Assert.Equal(55L * rand / 100, j.CalcHunterDamage(master_, monster_, hunter_, 1, 100, false));
			UnityEngine.Random.seed = 5;
			// A critical hit halves both defences: 500*1000/(2000+1000) - (20*100 + 25*10)/100 = 166 - 22 = 144.
			Assert.Equal(144L * rand / 100, j.CalcHunterDamage(master_, monster_, hunter_, 1, 100, true));
		}

		[Fact]
		public void HunterHitOnMonsterFollowsTheDefenceCurveAndTheComboTablesBonus()
		{
			setUp_();
			BattleJudgment j = master_.Judgment;
			UnityEngine.Random.seed = 9;
			int rand = 95 + UnityEngine.Random.Range(0, 11);
			// power 300 at rate 200 = 600; 600*1000/(100*20+1000) - 20*100/100 = 200 - 20 = 180; no part data: 100%.
			// The combo table's rows (ChainComboData): under 10 hits a bonus of 100, from 10 one of 110, from 50 one of 150,
			// and the chain is held at the last row's start (50).
			foreach (int[] combo in new[] { new[] { 0, 100 }, new[] { 12, 110 }, new[] { 70, 150 } })
			{
				j.ChainComboCount = combo[0];
				j.ChainComboGearCount = RpgComboTable.GetGearCount(j.ChainComboCount);
				UnityEngine.Random.seed = 9;
				Assert.Equal(180L * 100 * rand * combo[1] / 100000, j.CalcMonsterDamage(master_, hunter_, monster_, 300, 200, false));
			}
			Assert.Equal(50, j.ChainComboCount);
		}

		[Fact]
		public void GearBurstGaugeFillsFromHitsUpToItsCapacity()
		{
			setUp_();
			HunterStatus status = hunter_.Status;
			// Each hit on the monster adds its gauge to every gear; the helmet's holds 1000 at most.
			master_.ApplyMonsterDamage(hunter_, 9000, 100, 0, 600, 0, false);
			Assert.Equal(600, status.GetBurstGauge(GearType.Helmet));
			Assert.False(status.IsMaxBurstGauge(GearType.Helmet));
			master_.ApplyMonsterDamage(hunter_, 8000, 100, 0, 600, 0, false);
			Assert.Equal(1000, status.GetBurstGauge(GearType.Helmet));
			Assert.True(status.IsMaxBurstGauge(GearType.Helmet));
			// A gear with no burst has no gauge, and is never full.
			Assert.Equal(0, status.GetBurstGauge(GearType.Weapon));
			Assert.False(status.IsMaxBurstGauge(GearType.Weapon));
			// A burst of damage expression 11 is fired combined once the chain reaches the rules' 50 hits.
			BattleJudgment j = master_.Judgment;
			SimJsonGearBurstBaseData helmet = status.Profile.GetGearBurstBaseData(GearType.Helmet);
			Assert.False(j.IsEnableCombineGearBurst(helmet));
			j.ChainComboCount = 50;
			Assert.True(j.IsEnableCombineGearBurst(helmet));
			Assert.False(j.IsEnableCombineGearBurst(new SimJsonGearBurstBaseData { capacity = 1000, damageExp = 300 }));
			Assert.False(j.IsEnableCombineGearBurst(status.Profile.GetGearBurstBaseData(GearType.Weapon)));
		}

		[Fact]
		public void ComboConsumingBurstSpendsTheChain()
		{
			setUp_();
			// The base data's bursts: the second spends the chain (damage expression 105, a cost of 50 hits).
			SimParamManager.jsonGameBaseData = new SimJsonGameBaseData { gearBurstBase = new[] {
				new SimJsonGearBurstBaseData { id = 1, capacity = 1000, damageExp = 11 }, new SimJsonGearBurstBaseData { id = 2, capacity = 1000, damageExp = 105, param1 = 100 } } };
			// The wave's life, as the stage's start sets it.
			master_.MonsterCommon.Initialize(4, 10000, 1, false);
			BattleJudgment j = master_.Judgment;
			// A chain of 50 is spent to nothing, and a shorter one stops at 0.
			foreach (int chain in new[] { 50, 30 })
			{
				j.ChainComboCount = chain;
				master_.JudgeGearBurst(hunter_, SimParamManager.jsonGameBaseData.gearBurstBase[1], 1, 100, 1, 0);
				// The burst's quest task, as the battle's frame steps it.
				var tasks = (System.Collections.Generic.List<IEnumerator>)typeof(BattleMaster).GetField("questTaskList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(master_);
				run_(tasks[tasks.Count - 1]);
				Assert.Equal(0, j.ChainComboCount);
			}
		}

		[Fact]
		public void CannonSequenceReachesAPeerAsSent()
		{
			setUp_();
			// A companion's cannon sequence, written into the frame's chunk as DispatchCommandQueue writes it.
			var sent = master_.Enqueue<Rpg.Battle.Command.HunterCannonSequence>();
			sent.IsNpc = true;
			sent.Atk1 = 1;
			sent.Atk4 = 4;
			sent.Atk5 = 3;
			byte[] chunk = new byte[768];
			sent.ExportPacketData(chunk, 0);
			// The peer reads it past the chunk's header, as ReceiveChunkData hands it over.
			var got = master_.Enqueue<Rpg.Battle.Command.HunterCannonSequence>();
			var handle = System.Runtime.InteropServices.GCHandle.Alloc(chunk, System.Runtime.InteropServices.GCHandleType.Pinned);
			System.IntPtr body = handle.AddrOfPinnedObject() + System.Runtime.InteropServices.Marshal.SizeOf(typeof(DalreNor.DistributorDef.PacketHeader));
			got.OnReceive(master_, System.BitConverter.ToInt32(chunk, 4), ref body);
			handle.Free();
			Assert.Equal(new object[] { true, 1, 0, 0, 4, 3 }, new object[] { got.IsNpc, got.Atk1, got.Atk2, got.Atk3, got.Atk4, got.Atk5 });
		}

		[Fact]
		public void AnAttackIndexWithNoComboSendsTheHunterToIdle()
		{
			// A lance hunter (profile 112), whose attack takes the common attack entry; its combo table ends well before 99.
			setUp_(112);
			hunter_.ExecAttackAction(master_, new Tuple<int, int>(0, 99));
			Assert.Equal("OnIdle", hunter_.NowState);
		}

		[Fact]
		public void DispatchHealsALivingHunter()
		{
			setUp_();
			long max = hunter_.Status.MaxLife;
			master_.JudgeHunterDamage(null, hunter_, DamageType.Normal, 1000);
			long before = hunter_.Status.Life;
			var heal = new SimJsonAffectParamData { affectId = 2, affectRate = 100, affectValue = 25 };
			Assert.True(master_.AffectDp.Dispatch(master_, null, hunter_, 1, heal));
			Assert.Equal(System.Math.Min(max, before + max * 25 / 100), hunter_.Status.Life);
		}

		[Fact]
		public void DispatchRefusesADeadHunter()
		{
			setUp_();
			master_.JudgeHunterDamage(null, hunter_, DamageType.Normal, hunter_.Status.MaxLife * 2);
			Assert.False(hunter_.Status.IsAlive);
			var heal = new SimJsonAffectParamData { affectId = 2, affectRate = 100, affectValue = 25 };
			Assert.False(master_.AffectDp.Dispatch(master_, null, hunter_, 1, heal));
			Assert.False(hunter_.Status.IsAlive);
		}

		[Fact]
		public void DispatchRefusesAnInvincibleHunterAMonstersAffect()
		{
			setUp_();
			hunter_.Condition.Activate(Hunter.ConditionFactor.Invincible, 0, 0, 5f);
			Assert.True(hunter_.IsInvincible);
			var poison = new SimJsonAffectParamData { affectId = 4, affectRate = 100, affectValue = 100, affectTime = 10 };
			Assert.False(master_.AffectDp.Dispatch(master_, monster_, hunter_, 1, poison, true));
			Assert.False(hunter_.Condition.Check(Hunter.ConditionFactor.Poison));
		}

		[Fact]
		public void BurnEnhancementAbilityBurnsTheMonster()
		{
			setUp_();
			master_.MonsterCommon.Initialize(4, 10000, 1, false);
			// A gear ability of affect id 56 (burn enhancement), sure to hit, as the hunter's ability set makes it.
			var ability = new HunterAbilityBehaviour(GearType.Weapon, new SimJsonAbilityBaseData { affectId1 = 56, affectRate = 100, affectTime = 10, param1 = 30 });
			ability.Affect1(new HunterAbilityContext(0), master_, hunter_, monster_, 0);
			CommandQueue.CommandBase queued;
			while ((queued = master_.Dequeue()) != null) ((IBattleCommand)queued).Apply(master_);
			Assert.True(monster_.Condition.Check(Monster.ConditionFactor.Burn));
			Assert.False(monster_.Condition.Check(Monster.ConditionFactor.Regeneration));
		}

		[Fact]
		public void PoisonTicksEachSecondAndExpires()
		{
			setUp_();
			var poison = new SimJsonAffectParamData { affectId = 4, affectRate = 100, affectValue = 100, affectTime = 2 };
			Assert.True(master_.AffectDp.Dispatch(master_, monster_, hunter_, 1, poison, true));
			// The affect is a command in the battle's queue; the frame applies it, as DispatchCommandQueue does.
			CommandQueue.CommandBase queued;
			while ((queued = master_.Dequeue()) != null) ((IBattleCommand)queued).Apply(master_);
			long full = hunter_.Status.Life;
			float start = Time.time;
			for (int frames = 0; frames < 200 && !hunter_.Condition.IsInactive(Hunter.ConditionFactor.Poison); frames++)
			{
				Player.RunFrame();
				// The hunter's conditions step each frame as Hunter.Update steps them.
				hunter_.Condition.Update(master_, hunter_);
				if (frames == 0) Assert.True(hunter_.Condition.IsActive(Hunter.ConditionFactor.Poison));
			}
			// 100/10000 of 2000 life each whole second, for the two seconds it lasts (ended within a frame after them).
			Assert.InRange(Time.time - start, 2f, 2f + Time.maximumDeltaTime);
			Assert.Equal(full - 2 * 20, hunter_.Status.Life);
		}
	}
}
