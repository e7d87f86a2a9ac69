/*
 * Runs one quest's battle. The constructor builds the field and the BuildSequence coroutine, and
 * Progress, called once per frame, steps that coroutine, the task lists and each battler, then
 * drains the command queue. Hunters and monsters are built by coroutines held in syncTaskList, and
 * they become visible to HunterList, MonsterList and GetBattler only once their models and
 * resources are ready. The Judge methods work out hits, heals and effects on the client
 * responsible for the target and fill commands taken from the CommandQueue base;
 * DispatchCommandQueue applies each queued command once and, in multiplayer, packs it into
 * chunkBuff for the other players. Incoming packets reach the same command types through handlers
 * that SetupCommandReceiver builds by reflection from the CommandId names, while
 * BattleContext.Instance, MonsterCommon and Judgment hold the state these methods share.
 */
using Rpg.Battle.Activity;
using Rpg.Battle.Data;
using Rpg.Battle.MicroThread;
using Rpg.Battle.Transition;
using Rpg.Battle.Widget;
using Simulation;
using Dorbetor.SphingoDef;
using DalreNor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using DRAROTEC;
using UnityEngine;
using Rpg.Battle.Command;

namespace Rpg.Battle {

	/// <summary>
	/// ゲームバトル処理です。
	/// </summary>
	public class BattleMaster : CommandQueue, IDisposable, IBattleInfo {

		/// <summary>
		/// Also the id offset for monsters: EntryMonsterSet gives monster i the id maxHunterCount +
		/// i, so hunters use ids 0 to 3 and monsters start at 4, and both share _battlerDict
		/// without colliding.
		/// </summary>
		private const int maxHunterCount = 4;
		/// <summary>
		/// Only used as the starting capacity of _monsterList; it does not limit how many monsters
		/// a stage may register.
		/// </summary>
		private const int maxMonsterCount = 4;
		/// <summary>
		/// Seconds over which the displayed chain combo counter catches up with the real count;
		/// UpdateChainCombo resets this window on every increase, and InnerUpdate spends it.
		/// </summary>
		private const float chainComboEffectTerm = 0.5f;
		/// <summary>
		/// Sync keys passed to WaitForSync at three points of each stage in BuildSequence: before
		/// the stage intro, before battle start, and when the stage ends; each wait uses its own
		/// key.
		/// </summary>
		private const int questIntroKey = 1234;
		private const int questStartKey = 3456;
		private const int questEndKey = 5678;
		/// <summary>
		/// Byte capacity of chunkBuff. When a command's packet data no longer fits,
		/// DispatchCommandQueue sends what is buffered and starts the buffer again from offset 0.
		/// </summary>
		private const int chunkBuffSize = 768;

		/// <summary>
		/// Cached array for HunterList, rebuilt only when its length no longer matches
		/// _hunterList.Count.
		/// </summary>
		private Hunter[] hunters;
		/// <summary>
		/// Cached array for MonsterList; ClearMonsters sets it to null so the next read rebuilds
		/// it.
		/// </summary>
		private Monster[] monsters;
		private SimJsonTimeBonusData[] timeBonusData;
		/// <summary>
		/// The coroutine that Progress steps each frame. It starts as BuildSequence, is replaced by
		/// BuildAbortSequence when the connection fails, and becomes null once it ends.
		/// </summary>
		private IEnumerator mainSeq;
		/// <summary>
		/// Non-null while a rebirth sequence is running; BuildSequence creates it, steps it and
		/// disposes it, and IsRebirthSequence reports its presence.
		/// </summary>
		private RebirthSequence rebirthSeq;
		/// <summary>
		/// Non-null only while BuildSequence runs the continue sequence after every hunter has
		/// died.
		/// </summary>
		private ContinueSequence continueSeq;
		/// <summary>
		/// The waiting indicator shown by WaitForSync or SendResult; only one exists at a time, and
		/// Dispose destroys any that is left.
		/// </summary>
		private GameObject indicator;
		/// <summary>
		/// Combo value shown while the counter is being interpolated toward
		/// Judgment.ChainComboCount.
		/// </summary>
		private int chainComboTmpCount;
		/// <summary>
		/// Seconds left in the current combo interpolation; zero or less means the UI shows the
		/// real count directly.
		/// </summary>
		private float chainComboEffectTime;
		/// <summary>
		/// Number of escapes across all stages, compared with Judgment.AllowMonsterEscapeNum to
		/// decide whether an escape ends the quest as a loss.
		/// </summary>
		private int monsterEscapeNum;
		/// <summary>
		/// Set by Retire or by the loss checks in BuildSequence; once set, the stage loop ends the
		/// battle with BattleResult.Lose.
		/// </summary>
		private bool isRetire;
		/// <summary>
		/// Gates ExecActivity in InnerUpdate, so battlers take no player or AI action during
		/// intros, results and the continue screen.
		/// </summary>
		private bool enableActivity;
		/// <summary>
		/// One entry per stage, indexed by stage number minus one; it is allocated only when
		/// logging is enabled, and null turns metrics recording and sending off.
		/// </summary>
		private Metrics[] metricses;
		/// <summary>
		/// Number of bytes of chunkBuff already filled with command packets and not yet sent.
		/// </summary>
		private int chunkWriteSize;
		/// <summary>
		/// Frames counted since the last scheduled chunk send; compared with
		/// BattleRules.sendCommandFrameInterval.
		/// </summary>
		private int frameInterval;
		private BattleMasterExtend bmExtend;
		/// <summary>
		/// Maps battler id to hunter or monster. Entries are added only after a creation coroutine
		/// finishes, and ClearMonsters removes the monster entries between stages.
		/// </summary>
		private Dictionary<int, Battler> _battlerDict = new Dictionary<int, Battler>();
		private List<Hunter> _hunterList = new List<Hunter>(maxHunterCount);
		private List<Monster> _monsterList = new List<Monster>(maxMonsterCount);
		/// <summary>
		/// General coroutines added by EntryTask, stepped each unpaused frame and dropped once
		/// finished.
		/// </summary>
		private List<IEnumerator> taskList = new List<IEnumerator>(20);
		/// <summary>
		/// Gear burst and magic coroutines. BuildSequence waits for this list to empty before
		/// closing a stage, so multi-hit damage finishes first.
		/// </summary>
		private List<IEnumerator> questTaskList = new List<IEnumerator>(20);
		/// <summary>
		/// Coroutines for building battlers and sending results. ProgressSyncTask steps all of them
		/// together, while ProgressOrderTask runs them one at a time in order.
		/// </summary>
		private List<IEnumerator> syncTaskList = new List<IEnumerator>(8);
		/// <summary>
		/// The leader monster's attribute for each stage cleared so far, joined into the GvG detail
		/// report.
		/// </summary>
		private List<int> monsterAttributeList = new List<int>();
		/// <summary>
		/// The leader monster's classis for each stage cleared so far, joined into the GvG detail
		/// report.
		/// </summary>
		private List<int> monsterClassisList = new List<int>();
		/// <summary>
		/// Aura effect objects made in CreateHunter for hunters wearing rarity 7 gear, with a null
		/// entry for a hunter who has none; HunterRelicsEffectActive and the win sequence index
		/// this list.
		/// </summary>
		private List<GameObject> relicsEffectObj = new List<GameObject>();
		/// <summary>
		/// Holds the packet data of several commands, which is sent as one ChunkData packet.
		/// </summary>
		private byte[] chunkBuff = new byte[chunkBuffSize];

		/// <summary>
		/// マルチキャストメソッドIDです。
		/// </summary>
		public enum CommandId {
			// メッセージ要求ID開始.
			HunterDamage = 1000,
			/// <summary>
			/// Every value is also a packet id for SetDataResponse, and SetupCommandReceiver looks
			/// up a command class with exactly the member's name in Rpg.Battle.Command, so renaming
			/// a member without its class leaves that packet without a handler.
			/// </summary>
			MonsterDamage,
			CaptureDamage,
			GearBurstDamage,
			AntiComboDamage,
			HunterExtraDamage,
			MonsterExtraDamage,
			HunterCondition,
			MonsterCondition,
			HunterBuffStatus,
			MonsterBuffStatus,
			HunterClearCondition,
			MonsterClearCondition,
			HunterClearBuffStatus,
			MonsterClearBuffStatus,
			SubstituteMonsterDamage,
			SubstituteGearBurstDamage,
			QuestTimeControl,
			MonsterStayInfo,
			GearBurstAffect,
			HunterRebirth,
			MonsterMissDamage,
			HunterBuffPowerAll,
			HunterBuffToleranceAll,
			HunterEnchantUp,
			HunterEnchantPowerUpAll,
			HunterEnchantToleranceUpAll,
			HunterMultiBuffUp,
			HunterMultiBuffPowerUpAll,
			HunterMultiBuffToleranceUpAll,
			HunterConditionFlag,
			HunterClearConditionFlag,
			HunterKill,

			// プレイヤー再送要求ID開始(HunterAction BattleData).
			HunterAttack = 2000,
			/// <summary>
			/// Values in this group count up by one from 2000, the explicit start of the group.
			/// </summary>
			HunterCounter,
			HunterGearBurst,
			HunterCombineGearBurstEntry,
			HunterCombineGearBurstClose,
			HunterGuard,
			HunterHolding,
			HunterRelease,
			HunterContinuousBegin,
			HunterContinuous,
			HunterContinuousTapping,
			HunterContinuousEnd,
			HunterCapturedRequest,
			HunterCapturedResponse,
			HunterSequence,
			HunterSequenceResult,
			HunterSkillSelect,
			HunterMagicPotion,
			HunterModeChange,
			HunterCannonSequence,
			HunterCannonSequenceResult,
			HunterGatlingCharged,
			HunterGatlingShot,
			HunterGatlingEnd,
			HunterResurrection,
			HunterResurrectionFinished,
			HunterPowerAttack,
			HunterHoldPowerAttack,
			HunterChargePowerAttack,
			HunterHammerHolding,
			HunterMonsterBurst,

			// アクションID開始(MonsterAction MonsterData).
			MonsterAttack = 3000,
			/// <summary>
			/// Values in this group count up by one from 3000.
			/// </summary>
			MonsterAffect,
			MonsterCapture,
			MonsterDownAttack,
			MonsterAngryBurst,

			// ゲームID開始(BattleOffensive BattleController).
			ResetChainCombo = 4000,
			/// <summary>
			/// Values in this group count up by one from 4000.
			/// </summary>
			ComboUp,
			GearBurstCharge,
			InvokeRuneDrive,
			InvokeRuneDriveMulti,

			// システムID開始.
			StageClear = 5000,
			/// <summary>
			/// ChunkData is not mapped to a command class; SetupCommandReceiver registers a handler
			/// that splits its payload into the individual packets bundled by DispatchCommandQueue.
			/// </summary>
			ChunkData,
		}

		/// <summary>
		/// ギアバーストダメージの種類です。
		/// </summary>
		public enum GearBurstDamageKind {
			/// <summary>
			/// None is the default that FilterHunterExtraAbility takes as an ordinary attack. The
			/// order of the members matters, because JudgeGearBurstDamage tests kind &gt;
			/// GearBurst, which holds for Spell, Magic, Potion and MonsterBurst.
			/// </summary>
			None = -1,
			RuneDrive = 0,
			GearBurst,
			Spell,
			Magic,
			Potion,
			MonsterBurst,
		}

		public RpgNegotiator Negotiator { get; private set; }

		public BattleJudgment Judgment { get; private set; }

		public BattleEffector Effector { get; private set; }

		public AffectDispatcher AffectDp { get; private set; }

		public BattleResult Result { get; private set; }

		public MonsterCommonStatus MonsterCommon { get; private set; }

		/// <summary>
		/// Null until BuildSequence has waited for the hunters; it is first filled with the own
		/// hunter in front and is sorted again by score at the end of each stage.
		/// </summary>
		public Hunter[] HunterRankList { get; private set; }

		/// <summary>
		/// A live view of the dictionary's values, so it contains only battlers whose creation has
		/// finished.
		/// </summary>
		public IEnumerable<Battler> BattlerList { get { return _battlerDict.Values; } }

		public BattleFieldView FieldView { get; private set; }

		/// <summary>
		/// 自分自身のハンターかどうかを判定して取得します。
		/// </summary>
		public Hunter MyOwnHunter { get; private set; }

		/// <summary>
		/// ランキングを取得します。
		/// </summary>
		public int MyOwnRank {
			get {
				// Before BuildSequence sets the list the rank is 0; if the own hunter is missing,
				// IndexOf gives -1, which also yields 0.
				if(HunterRankList == null) {
					return 0;
				}
				return Array.IndexOf(HunterRankList, MyOwnHunter) + 1;
			}
		}

		/// <summary>
		/// リーダーモンスターを取得します。
		/// </summary>
		public Monster LeaderMonster {
			get {
				// The first monster in _monsterList, that is, the first whose creation finished;
				// with several monsters built in parallel this need not be posId 0.
				return (MonsterList.Length > 0 ? MonsterList[0] : null);
			}
		}

		/// <summary>
		/// フィールドルートを取得します。
		/// </summary>
		public Transform FieldRoot {
			get {
				return (FieldView != null ? FieldView.CachedTrans : null);
			}
		}

		/// <summary>
		/// ハンターリストを取得します。
		/// </summary>
		public Hunter[] HunterList {
			get {
				// Only the count is compared, so any code that changes _hunterList must change its
				// length or reset the cache.
				if(hunters == null || hunters.Length != _hunterList.Count) {
					hunters = _hunterList.ToArray();
				}
				return hunters;
			}
		}

		/// <summary>
		/// モンスターリストを取得します。
		/// </summary>
		public Monster[] MonsterList {
			get {
				// ClearMonsters sets monsters to null so that a new stage with the same monster
				// count does not return the previous stage's array.
				if(monsters == null || monsters.Length != _monsterList.Count) {
					monsters = _monsterList.ToArray();
				}
				return monsters;
			}
		}

		/// <summary>
		/// クエストの名称を取得します。
		/// </summary>
		public string QuestName { get; private set; }

		/// <summary>
		/// クエストの難易度を取得します。
		/// </summary>
		public string Difficulty { get; private set; }

		/// <summary>
		/// クエスト経過時間を停止中ならtrueを返します。
		/// </summary>
		public bool IsStoppedQuestTime { get; private set; }

		/// <summary>
		/// 一時停止中ならtrue.
		/// </summary>
		public bool IsPaused { get; private set; }

		/// <summary>
		/// バトル中ならtrueを返します。
		/// </summary>
		public bool IsPlaying { get; private set; }

		public bool ShowTips { get; private set; }

		public bool IsAbort { get; private set; }

		/// <summary>
		/// リボーンシーケンス中ならtrueを返します。
		/// </summary>
		public bool IsRebirthSequence {
			get { return rebirthSeq != null; }
		}

		/// <summary>
		/// コンティニューシーケンス中ならtrueを返します。
		/// </summary>
		public bool IsContinueSequence {
			get { return continueSeq != null; }
		}
		/// <summary>
		/// 復活可能かどうかを返します。
		/// </summary>
		public bool IsEnableRebirth {
			get {
				// Rebirth is refused when limitedContinueType is 1, and otherwise follows the same
				// limit as continuing.
				return (Judgment.BattleData.limitedContinueType != 1) && IsEnableContinue;
			}
		}

		/// <summary>
		/// コンティニュー可能かどうかを返します。
		/// </summary>
		public bool IsEnableContinue {
			get {
				// Unlimited when isLimitedContinue is false; otherwise ContinueId must still be
				// below continuableNum, so with continuableNum 3 continues are allowed while
				// ContinueId is 0, 1 or 2.
				return (!Judgment.BattleData.isLimitedContinue || Negotiator.ContinueId < Judgment.BattleData.continuableNum);
			}
		}

		/// <summary>
		/// 生存しているハンターの数を返します。
		/// </summary>
		public int AliveHunterNum {
			get {
				// Counts hunters by Status.IsAlive, which can differ from Hunter.IsDie, the value
				// BuildSequence uses for its wipe check.
				var hunterNum = 0;
				foreach (var hunter in HunterList) {
					if (hunter.Status.IsAlive) {
						hunterNum++;
					}
				}
				return hunterNum;
			}
		}

		/// <summary>
		/// 拡張機能を取得します。
		/// </summary>
		public BattleMasterExtend Extend {
			get { return bmExtend; }
		}

		public bool EnableActivity {
			get { return enableActivity; }
		}

		/// <summary>
		/// メトリクス情報です。
		/// </summary>
		private struct Metrics {
			/// <summary>
			/// Per stage: hits by the own hunter and the largest hit, and clear times measured
			/// locally and after sync.
			/// </summary>
			public int attackCount;
			public long maxDamage;
			public float localClearTime;
			public float syncClearTime;
		}

		/// <summary>
		/// バトルの結果です。
		/// </summary>
		public enum BattleResult {
			Invalid = 0,
			Lose,
			Win
		}

		/// <summary>
		/// Nothing in BuildSequence runs yet: as an iterator its body starts at the first MoveNext
		/// in Progress, after the rest of the constructor has set Judgment, Negotiator and the
		/// field.
		/// </summary>
		public BattleMaster(BattleJudgment judgment, Transform root, string questName, string difficulty, int continueNum) {
			bmExtend = new BattleMasterExtend(this);
			// Metrics are kept only when logging is enabled; otherwise metricses stays null and
			// SendMetrics returns at once.
			if (DalreNor.Context.isSendLog) {
				metricses = new Metrics[judgment.MaxStage];
			}
			mainSeq = BuildSequence(judgment);
			Result = BattleResult.Invalid;
			ShowTips = true;
			Negotiator = RpgNegotiator.instance;
			Judgment = judgment;
			AffectDp = new AffectDispatcher();
			QuestName = questName;
			Difficulty = difficulty;
			// A missing bonus table becomes an empty array, so the Length checks in BuildSequence
			// and the UI calls in Progress need no null checks.
			timeBonusData = judgment.BattleData.timeBonus ?? new SimJsonTimeBonusData[0];
			// The shared monster life, stun and anger state; whether this client decides monster
			// outcomes starts from IsHostPlayer and changes when the host changes.
			MonsterCommon = new MonsterCommonStatus(Negotiator.IsHostPlayer);

			// Creates a fade with no fade-out time that holds the pause; nothing shown here keeps
			// a reference to it, and Dispose destroys every transition through
			// SceneTransition.DestroyAll.
			SceneTransition transition = SimpleFade.Create();
			(transition as SimpleFade).FadeOutTime = 0;
			(transition as SimpleFade).HoldPause = true;

			// Reads Negotiator.SpClient, so it has to come after Negotiator is assigned above.
			SetupCommandReceiver(typeof(CommandId), "Rpg.Battle.Command");

			// Stores the number of continues handed in by the caller on the negotiator.
			Negotiator.RemainContinueNum = continueNum;

			// BattleContext を初期化する.
			BattleContext.Instance.Reset(Judgment.BattleData.battleAchievement);

			// BattleResourceBar を初期化する.
			RpgUIManager.resourceBar.Initialize(judgment.IsGvG);
			// The board stays locked from here; no line shown here unlocks it.
			RpgUIManager.resourceBar.isLockBoard = true;

			// Quest time stays stopped until BuildSequence starts a round, so Progress does not
			// count intro time.
			IsStoppedQuestTime = true;

			// Starts the aura effect list empty so that CreateHunter's entries line up with the
			// order in which hunters are built.
			relicsEffectObj.Clear();

			// The creation coroutines wait for the FieldView set here, so hunters and monsters are
			// built only once the field exists.
			CreateField(BattleResources.FieldModelPath(BattleRules.Instance.fieldName), root, judgment.BattleData.bgTexture);
			// Network handlers are registered only in multiplayer; solo battles never get host or
			// connection events.
			EntryNegotiatorHandler();
		}

		/// <summary>
		/// フィールドを生成します。
		/// </summary>
		/// <param name="assetPath">フィールドのモデルパスです。</param>
		/// <param name="root">フィールドのルートです。</param>
		/// <param name="bgTexture">背景テクスチャ名です。</param>
		public void CreateField(string assetPath, Transform root, string bgTexture) {
			// If the prefab cannot be loaded, FieldView and Effector stay null and the creation
			// coroutines keep yielding in their FieldView wait.
			var prefab = BattleResources.GetPrefab(assetPath);
			if (prefab != null) {
				var go = prefab.InstantiateAsChild(root);
				FieldView = go.GetComponent<BattleFieldView>();
				FieldView.SetBGTexture(bgTexture);
				Effector = go.AddComponent<BattleEffector>();
			}
		}

		/// <summary>
		/// ハンターを登録します。
		/// </summary>
		/// <param name="id">ハンターのIDです。</param>
		/// <param name="profile">ハンターのプロフィールです。</param>
		public void EntryHunter(int id, HunterProfile profile) {
			// Only queues the coroutine; the hunter is built later while BuildSequence steps
			// syncTaskList through ProgressSyncTask.
			syncTaskList.Add(CreateHunter(id, profile));
		}

		/// <summary>
		/// ハンターを生成します。
		/// </summary>
		/// <param name="id">ハンターのIDです。</param>
		/// <param name="profile">ハンターのプロフィールです。</param>
		public IEnumerator CreateHunter(int id, HunterProfile profile) {
			// Waits for CreateField to set FieldView, because spawn positions come from it.
			while (FieldView == null) { yield return null; }

			// Counts how many of the four equipped pieces have base data with rarity 7; the count
			// decides whether and which aura effect is attached.
			int relicsCount = 0;
			if (profile.helmetBaseData != null && profile.helmetBaseData.rarity == 7) {
				relicsCount++;
			}
			if (profile.armorBaseData != null && profile.armorBaseData.rarity == 7) {
				relicsCount++;
			}
			if (profile.gauntletBaseData != null && profile.gauntletBaseData.rarity == 7) {
				relicsCount++;
			}
			if (profile.weaponBaseData != null && profile.weaponBaseData.rarity == 7) {
				relicsCount++;
			}

			// Gender 1 is treated as male when model names are chosen.
			var isMale = (profile.hunterData.gender == 1);
			// When a piece has no base data, its model id comes from the equipment id modulo
			// 10000000, so an id of 123456789 gives 3456789.
			var asyncTask = ModelUtils.CreateHunterModelAsync(
				FieldView.GetHunterPos(profile.posId),
				profile.option.baseModel,
				ModelUtils.GetModelNameFromId(101, profile.helmetBaseData != null 
				? profile.helmetBaseData.modelId : profile.hunterData.helmet.id % 10000000, isMale),
				ModelUtils.GetModelNameFromId(102, profile.armorBaseData != null
				? profile.armorBaseData.modelId : profile.hunterData.armor.id % 10000000, isMale),
				ModelUtils.GetModelNameFromId(103, profile.gauntletBaseData != null
				? profile.gauntletBaseData.modelId : profile.hunterData.gauntlet.id % 10000000, isMale),
				ModelUtils.GetModelNameFromId(profile.option.weaponId, profile.weaponBaseData != null
				? profile.weaponBaseData.modelId : profile.hunterData.weapon.id % 10000000),
				profile.hunterData.face,
				isMale);
			GameObject go = null;
			// Steps the loader once per frame and stops at the first value that is a GameObject;
			// if the loader ends without one, go stays null and the assertion below reports it.
			while (asyncTask.MoveNext()) {
				go = (asyncTask.Current as GameObject);
				if (go != null) { break; }
				yield return null;
			}

			if (go != null) {
			    // One to three rarity 7 pieces choose the first aura effect and four choose the
			    // second; the effect is put on each transform named j_mune found below the model.
			    if (relicsCount > 0) {
			        var trss = go.transform.FindRecursives("j_mune", true);
			        SysDebug.Assert(trss.Length > 0);
			        string filename = string.Empty;
			        if (relicsCount < 4) {
			            filename = "eff_btl_blue_aura_01";
			        }
			        if (relicsCount == 4) {
			            filename = "eff_btl_blue_aura_02";
			        }
			        var relicsObj = BattleResources.GetPrefab(BattleResources.EffectModelPath(filename));
			        foreach (var trs in trss) {
			            if (relicsObj != null) {
			                relicsEffectObj.Add(relicsObj.InstantiateAsChild(trs));
			            }
			        }
			    }
			    else {
			        // A hunter without such gear still adds an entry, a null, to the aura list.
			        relicsEffectObj.Add(null);
			    }
				// Status is built from the profile and the weapon gimmick level that Judgment
				// reports for this weapon.
				var gimmickLevel = Judgment.GetWeaponGimmickLevel(profile.option.weaponId);
				var status = new HunterStatus(profile, gimmickLevel);
				var view = go.AddComponent<HunterView>();
				view.SetupEffectNode(profile.option.effectNodes, view.EffectRoot);

				var rules = BattleRules.Instance;
				view.CachedTrans.localScale = (rules.hunterBaseScale * Vector3.one);
				// The modulo wraps ids past the palette size: with four colors, id 5 uses color 1.
				view.MyColor = rules.playerColor[id % rules.playerColor.Length];
				view.Prefix = profile.option.animPrefix;
				view.Name = profile.userName;

				var hunter = new Hunter(id, status, view, Judgment.IsGvG);
				// The own hunter gets the indicator and Role 1; others show their position as
				// Number in multiplayer or as Role in solo.
				if (status.IsMyOwn) {
					view.CreateIndicator();
					view.Role = 1;
				} else if (Negotiator.IsMultiPlay) {
					view.Number = profile.posId;
				} else {
					view.Role = profile.posId;
				}

				// 自分のハンターはこのタイミングで登録する.
				if (status.IsMyOwn) {
					MyOwnHunter = hunter;
					view.InfoScale = 1.0f;
					view.IsEmphasis = true;
				} else {
					view.InfoScale = 0.8f;
					view.IsEmphasis = false;
				}

				// 制御ハンターはこのタイミングでアクティビティを登録する.
				if (status.IsResponsible) {
					SetupHunterActivity(hunter, status.Type);
				}

				// ついでに拡張ステートも登録する(ターゲットは Battle).
				hunter.AddExtraState(this);

				// ギアバーストのリソース構築する.
				foreach (GearType gearType in Enum.GetValues(typeof(GearType))) {
					var baseData = profile.GetGearBaseData(gearType);
					var gbBaseData = profile.GetGearBurstBaseData(gearType);
					if (baseData != null && gbBaseData != null) {
						var task = view.SetupGearBurst(gearType, baseData.gearBurstBattleName, baseData.monsterId, baseData.rarity);
						while (task.MoveNext()) { yield return null; }
					}
				}

				// モンスターバーストのリソース構築する
				if (profile.monsterBurstBaseData.Count > 0) {
					var task = view.SetupMonsterBurst(string.Empty, profile.moncoreList[0].monsterId);
					while (task.MoveNext()) { yield return null; }
				}

				// すべてが終わったらリストに登録する(タイミングが重要！).
				_battlerDict.Add(id, hunter);
				_hunterList.Add(hunter);
			}

			// Reached both on success and failure; the assertion fires only when no model was
			// produced.
			SysDebug.Assert(go != null, string.Format("Cannot Create Hunter ID[{0}]", id));
		}

		/// <summary>
		/// モンスターを登録します。
		/// </summary>
		/// <param name="id">モンスターのIDです。</param>
		/// <param name="maxCount">モンスターの占有数です。</param>
		/// <param name="profile">モンスターのプロフィールです。</param>
		public void EntryMonster(int id, int maxCount, MonsterProfile profile) {
			syncTaskList.Add(CreateMonster(id, maxCount, profile));
		}

		/// <summary>
		/// モンスターを生成します。
		/// </summary>
		/// <param name="id">モンスターのIDです。</param>
		/// <param name="maxCount">モンスターの占有数です。</param>
		/// <param name="profile">モンスターのプロフィールです。</param>
		/// <returns></returns>
		public IEnumerator CreateMonster(int id, int maxCount, MonsterProfile profile) {
			// Waits for the field, because monster positions come from its two monster anchors.
			while (FieldView == null) { yield return null; }
			var start = FieldView.GetMonsterPos(0);
			var end = FieldView.GetMonsterPos(1);
			var root = new GameObject() { name = "MonsterRoot" }.transform;
			root.parent = start;
			root.localRotation = Quaternion.identity;
			root.localScale = Vector3.one;
			// With several monsters, posId spreads them evenly from start to end: with maxCount 3,
			// posIds 0, 1 and 2 sit at 0, 0.5 and 1 of the way; a single monster sits at the
			// midpoint.
			root.position = maxCount > 1 ? 
				(start.position + (end.position - start.position) * (profile.posId / (float)(maxCount - 1))) : 
				((start.position + end.position) * 0.5f);

			var option = profile.monsterData.option;
			// Loads only the animations that the monster's attack order data says it needs.
			var asyncTask = ModelUtils.CreateMonsterModelAsync(root, option.baseModel, option.model, profile.orderAttackData.GetNeedAnimations(option.animPrefix));
			GameObject go = null;
			while (asyncTask.MoveNext()) {
				go = (asyncTask.Current as GameObject);
				if (go != null) { break; }
				yield return null;
			}

			if (go != null) {
				var status = new MonsterStatus(profile, MonsterCommon);
				var view = go.AddComponent<MonsterView>();
				view.SetupEffectNode(option.effectNodes, view.EffectRoot);
				view.SetupWeakNode(option.weakNodes, view.EffectRoot);

				var rules = BattleRules.Instance;
				// The per-monster offset is added after the spread position, so it shifts a
				// monster from its slot.
				root.position += new Vector3(option.offsetX, option.offsetY, option.offsetZ);
				// A scale of zero or less counts as 1 before it is multiplied by the base monster
				// scale.
				float scale = (option.scale > 0.0f) ? option.scale : 1.0f;
				view.CachedTrans.localScale = (Vector3.one * (rules.monsterBaseScale * scale));
				view.Prefix = option.animPrefix;

				var monster = new Monster(id, status, view);

				// Monster activity is attached only on the client responsible for monsters.
				if (status.IsResponsible) {
					SetupMonsterActivity(monster);
				}

				monster.AddExtraState(this);

				// As with hunters, the monster becomes visible to the lists only now, and it then
				// starts in its idle state.
				_battlerDict.Add(id, monster);
				_monsterList.Add(monster);
				monster.SetState(this, "OnIdle");
			}

			// The message names the monster data id, not the battler id.
			SysDebug.Assert(go != null, string.Format("Cannot Create Monster ID[{0}]", profile.monsterData.monsterId));
		}

		/// <summary>
		/// モンスターを削除します。
		/// </summary>
		public void ClearMonsters() {
			// Destroys the parent object of each monster's view and removes the monster from the
			// id map; the hunters are not touched.
			foreach (var monster in _monsterList) {
				UnityEngine.Object.Destroy(monster.View.ParentTrans.gameObject);
				_battlerDict.Remove(monster.Id);
			}
			_monsterList.Clear();
			// Resets the cache so the next MonsterList read builds an empty array.
			monsters = null;
		}

		/// <summary>
		/// IDからバトラーを取得します。
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Battler GetBattler(int id) {
			// Returns null for an unknown id, for example a bit in a gear burst joiner mask with
			// no matching hunter.
			Battler battler = null;
			return _battlerDict.TryGetValue(id, out battler) ? battler : null;
		}

		/// <summary>
		/// ハンタービューを表示します。
		/// </summary>
		/// <param name="tf"></param>
		public void ShowHunters(bool tf) {
			foreach (var hunter in HunterList) {
				hunter.View.Show(tf);
			}
		}

		/// <summary>
		/// 毎フレームの処理を行います。
		/// </summary>
		public void Progress() {
			// The main sequence is stepped even while paused, so menus and waits inside it keep
			// running; it is dropped once it ends.
			if(mainSeq != null) {
				if(!mainSeq.MoveNext()) {
					mainSeq = null;
				}
			}
			if (!IsPaused) {
				// Each call to MoveNext inside the predicate runs one step of the task, and the
				// tasks that finish are removed in the same pass.
				taskList.RemoveAll((q) => !q.MoveNext());
				questTaskList.RemoveAll((q) => !q.MoveNext());
				// Battler updates and command sending stop while paused.
				InnerUpdate();

				var context = BattleContext.Instance;
				// Quest time is kept in seconds and shown in milliseconds: 12.3456 seconds becomes
				// 12345.
				var nowQuestTime = (int)(context.NowQuestTime * 1000);
				// The resource bar is updated only when the time went up compared with ClearTime,
				// and ClearTime then follows the current value.
				if (nowQuestTime > context.ClearTime) {
					RpgUIManager.resourceBar.passTime = nowQuestTime;
				}
				context.ClearTime = nowQuestTime;

				RpgUIManager.battleInfo.SetStayTime((int)MonsterCommon.StayTime);
				RpgUIManager.battleInfo.SetQuestTime(timeBonusData, nowQuestTime);

				// Time advances after the UI has been updated, so the display shows the value from
				// before this frame's increment.
				if (!IsStoppedQuestTime) {
					context.NowQuestTime += Time.deltaTime;
				}
			}
		}

		/// <summary>
		/// バトルを一時停止します。
		/// </summary>
		public void Pause() {
			// Pausing exists only in solo play; a time scale of 0 also stops Time.deltaTime for
			// everything that uses it.
			if (!Negotiator.IsMultiPlay && !IsPaused) {
				Time.timeScale = 0.0f;
				IsPaused = true;
			}
		}

		/// <summary>
		/// バトルの一時停止を解除します。
		/// </summary>
		public void Resume() {
			if (IsPaused) {
				Time.timeScale = 1.0f;
				IsPaused = false;
			}
		}

		/// <summary>
		/// Sets the flags that the stage loop in BuildSequence checks; in multiplayer it also
		/// reports the round with result code 4 and leaves the room.
		/// </summary>
		public void Retire() {
			isRetire = true;
			IsAbort = true;

			// 通信中ならルーム退室要求を送信する.
			if (Negotiator.IsMultiPlay) {
				var context = BattleContext.Instance;
				Negotiator.SendRoundResult(Judgment.NowStage, 4, (int)context.RoundStartTime, (int)context.NowQuestTime);
				Negotiator.Disconnect();
			}
		}

		/// <summary>
		/// Overwrites the quest time directly; Progress keeps counting on from the new value.
		/// </summary>
		public void AdjustQuestTime(float adjustTime) {
			BattleContext context = BattleContext.Instance;
			context.NowQuestTime = adjustTime;
		}

		/// <summary>
		/// 通常タスクを登録します。
		/// </summary>
		/// <param name="task"></param>
		public void EntryTask(IEnumerator task) {
			taskList.Add(task);
		}

		/// <summary>
		/// クエストタスクを登録します。
		/// </summary>
		/// <param name="task"></param>
		public void EntryQuestTask(IEnumerator task) {
			questTaskList.Add(task);
		}

		/// <summary>
		/// ハンターへのダメージを反映します。
		/// </summary>
		/// <param name="monster"></param>
		/// <param name="hunter"></param>
		/// <param name="life"></param>
		/// <param name="damage"></param>
		/// <param name="isGuard"></param>
		/// <param name="isJustGuard"></param>
		public void ApplyHunterDamage(Monster monster, Hunter hunter, long life, long damage, bool isGuard, bool isJustGuard) {
			// Records a monster hit that has already been judged: it applies the damage to the
			// hunter and updates the guard counters used for scores and reports.
			var hunterStatus = hunter.Status;

			hunter.ApplyDamage(this, monster, life, damage, isJustGuard ? DamageType.JustGuard : DamageType.Normal);
			MonsterCommon.TotalDamage += damage;

			// GvGスコア用.
			hunterStatus.DamageCount += damage;
			if (isGuard) {
				hunterStatus.TotalGuardNum++;

				var rules = BattleRules.Instance;
				// Guard score comes from BattleRules, with a separate value for a just guard.
				hunterStatus.TotalGuard += (isJustGuard ? rules.scorePerJustGuard : rules.scorePerGuard);
			}

			// 記録用.
			if (isJustGuard) {
				hunterStatus.JustGuardSuccessNum++;
				if (hunterStatus.OldJustGuardSuccess || hunterStatus.ContinuousJustGuardSuccessNum == 0) {
					hunterStatus.ContinuousJustGuardSuccessNum++;
					hunterStatus.OldJustGuardSuccess = true;
					if (hunterStatus.ContinuousJustGuardSuccessNum > hunterStatus.MaxContinuousJustGuardSuccessNum) {
						hunterStatus.MaxContinuousJustGuardSuccessNum++;
					}
				}
				if (hunterStatus.OldGuardSuccess || hunterStatus.ContinuousGuardSuccessNum == 0) {
					hunterStatus.ContinuousGuardSuccessNum++;
					hunterStatus.OldGuardSuccess = true;
					if (hunterStatus.ContinuousGuardSuccessNum > hunterStatus.MaxContinuousGuardSuccessNum) {
						hunterStatus.MaxContinuousGuardSuccessNum++;
					}
				}
			} else if (isGuard) {
				hunterStatus.GuardSuccessNum++;
				hunterStatus.OldJustGuardSuccess = false;
				hunterStatus.ContinuousJustGuardSuccessNum = 0;
				if (hunterStatus.OldGuardSuccess || hunterStatus.ContinuousGuardSuccessNum == 0) {
					hunterStatus.ContinuousGuardSuccessNum++;
					hunterStatus.OldGuardSuccess = true;
					if (hunterStatus.ContinuousGuardSuccessNum > hunterStatus.MaxContinuousGuardSuccessNum) {
						hunterStatus.MaxContinuousGuardSuccessNum++;
					}
				}
			} else {
				hunterStatus.GuardFailureNum++;
				hunterStatus.OldJustGuardSuccess = false;
				hunterStatus.OldGuardSuccess = false;
				hunterStatus.ContinuousGuardSuccessNum = 0;
				hunterStatus.ContinuousJustGuardSuccessNum = 0;
				// The tutorial trigger fires only for the own hunter taking an unguarded hit.
				if (hunterStatus.IsMyOwn) {
					TutorialEventHandler.Trigger(TutorialEventTrigger.ApplyHunterDamage);
				}
			}
		}

		/// <summary>
		/// モンスターへのダメージを反映します。
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="life"></param>
		/// <param name="damage"></param>
		/// <param name="addStun"></param>
		/// <param name="addGb"></param>
		/// <param name="addMb"></param>
		/// <param name="isSpAttack"></param>
		public void ApplyMonsterDamage(Hunter hunter, long life, long damage, int addStun, int addGb, int addMb, bool isSpAttack) {

			// モンスターのダメージ記録.
			MonsterCommon.DamageCount += damage;
			// The damage is applied to the leader monster alone, since MonsterCommon holds one
			// shared life for the monsters of a stage.
			if (LeaderMonster != null) {
				LeaderMonster.ApplyDamage(this, life, damage, DamageType.Normal);
			}

			// ハンターのダメージ記録. 
			var hunterStatus = hunter.Status;
			hunterStatus.TotalDamage += damage;
			hunterStatus.TotalStun += addStun;
			if (isSpAttack) {
				hunterStatus.SpecialDamageNum++;
			} else {
				hunterStatus.NormalDamageNum++;
			}
			hunterStatus.UpdateMaxApplyDamage(damage);
			// The same gauge gain goes to all four gear types.
			hunterStatus.AddBurstGauge(GearType.Weapon, addGb);
			hunterStatus.AddBurstGauge(GearType.Helmet, addGb);
			hunterStatus.AddBurstGauge(GearType.Armor, addGb);
			hunterStatus.AddBurstGauge(GearType.Gauntlet, addGb);
			hunterStatus.AddMonsterBurstGauge(addMb);
			// Metrics and just-damage checks count only the own hunter's hits.
			if (hunter.Status.IsMyOwn) {
				MetricsMonsterDamage(damage);

				var context = BattleContext.Instance;
				context.CheckJustDamage(damage);

				// A combo count of 0 marks the first hit of a combo for the tutorial.
				if (hunter.Status._comboCount == 0) {
					TutorialEventHandler.Trigger(TutorialEventTrigger.ApplyMonsterDamage);
				}
			}
		}

		/// <summary>
		/// 合体ギアバーストを反映します。
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="life"></param>
		/// <param name="damage"></param>
		/// <param name="multiple"></param>
		/// <param name="joinerMask"></param>
		public void ApplyMonsterGearBurstDamage(Hunter hunter, long life, long damage, int multiple, uint joinerMask) {
			// モンスターのダメージ記録.
			MonsterCommon.DamageCount += damage;
			// As in ApplyMonsterDamage, only the leader monster takes the damage.
			if (LeaderMonster != null) {
				LeaderMonster.ApplyDamage(this, life, damage, DamageType.Normal);
			}

			// ハンターのダメージ記録. 
			if (multiple > 1) {
				// In a combined burst each share is damage divided by multiple, and the initiating
				// hunter gets two shares: damage 900 with multiple 3 gives 300, so the initiator
				// is credited 600 and each other joiner 300.
				var gbDamage = damage / multiple;
				for (int i = 0; i < HunterList.Length; ++i) {
					// Bit i of the mask stands for the hunter with battler id i, which matches the
					// hunter ids 0 to 3.
					if ((joinerMask & (1 << i)) != 0) {
						var hunterJoin = GetBattler(i) as Hunter;
						if (hunterJoin != null) {
							if (i == hunter.Id) {
								hunterJoin.Status.TotalDamage += gbDamage * 2;
							} else {
								hunterJoin.Status.TotalDamage += gbDamage;
							}
						}
					}
				}
				hunter.Status.ApplyCombineGearBurstDamageNum++;
				hunter.Status.UpdateMaxApplyGearBurstDamage(damage);
			} else {
				hunter.Status.TotalDamage += damage;
				// A mask of 0 counts the hit as an ordinary damage record; any joiner counts it as
				// a gear burst.
				if (joinerMask == 0) {
					hunter.Status.UpdateMaxApplyDamage(damage);
				} else {
					hunter.Status.ApplyGearBurstDamageNum++;
					hunter.Status.UpdateMaxApplyGearBurstDamage(damage);
				}
			}

			if (hunter.Status.IsMyOwn) {
				TutorialEventHandler.Trigger(TutorialEventTrigger.ApplyMonsterGearBurstDamage);
			}
		}

		/// <summary>
		/// モンスターへの状態異常ダメージを反映します。
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="damage"></param>
		/// <param name="rate"></param>
		public void ApplyMonsterConditionDamage(Hunter hunter, long damage, int rate) {
			// Condition damage is applied to the leader only, and only if one exists.
			if(LeaderMonster != null) {
				LeaderMonster.ApplyConditionDamage(this, hunter, damage, rate);
			}
		}

		/// <summary>
		/// 身代わりが機能中のモンスターへのダメージを反映します。
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="damage"></param>
		public void ApplySubstituteMonsterDamage(Hunter hunter, long damage) {
			// モンスターのダメージ記録.
			MonsterCommon.DamageCount += damage;
			// While a substitute is active, damage goes to the substitute flag instead of the
			// monster's life; the hunter's total damage does not grow, only the maximum-hit
			// record.
			if (LeaderMonster != null) {
				LeaderMonster.ConditionFlag.SendMessage4LongValue(
					Monster.ConditionFlagFactor.Substitute, this, LeaderMonster, damage);
			}

			// ハンターのダメージ記録. 
			hunter.Status.UpdateMaxApplyDamage(damage);
		}

		/// <summary>
		/// 身代わりが機能中のモンスターへのギアバーストダメージを反映します。
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="damage"></param>
		public void ApplySubstituteMonsterGearBurstDamage(Hunter hunter, long damage) {
			// モンスターのダメージ記録.
			MonsterCommon.DamageCount += damage;
			if (LeaderMonster != null) {
				LeaderMonster.ConditionFlag.SendMessage4LongValue(
					Monster.ConditionFlagFactor.Substitute, this, LeaderMonster, damage);
			}

			// ハンターのダメージ記録. 
			hunter.Status.UpdateMaxApplyGearBurstDamage(damage);
		}

		/// <summary>
		/// 連撃カウントのモンスターとの同期用.
		/// </summary>
		/// <param name="comboCount"></param>
		/// <param name="prevComboCount"></param>
		public void UpdateChainCombo(int comboCount, int prevComboCount) {
			// On an increase, the animation starts from the previous count unless one is already
			// running, and the window restarts at chainComboEffectTerm.
			if (comboCount > prevComboCount) {
				if (chainComboEffectTime <= 0) {
					chainComboTmpCount = prevComboCount;
				}
				chainComboEffectTime = chainComboEffectTerm;
				Effector.ShowGearUpEffect();
			}
			// The responsible client already changed the count while judging; other clients take
			// over the value they receive.
			if (!MonsterCommon.IsResponsible) {
				Judgment.ChainComboCount = comboCount;
			}
			Judgment.ChainComboGearCount = RpgComboTable.GetGearCount(Judgment.ChainComboCount);
			// While an animation runs, InnerUpdate updates the counter, so the UI is set here only
			// when nothing is running.
			if (chainComboEffectTime <= 0) {
				RpgUIManager.comboCtrl.SetCombo(Judgment.ChainComboCount, Judgment.ChainComboGearCount);
			}
			BattleContext.Instance.UpdateMaxChainComboCount(comboCount);
		}

        /// <summary>
        /// 連撃カウントをリセットします。
        /// </summary>
		public void ResetChainCombo() {
			// Clears the count and the gear level and also stops any counter animation that is
			// running.
			Judgment.ChainComboCount = 0;
			Judgment.ChainComboGearCount = 0;

			chainComboTmpCount = 0;
			chainComboEffectTime = 0;
			RpgUIManager.comboCtrl.SetCombo(0, 0);
		}

		/// <summary>
		/// Runs only on the client that controls the target. Damage is clamped to between 1 and the
		/// hunter cap, which poison replaces when BattleRules gives a positive limit: life 500 and
		/// damage 800 under a cap of 1000 give damage 800 and life 0.
		/// </summary>
		public void JudgeHunterDamage(Battler affecter, Hunter target, DamageType damageType, long damage) {
			if (!target.Status.IsResponsible) {
				return;
			}

			if (target.Status.IsAlive) {
				var rules = BattleRules.Instance;
				var damageMax = Judgment.NowHunterDamageCap();
				switch (damageType) {
				case DamageType.Poison:
					if (rules.hunterPoisonDamageMax > 0) { damageMax = rules.hunterPoisonDamageMax; }
					break;
				}

				var command = Enqueue<HunterExtraDamage>(); ;
				command.AffecterId = (affecter != null) ? affecter.Id : -1;
				command.TargetId = target.Id;
				damage = SysUtil.Clamp(damage, 1, damageMax);
				command.Damage = damage;
				command.Life = (damage > target.Status.Life) ? 0 : target.Status.Life - damage;
				command.DamageType = damageType;
				command.Execute(this);
			}
		}

		/// <summary>
		/// Zombie blocks healing completely, and Contrariness turns the heal into damage taken from
		/// the effect value as a rate of max life on a scale of 1000. Otherwise life is raised and
		/// limited to the maximum: max 1000, life 900, heal 200 gives 1000, because 900 is above
		/// 1000 minus 200.
		/// </summary>
		public void JudgeHunterHeal(Battler affecter, Hunter target, long life) {
			if (!target.Status.IsResponsible) {
				return;
			}

			if (target.Condition.Check(Hunter.ConditionFactor.Zombie)) {
				return;
			} else if (target.Condition.Check(Hunter.ConditionFactor.Contrariness)) {
				JudgeHunterDamage(affecter, target, DamageType.Normal,
					target.Status.GetMaxLifeWithRate(target.Condition.GetEffectValue(
					Hunter.ConditionFactor.Contrariness), 1000));
				return;
			}

			if (target.Status.IsAlive) {
				var command = Enqueue<HunterExtraDamage>(); ;
				command.AffecterId = (affecter != null ? affecter.Id : -1);
				command.TargetId = target.Id;
				// A negative heal is reported as 0 in Damage, while Life still uses the raw value.
				command.Damage = new long[] { 0, life }.Max();
				command.Life = (target.Status.Life > target.Status.MaxLife - life)
					? target.Status.MaxLife : target.Status.Life + life;
				command.DamageType = DamageType.Heal;
				command.Execute(this);
			}
		}

		/// <summary>
		/// Carries the request over to a GearBurstCharge command; the values are narrowed to int
		/// when stored.
		/// </summary>
		public void JudgeGearBurstCharge(Hunter target, long gearSelecter, long charge, bool isRate, bool isCorrect) {
			if (!target.Status.IsResponsible) {
				return;
			}

			if (target.Status.IsAlive) {
				var command = Enqueue<GearBurstCharge>();
				command.TargetId = target.Id;
				command.GearSelecter = (int)gearSelecter;
				command.Charge = (int)charge;
				command.IsRate = isRate;
				command.IsCorrect = isCorrect;
				command.Execute(this);
			}
		}

		/// <summary>
		/// Runs only on the monster-responsible client while the shared monster life is above zero.
		/// Poison and Feaver each replace the cap when their BattleRules limit is positive, and
		/// damage is clamped to at least 1.
		/// </summary>
		public void JudgeMonsterDamage(Battler affecter, DamageType damageType, long damage) {
			if (!MonsterCommon.IsResponsible) {
				return;
			}

			if (MonsterCommon.IsAlive) {
				var rules = BattleRules.Instance;
				var damageMax = Judgment.NowMonsterDamageCap(affecter);
				switch (damageType) {
				case DamageType.Poison:
					if (rules.monsterPoisonDamageMax > 0) { damageMax = rules.monsterPoisonDamageMax; }
					break;
				case DamageType.Feaver:
					if (rules.monsterFeaverDamageMax > 0) { damageMax = rules.monsterFeaverDamageMax; }
					break;
				}

				var command = Enqueue<MonsterExtraDamage>(); ;
				command.AffecterId = (affecter != null) ? affecter.Id : -1;
				damage = SysUtil.Clamp(damage, 1, damageMax);
				command.Damage = damage;
				command.Life = (damage > MonsterCommon.Life) ? 0 : MonsterCommon.Life - damage;
				command.DamageType = damageType;
				command.Execute(this);
			}
		}

		/// <summary>
		/// The mirror image of JudgeHunterHeal on the shared monster life, without any condition
		/// checks.
		/// </summary>
		public void JudgeMonsterHeal(Battler affecter, long life) {
			if (!MonsterCommon.IsResponsible) {
				return;
			}

			if (MonsterCommon.IsAlive) {
				var command = Enqueue<MonsterExtraDamage>(); ;
				command.AffecterId = (affecter != null ? affecter.Id : -1);
				command.Damage = new long[] { 0, life }.Max();
				// Comparing life with MaxLife minus the heal avoids adding first: max 1000, life
				// 950, heal 100 gives 1000.
				var rest = MonsterCommon.MaxLife - life;
				command.Life = (MonsterCommon.Life > rest)
					? MonsterCommon.MaxLife : MonsterCommon.Life + life;
				command.DamageType = DamageType.Heal;
				command.Execute(this);
			}
		}

		/// <summary>
		/// Has no responsibility check, unlike the other hunter judgments.
		/// </summary>
		public void JudgeHunterKill(Battler affecter, Hunter target) {
			if (target != null) {
				var command = Enqueue<HunterKill>();
				command.TargetId = target.Id;
				command.Execute(this);
			}
		}

		/// <summary>
		/// Kills the leader by queuing damage equal to its max life as an int with life set to 0.
		/// </summary>
		public void JudgeMonsterKill(Battler affecter) {
			var monster = LeaderMonster;

			if (monster != null) {
				var command = Enqueue<MonsterExtraDamage>(); ;
				command.AffecterId = (affecter != null ? affecter.Id : -1);
				command.Damage = monster.Status.Int32MaxLife;
				command.Life = 0;
				command.DamageType = DamageType.Normal;
				command.Execute(this);
			}
		}

		/// <summary>
		/// ハンターからモンスターへの主な攻撃ダメージ/効果を裁定します。
		/// </summary>
		public void JudgeHunterAttack(Hunter hunter, BiAttackData.HitInfo hitInfo, long baseDamageCap, int damageRate, int addStun, int addAngry, int addGb, int addMb, int addCritical, int heartNum, bool isDropHeart, bool isSpAttack, bool isMaxGrade, bool isIgnoreAffect = false, int fgType = 0) {
			// Shortcut for a single hit.
			JudgeHunterAttack(hunter, hitInfo, 1, baseDamageCap, damageRate, addStun, addAngry, addGb, addMb, addCritical, heartNum, isDropHeart ,isSpAttack, isMaxGrade, isIgnoreAffect, fgType);
		}

        /// <summary>
        /// ハンターからモンスターへの主な攻撃ダメージ/効果を裁定します。
        /// </summary>
        public void JudgeHunterAttack(Hunter hunter, BiAttackData.HitInfo hitInfo, int hitNum, long baseDamageCap, int damageRate, int addStun, int addAngry, int addGb, int addMb, int addCritical, int heartNum, bool isDropHeart, bool isSpAttack, bool isMaxGrade, bool isIgnoreAffect, int fgType = 0) {
            // Looks up the combo entry from the hunter's current attack index.
            var nowCombo = hunter.Status.BiAttackData.GetCombo(hunter.Status.BiAttackIndex);
            JudgeHunterAttack(hunter, nowCombo, hitInfo, hitNum, baseDamageCap, damageRate, addStun, addAngry, addGb, addMb, addCritical, heartNum, isDropHeart, isSpAttack, isMaxGrade, isIgnoreAffect, fgType, 1f);
        }

        /// <summary>
        /// ハンターからモンスターへの主な攻撃ダメージ/効果を裁定します。
        /// </summary>
        public void JudgeHunterAttack(Hunter hunter, BiAttackData.ComboInfo nowCombo, BiAttackData.HitInfo hitInfo, int hitNum, long baseDamageCap, int damageRate, int addStun, int addAngry, int addGb, int addMb, int addCritical, int heartNum, bool isDropHeart, bool isSpAttack, bool isMaxGrade, bool isIgnoreAffect, int fgType = 0, float damageMultiply = 1) {
			// The order of steps is fixed: curse self-damage on the hunter's client, then checks
			// on the monster client, hit count, miss roll, damage chain, caps, then either
			// anti-combo, substitute or normal damage command, and finally tutorial triggers.
			// Every path needs a leader monster.
			var target = LeaderMonster;
			if (target == null) {
				return;
			}
			var hunterStatus = hunter.Status;
			// Curse hurts the attacker on the client that controls the attacker, even when the
			// monster side is later skipped.
			if (hunterStatus.IsResponsible) {
				if (hunter.Condition.Check(Hunter.ConditionFactor.Curse)) {
					// The self-damage is the curse value as a rate of max life on a scale of 100.
					var selfDamage = hunterStatus.GetMaxLifeWithRate(hunter.Condition.GetEffectValue(
							Hunter.ConditionFactor.Curse), 100);
					var command = Enqueue<HunterExtraDamage>();
					command.AffecterId = target.Id;
					command.TargetId = hunter.Id;
					command.DamageType = DamageType.Normal;
					command.Damage = selfDamage;
					command.Life = (selfDamage > hunterStatus.Life) ? 0 : hunterStatus.Life - selfDamage;
					command.Execute(this);
				}
            }
			// Everything after this point decides the monster side, so it runs only on the client
			// responsible for monsters and only while the monster is alive.
			if (!MonsterCommon.IsResponsible || !MonsterCommon.IsAlive) {
				return;
			}
            var rules = BattleRules.Instance;
            var context = BattleContext.Instance;

            // param is null when there is no current combo, which also leaves specialType as None
            // below.
            var param = (nowCombo != null ? hunterStatus.BiAttackData.GetParam(nowCombo.actionType) : null);
            var option = hunterStatus.BiAttackData.GetOption(hunterStatus.FirstComboCount);

            // 身代わり状態の確認.
            var isSubstituteMonsterStatus = target.ConditionFlag.Check(
                Monster.ConditionFlagFactor.Substitute);
            // A substitute skips all hit checks. Otherwise fgType 0 needs a monster that is on the
            // ground and hittable, while a positive fgType can also hit an airborne monster whose
            // own fgType matches, and then triggers an extra hunter ability.
            if (!isSubstituteMonsterStatus) {
                // 身代わり状態でない.
                if (fgType == 0) {
                    if (target.IsInvincible || !target.Status.IsHitAttack || !target.Status.IsGround) {
                        return;
                    }
                } else if (fgType > 0) {
                    if (target.IsInvincible || !target.Status.IsHitAttack) {
                        return;
                    }
                    if (!target.Status.IsGround && LeaderMonster.Status.Profile.baseData.fgType != fgType) {
                        return;
                    } else if (!target.Status.IsGround && LeaderMonster.Status.Profile.baseData.fgType == fgType) {
                        if (LeaderMonster.Status.Profile.baseData.fgType == 1) {
                            hunter.Ability.AffectAny(this, hunter, LeaderMonster, 219);
                        } else if (LeaderMonster.Status.Profile.baseData.fgType == 2) {
                            hunter.Ability.AffectAny(this, hunter, LeaderMonster, 218);
                        } else if (LeaderMonster.Status.Profile.baseData.fgType == 3) {
                            hunter.Ability.AffectAny(this, hunter, LeaderMonster, 220);
                        }
                    }
                }
            }

            // 特殊攻撃の種類 (null は通常攻撃).
            var specialType = (param != null) ? param.specialType : BiAttackData.SpecialType.None;

            // フィールドの影響取得

			AttrDamageType attrDmgType = AttrDamageType.None;

			// Adds the attribute bonus against this monster; attrDmgType tells the damage command
			// which attribute effect applies.
			int pwr_extra = Judgment.GetPower4MonsterAttribute(this, hunter, target, out attrDmgType);
			// 通常攻撃 コンビネーションの種類により攻撃回数アップ
			if (!isSpAttack) {
				// Normal attacks first scale the hit count by a percentage and then add flat
				// bonuses: 2 hits with a 50 percent bonus become 2 + 2 * 50 / 100 = 3.
				hitNum = hitNum + hitNum * hunter.Ability.Affect(this, hunter, target, 101, 103) / 100;
				hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 103);
				hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 179);
				hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 208);
				hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 230);
			} // 特殊攻撃 武器の種類により攻撃回数アップ
			else {
				// Special attacks use their own flat bonuses, plus one more for weapon type 0
				// charged to the holding maximum.
				hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 180);
				hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 209);
				hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 64);
				hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 231);
				if ((int)hunter.Status.Profile.option.weaponType == 0 
					&& hunterStatus.AttackGrade == rules.holdingMaxCount) {
                    hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 122);
				}
			}
            // These bonuses apply to both kinds of attack.
            hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 178);
            hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 207);
            hitNum = hitNum + hunter.Ability.Affect(this, hunter, target, 100, 229);
            var hitNumCap = hunterStatus.Profile.option.maxNormalHitNum;
            // A non-zero maxNormalHitNum caps the final hit count for special attacks as well as
            // normal ones.
            if (hitNumCap != 0) {
                hitNum = Mathf.Min(hitNum, hitNumCap);
            }

            long damageNum = 0;
            int extraAddHeart = 0;
            var isCritical = false;
            var affectAuraCounter = false;
            var guardDischarge = false;
            // A positive heartNum marks a counter attack; it later drops hearts to the living
            // hunters.
            var isCombatHeart = heartNum > 0;
            // 闇の伝播状態を含めた失敗率を算出する。
            long missRate = 0;
            // The miss chance adds the hunter's Blind, the monster's AuraDark and the hunter's
            // Glare, and is limited to int.MaxValue before the roulette.
            if (hunter.Condition.Check(Hunter.ConditionFactor.Blind)){
                missRate += hunter.Condition.GetEffectValue(Hunter.ConditionFactor.Blind);
            }

            if(LeaderMonster != null && LeaderMonster.Condition.Check(Monster.ConditionFactor.AuraDark)) {
                missRate += LeaderMonster.Condition.GetEffectValue(Monster.ConditionFactor.AuraDark);
            }
            if (hunter.Condition.Check(Hunter.ConditionFactor.Glare)){
                missRate += hunter.Condition.GetEffectValue(Hunter.ConditionFactor.Glare);
            }

            int missRateInt = missRate > Int32.MaxValue ? Int32.MaxValue : (int)missRate;
            if (missRate > 0 && Judgment.DecideWithRoulette(Judgment.PlayRoulette(), missRateInt)) {
                // -1 marks a miss; it skips the damage chain, the combo increase and the weapon
                // effect below.
                damageNum = -1;
            } else {
                long lpower = hunter.Power(this, target) + pwr_extra;
                int critical = hunter.Critical(this, target) + addCritical;
                // Critical chance is adjusted first by hunter abilities and then by the monster's
                // passives.
                critical += hunter.Ability.Affect(this, hunter, target, 19, 1, critical);
                critical = target.PassiveAbility.Affect(this, hunter, target, 11, critical);

                // Special attacks can never be critical.
                isCritical = !isSpAttack && Judgment.DecideWithRoulette(Judgment.PlayRoulette(), critical);
                //dmg計算式
                long lval1 = Judgment.CalcMonsterDamage(this, hunter, target, lpower, (hitInfo.rate * damageRate / 100), isCritical);
                lval1 = Judgment.CalcEnhanceWeaponDamage(this, hunter, target, lval1, specialType, isSpAttack);
                // Damage per hit is worked out first and then multiplied by the hit count, so
                // auras and abilities below see the total.
                lval1 = lval1 * hitNum;
                // The damage aura can already queue reflected damage to the hunter here, before
                // the attack's own command.
                affectAuraCounter = DispatchMonsterAura(target, hunter, ref lval1);
                DispatchHunterAbility(hunter, target, isSpAttack, isCritical, ref lval1, ref addStun, ref extraAddHeart);
                DispatchMonsterPassiveAbility(target, hunter, ref lval1);
                lval1 = target.PassiveAbility.Affect(this, hunter, target, 42, lval1);

                //最小1、最大はCapのHPか総ダメージキャップの値
                // 砲撃の場合は基準値を使用する
                if (hunterStatus.WeaponType == BattleWeapon.Cannon && hitNum > 1) {
                    // A multi-hit cannon attack is capped by the caller's baseDamageCap alone,
                    // instead of Judgment's hunter attack cap.
                    var damageMax = baseDamageCap;
                    damageNum = lval1 < 1 ? 1 : lval1 > damageMax ? damageMax : lval1;
                    // The over-limit aura compares the damage of a single hit with a limit lowered
                    // by the hunter's resistance: limit 1000 with 20 resistance becomes 800, so
                    // 3000 over 4 hits, 750 each, is cancelled to 0.
                    var perDamageRightNow = damageNum / hitNum;
                    if (target.Condition.Check(Monster.ConditionFactor.AuraOverLimit)) {
                        var overLimit = target.Condition.GetEffectValue(Monster.ConditionFactor.AuraOverLimit);
                        var resist = hunter.Ability.Affect(this, hunter, target, 89, 131, overLimit);
                        overLimit = overLimit * Math.Max(0, 100 - resist) / 100;
                        if (perDamageRightNow < overLimit) {
                            damageNum = 0;
                        }
                    }
                    DRAROTEC.SysDebug.Log(string.Format("Now Damage {0} ({1})", damageNum, damageMax));
                } else {
                    // The cap is worked out for this hunter and attack, then widened for the
                    // number of hits; the clamped damage then passes through the shield and
                    // over-limit auras.
                    long damageMax = Judgment.NowMonsterDamageCapByHunterAttack(this, hunter, target, isSpAttack, isCritical, baseDamageCap);
                    damageMax = Judgment.MultiDamageCap(damageMax, hitNum);
                    damageNum = DispatchMonsterLimitAura(target, hunter, lval1 < 1 ? 1 : lval1 > damageMax ? damageMax : lval1, hitNum);
                    DRAROTEC.SysDebug.Log(string.Format("Now Damage {0} ({1})", damageNum, damageMax));
                }

            }

            if (isSubstituteMonsterStatus) {
                // Substitute damage is only queued here; the combo count, gauges and hearts below
                // are not touched.
                var command = Enqueue<SubstituteMonsterDamage>();
                command.AttackerId = hunter.Id;
                command.IsSpAttack = isSpAttack;
                command.Damage = damageNum;
            } 
            else {
                var extraComboCount = 0;
                // A hit that did not miss adds its hit count to the chain combo, plus a percentage
                // bonus from abilities that differ between special and normal attacks.
                if (damageNum >= 0) {
                    extraComboCount += hitNum;
                    if (isSpAttack) {
                        extraComboCount +=
                            hunter.Ability.Affect(this, hunter,
                            target, 48, 64, extraComboCount);
                    }
                    else {
                        extraComboCount +=
                            hunter.Ability.Affect(this, hunter,
                            target, 48, 103, extraComboCount);
                    }

                }
                Judgment.ChainComboCount += extraComboCount;
                int addedCounterAuraRate = 0;
                long counterAuraRate = 0;
                //責め苦入ったら加算
                if (target.Condition.Check(Monster.ConditionFactor.Tangle)){
                    // Tangle on the monster sets the rate at which damage counters back; the value
                    // is limited to int.MaxValue.
                    counterAuraRate += target.Condition.GetEffectValue(Monster.ConditionFactor.Tangle);
                }
                addedCounterAuraRate = counterAuraRate > Int32.MaxValue ? Int32.MaxValue : (int)counterAuraRate;
                // 連撃カウントの上限を越えていれば、代わりにアンチコンボオーラダメージを発生
                if (target.Condition.Check(Monster.ConditionFactor.AuraInfinity) ||
                     (target.Condition.Check(Monster.ConditionFactor.AuraAntiCombo)
                     && Judgment.ChainComboCount <
                     target.Condition.GetEffectValue(Monster.ConditionFactor.AuraAntiCombo))) {
                    // An Infinity aura, or an anti-combo threshold the chain has not reached yet
                    // (threshold 30 with chain 25, say), turns the hit into anti-combo damage and
                    // ends the method, so damageMultiply and the tutorial triggers are skipped.
                    var command = Enqueue<AntiComboDamage>();
                    command.AttackerId = hunter.Id;
                    command.HitNum = hitNum;
                    command.Damage = damageNum;
                    command.AuraDamageRate = addedCounterAuraRate;
                    command.IsSpAttack = isSpAttack;
                    command.ChainComboCount = Judgment.ChainComboCount;
                    command.Execute(this);
                    return;
                }

                // The caller's multiplier is applied only on the normal path, after every cap.
                damageNum = (long)(damageNum * damageMultiply);

                var command2 = Enqueue<MonsterDamage>();
                command2.AttackerId = hunter.Id;
                command2.HitNum = hitNum;
                command2.Damage = damageNum;
                command2.AuraDamageRate = addedCounterAuraRate;
                // Life is what the shared monster life would become, with a floor of 0.
                command2.Life = damageNum > MonsterCommon.Life ? 0 : MonsterCommon.Life - damageNum;
                command2.SpAttack = specialType;
                command2.AttrDamage = attrDmgType;
                command2.IsCritical = isCritical;
                command2.IsAntiAura = affectAuraCounter;
                command2.ComboCount = hunterStatus.FirstComboCount;
                command2.IsSpAttack = isSpAttack;
                command2.IsArmor = target.IsArmor;
                command2.IsMaxGrade = isMaxGrade;
                command2.ChainComboCount = Judgment.ChainComboCount;

                // ダウン/怯みの判定.
                var downRate = hitInfo.downRate * 100;
                // Down and shrink are rolled on a finer scale: down times 100 against shrink
                // reduced by tolerance and scaled by gear potential. Shrink 50 with tolerance 20
                // and potential 10 gives 50 * 80 / 100 * 110 = 4400.
                var shrinkRate = hitInfo.shrinkRate * (100 - target.ShrinkTolerance) / 100
                    * Mathf.Max(0, 100 + (int)hunter.GearPotential.Affect(1));
                command2.State = Judgment.SelectWithRoulettePrecision(new int[] { downRate, shrinkRate });

                var stunTolerance = target.StunTolerance(this, hunter);
                var stunResist = target.Condition.ConditionCounterList.ContainsKey(Monster.ConditionFactor.Stun.ToString()) ? 
                    target.Condition.ConditionCounterList[Monster.ConditionFactor.Stun.ToString()] : 0;                
                // Stun resistance grows with each earlier stun: tolerance 20, one earlier stun and
                // resistUp 4 give 20 + 80 * 0.25 = 40, so a stun of 10 becomes 6, and never less
                // than 1.
                var controlDecrease = Mathf.FloorToInt(stunTolerance + (100 - stunTolerance) * ((float)stunResist / (float)BattleRules.Instance.resistUp));
                addStun = Mathf.Max(1, addStun * (100 - controlDecrease) / 100);

                var tmpAngryResist = target.PassiveAbility.Affect(this, hunter, target, 44, target.AngryTolerance);
                // Anger gain is raised by gear potential and lowered by the monster's anger
                // tolerance after passives, and it is at least 1.
                addAngry = Mathf.Max(1, addAngry * (100 + (int)hunter.GearPotential.Affect(24) - tmpAngryResist) / 100);

                // The per-hit gains are multiplied by the hit count.
                addStun *= hitNum;
                addAngry *= hitNum;
                addGb *= hitNum;
                addMb *= hitNum;
                command2.AddStun = addStun;
                command2.AddGb = addGb;
                command2.AddMb = addMb;

                // Anger is estimated on this client as accumulated gain minus a fall of
                // reduceAngryGaugePer per second since ReduceAngryStartTime.
                var questTime = context.NowQuestTime - MonsterCommon.ReduceAngryStartTime;
                var angryFall = (int)(rules.reduceAngryGaugePer * questTime);

                // If the fall has used up the estimate, the clock restarts and the new gain stands
                // alone. Otherwise, with a rate of 2 over 10 seconds (fall 20), an estimate of 30
                // plus 5 gives 35, and 15 is sent.
                if (angryFall >= MonsterCommon.EstimateAngryRate) {
                    MonsterCommon.ReduceAngryStartTime = context.NowQuestTime;
                    MonsterCommon.EstimateAngryRate = addAngry;
                    command2.AngryRate = addAngry;
                } else {
                    MonsterCommon.EstimateAngryRate += addAngry;
                    command2.AngryRate = MonsterCommon.EstimateAngryRate - angryFall;
                }

                // The stun value sent includes this hit's gain.
                command2.StunRate = MonsterCommon.StunRate + addStun;

                // Stun is signalled from the gauge before this hit: the Stun condition must be
                // inactive and StunRate must already be at stunGaugeMax.
                command2.IsStun = target.Condition.IsInactive(Monster.ConditionFactor.Stun)
                                  && !(MonsterCommon.StunRate < rules.stunGaugeMax);

                // SubAction values 1 and 4 count as sub actions here, and they make the hit weak
                // damage.
                var isSubAction = (target.Status.SubAction == 1) || (target.Status.SubAction == 4);

                command2.IsWeakDamage = isSubAction || (extraAddHeart > 0);

                var orderAttackId = target.Status.OrderAttackId;
                var orderAttackCount = target.Status.OrderAttackCount;
                var actionOrderParam =
                    target.Status.OrderAttackData.GetActionOrderParam(orderAttackId, orderAttackCount);

                // While the monster is disabled by one of these conditions, only sub action values
                // 1 and 4 are reported, and anything else is sent as 0.
                if (target.Condition.Check(
                    Monster.ConditionFactor.Struggle) ||
                    target.Condition.Check(Monster.ConditionFactor.StruggleOut) ||
                    target.Condition.Check(Monster.ConditionFactor.Stun) ||
                    target.Condition.Check(Monster.ConditionFactor.Sleep) ||
                    target.Condition.Check(Monster.ConditionFactor.Flames) ||
                    target.Condition.Check(Monster.ConditionFactor.Freeze) ||
                    target.Condition.Check(Monster.ConditionFactor.Bind) ||
                    target.Condition.Check(Monster.ConditionFactor.Shock)) {
                    if (!isSubAction) {
                        command2.SubAction = 0;
                    } else {
                        command2.SubAction = target.Status.SubAction;
                    }
                } else {
                    command2.SubAction = target.Status.SubAction;
                }

                // An action type is sent only for a non-zero sub action that has order data.
                if (command2.SubAction != 0 && actionOrderParam != null) {
                    command2.ActionType = actionOrderParam.actionType;
                } else {
                    command2.ActionType = 0;
                }
                // One roulette value goes with the command, so every client uses the same random
                // result.
                command2.Roulette = Judgment.PlayRoulette();
                // ハートをドロップ.
                command2.ClearHeartNum();
                if (isCombatHeart) {
                    TutorialEventHandler.Trigger(TutorialEventTrigger.CounterAttack);

                    // 生存ハンターのリストを追加する
                    List<Hunter> list = new List<Hunter>(HunterList.Length);
                    foreach (var h in HunterList) {
                        if (h.Status.IsAlive) {
                            list.Add(h);
                        }
                    }

                    // ハートドロップ数を変更する
                    var num = (int)hunter.GearPotential.Affect(6);
                    // Gear potential adds to the heart count, which stays at least 1.
                    heartNum = Mathf.Max(1, heartNum + num);

                    // The living hunters are shuffled by swapping from the end. The last ones each
                    // get a random part between 0 and what is left, and the first gets the rest,
                    // so the parts always add up to heartNum: 5 hearts over 3 hunters might go 2,
                    // 1, 2.
                    if (list.Count > 0) {
                        // ハンターリストをシャッフルする
                        var index = list.Count - 1;
                        for (; index > 0; index--) {
                            var rindex = Mathf.Min(UnityEngine.Random.Range(0, index + 1), index);
                            var tmp = list[rindex];
                            list[rindex] = list[index];
                            list[index] = tmp;
                        }

                        // ハートの配分を割り振る
                        index = list.Count - 1;
                        for (; index > 0; index--) {
                            var value = Mathf.Min(UnityEngine.Random.Range(0, heartNum + 1), heartNum);
                            heartNum -= value;
                            command2.SetHeartNum(list[index].Id, value);
                        }
                        command2.SetHeartNum(list[index].Id, heartNum);
                    }
                }

                //カウンターダメージハート管理
                if (nowCombo != null && option != null) {
                    // Weak-damage hearts come from the sub action and the combo's heart rate
                    // scaled by hits, plus gear potential, and are at least 1 when dropping is
                    // allowed and 0 when it is not.
                    if (command2.IsWeakDamage) {
                        if(isDropHeart) {
                            //サブアクションによるハートの処理
                            if (isSubAction) {
                                extraAddHeart += nowCombo.addHeart * hitNum * option.addHeartRate / 100;
                            }
                            var mplus = (int)hunter.GearPotential.Affect(6);
                            extraAddHeart = Mathf.Max(1, extraAddHeart + mplus);
                        } else {
                            extraAddHeart = 0;
                        }
                    }
                    command2.SetWeakHeartNum(extraAddHeart);
                    // 現在のダメージ量が0より大きければ、状態異常の追加を試みる。
                    var isWeaponAffect = false;
                    // A weapon effect is tried only when damage got through, the caller did not
                    // suppress effects, the weapon has effect data, and the current attack is of
                    // type Affect.
                    if (damageNum > 0 && !isIgnoreAffect) {
                        var weaponAffectBaseData = hunterStatus.Profile.weaponAffectBaseData;

                        // 武器影響判定
                        if (weaponAffectBaseData != null 
                            && param != null && param.specialType == BiAttackData.SpecialType.Affect) {

                            var addJumpJoltRate = 0f;
                            // On special attacks, three specific effect ids get extra time from
                            // their gear potentials.
                            if (isSpAttack) {
                                switch (weaponAffectBaseData.parameter.affectId) {
                                    case 114:
                                        addJumpJoltRate = hunter.GearPotential.Affect(8);
                                        break;
                                    case 115:
                                        addJumpJoltRate = hunter.GearPotential.Affect(9);
                                        break;
                                    case 116:
                                        addJumpJoltRate = hunter.GearPotential.Affect(10);
                                        break;
                                }
                            }

                            // Rate and value are scaled by the combo option's percentages and time
                            // by its multiplier: a rate of 500 with an option rate of 80 gives
                            // 400.
                            var tmpAffectParam = new SimJsonAffectParamData {
                                affectId = weaponAffectBaseData.parameter.affectId,
                                affectRate = weaponAffectBaseData.parameter.affectRate * option.affectRate / 100,
                                affectTime = weaponAffectBaseData.parameter.affectTime * option.affectTime + addJumpJoltRate,
                                affectValue = weaponAffectBaseData.parameter.affectValue * option.affectValue / 100,
                                affectOption = weaponAffectBaseData.parameter.affectOption,
                            };
                            SysDebug.Log("Weapon Affect ID :" + tmpAffectParam.affectId);
                            SysDebug.Log(string.Format("Weapon Affect Rate {0} = {1} * {2} / 100", tmpAffectParam.affectRate, weaponAffectBaseData.parameter.affectRate, option.affectRate));
                            SysDebug.Log(string.Format("Weapon Affect Time {0} = {1} * {2}", tmpAffectParam.affectTime, weaponAffectBaseData.parameter.affectTime, option.affectTime));
                            SysDebug.Log(string.Format("Weapon Affect Value {0} = {1} * {2} / 100", tmpAffectParam.affectValue, weaponAffectBaseData.parameter.affectValue, option.affectValue));
                            // 影響付与
                            AffectDp.Dispatch(this, hunter, target, Judgment.PlayRoulette(),
                                tmpAffectParam);
                            isWeaponAffect = true;
                        }
                    }
                    // Tells receivers whether a weapon effect was dispatched on this hit.
                    command2.IsAffect = isWeaponAffect;
                } else {
                    command2.IsAffect = false;
                }
                command2.Execute(this);
            }
            // 記録用.
            if (hunter.Status.IsMyOwn) {
                // The tutorial triggers read the combo count before this hit; 2 and 4 correspond
                // to the third and fifth normal hits.
                if(!isSpAttack && hunter.Status._comboCount == 2) {
                    TutorialEventHandler.Trigger(TutorialEventTrigger.Attack3Times);
                }
                if (!isSpAttack && hunter.Status._comboCount == 4) {
                    TutorialEventHandler.Trigger(TutorialEventTrigger.Attack5Times);
                }
                if (isSpAttack) {
                    if(hunter.Status._comboCount >= 1) {
                        TutorialEventHandler.Trigger(TutorialEventTrigger.ApplyRengekiSpAttack);
                    }
                    if (hunter.Status._comboCount == 0) {
                        TutorialEventHandler.Trigger(TutorialEventTrigger.ApplySpAttack);
                    }
                }
            }
        }

		/// <summary>
		/// ギアバーストのダメージ/効果を裁定指示を受付ます。
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="baseData"></param>
		/// <param name="damageNum"></param>
		/// <param name="damageRate"></param>
		/// <param name="multiple"></param>
		/// <param name="joinerMask"></param>
		/// <param name="kind"></param>
		public void JudgeGearBurst(Hunter hunter, Simulation.SimJsonGearBurstBaseData baseData
			, long damageNum, int damageRate, int multiple, uint joinerMask
			, GearBurstDamageKind kind = GearBurstDamageKind.GearBurst) {

			// モンスターが反撃可能ならそこでダメージを裁定する.
			if (!MonsterCommon.IsResponsible) {
				// Gear burst damage is decided only by the monster-responsible client; the others
				// get the results as commands.
				return;
			}

			// ギアバーストのデータがなければ無条件.
			if (baseData == null) {
				return;
			}

			// Runs as a quest task rather than at once, because multi-hit bursts wait between
			// hits, and BuildSequence waits for quest tasks before ending a stage.
			EntryQuestTask(BuildGearBurstTask(hunter, baseData, damageNum, damageRate, multiple, joinerMask, kind));
		}

		/// <summary>
		/// 魔力によるダメージを処理をおこないます。
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="baseData"></param>
		/// <param name="damageNum"></param>
		/// <param name="damageRate"></param>
		/// <param name="kind"></param>
		public void JudgeMagic(Hunter hunter, Simulation.SimJsonGearBurstBaseData baseData
			, long damageNum, int damageRate
			, GearBurstDamageKind kind = GearBurstDamageKind.GearBurst) {

			// モンスターが反撃可能ならそこでダメージを裁定する.
			if (!MonsterCommon.IsResponsible) {
				return;
			}

			// Unlike JudgeGearBurst, this checks for a leader first, because the magic task
			// triggers abilities against that monster.
			var monster = LeaderMonster;
			if (monster == null) {
				return;
			}

			// ギアバーストのデータがなければ無条件.
			if (baseData == null) {
				return;
			}

			// Magic always runs as a single-hunter burst: multiple 1, no joiners.
			EntryQuestTask(BuildMagicTask(hunter, monster, baseData, damageNum, damageRate, kind));
		}

		/// <summary>
		/// モンスターからハンターへの攻撃処理を行います。
		/// </summary>
		/// <param name="monster"></param>
		/// <param name="hunter"></param>
		/// <param name="hitInfo"></param>
		/// <param name="roulette"></param>
		/// <param name="attackNo"></param>
		/// <param name="isForce"></param>
		/// <returns></returns>
		public long JudgeMonsterAttack(Monster monster, Hunter hunter, Simulation.SimJsonMonsterAttackHitInfo hitInfo, int roulette, int attackNo, bool isForce = false) {
			// Judges one monster hit on a hunter and returns the damage placed in the command: 0
			// when nothing was judged or no damage applies, and -1 on a miss or dodge.
			var hunterStatus = hunter.Status;
			// Monster curse damages the monster on the own hunter's client, using the curse value
			// as a rate of max life on a scale of 1000.
			if (hunterStatus.IsMyOwn && monster.Condition.Check(Monster.ConditionFactor.Curse)) {
				var selfDamage = monster.Status.GetMaxLifeWithRate(
						monster.Condition.GetEffectValue(Monster.ConditionFactor.Curse), 1000);
				var command = Enqueue<MonsterExtraDamage>();
				command.AffecterId = hunter.Id;
				command.DamageType = DamageType.Thunder;
				command.Damage = selfDamage;
				command.Life = (selfDamage > monster.Status.Life) ? 0 : monster.Status.Life - selfDamage;
				command.Execute(this);
			}
			// The rest runs only on the client controlling the hunter and only while the hunter
			// lives.
			if (!hunterStatus.IsResponsible || !hunterStatus.IsAlive) {
				return 0;
			}
			var rules = BattleRules.Instance;
			// Counter state is detected by the name of the hunter's current state.
			var isCounter = string.Equals(hunter.NowState, "OnCounter");

			var command2 = Enqueue<HunterDamage>();
			command2.AttackNo = attackNo;
			// 通常攻撃 or カウンター攻撃中 or 反撃不可の無敵状態でなければダメージを与える.
			command2.IsDamaged = isForce || isCounter || !hunter.IsInvincible;
			// A rate of 0 still sends the command with damage switched off, and such hits are not
			// counted as attacks on the own hunter.
			if (hitInfo.rate == 0) {
				// 攻撃力維持効果によりダメージ量0の攻撃
				// 攻撃カウント数として、HunterDamageが最後になるのを防ぐため、
				// HunterDamageを通すが、ダメージ = 0となるように指示を出す。
				command2.IsDamaged = false;
			} else if (hunter.Status.IsMyOwn) {
				BattleContext.Instance.MonsterAttackedNum++;
			}
			command2.AttackerId = monster.Id;
			command2.TargetId = hunter.Id;
			command2.IsArmor = hunter.IsArmor;

			// カウンター成功時のコンボ数とインデックス.
			if (isCounter) {
				// A successful counter records the combo position moved on by the current attack
				// grade.
				command2.CounterIndex = new Tuple<int, int>(
					hunterStatus.BiAttackIndex.Value1 + hunterStatus.AttackGrade, hunterStatus.BiAttackIndex.Value2);
			} else {
				command2.CounterIndex = Tuple<int, int>.Nil;
			}

			// Affect targets 0 and 1 travel with the damage command; targets 2 and 3 are handled
			// by JudgeMonsterAffect, and everything else is sent as -1.
			command2.AffectRef = ((hitInfo.affectTarget == 0) || (hitInfo.affectTarget == 1) ? hitInfo.affectRef : -1);
			command2.Roulette = roulette;
			command2.IsDamageShield = hunter.ConditionFlag.Check(Hunter.ConditionFlagFactor.DamageShield);
			// A damage shield turns guarding off. The just-guard window is justAcceptTime scaled
			// by gear potential: 0.2 seconds with 50 becomes 0.3, and a guard that started within
			// it counts as just.
			if (hunterStatus.IsGuard && !command2.IsDamageShield) {
				command2.IsGuard = true;
				var hitTime = rules.justGuardAcceptTime *
					            (100 + hunter.GearPotential.Affect(11)) * 0.01f;
				var judge = hunterStatus.GuardTime < hitTime;
				// NOTE: AIは確定でジャスガード.
				if (hunterStatus.IsAI) {
					// AI hunters also count as just guarding when their status says so.
					judge |= hunterStatus.IsJustGuard;
				}
				command2.IsJustGuard = judge;
			} else {
				command2.IsGuard = false;
				command2.IsJustGuard = false;
			}
			// The later checks can only turn guarding off: a restricting condition, hitInfo.guard
			// 2, hitInfo.guard 1 without a just guard, or Rot without a just guard.
			if(hunter.IsRestrictCondition) {
				command2.IsGuard = false;
				command2.IsJustGuard = false;
			}
			if (hitInfo.guard == 2 || (hitInfo.guard == 1 && !command2.IsJustGuard)) {
				command2.IsGuard = false;
				command2.IsJustGuard = false;
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Rot) && !command2.IsJustGuard) {
				command2.IsGuard = false;
				command2.IsJustGuard = false;
			}
			if (command2.IsDamaged) {
				// Down and shrink are rolled only for hits that do damage.
				command2.State = Judgment.SelectWithRoulette(
					new int[] { 
						hitInfo.downRate, 
						hitInfo.shrinkRate
					});
				var nowCombo = hunter.Status.BiAttackData.GetCombo(hunter.Status.BiAttackIndex);

				// 抜刀回避
				var tmpDodge = hunter.Ability.Affect(this, hunter, monster, 155, 202);

				// ダメージの算出
                long damage;
				bool monsterCritical = false;

                // Blind and Glare on the monster add to its miss chance unless the hit is forced.
                int remBlindAbility = 0;
                if (!isForce) {
                    if (monster.Condition.Check(Monster.ConditionFactor.Blind)) {
                        remBlindAbility += (int)monster.Condition.GetEffectValue(Monster.ConditionFactor.Blind);
                    }
                    if (monster.Condition.Check(Monster.ConditionFactor.Glare)) {
                        remBlindAbility += (int)monster.Condition.GetEffectValue(Monster.ConditionFactor.Glare);
                    }
                }
                if (Judgment.DecideWithRoulette(Judgment.PlayRoulette(), remBlindAbility)) {
					command2.Life = hunterStatus.Life;
					command2.Damage = -1;
				} else if (nowCombo != null && nowCombo.actionType == BiAttackData.ActionType.Attack08 &&
					hunter.Status.WeaponType == BattleWeapon.Dagger && 
					Judgment.PlayRoulette() < tmpDodge * 100) {
					// A dagger in its Attack08 action dodges when a roulette value falls below the
					// dodge ability times 100.
					command2.Life = hunterStatus.Life;
					command2.Damage = -1;
				} else {
                    hunter.Ability.AffectAny(this, hunter, monster, 55);

                    monsterCritical = Judgment.DecideWithRoulette(Judgment.PlayRoulette(), monster.Critical);
                    // Damage from the monster's attack, critical included, is then cut by the
                    // guard rate, which is passed through the hunter's reduction abilities and
                    // capped at 100: 1000 with a 30 rate becomes 700.
                    damage = Judgment.CalcHunterDamage(this, monster, hunter, 
                        hitInfo.attribute, hitInfo.rate, monsterCritical);
                    //ガード軽減
                    int dmgReduRate = command2.IsGuard ? hunter.DmgRedu(this, monster) : 0;
                    dmgReduRate = FilterHunterDmgReduAbility(hunter, monster, dmgReduRate);
                    dmgReduRate = Mathf.Min(dmgReduRate, 100);
                    damage = damage * (100 - dmgReduRate) / 100;
                    // A just guard takes no damage; otherwise at least 1, and never more than the
                    // hunter damage cap.
                    damage = command2.IsJustGuard ? 0 : new long[] { 1, damage }.Max();
					damage = new long[] { damage, Judgment.NowHunterDamageCap() }.Min();
					command2.Damage = damage;
					command2.Life = (damage > hunterStatus.Life) ? 0 : hunterStatus.Life - damage;

                    // Passive abilities 33 to 39 are triggered only for hits that connect.
                    monster.PassiveAbility.AffectEx(this, hunter, monster, 
                        33,
                        0,0);

                    monster.PassiveAbility.AffectEx(this, hunter, monster,
                        34,
                        0, 0);
                    monster.PassiveAbility.AffectEx(this, hunter, monster,
                        35,
                        0, 0);
                    monster.PassiveAbility.AffectEx(this, hunter, monster,
                        36,
                        0, 0);
                    monster.PassiveAbility.AffectEx(this, hunter, monster,
                        37,
                        0, 0);
                    monster.PassiveAbility.AffectEx(this, hunter, monster,
                        38,
                        0, 0);
                    monster.PassiveAbility.AffectEx(this, hunter, monster,
                        39,
                        0, 0);
                }
                command2.IsCritical = monsterCritical;
			} else {
				// A hit that does no damage sends 0 damage, no state and the hunter's current
				// life.
				command2.State = 0;
				command2.Life = hunterStatus.Life;
				command2.Damage = 0;
				command2.IsCritical = false;
			}

			command2.Execute(this);
			return command2.Damage;
		}

		/// <summary>
		/// モンスターからハンターへの影響処理.
		/// </summary>
		/// <param name="monster"></param>
		/// <param name="hitInfo"></param>
		public void JudgeMonsterAffect(Monster monster, Simulation.SimJsonMonsterAttackHitInfo hitInfo) {
			// Only the client controlling the monster sends effects, and only for affect targets 2
			// and 3.
			if (!monster.Status.IsResponsible) {
				return;
			}
			if ((hitInfo.affectTarget != 2) && (hitInfo.affectTarget != 3)) {
				return;
			}

			var command = Enqueue<MonsterAffect>();
			command.AffecterId = monster.Id;
			command.AffectRef = hitInfo.affectRef;
			command.TargetType = hitInfo.affectTarget;
			// The roulette goes with the command so that every client resolves the effect the same
			// way.
			command.Roulette = Judgment.PlayRoulette();
			command.Execute(this);
		}

		/// <summary>
		/// モンスターからハンターへの捕獲状態指示を出します。
		/// </summary>
		/// <param name="monster"></param>
		/// <param name="hunter"></param>
		/// <param name="isMiss">外し判定.</param>
		public void JudgeMonsterCapture(Monster monster, Hunter hunter, bool isMiss = false) {
			// Judged on the client controlling the hunter while the hunter is alive.
			var hunterStatus = hunter.Status;
			if (!hunterStatus.IsResponsible
				|| !hunterStatus.IsAlive) {
				return;
			}

			var command = Enqueue<HunterCapturedRequest>();
			command.AttackerId = monster.Id;
			command.TargetId = hunter.Id;

			// 以下の時は捕獲されない
			// ・モンスター攻撃時にハンターが無敵状態になっている
			// ・ハンターがガード中
			// ・外し判定
			command.IsGuard = hunter.IsInvincible || hunterStatus.IsGuard || isMiss;

			// IsGuard true means the hunter is not captured: invincible, guarding, or a miss
			// passed in by the caller.
			command.Execute(this);
		}

		/// <summary>
		/// モンスターからハンターへの捕獲時ダメージ指示を出します。
		/// </summary>
		/// <param name="monster"></param>
		/// <param name="hunter"></param>
		/// <param name="damageRate"></param>
		public void JudgeCaptureDamage(Monster monster, Hunter hunter, int damageRate) {
			// Same responsibility rule as the capture request.
			var hunterStatus = hunter.Status;
			if (!hunterStatus.IsResponsible
				|| !hunterStatus.IsAlive) {
				return;
			}
			var command = Enqueue<CaptureDamage>();
			command.AttackerId = monster.Id;
			command.TargetId = hunter.Id;

			// ダメージシールドの確認
			command.IsDamageShield = hunter.ConditionFlag.Check(
				Hunter.ConditionFlagFactor.DamageShield);

			bool monsterCritical = Judgment.DecideWithRoulette(Judgment.PlayRoulette(), monster.Critical);
			// Damage uses attribute 0 and the given rate and is clamped to between 1 and the
			// hunter damage cap; the damage shield flag travels in the command.
			long damage = SysUtil.Clamp(Judgment.CalcHunterDamage(this, monster, hunter, 0, damageRate, monsterCritical),
				1L, Judgment.NowHunterDamageCap());
			command.Damage = damage;
			command.Life = (damage > hunterStatus.Life) ? 0 : hunterStatus.Life - damage;
			command.Execute(this);
		}

		/// <summary>
		/// ターンデータの送信を行います。
		/// </summary>
		/// <param name="id"></param>
		/// <param name="buff"></param>
		/// <param name="dataSize"></param>
		/// <returns></returns>
		public bool SendBuff(int id, byte[] buff, int dataSize) {
			// Returns false without a network client; otherwise the buffer goes to the other room
			// members only, never back to this client.
			if (Negotiator.SpClient == null) {
				return false;
			}
			return Negotiator.SpClient.SendBuffInRoom(
				Negotiator.DataChannel, id, buff, dataSize,
				SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS, null);
		}

		/// <summary>
		/// データの送信を行います。
		/// </summary>
		/// <param name="id"></param>
		/// <param name="data"></param>
		/// <param name="dataSize"></param>
		/// <returns></returns>
		public bool SendData(int id, System.Object data, int dataSize) {
			// Same as SendBuff but for object payloads.
			if (Negotiator.SpClient == null) {
				return false;
			}
			return Negotiator.SpClient.SendDataInRoom(
				Negotiator.DataChannel, id, data, dataSize,
				SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS, null);
		}

		/// <summary>
		/// バトルマスタの後片付けを行います。
		/// </summary>
		public void Dispose()
        {
			// トランジションを全て破棄する.
			SceneTransition.DestroyAll();

			// 連戦シーケンスを解除する.
			if (continueSeq != null) {
				// The sequences are disposed before the indicator and tips are removed.
				continueSeq.Dispose();
				continueSeq = null;
			}

			// 復活シーケンスを解除する.
			if (rebirthSeq != null) {
				rebirthSeq.Dispose();
				rebirthSeq = null;
			}

			// インジケータを削除する.
			if (indicator != null) {
				UnityEngine.Object.Destroy(indicator);
				indicator = null;
			}

			// チップスを閉じる.
			HideTips();
		}

		/// <summary>
		/// メトリクス情報を送信します。
		/// </summary>
		public void SendMetrics() {
			// Does nothing unless metrics were allocated in the constructor.
			if (metricses == null) {
				return;
			}
			var text = new StringBuilder();
			text.Append("{");
			text.Append(string.Format("\"act_room_id\":{0},", Negotiator.RoomID));
			text.Append(string.Format("\"room_id\":{0},", Negotiator.RoomSPID));
			text.Append(string.Format("\"user_id\":{0},", Negotiator.UserSPID));
			text.Append(string.Format("\"quest_name\":\"{0}\",", QuestName));
			text.Append("\"metrics\":[");
			// One JSON object per stage, separated by commas, with clear times printed to two
			// decimals.
			for(int i = 0; i < metricses.Length; i++) {
				text.Append("{");
				text.Append(string.Format("\"attack_count\":{0},", metricses[i].attackCount));
				text.Append(string.Format("\"max_damage\":{0},", metricses[i].maxDamage));
				text.Append(string.Format("\"local_clear_time\":{0:F2},", metricses[i].localClearTime));
				text.Append(string.Format("\"sync_clear_time\":{0:F2}", metricses[i].syncClearTime));
				text.Append("}");
				if (i < metricses.Length - 1) {
					text.Append(",");
				}
			}
			text.Append("]");
			text.Append("}");
			// Handed to the logging utility as one string.
			Utils.SendLog(text.ToString());
		}

		/// <summary>
		/// 蘇生の適応を行います。
		/// </summary>
		/// <param name="battleMaster"></param>
		/// <param name="affectTime"></param>
		/// <param name="lifeRate"></param>
		public void ApplyResurrection(BattleMaster battleMaster, float affectTime, int lifeRate) {
			// Queues a resurrection for every hunter, alive or not, and executes it on the battle
			// passed in.
			foreach (var hunter in HunterList) {
				var command = Enqueue<HunterResurrection>();
				command.Id = hunter.Id;
				// The duration is stored in hundredths of a second, so 1.5 becomes 150.
				command.InvincibleTime = (int)(affectTime * 100);
				command.LifeRate = lifeRate;
				command.Execute(battleMaster);
			}
		}

		/// <summary>
		/// 再生成シーケンスを中止します。
		/// </summary>
		public void StopRebirthSeq() {
			// Stops the sequence without running its abort steps, unlike the stage loop, which
			// steps an aborted sequence until it finishes.
			if (rebirthSeq != null) {
				rebirthSeq.IsAbort = true;
				rebirthSeq.Dispose();
				rebirthSeq = null;
			}
		}
		/// <summary>
		/// 遺物装備者の演出を変更します。
		/// </summary>
		public void HunterRelicsEffectActive(int num, bool active) {
			// An index past the list is ignored, as is a null entry for a hunter without the aura.
			if (relicsEffectObj.Count <= num) {
				return;
			}
			if (relicsEffectObj[num] != null) {
				var rotationFixid = relicsEffectObj[num].GetComponent<EffectRotationFixid>();
				if (rotationFixid != null) {
					rotationFixid.ParticleEmissionEnable(active);
				}
			}
		}
		/// <summary>
		/// エフェクトをプリロードします。
		/// </summary>
		/// <param name="isAsync">非同期でロードするならtrue.</param>
		private void PreloadTriggerEffect(bool isAsync) {
			// Loads the effect trigger resources of each hunter weapon and monster ahead of use;
			// BuildSequence calls it with isAsync false after each stage's monsters are built.
			foreach (var hunter in HunterList) {
				var profile = hunter.Status.Profile;
				var effectTrigger = HunterBaseData.Instance.GetEffectTrigger(profile.option.weaponId);
				if (effectTrigger != null) {
					Effector.PreloadTriggerResources(BattlerType.Hunter, effectTrigger.triggers, isAsync);
				}
			}
			foreach (var monster in MonsterList) {
				var profile = monster.Status.Profile;
				var effectTrigger = MonsterBaseData.Instance.GetEffectTrigger(profile.monsterData.monsterId);
				if (effectTrigger != null) {
					Effector.PreloadTriggerResources(BattlerType.Monster, effectTrigger.triggers, isAsync);
				}
			}
		}

		/// <summary>
		/// モンスターダメージのメトリクス情報を更新します。
		/// </summary>
		/// <param name="damage"></param>
		private void MetricsMonsterDamage(long damage) {
			// Stage numbers start at 1, so stage 1 writes index 0; out-of-range stages are
			// skipped.
			var index = Judgment.NowStage - 1;
			if(metricses != null && index >= 0 && index < metricses.Length) {
				metricses[index].attackCount++;
				if(metricses[index].maxDamage < damage) {
					metricses[index].maxDamage = damage;
				}
			}
		}

		/// <summary>
		/// クリア時間のメトリクス情報を更新します。
		/// </summary>
		/// <param name="localClearTime"></param>
		/// <param name="syncClearTime"></param>
		private void MetricsClearTime(float localClearTime, float syncClearTime) {
			// Stores the stage's clear time from before and after the end-of-stage sync.
			var index = Judgment.NowStage - 1;
			if (metricses != null && index >= 0 && index < metricses.Length) {
				metricses[index].localClearTime = localClearTime;
				metricses[index].syncClearTime = syncClearTime;
			}
		}

		/// <summary>
		/// ギアバーストダメージ裁定を受付ます.
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="baseData"></param>
		/// <param name="damageRate"></param>
		/// <param name="multiple"></param>
		/// <param name="joinerMask"></param>
		/// <param name="kind"></param>
		/// <param name="damage"></param>
		/// <returns></returns>
		private bool JudgeGearBurstDamage(Hunter hunter, Simulation.SimJsonGearBurstBaseData baseData, int damageRate, int multiple, uint joinerMask, GearBurstDamageKind kind, out long damage) {
			// Judges one hit of a gear burst and returns whether it damaged the monster. damage
			// comes back as -1 when no hit was judged or the burst has no damage formula, 0 when
			// the formula failed or an aura cancelled it, and the final value otherwise.
			damage = -1;
			var isDamaged = false;
			var monster = LeaderMonster;

			// モンスターが生きてる場合でかつモンスターが無敵ではない場合か身代わり状態の場合はダメージチェック
			if (MonsterCommon.IsAlive && monster != null) {
				// Monster bursts ignore a substitute and always strike the monster itself.
				var isSubstituteMonsterStatus = monster.ConditionFlag.Check(Monster.ConditionFlagFactor.Substitute);
				if (kind == GearBurstDamageKind.MonsterBurst) {
					isSubstituteMonsterStatus = false;
				}

				// A hit is judged when a substitute is active, or when the monster is neither
				// invincible, nor airborne, nor unhittable.
				if (isSubstituteMonsterStatus ||
					(!monster.IsInvincible && monster.Status.IsGround && monster.Status.IsHitAttack)) {
					isDamaged = true;
				}
				
				if (isDamaged) {
					var isFirst = false;

					// ギアバーストダメージが入っているか.
					if (baseData.damageExp != 0) {
						// With a damage formula the default becomes 0, so a failed formula reports
						// no damage and ends BuildGearBurstTask's hits.
						damage = 0;
						bool isSuccess, isLimitless;
						// ギアバーストのダメージ量を計算して渡す.
						long val = Judgment.CalcDamageExp(out isSuccess, out isLimitless, 
							this, hunter, monster, baseData.damageExp,
							baseData.param1, baseData.param2, baseData.param3, baseData.param4, multiple > 1);
						if (isSuccess) {
							// Bit 1 of propertyFlag pins damage from anything but a monster burst
							// to 1.
							if ((monster.Status.Profile.monsterData.option.propertyFlag & 1) != 0 &&
								kind != GearBurstDamageKind.MonsterBurst) {
								damage = 1;
							} else {
								var damageNum = (val * multiple);
								var localVal = damageNum;
								// A limitless result skips the scaling steps but is still capped
								// below.
								if (!isLimitless) {
									if (kind == GearBurstDamageKind.MonsterBurst) {
										// Monster bursts roll a random rate from 95 to 105, since
										// Random.Range with ints excludes the upper bound, and
										// scale by the combo table bonus: 10000 * 100 * 1000 /
										// 100000 gives 10000.
										var burstRate = 95 + UnityEngine.Random.Range(0, 11);
										localVal = localVal * burstRate *
											RpgComboTable.GetTable(Judgment.ChainComboGearCount).bonus / 100000;
									} else {
										localVal = Judgment.CalcGearBurstDamage(this, hunter, monster, damageNum, baseData.property);
									}

									// ダメージレートを影響
									localVal = (localVal * damageRate) / 100;
									isFirst = DispatchMonsterAura(monster, hunter, ref localVal);
									// The anti-aura flag never goes out for monster bursts.
									if (kind == GearBurstDamageKind.MonsterBurst) {
										isFirst = false;
									}

									// 武器パッシブ以外の効果を影響
									var addPower = FilterHunterExtraAbility(hunter, monster, localVal, false, kind);
									// The extra abilities sum to a percentage: 40 gives 140
									// percent, and a sum below -100 floors the damage at 0.
									localVal = (localVal * Math.Max(0, 100 + addPower)) / 100;

									// ギアバーストのダメージ率増減
									if (hunter.Condition.Check(Hunter.ConditionFactor.AuraGearBurstDamageUp)) {
										// The aura's value is used as a percentage: 150 gives one
										// and a half times the damage.
										var dmgRate = hunter.Condition.GetEffectValue(Hunter.ConditionFactor.AuraGearBurstDamageUp);
										localVal = localVal * dmgRate / 100;
									}
								}

								// モンスター武器（パッシブ系）
								switch (kind) {
								case GearBurstDamageKind.RuneDrive:
								case GearBurstDamageKind.GearBurst:
									// Rune drive and gear burst go through passive 9; the later
									// kinds except monster burst go through the weapon passives.
									localVal = monster.PassiveAbility.Affect(this, hunter, monster, 9, localVal);
									break;
								}
								if (kind > GearBurstDamageKind.GearBurst
									&& kind != GearBurstDamageKind.MonsterBurst) {
									DispatchMonsterPassiveAbility(monster, hunter, ref localVal);
								}
								if (kind != GearBurstDamageKind.MonsterBurst) {
									localVal = monster.PassiveAbility.Affect(this, hunter, monster, 42, localVal);
								}
								// 最大限界値
								var damageMax = (baseData.damageMax > 0) ? baseData.damageMax : Judgment.NowMonsterDamageCap(hunter);
								// The burst's own cap is used when positive, otherwise the monster
								// cap for this hunter, and the gear burst cap rule then adjusts
								// it.
								damageMax = Judgment.NowMonsterDamageCapByHunterAttack4GB(this, hunter, monster, kind, damageMax);

								// 結果
								if (kind == GearBurstDamageKind.MonsterBurst) {
									// Monster bursts are only clamped; every other kind also
									// passes through the shield and over-limit auras as one hit.
									damage = (localVal < 1) ? 1 : (localVal > damageMax) ? damageMax : localVal;
								} else {
									damage = DispatchMonsterLimitAura(monster, hunter,
										(localVal < 1) ? 1 : (localVal > damageMax) ? damageMax : localVal, 1);
								}
								SysDebug.Log(string.Format("Combine GearBurst :damage{0} damageCap {1} {2} {3}", damage, damageMax, baseData.detail, monster.Condition.Check(Monster.ConditionFactor.AuraInfinity)));
			                }
						}
						// A hit that came to 0 does not count as damage.
						if (damage == 0) {
							isDamaged = false;
						}
					}

					// 身代わりが機能中の場合
					if (isSubstituteMonsterStatus) {
						// A substitute takes the hit through its own command, and the method still
						// reports no damage.
						var command = Enqueue<SubstituteGearBurstDamage>();
						command.AttackerId = hunter.Id;
						command.Damage = damage;
						isDamaged = false;
					}
					else {

						var oddAuraDamageRate = 0;
						long auraDamageRate = 0;
						if (monster.Condition.Check(Monster.ConditionFactor.Tangle)){
							auraDamageRate += monster.Condition.GetEffectValue(Monster.ConditionFactor.Tangle);
						}
						// Tangle adds a counter damage rate to the command; the value is limited
						// to int.MaxValue.
						oddAuraDamageRate = auraDamageRate > Int32.MaxValue ? Int32.MaxValue : (int)auraDamageRate;
						var command = Enqueue<GearBurstDamage>();
						// ギアバーストダメージ処理命令.
						command.GearBurstId = baseData.id;
						command.AttackerId = hunter.Id;
						command.Damage = damage;
						command.AuraDamageRate = oddAuraDamageRate;
						// Life is the shared monster life after this hit, with a floor of 0.
						command.Life = damage > MonsterCommon.Life ? 0 : MonsterCommon.Life - damage;
						command.Multiple = multiple;
						command.JoinerMask = joinerMask;
						command.IsAntiAura = isFirst;
						// Consumption is worked out from the same formula inputs as the damage.
						command.Consumption = Judgment.CalcConsumption(hunter, monster, baseData.damageExp,
							baseData.param1, baseData.param2, baseData.param3, baseData.param4);

						if (kind != GearBurstDamageKind.MonsterBurst) {
							// The anti-combo rule matches JudgeHunterAttack, and monster bursts
							// are exempt.
							command.IsAntiCombo = monster.Condition.Check(Monster.ConditionFactor.AuraInfinity) ||
								 (monster.Condition.Check(Monster.ConditionFactor.AuraAntiCombo)
								 && Judgment.ChainComboCount < monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraAntiCombo));
						} else {
							command.IsAntiCombo = false;
						}
						command.Execute(this);
						SysDebug.Log(string.Format("Combine GearBurst : Multi {0} , damage {1}", multiple, damage));
					}
				}
			}

			return isDamaged;
		}

		/// <summary>
		/// ギアバースト影響処理.
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="baseData"></param>
		/// <param name="isDamaged"></param>
		private void JudgeGearBurstAffect(Hunter hunter, Simulation.SimJsonGearBurstBaseData baseData, bool isDamaged) {
			// ギアバースト状態異常処理.
			if (baseData.affect1.affectId != 0 || baseData.affect2.affectId != 0 ||
				baseData.affect3.affectId != 0 || baseData.affect4.affectId != 0 ||
				baseData.affect5.affectId != 0) {
				if (isDamaged || baseData.condFlag1 > 0 || baseData.condFlag2 > 0 ||
					baseData.condFlag3 > 0 || baseData.condFlag4 > 0 || baseData.condFlag5 > 0) {
					var command = Enqueue<GearBurstAffect>();
					command.GearBurstId = baseData.id;
					command.AttackerId = hunter.Id;
					command.Roulette = UnityEngine.Random.Range(1, 10000);
					command.IsDamaged = isDamaged;
					command.Execute(this);
				}
			}
		}

		/// <summary>
		/// ギアバースト用のタスク一式を構築します.
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="baseData"></param>
		/// <param name="damageNum"></param>
		/// <param name="damageRate"></param>
		/// <param name="multiple"></param>
		/// <param name="joinerMask"></param>
		/// <param name="kind"></param>
		/// <returns></returns>
		private IEnumerator BuildGearBurstTask(Hunter hunter, Simulation.SimJsonGearBurstBaseData baseData
			, long damageNum, int damageRate, int multiple, uint joinerMask
			, GearBurstDamageKind kind = GearBurstDamageKind.GearBurst) {

			// 最初のダメージ
			long damage;
			// The first hit lands at once, and its result decides whether the burst's effect is
			// tried.
			bool isDamaged = JudgeGearBurstDamage(hunter, baseData	, damageRate, multiple, joinerMask, kind, out damage);
			JudgeGearBurstAffect(hunter, baseData, isDamaged);

			// 2回目以降のダメージ
			if (damageNum > 1) {
				// The remaining hits are spread evenly over damageTime: 4 over 5 hits gives a gap
				// of 1 between hits.
				var interval = baseData.damageTime / (damageNum - 1);
				var damageId = 1;
				// Stops early as soon as a hit reports no positive damage, such as a miss, a
				// failed formula or a cancel.
				while (damage > 0 &&  damageId < damageNum) {
					// Waits in scaled game time.
					float waitTime = Time.time + interval;
					while (Time.time < waitTime) { yield return null; }
					JudgeGearBurstDamage(hunter, baseData, damageRate, multiple, joinerMask, kind, out damage);
					damageId++;
				}
			}
		}

		/// <summary>
		/// 魔力依存の挙動を構築します.
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="monster"></param>
		/// <param name="baseData"></param>
		/// <param name="damageNum"></param>
		/// <param name="damageRate"></param>
		/// <param name="kind"></param>
		/// <returns></returns>
		private IEnumerator BuildMagicTask(Hunter hunter, Monster monster, Simulation.SimJsonGearBurstBaseData baseData
			, long damageNum, int damageRate
			, GearBurstDamageKind kind = GearBurstDamageKind.GearBurst) {

			// 最初のダメージ
			long damage;
			// Magic runs the burst with multiple 1 and no joiners.
			bool isDamaged = JudgeGearBurstDamage(hunter, baseData, damageRate, 1, 0, kind, out damage);
			JudgeGearBurstAffect(hunter, baseData, isDamaged);

			// Abilities 132 and 133 fire after each hit with the hit number, starting at 1.
			hunter.Ability.AffectAny(this, hunter, monster, 132, 1);
			hunter.Ability.AffectAny(this, hunter, monster, 133, 1);

			// 2回目以降のダメージ
			if (damageNum > 1) {
				var interval = baseData.damageTime / (damageNum - 1);
				var damageId = 1;
				// Unlike gear bursts, every interval is waited out; only the damage stops once a
				// hit reports none, while the ability triggers go on.
				while (damageId < damageNum) {
					float waitTime = Time.time + interval;
					while (Time.time < waitTime) { yield return null; }
					if (damage > 0) {
						JudgeGearBurstDamage(hunter, baseData, damageRate, 1, 0, kind, out damage);
					}
					damageId++;
					hunter.Ability.AffectAny(this, hunter, monster, 132, damageId);
					hunter.Ability.AffectAny(this, hunter, monster, 133, damageId);
				}
			}
		}

		/// <summary>
		/// ハンター受動ダメージ軽減スキルに対する補正値取得
		/// </summary>
		/// <param name="hunter">ハンター</param>
		/// <param name="monster">モンスター</param>
		/// <param name="val">値</param>
		/// <returns>補正値</returns>
		private int FilterHunterDmgReduAbility(Hunter hunter, Monster monster, int val) {
			
			// Begins from the incoming rate and adds each applicable ability's bonus, each
			// computed from the original rate.
			var addPower = val + hunter.Ability.Affect(this, hunter, monster, 35, 2, val);

			addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 106, val);
			addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 205, val);
			addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 55, val);

			// Each condition on the hunter can add its own reduction bonus.
			if (hunter.Condition.Check(Hunter.ConditionFactor.Poison)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 109, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Blind)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 110, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Weak)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 111, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Fear)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 112, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Stun)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 113, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Flames)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 114, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Freeze)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 115, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Bind)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 116, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Petrify)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 117, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Confusion)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 118, val);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Shock)) {
				addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 119, val);
			}
			addPower = addPower + hunter.Ability.Affect(this, hunter, monster, 35, 228, val);

			// The caller caps the result at 100.
			return addPower;
		}

		/// <summary>
		/// ハンター追加スキルによる補正を確認.
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="monster"></param>
		/// <param name="lval"></param>
		/// <param name="isSpAttack"></param>
		/// <param name="kind"></param>
		/// <returns></returns>
		private long FilterHunterExtraAbility(
			Hunter hunter,
			Monster monster,
			long lval,
			bool isSpAttack = false,
			GearBurstDamageKind kind = GearBurstDamageKind.None) {

			// 武器パッシブ以外の効果を影響
			var addPower = hunter.Ability.Affect(this, hunter, monster, 1, 1, lval);
			// Each boost is paired with a reduction from the same source, and the sum is a
			// percentage change.
			addPower += hunter.Ability.Affect(this, hunter, monster, 1, 39, lval);
			addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 39, lval);

			addPower += hunter.Ability.Affect(this, hunter, monster, 1, 106, lval);
			addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 106, lval);
			addPower += hunter.Ability.Affect(this, hunter, monster, 1, 205, lval);
			addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 205, lval);

			addPower += hunter.Ability.Affect(this, hunter, monster, 1, 41, lval);
			addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 41, lval);
            addPower += hunter.Ability.Affect(this, hunter, monster, 1, 107, lval);
            addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 107, lval);

            addPower += hunter.Ability.Affect(this, hunter, monster, 1, 178, lval);
            addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 178, lval);
            addPower += hunter.Ability.Affect(this, hunter, monster, 1, 207, lval);
            addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 207, lval);
            // The kind-specific pairs are chosen by special attack first, then plain attacks with
            // kind None, then the burst kind; Potion and MonsterBurst have no pair of their own.
            if (isSpAttack) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 180, lval);
				addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 180, lval);
                addPower += hunter.Ability.Affect(this, hunter, monster, 1, 209, lval);
                addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 209, lval);
            } else if (kind == GearBurstDamageKind.None) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 179, lval);
				addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 179, lval);
                addPower += hunter.Ability.Affect(this, hunter, monster, 1, 208, lval);
                addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 208, lval);
            }
            else {
				switch (kind) {
				case GearBurstDamageKind.RuneDrive:
					addPower += hunter.Ability.Affect(this, hunter, monster, 1, 182, lval);
					addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 182, lval);
					addPower += hunter.Ability.Affect(this, hunter, monster, 1, 211, lval);
					addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 211, lval);
					break;
				case GearBurstDamageKind.GearBurst:
					addPower += hunter.Ability.Affect(this, hunter, monster, 1, 181, lval);
					addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 181, lval);
					addPower += hunter.Ability.Affect(this, hunter, monster, 1, 210, lval);
					addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 210, lval);
					break;
				case GearBurstDamageKind.Spell:
					addPower += hunter.Ability.Affect(this, hunter, monster, 1, 183, lval);
					addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 183, lval);
					addPower += hunter.Ability.Affect(this, hunter, monster, 1, 212, lval);
					addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 212, lval);
					break;
				case GearBurstDamageKind.Magic:

						addPower += hunter.Ability.Affect(this, hunter, monster, 1, 184, lval);
						addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 184, lval);
						addPower += hunter.Ability.Affect(this, hunter, monster, 1, 213, lval);
						addPower -= hunter.Ability.Affect(this, hunter, monster, 60, 213, lval);
						break;
				}
			}
			// Each condition on the hunter can add a bonus, with no matching reduction.
			if (hunter.Condition.Check(Hunter.ConditionFactor.Poison)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 109, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Blind)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 110, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Weak)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 111, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Fear)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 112, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Stun)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 113, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Flames)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 114, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Freeze)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 115, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Bind)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 116, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Petrify)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 117, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Confusion)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 118, lval);
			}
			if (hunter.Condition.Check(Hunter.ConditionFactor.Shock)) {
				addPower += hunter.Ability.Affect(this, hunter, monster, 1, 119, lval);
			}
			addPower += hunter.Ability.Affect(this, hunter, monster, 1, 229, lval);
			// The classis enchant bonus is added last.
			return FilterHunterExtraEnchant(hunter, monster, addPower);
		}

		/// <summary>
		/// ハンターの稀少エンチャントダメージ補正を確認.
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="monster"></param>
		/// <param name="lval"></param>
		/// <returns></returns>
		private long FilterHunterExtraEnchant(Hunter hunter, Monster monster, long lval) {
			// Adds the hunter's enchant bonus for the monster's classis 1 to 6; any other value
			// adds nothing.
			var addPower = lval;

			if (monster != null) {
				var baseData = monster.Status.Profile.baseData;
				if (baseData.classis == 1) {
					addPower = addPower + hunter.Enchant.GetEffectValue(Hunter.EnchantFactor.ExtraDamageForBirdBeast);
				}
				if (baseData.classis == 2) {
					addPower = addPower + hunter.Enchant.GetEffectValue(Hunter.EnchantFactor.ExtraDamageForInsect);
				}
				if (baseData.classis == 3) {
					addPower = addPower + hunter.Enchant.GetEffectValue(Hunter.EnchantFactor.ExtraDamageForAquatic);
				}
				if (baseData.classis == 4) {
					addPower = addPower + hunter.Enchant.GetEffectValue(Hunter.EnchantFactor.ExtraDamageForDivineBeast);
				}
				if (baseData.classis == 5) {
					addPower = addPower + hunter.Enchant.GetEffectValue(Hunter.EnchantFactor.ExtraDamageForDragon);
				}
				if (baseData.classis == 6) {
					addPower = addPower + hunter.Enchant.GetEffectValue(Hunter.EnchantFactor.ExtraDamageForGenesis);
				}
			}

			return addPower;
		}

		/// <summary>
		/// ハンター側の追加ダメージ/勢力値を反映する.
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="monster"></param>
		/// <param name="isSpAttack"></param>
		/// <param name="isCritical"></param>
		/// <param name="ldamage"></param>
		/// <param name="addStun"></param>
		/// <param name="heartNum"></param>
		private void DispatchHunterAbility(Hunter hunter, Monster monster, bool isSpAttack, bool isCritical, ref long ldamage, ref int addStun, ref int heartNum) {
			// Both stun and damage bonuses are percentages collected first and applied once at the
			// end.
			var supplyStun = hunter.Ability.Affect(this, hunter, monster, 2, 3, addStun);

			// The base percentage comes from FilterHunterExtraAbility, with special or normal
			// bonuses added; only normal attacks also scale hearts.
			var supplyDamage = (int)FilterHunterExtraAbility(hunter, monster, ldamage, isSpAttack);
			if (isSpAttack) {
				supplyDamage += (int)hunter.Ability.Affect(this, hunter, monster, 1, 64, ldamage);
				supplyDamage += (int)hunter.Ability.Affect(this, hunter, monster, 1, 231, ldamage);

			} else {
				supplyDamage += (int)hunter.Ability.Affect(this, hunter, monster, 1, 103, ldamage);
				supplyDamage += (int)hunter.Ability.Affect(this, hunter, monster, 1, 230, ldamage);
				heartNum += hunter.Ability.Affect(this, hunter, monster, 20, 103, heartNum);
			}
			supplyDamage += (int)hunter.Ability.Affect(this, hunter, monster, 1, 229, ldamage);
			// Critical hits get one more bonus.
			if (isCritical) {
				supplyDamage += (int)hunter.Ability.Affect(this, hunter, monster, 1, 120, ldamage);
			}

			// Each condition on the monster adds its own group of bonuses through the helper
			// below.
			if (monster.Condition.Check(Monster.ConditionFactor.Stun)) {
				DispatchHunterAbility(hunter, monster, 65,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			if (monster.Condition.Check(Monster.ConditionFactor.Weak)) {
				DispatchHunterAbility(hunter, monster, 68,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			if (monster.Condition.Check(Monster.ConditionFactor.Shock)) {
				DispatchHunterAbility(hunter, monster, 73,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			if (monster.Condition.Check(Monster.ConditionFactor.Sleep)) {
				DispatchHunterAbility(hunter, monster, 76,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			if (monster.Condition.Check(Monster.ConditionFactor.Flames) ||
				monster.Condition.Check(Monster.ConditionFactor.Burn)) {
				DispatchHunterAbility(hunter, monster, 79,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			if (monster.Condition.Check(Monster.ConditionFactor.Freeze) ||
				monster.Condition.Check(Monster.ConditionFactor.Frostbite)) {
				DispatchHunterAbility(hunter, monster, 82,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			if (monster.Condition.Check(Monster.ConditionFactor.Bind) ||
				monster.Condition.Check(Monster.ConditionFactor.Tangle)) {
				DispatchHunterAbility(hunter, monster, 85,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			if (monster.Condition.Check(Monster.ConditionFactor.Poison)) {
				DispatchHunterAbility(hunter, monster, 88,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			if (monster.Condition.Check(Monster.ConditionFactor.Blind)) {
				DispatchHunterAbility(hunter, monster, 93,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			if (monster.Condition.Check(Monster.ConditionFactor.Angry)) {
				DispatchHunterAbility(hunter, monster, 98,
					ldamage, addStun, isSpAttack, ref supplyDamage, ref supplyStun, ref heartNum);
			}
			// Applied as percentages with a floor of zero: a supplyDamage of 30 turns 1000 into
			// 1300.
			addStun = (addStun * Math.Max(0, 100 + supplyStun)) / 100;
			ldamage = (ldamage * Math.Max(0, 100 + supplyDamage)) / 100;

			// ダメージ率増減
			if (hunter.Condition.Check(Hunter.ConditionFactor.AuraDamageUp)) {
				// The hunter's damage aura then multiplies by its value as a percentage.
				ldamage = (ldamage * hunter.Condition.GetEffectValue(Hunter.ConditionFactor.AuraDamageUp)) / 100;
			}

		}

		/// <summary>
		/// ハンター追加状態異常ダメージ/勢力追加を反映する.
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="monster"></param>
		/// <param name="selfAbilityCondition"></param>
		/// <param name="ldamage"></param>
		/// <param name="addStun"></param>
		/// <param name="isSpAttack"></param>
		/// <param name="supplyDamage"></param>
		/// <param name="supplyStun"></param>
		/// <param name="heartNum"></param>
		private void DispatchHunterAbility(Hunter hunter, Monster monster, int selfAbilityCondition,
			long ldamage, int addStun, bool isSpAttack,
			ref int supplyDamage, ref int supplyStun, ref int heartNum) {

			// Each condition group has three ability ids: the base id for normal damage and
			// hearts, base plus 1 for special damage, base plus 2 for stun.
			supplyStun = supplyStun + hunter.Ability.Affect(this, hunter, monster, 2, selfAbilityCondition + 2, addStun);
			if (isSpAttack) {
				supplyDamage = supplyDamage + (int)hunter.Ability.Affect(this, hunter, monster, 1, selfAbilityCondition + 1, ldamage);
			} else {
				supplyDamage = supplyDamage + (int)hunter.Ability.Affect(this, hunter, monster, 1, selfAbilityCondition, ldamage);
				heartNum = heartNum + hunter.Ability.Affect(this, hunter, monster, 20, selfAbilityCondition, heartNum);
			}
		}

		/// <summary>
		/// モンスター受動武器パッシブ効果による攻撃力補正値取得.
		/// </summary>
		/// <param name="monster"></param>
		/// <param name="hunter"></param>
		/// <param name="ldamage"></param>
		private void DispatchMonsterPassiveAbility(Monster monster, Hunter hunter, ref long ldamage) {
			// Runs the monster's passives matching the hunter's weapon id, weapon attribute and
			// weapon classis one after another; values without a match leave the damage as it is.
			var hunterStatus = hunter.Status;

			var hunterWeaponId = hunterStatus.Profile.option.weaponId;
			switch (hunterWeaponId) {
				case 111:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 3, ldamage);
					break;
				case 112:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 4, ldamage);
					break;
				case 113:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 5, ldamage);
					break;
				case 114:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 6, ldamage);
					break;
				case 115:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 7, ldamage);
					break;
				case 116:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 8, ldamage);
					break;
				case 117:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 10, ldamage);
					break;
			}
			var hunterAttribute = hunterStatus.Profile.weaponAttribute;
			switch (hunterAttribute) {
				case 1:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 17, ldamage);
					break;
				case 2:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 18, ldamage);
					break;
				case 3:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 19, ldamage);
					break;
				case 4:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 20, ldamage);
					break;
				case 5:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 21, ldamage);
					break;
			}
			// The classis check needs weapon base data.
			if (hunterStatus.Profile.weaponBaseData != null) {
				var hunterClassis = hunterStatus.Profile.weaponBaseData.classis;
				switch (hunterClassis) {
				case 1:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 12, ldamage);
					break;
				case 2:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 13, ldamage);
					break;
				case 3:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 14, ldamage);
					break;
				case 4:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 15, ldamage);
					break;
				case 5:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 16, ldamage);
					break;
				case 6:
					ldamage = monster.PassiveAbility.Affect(this, hunter, monster, 40, ldamage);
					break;
				}
			}
		}

		/// <summary>
		/// モンスターオーラによる攻撃力補正値取得.
		/// </summary>
		/// <param name="monster"></param>
		/// <param name="hunter"></param>
		/// <param name="ldamage"></param>
		private bool DispatchMonsterAura(Monster monster, Hunter hunter, ref long ldamage) {
			// Returns true when a hunter ability cut an aura. If both auras are present, the
			// barrier's result replaces the damage aura's.
			var isAura = false;
			// オーラダメージ
			if (monster.Condition.Check(Monster.ConditionFactor.AuraDamage)) {
				// The damage aura queues reflected damage to the attacker.
				var command = Enqueue<HunterExtraDamage>();
				command.AffecterId = monster.Id;
				command.TargetId = hunter.Id;
				command.DamageType = DamageType.Normal;
				var auraDamageRate = (int)monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraDamage);
				// The cut is on a scale of 1000: a rate of 20 with a cut of 500 leaves 10, so a
				// hit of 5000 reflects 500, and the reflection is clamped to between 0 and the
				// hunter cap.
				var cutRate = hunter.Ability.Affect(this, hunter, monster, 12, 35, auraDamageRate);
				cutRate = Mathf.Min(cutRate, 1000);
				isAura = ! (cutRate == 0);
				auraDamageRate = auraDamageRate * (1000 - cutRate) / 1000;
				var dcalc = (ldamage * auraDamageRate) / 100;
                var dcalcmax = Judgment.NowHunterDamageCap();
                var damage = dcalc < 0 ? 0 : dcalc > dcalcmax ? dcalcmax : dcalc;
				command.Damage = damage;
				command.Life = damage > hunter.Status.Life ? 0 : hunter.Status.Life - damage;
				command.Execute(this);
			}
			// オーラバリア
			if (monster.Condition.Check(Monster.ConditionFactor.AuraBarrier)) {
				var auraBarrierRate = (int)monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraBarrier);
				var cutRate = hunter.Ability.Affect(this, hunter, monster, 12, 34, auraBarrierRate);
				cutRate = Mathf.Min(cutRate, 1000);
				isAura = ! (cutRate == 0);
				auraBarrierRate = auraBarrierRate * (1000 - cutRate) / 1000;
				// The barrier lowers the hit by its remaining rate as a percentage.
				ldamage = ldamage * (100 - auraBarrierRate) / 100;
			}
			return isAura;
		}

		/// <summary>
		/// モンスターオーラによる限界値を補正する
		/// </summary>
		/// <param name="monster"></param>
		/// <param name="hunter"></param>
		/// <param name="damage"></param>
		/// <param name="hitNum"></param>
		/// <returns></returns>
		private long DispatchMonsterLimitAura(Monster monster, Hunter hunter, long damage, int hitNum) {
			// シールドオーラ.
			if (monster.Condition.Check(Monster.ConditionFactor.AuraUnderLimit)) {
				// The shield aura caps each hit. When damage per hit goes over the limit, the
				// total is reduced to the limit scaled by the hunter's ability rate and then
				// multiplied by the hit count: limit 1000 at rate 100 with 5000 over 2 hits gives
				// 2000.
				var limit = monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraUnderLimit);
				if (damage / hitNum > limit) {
					var rate = hunter.Ability.Affect(this, hunter, monster, 88, 130, limit);
					damage = new long[] { damage, limit * rate / 100 }.Min();
					damage *= hitNum;
				}
			}
			// 釣り合いオーラ.
			if (monster.Condition.Check(Monster.ConditionFactor.AuraOverLimit)) {
				// The over-limit aura cancels the whole attack when one hit falls short of the
				// limit lowered by resistance.
				var limit = monster.Condition.GetEffectValue(Monster.ConditionFactor.AuraOverLimit);
				var resist = hunter.Ability.Affect(this, hunter, monster, 89, 131, limit);
				limit = limit * Math.Max(0, 100 - resist) / 100;
				if (damage / hitNum < limit) {
					damage = 0;
				}
			}
			return damage;
		}

		/// <summary>
		/// コマンドキューを送信します。
		/// </summary>
		private void DispatchCommandQueue() {
			// Drains the whole queue every frame. Each command is applied once, guarded by
			// IsApplied, and in multiplayer its packet data goes into chunkBuff unless it is
			// marked dirty.
			CommandBase dqCommand = null;

			// 命令キューを適応する.
			while ((dqCommand = Dequeue()) != null) {
				var command = (dqCommand as IBattleCommand);
				if (command != null) {
					if (!dqCommand.IsApplied) {
						dqCommand.IsApplied = true;
						command.Apply(this);
					}

					// Dirtyフラグが立っている場合は送信しない.
					if (Negotiator.IsMultiPlay && !dqCommand.IsDirty) {
						var result = command.ExportPacketData(chunkBuff, chunkWriteSize);
						// A positive result is the number of bytes written; anything else means
						// the data did not fit, so the buffer is sent and the command is written
						// again at offset 0.
						if (result > 0) {
							chunkWriteSize += result;
						} else {
							SendChunkData(chunkWriteSize);
							// 失敗したコマンドから再実行.
							chunkWriteSize = command.ExportPacketData(chunkBuff, 0);
						}
					}
				}
			}

			// コマンドパケットの送出タイミング制御.
			var rules = BattleRules.Instance;
			// The buffer is also sent on a fixed period: with an interval of 2, two calls count up
			// and the third sends and resets, so sending happens every third frame.
			if(frameInterval < rules.sendCommandFrameInterval) {
				frameInterval++;
			}
			else {
				SendChunkData(chunkWriteSize);
				chunkWriteSize = 0;
				frameInterval = 0;
			}
		}

		/// <summary>
		/// チャンクデータを送信します。
		/// </summary>
		/// <param name="sendSize">送信サイズ</param>
		private void SendChunkData(int sendSize) {
			// Empty buffers are never sent.
			if (sendSize > 0) {
				SendBuff((int)CommandId.ChunkData, chunkBuff, sendSize);
			}
		}

		/// <summary>
		/// チャンクデータを受信します。
		/// </summary>
		/// <param name="chunkPtr">データ</param>
		/// <returns>受信サイズ</returns>
		private int ReceiveChunkData(IntPtr chunkPtr) {
			// ヘッダから処理.
			var headerSize = Marshal.SizeOf(typeof(DalreNor.DistributorDef.PacketHeader));
			// Reads the packet header at the pointer, then moves the pointer past it with 64-bit
			// or 32-bit arithmetic to match the platform pointer size.
			var header = (DalreNor.DistributorDef.PacketHeader)Marshal.PtrToStructure(
				chunkPtr, typeof(DalreNor.DistributorDef.PacketHeader));

			if (IntPtr.Size == 8) {
				chunkPtr = new IntPtr(chunkPtr.ToInt64() + headerSize);
			} else {
				chunkPtr = new IntPtr(chunkPtr.ToInt32() + headerSize);
			}

			// データ処理.
			if (Negotiator.SpClient.Distributor.onDataResponse != null) {
				// The distributor's handler gets the header and a pointer to the data.
				Negotiator.SpClient.Distributor.onDataResponse(ref header, ref chunkPtr);
			}
			// Returns the size of header and data so the bundle loop can step to the next packet.
			return headerSize + header.dataSize;
		}

		/// <summary>
		/// 内部更新処理.
		/// </summary>
		private void InnerUpdate() {
			// システムのアクティビティ実行前に呼び出す.
			if (IsPlaying && enableActivity) {
				// Activities run first, monsters before hunters, and only while playing and
				// enabled.
				foreach (var monster in MonsterList) {
					monster.ExecActivity(this);
				}
				foreach (var hunter in HunterList) {
					hunter.ExecActivity(this);
				}
			}

			// The stage UI is refreshed before the battlers change the shared values this frame.
			UpdateMonsterCommonStatus();
			// Every frame each battler checks alive, runs its state, updates and issues actions,
			// monsters first.
			foreach (var monster in MonsterList) {
				monster.CheckAlive(this);
				monster.ExecState(this);
				monster.Update(this);
				monster.IssueAction(this);
			}
			foreach (var hunter in HunterList) {
				hunter.CheckAlive(this);
				hunter.ExecState(this);
				hunter.Update(this);
				hunter.IssueAction(this);
			}

			// 命令キューを送信する.
			DispatchCommandQueue();

			// 連撃カウントの補間表示を行う.
			if (chainComboEffectTime > 0) {
				var deltaTime = Time.deltaTime;
				// The shown count moves a fraction deltaTime divided by the remaining time: from
				// 10 toward 20 with 0.5 seconds left and a step of 0.1, it moves 2 to reach 12.
				var lerp = deltaTime / chainComboEffectTime;
				chainComboTmpCount += (int)((Judgment.ChainComboCount - chainComboTmpCount) * lerp);
				// Once the shown value reaches or passes the real count, the real count and gear
				// level are shown and the animation stops.
				if (chainComboTmpCount < Judgment.ChainComboCount) {
					int count = RpgComboTable.GetGearCount(chainComboTmpCount);
					RpgUIManager.comboCtrl.SetCombo(chainComboTmpCount, count);
					chainComboEffectTime -= deltaTime;
				} else {
					RpgUIManager.comboCtrl.SetCombo(Judgment.ChainComboCount, Judgment.ChainComboGearCount);
					chainComboEffectTime = 0;
				}
			}
		}

		/// <summary>
		/// コンティニューを反映します。
		/// </summary>
		private void ApplyContinue() {
			// モンスターの処理.
			foreach (Monster monster in MonsterList) {
				// Living, non-invincible monsters are freed from these conditions and knocked into
				// the down state.
				if (monster.Status.IsAlive && !monster.IsInvincible) {
					monster.Condition.Deactivate(Monster.ConditionFactor.Struggle);
					monster.Condition.Deactivate(Monster.ConditionFactor.StruggleOut);
					monster.Condition.Deactivate(Monster.ConditionFactor.Stun);
					monster.Condition.Deactivate(Monster.ConditionFactor.Sleep);
					monster.Condition.Deactivate(Monster.ConditionFactor.Flames);
					monster.Condition.Deactivate(Monster.ConditionFactor.Freeze);
					monster.Condition.Deactivate(Monster.ConditionFactor.Bind);
					monster.Condition.Deactivate(Monster.ConditionFactor.Shock);
					monster.SetState(this, "OnDown");
				}
			}

			// ハンターの処理.
			foreach (Hunter hunter in HunterList) {
				// Rebirth is queued for each hunter this client controls; DispatchCommandQueue
				// applies and sends it.
				if (hunter.Status.IsResponsible) {
					var command = Enqueue<HunterRebirth>();
					command.Id = hunter.Id;
				}
			}

			if (Judgment.BattleData.isLimitedContinue) {
				// With limited continues, the remaining count is shown, or a message that no more
				// are possible.
				var remainCount = Judgment.BattleData.continuableNum - Negotiator.ContinueId;
				var remainCountText = remainCount > 0 ?
					SysTextData.GetText("battle_msg_remain_continue_count", remainCount.ToString()) :
					SysTextData.GetText("battle_msg_disable_continue");
				Effector.EntryNoticeMessage(remainCountText);
			}

			SysAudioPlayer.PlaySE("se_hp_recover02");
		}

		/// <summary>
		/// ハンターのアクティビティを適応します.
		/// </summary>
		/// <param name="hunter"></param>
		/// <param name="type"></param>
		private void SetupHunterActivity(Hunter hunter, ActivityType type) {
			// The base activity follows the activity type, and a confusion activity is always
			// added, the older one when confusionActivityLv is 0.
			var rules = BattleRules.Instance;

			switch (type) {
			case ActivityType.Player:
				hunter.AddComponent(new HunterActivity());
				break;
			case ActivityType.AI:
				hunter.AddComponent(new NPCHunterActivity());
				break;
			}
            switch (rules.confusionActivityLv){
                case 0:
                    hunter.AddComponent(new ConfusionActivityOld());
                    break;
                default:
                    hunter.AddComponent(new ConfusionActivity());
                    break;
            }
        }

		/// <summary>
		/// モンスターのアクティビティを適応します.
		/// </summary>
		/// <param name="monster"></param>
		private void SetupMonsterActivity(Monster monster) {
			monster.AddComponent(new MonsterActivity());
		}

		/// <summary>
		/// モンスターセットを登録します.
		/// </summary>
		/// <param name="monsterSet"></param>
		/// <returns></returns>
		private long EntryMonsterSet(Simulation.SimJsonBattleMonsterSet monsterSet) {
			// Registers each monster of the set and returns the sum of their hp, which
			// BuildSequence passes to MonsterCommon as the stage's total life.
			long life = 0;
			var baseData = Simulation.SimParamManager.jsonGameBaseData;
			// Without game base data nothing is registered and 0 is returned.
			if (baseData != null) {
				for (int i = 0, max = monsterSet.monster.Length; i < max; ++i) {
					var monsterData = monsterSet.monster[i];
					// Each monster's data is validated before its profile is built.
					Rpg.Battle.Data.MonsterData.Instance.Validate(monsterData);
					var profile = new MonsterProfile();
					profile.posId = i;
					profile.monsterData = monsterData; // 詳細データ.
					profile.baseData = Simulation.SimBaseDataUtil.GetMonsterBaseData(monsterData.monsterId); // モンスター基礎データ.
					profile.effectTrigger = MonsterBaseData.Instance.GetEffectTrigger(monsterData.monsterId); // 武器エフェクト.
					// Missing effect triggers only produce a warning.
					if (profile.effectTrigger != null) {
						profile.effectTrigger.UseDictionary(true);
					} else {
						SysDebug.LogWarning(string.Format("Monster ID {0} : effect trigger is null", monsterData.monsterId));
					}
					profile.orderAttackData = new OrderAttackData(
						monsterData.actionParams, monsterData.actionJudges, monsterData.actionOrders); // 攻撃順序制御データ(テーブルベース)

					// Monster i gets id maxHunterCount + i and is spread across the monster count
					// of the set.
					EntryMonster(maxHunterCount + i, monsterSet.monster.Length, profile);

					life += profile.monsterData.hp;
				}
			}
			return life;
		}

		/// <summary>
		/// ギアバーストのアイコンを設定.
		/// </summary>
		private void SetupGearBurstIcons() {
			// Needs MyOwnHunter; it runs after all hunters are built.
			var buttons = RpgUIManager.btlButton;
			if (buttons != null) {
				var hunter = MyOwnHunter.Status;
				foreach (GearType gearType in Enum.GetValues(typeof(GearType))) {
					var baseData = hunter.Profile.GetGearBaseData(gearType);
					if (baseData != null) {
						buttons.SetupGBIcon(gearType, baseData.id, baseData.rarity);
					}
				}
				buttons.SetupWeaponIcon(hunter.Profile.option.weaponId);
			}
		}

		/// <summary>
		/// モンスターバーストのアイコンを設定.
		/// </summary>
		private void SetupMonsterBurstIcon() {
			// Shows the monster burst icon only when the own hunter has monster burst data, using
			// the first moncore's monster.
			var buttons = RpgUIManager.btlButton;
			if (buttons != null) {
				var hunter = MyOwnHunter.Status;
				if (hunter.Profile.monsterBurstBaseData.Count > 0) {
					buttons.SetupMBIcon(hunter.Profile.moncoreList[0].monsterId);
				}
			}
		}

		/// <summary>
		/// コマンドの受信ハンドラを登録する.
		/// </summary>
		private void SetupCommandReceiver(Type enumType, string nameSpace = "") {
			// Finds the public generic Enqueue by name, so each handler can create a command of
			// the type named by the packet id.
			var miGenericEnqueue = typeof(BattleMaster).GetMethod("Enqueue");
			if (miGenericEnqueue != null) {
				
				foreach (int id in Enum.GetValues(enumType)) {
					// ChunkData carries several packets back to back and is split here instead of
					// being mapped to a class.
					if (id == (int)CommandId.ChunkData) {
						// バンドルパケットの登録.
						Negotiator.SpClient.SetDataResponse(id, (int dataSize, ref IntPtr dataPtr) => {
							var rcvSize = 0;
							var headerSize = Marshal.SizeOf(typeof(DalreNor.DistributorDef.PacketHeader));
							// Reads packets while a whole header is left. A header whose size is
							// negative or larger than the remaining bytes ends the loop, so a
							// partial packet is not read.
							while (dataSize - rcvSize >= headerSize) {
								var packetPtr = (IntPtr.Size == 8) ? 
									new IntPtr(dataPtr.ToInt64() + rcvSize) :
									new IntPtr(dataPtr.ToInt32() + rcvSize);
								var header = (DalreNor.DistributorDef.PacketHeader)Marshal.PtrToStructure(
									packetPtr, typeof(DalreNor.DistributorDef.PacketHeader));
								if (header.dataSize < 0 || header.dataSize > dataSize - rcvSize - headerSize) {
									break;
								}
								// Each packet is handed on and the offset moves past it.
								rcvSize += ReceiveChunkData(packetPtr);
							}
						}, false);
					} else {
						// 個別パケットの登録
						var typeName = Enum.GetName(enumType, id);
						// Type.GetType with a namespace-qualified name finds types in the calling
						// assembly or core library: MonsterDamage becomes
						// Rpg.Battle.Command.MonsterDamage, and without a match no handler is set.
						var type = Type.GetType(string.Format("{0}.{1}", nameSpace, typeName));
						if (type != null) {
							var genericInfo = miGenericEnqueue.MakeGenericMethod(type);
							if (genericInfo != null) {
								// For each packet a fresh command is enqueued and decodes itself
								// from the data, then goes through DispatchCommandQueue like a
								// local command.
								Negotiator.SpClient.SetDataResponse(id, (int dataSize, ref IntPtr dataPtr) => {
									var command = (genericInfo.Invoke(this, null) as IBattleCommand);
									if (command != null) {
										command.OnReceive(this, dataSize, ref dataPtr);
									}
								}, false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 同期的タスクを処理します
		/// </summary>
		/// <returns></returns>
		private bool ProgressSyncTask() {
			// Steps every task once per call, so creations run in parallel. Returns true while any
			// task is unfinished, and clears the list once all are done.
			var isDone = true;
			foreach (var task in syncTaskList) {
				if (task.MoveNext()) {
					isDone = false;
				}
			}
			if (isDone) {
				syncTaskList.Clear();
			}
			return !isDone;
		}

		/// <summary>
		/// タスクを順番に処理します
		/// </summary>
		/// <returns></returns>
		private bool ProgressOrderTask() {
			// Runs only the first task until it ends, then moves to the next, so the result
			// requests are sent one after another.
			if (syncTaskList.Count > 0) {
				if (!syncTaskList[0].MoveNext()) {
					syncTaskList.RemoveAt(0);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// ホスト解除要求時の処理.
		/// </summary>
		private void OnDismissHost() {
			// Gives up deciding monster outcomes; another client takes over.
			MonsterCommon.SetResponsibility(false);
			SysDebug.Log("Dismiss Host!");
		}

		private void EntryNegotiatorHandler() {
			// The same four handlers are added and removed under the same multiplayer check, so
			// every add has a matching removal.
			if(Negotiator.IsMultiPlay) {
				Negotiator.onDismissHost += OnDismissHost;
				Negotiator.onTransferHost += OnTransferHost;
				Negotiator.onTransferResponsibility += OnTransferResponsibility;
				Negotiator.onError += OnAbortConnection;
			}
		}

		private void ReleaseNegotiatorHandler() {
			if (Negotiator.IsMultiPlay) {
				Negotiator.onDismissHost -= OnDismissHost;
				Negotiator.onTransferHost -= OnTransferHost;
				Negotiator.onTransferResponsibility -= OnTransferResponsibility;
				Negotiator.onError -= OnAbortConnection;
			}
		}

		/// <summary>
		/// ホスト切り替え時の処理.
		/// </summary>
		private void OnTransferHost(uint prevHost, uint newHost) {
			// The new host takes over monster decisions and, while playing, gives each monster it
			// now controls an activity and starts the control action at once.
			if (Negotiator.UserSPID == newHost) {
				MonsterCommon.SetResponsibility(true);
				SysDebug.Log(string.Format("New Host! {0:X8} < {1:X8}",newHost, prevHost));
				if (IsPlaying) {
					foreach (var monster in MonsterList) {
						if (monster.Status.IsResponsible) {
							SetupMonsterActivity(monster);
							monster.SetActivity(this, "ControlAction");
						}
					}
				}
			}
		}

		/// <summary>
		/// 制御権移譲時の処理
		/// </summary>
		private void OnTransferResponsibility(uint leaveUser, uint transUser) {
			// Hunters of the user who left move to the receiving user and become AI; a notice
			// appears if one was a player, and the receiving client starts controlling it straight
			// away.
			foreach (var hunter in HunterList) {
				var profile = hunter.Status.Profile;
				if (profile.userSpid == leaveUser) {
					var beforeIsPlayer = hunter.Status.IsPlayer;
					profile.userSpid = transUser;
					profile.isResponsible = (transUser == Negotiator.UserSPID);
					profile.type = ActivityType.AI;
					if (IsPlaying) {
						if (beforeIsPlayer) {
							var text = SysTextData.GetText("battle_msg_switch_to_ai", profile.userName);
							Effector.EntryNoticeMessage(text);
						}
						if (profile.isResponsible) {
							SetupHunterActivity(hunter, ActivityType.AI);
							hunter.SetActivity(this, "ControlAction");
						}
					}
				}
			}
		}

		/// <summary>
		/// マルチプレイ時に通信が切断された場合の処理.
		/// </summary>
		private void OnAbortConnection(int errCode, int resCode) {
			// Replaces the main sequence, so the next Progress drops BuildSequence wherever it was
			// and runs the abort steps; running sequences are disposed first.
			IsAbort = true;
			Negotiator.Disconnect();

			if(continueSeq != null) {
				continueSeq.Dispose();
				continueSeq = null;
			}

			if(rebirthSeq != null) {
				rebirthSeq.Dispose();
				rebirthSeq = null;
			}
			mainSeq =
				BuildAbortSequence();
		}

		/// <summary>
		/// モンスターの共通情報を更新します.
		/// </summary>
		private void UpdateMonsterCommonStatus() {
			// Copies the shared monster values into the stage UI every frame.
			var stageInfo = RpgUIManager.stageInfo;
			stageInfo.MaxLife = MonsterCommon.MaxLife;
			stageInfo.LifeValue = MonsterCommon.Life;
			stageInfo.MaxGaugeCount = MonsterCommon.GetLifeGaugeCount();
			// The life rate is scaled by 0.01 for the gauge.
			stageInfo.Life = MonsterCommon.GetLifeRateFloat() * 0.01f;
			// Stun is shown as a fraction of the gauge maximum, and as 0 when the maximum is 0.
			stageInfo.Stun = BattleRules.Instance.stunGaugeMax != 0 ?
				(float)MonsterCommon.StunRate / (float)BattleRules.Instance.stunGaugeMax : 0f;
			// Buff icons are rebuilt from the leader alone: an icon for each non-zero buff, shown
			// as raised when positive and lowered when negative.
			if (LeaderMonster != null) {
				stageInfo.BeginUpdateStatusIcons();

				var busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.Power);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.Power, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.Speed);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.Speed, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.Defence);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.Defence, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.Critical);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.Critical, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.PoisonTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.PoisonTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.BlindTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.BlindTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.WeakTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.WeakTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.AngryTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.AngryTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.ShrinkTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.ShrinkTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.StruggleTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.StruggleTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.StunTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.StunTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.SleepTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.SleepTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.FlamesTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.FlamesTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.FreezeTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.FreezeTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.BindTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.BindTolerance, busValue > 0);
				}

				busValue = LeaderMonster.BuffStatus.GetStatus(Monster.BuffStatusFactor.ShockTolerance);
				if (busValue != 0) {
					stageInfo.AddStatusIcon(BattleStageInfoView.Status.ShockTolerance, busValue > 0);
				}

				stageInfo.EndUpdateStatusIcons();
			}
		}

		private void HidePotato() {
			// Sets ignoreLoading once, only while tips are still shown.
			if (ShowTips && !Simulation.SimLoading.ignoreLoading) {
				Simulation.SimLoading.ignoreLoading = true;
			}
		}

		/// <summary>
		/// チップスを閉じます.
		/// </summary>
		private void HideTips() {
			// Runs only once, while ShowTips is still true.
			if (ShowTips) {
				Simulation.SimLoading.Hide();
				Simulation.SimLoading.HideTips();
				ShowTips = false;
			}
		}

		/// <summary>
		/// 指定したキーが同期するまで待ちます.
		/// </summary>
		/// <param name="keyCode"></param>
		/// <param name="value"></param>
		/// <param name="delayAlertTime"></param>
		/// <returns></returns>
		private IEnumerator WaitForSync(int keyCode, float value, float delayAlertTime = 3f) {
			var waitTime = 0f;
			// Wraps the negotiator's wait; the indicator appears only when waiting lasts longer
			// than delayAlertTime seconds.
			var iter = Negotiator.WaitForSync(keyCode, value, 5f);
			while (iter.MoveNext()) {
				if(indicator == null) {
					waitTime += Time.deltaTime;
					if (waitTime > delayAlertTime) {
						var prefab = BattleResources.GetPrefab(BattleResources.CommonModelPath("WaitForSync"));
						if (prefab != null) {
							indicator = SysUIPanelManager.Instantiate2d(
								SysUIPanelId.System, SysUIAnchorType.BottomLeft, prefab);

						}
					}
				}
				yield return null;
			}
			// The indicator is removed as soon as the wait ends.
			if (indicator != null) {
				UnityEngine.Object.Destroy(indicator);
				indicator = null;
			}
		}

		/// <summary>
		/// 結果を送信するシーケンスです.
		/// </summary>
		/// <param name="result"></param>
		/// <returns></returns>
		private IEnumerator SendResult(BattleResult result) {
			// The requests are queued in syncTaskList in order: achievement, then the solo or
			// multi result, then the GvG detail when required.
			syncTaskList.Add(SendAchievement());
			var isWin = (result == BattleResult.Win);
			if (Negotiator.IsMultiPlay) {
				syncTaskList.Add(SendMultiResult(isWin));
			} else {
				syncTaskList.Add(SendSoloResult(isWin, IsAbort));
			}

			// GvG戦の記録用.
			if(Judgment.IsGvG || Judgment.IsFeat) {
				syncTaskList.Add(SendGvGDetail());
			}

			var prefab = BattleResources.GetPrefab(BattleResources.CommonModelPath("WaitForResponse"));
			if (prefab != null) {
				// Replaces any earlier indicator with the response indicator.
				if (indicator != null) { UnityEngine.Object.Destroy(indicator); }
				indicator = SysUIPanelManager.Instantiate2d(
					SysUIPanelId.System, SysUIAnchorType.BottomLeft, prefab);
			}

			// (指示の)応答が帰ってくるまで待つ.
			while (ProgressOrderTask()) { yield return null; }

			// メトリクス送信.
			SendMetrics();

			// Metrics go out after all requests have finished.
			if (indicator != null) {
				UnityEngine.Object.Destroy(indicator);
				indicator = null;
			}
		}

		/// <summary>
		/// GvG戦の記録を送信します.
		/// </summary>
		/// <returns></returns>
		private IEnumerator SendGvGDetail() {
			// Not an iterator: the totals are taken when SendResult first runs, while the
			// per-hunter fields are read each time the request factory runs.
			long dmgSum = 0;
			long healSum = 0;
			int stunSum = 0;
			int guardSum = 0;
			int justGuardSum = 0;
			int gbSum = 0;
			int combineGbSum = 0;
			int counterSum = 0;
			// Totals across all hunters in HunterList order.
			foreach (var hunter in HunterList) {
				var hunterStatus = hunter.Status;
				dmgSum += hunterStatus.TotalDamage;
				healSum += hunterStatus.TotalRecover;
				stunSum += hunterStatus.TotalStun;
				guardSum += hunterStatus.GuardSuccessNum;
				justGuardSum += hunterStatus.JustGuardSuccessNum;
				gbSum += hunterStatus.ApplyGearBurstDamageNum;
				combineGbSum += hunterStatus.ApplyCombineGearBurstDamageNum;
				counterSum += hunterStatus.CounterSuccessNum;
			}
			// On each retry the request is built again, so the per-hunter values are the current
			// ones.
			return SendRequest(() => {
				var battleContext = BattleContext.Instance;

				var request = new SimSeqHttpRequestGvGBattleDetail()
				{
					dmgSum			= dmgSum,
					healSum			= healSum,
					stunSum			= stunSum,
					guardSum		= guardSum,
					justGuardSum	= justGuardSum,
					gbSum			= gbSum,
					combineGbSum	= combineGbSum,
					counterSum		= counterSum,
					affectCondSum	= MonsterCommon.AffectConditionNum,
					affectStunSum	= MonsterCommon.AffectStunNum,
					comboMax		= battleContext.MaxChainComboCount,
					reachWave		= battleContext.ArrivalWave,
					defeatMonsterSum= battleContext.KillMonster,
					roundResult		= string.Join(",", battleContext.GetResults().Select(p => p.ToString()).ToArray()),
					monsterAttribute = string.Join(",", monsterAttributeList.Select(p => p.ToString()).ToArray()),
					monsterClassis = string.Join(",", monsterClassisList.Select(p => p.ToString()).ToArray()),
				};
				request.usePostMethod = true;

				// The numbered fields follow HunterList order, up to four hunters.
				if(HunterList.Length > 0) {
					var hunterStatus = HunterList[0].Status;
					request.type1 = hunterStatus.Profile.option.weaponId;
					request.attackSum1 = hunterStatus.NormalDamageNum;
					request.attackSpSum1 = hunterStatus.SpecialDamageNum;
					request.dmgMax1 = hunterStatus.MaxApplyDamage;
					request.dmgGbMax1 = hunterStatus.MaxApplyGearBurstDamage;
					request.dmgSum1 = hunterStatus.TotalDamage;
					request.healSum1 = hunterStatus.TotalRecover;
					request.stunSum1 = hunterStatus.TotalStun;
					request.guardSum1 = hunterStatus.GuardSuccessNum;
					request.justGuardSum1 = hunterStatus.JustGuardSuccessNum;
					request.gbSum1 = hunterStatus.ApplyGearBurstDamageNum;
					request.combineGbSum1 = hunterStatus.ApplyCombineGearBurstDamageNum;
					request.counterSum1 = hunterStatus.CounterSuccessNum;
					request.justCounterSum1 = hunterStatus.JustCounterSuccessNum;
					request.powerAttackSum1 = hunterStatus.PowerAttackNum;
					request.bulkAttackSum1 = hunterStatus.BulkAttackNum;
					request.bulkAttackTapMax1 = hunterStatus.BulkAttackTapMax;
					request.bulkAttackTapSum1 = hunterStatus.BulkAttackTapNum;
					request.magicAttackSum1 = hunterStatus.MagicAttackNum;
                    request.potionSum1 = hunterStatus.PotionInvokeNum;
					request.cannonPerfectSum1 = hunterStatus.CannonPerfectNum;
					request.cannonGoodSum1 = hunterStatus.CannonGoodNum;
					request.cannonBadSum1 = hunterStatus.CannonBadNum;
					request.continuousGuard1 = hunterStatus.MaxContinuousGuardSuccessNum;
					request.continuousJustGuard1 = hunterStatus.MaxContinuousJustGuardSuccessNum;
					request.attack1ToSpecial1 = hunterStatus.ComboSpAttackCount[1];
					request.attack2ToSpecial1 = hunterStatus.ComboSpAttackCount[2];
					request.attack3ToSpecial1 = hunterStatus.ComboSpAttackCount[3];
					request.attack4ToSpecial1 = hunterStatus.ComboSpAttackCount[4];
					request.attack5ToSpecial1 = hunterStatus.ComboSpAttackCount[5];
					request.chargePowerAttackSum1 = hunterStatus.HammerChargePowerCount;
					request.bulkAttack5orMoreSum1 = hunterStatus.BowSpecial5HitCount;
					request.bulkAttack10orMoreSum1 = hunterStatus.BowSpecial10HitCount;
					request.bulkAttack15orMoreSum1 = hunterStatus.BowSpecial15HitCount;
					request.swordMaxChargeSum1 = hunterStatus.MaxSwordHoldingCount;
					request.magicAttackHitSum1 = hunterStatus.MagicSwordCount;
					request.agonyCauseSpecialSum1 = hunterStatus.StruggleCount;
				}
				if (HunterList.Length > 1) {
					var hunterStatus = HunterList[1].Status;
					request.type2 = hunterStatus.Profile.option.weaponId;
					request.attackSum2 = hunterStatus.NormalDamageNum;
					request.attackSpSum2 = hunterStatus.SpecialDamageNum;
					request.dmgMax2 = hunterStatus.MaxApplyDamage;
					request.dmgGbMax2 = hunterStatus.MaxApplyGearBurstDamage;
					request.dmgSum2 = hunterStatus.TotalDamage;
					request.healSum2 = hunterStatus.TotalRecover;
					request.stunSum2 = hunterStatus.TotalStun;
					request.guardSum2 = hunterStatus.GuardSuccessNum;
					request.justGuardSum2 = hunterStatus.JustGuardSuccessNum;
					request.gbSum2 = hunterStatus.ApplyGearBurstDamageNum;
					request.combineGbSum2 = hunterStatus.ApplyCombineGearBurstDamageNum;
					request.counterSum2 = hunterStatus.CounterSuccessNum;
					request.justCounterSum2 = hunterStatus.JustCounterSuccessNum;
					request.powerAttackSum2 = hunterStatus.PowerAttackNum;
					request.bulkAttackSum2 = hunterStatus.BulkAttackNum;
					request.bulkAttackTapMax2 = hunterStatus.BulkAttackTapMax;
					request.bulkAttackTapSum2 = hunterStatus.BulkAttackTapNum;
					request.magicAttackSum2 = hunterStatus.MagicAttackNum;
					request.potionSum2 = hunterStatus.PotionInvokeNum;
					request.cannonPerfectSum2 = hunterStatus.CannonPerfectNum;
					request.cannonGoodSum2 = hunterStatus.CannonGoodNum;
					request.cannonBadSum2 = hunterStatus.CannonBadNum;
					request.continuousGuard2 = hunterStatus.MaxContinuousGuardSuccessNum;
					request.continuousJustGuard2 = hunterStatus.MaxContinuousJustGuardSuccessNum;
					request.attack1ToSpecial2 = hunterStatus.ComboSpAttackCount[1];
					request.attack2ToSpecial2 = hunterStatus.ComboSpAttackCount[2];
					request.attack3ToSpecial2 = hunterStatus.ComboSpAttackCount[3];
					request.attack4ToSpecial2 = hunterStatus.ComboSpAttackCount[4];
					request.attack5ToSpecial2 = hunterStatus.ComboSpAttackCount[5];
					request.chargePowerAttackSum2 = hunterStatus.HammerChargePowerCount;
					request.bulkAttack5orMoreSum2 = hunterStatus.BowSpecial5HitCount;
					request.bulkAttack10orMoreSum2 = hunterStatus.BowSpecial10HitCount;
					request.bulkAttack15orMoreSum2 = hunterStatus.BowSpecial15HitCount;
					request.swordMaxChargeSum2 = hunterStatus.MaxSwordHoldingCount;
					request.magicAttackHitSum2 = hunterStatus.MagicSwordCount;
					request.agonyCauseSpecialSum2 = hunterStatus.StruggleCount;
				}
				if (HunterList.Length > 2) {
					var hunterStatus = HunterList[2].Status;
					request.type3 = hunterStatus.Profile.option.weaponId;
					request.attackSum3 = hunterStatus.NormalDamageNum;
					request.attackSpSum3 = hunterStatus.SpecialDamageNum;
					request.dmgMax3 = hunterStatus.MaxApplyDamage;
					request.dmgGbMax3 = hunterStatus.MaxApplyGearBurstDamage;
					request.dmgSum3 = hunterStatus.TotalDamage;
					request.healSum3 = hunterStatus.TotalRecover;
					request.stunSum3 = hunterStatus.TotalStun;
					request.guardSum3 = hunterStatus.GuardSuccessNum;
					request.justGuardSum3 = hunterStatus.JustGuardSuccessNum;
					request.gbSum3 = hunterStatus.ApplyGearBurstDamageNum;
					request.combineGbSum3 = hunterStatus.ApplyCombineGearBurstDamageNum;
					request.counterSum3 = hunterStatus.CounterSuccessNum;
					request.justCounterSum3 = hunterStatus.JustCounterSuccessNum;
					request.powerAttackSum3 = hunterStatus.PowerAttackNum;
					request.bulkAttackSum3 = hunterStatus.BulkAttackNum;
					request.bulkAttackTapMax3 = hunterStatus.BulkAttackTapMax;
					request.bulkAttackTapSum3 = hunterStatus.BulkAttackTapNum;
					request.magicAttackSum3 = hunterStatus.MagicAttackNum;
					request.potionSum3 = hunterStatus.PotionInvokeNum;
					request.cannonPerfectSum3 = hunterStatus.CannonPerfectNum;
					request.cannonGoodSum3 = hunterStatus.CannonGoodNum;
					request.cannonBadSum3 = hunterStatus.CannonBadNum;
					request.continuousGuard3 = hunterStatus.MaxContinuousGuardSuccessNum;
					request.continuousJustGuard3 = hunterStatus.MaxContinuousJustGuardSuccessNum;
					request.attack1ToSpecial3 = hunterStatus.ComboSpAttackCount[1];
					request.attack2ToSpecial3 = hunterStatus.ComboSpAttackCount[2];
					request.attack3ToSpecial3 = hunterStatus.ComboSpAttackCount[3];
					request.attack4ToSpecial3 = hunterStatus.ComboSpAttackCount[4];
					request.attack5ToSpecial3 = hunterStatus.ComboSpAttackCount[5];
					request.chargePowerAttackSum3 = hunterStatus.HammerChargePowerCount;
					request.bulkAttack5orMoreSum3 = hunterStatus.BowSpecial5HitCount;
					request.bulkAttack10orMoreSum3 = hunterStatus.BowSpecial10HitCount;
					request.bulkAttack15orMoreSum3 = hunterStatus.BowSpecial15HitCount;
					request.swordMaxChargeSum3 = hunterStatus.MaxSwordHoldingCount;
					request.magicAttackHitSum3 = hunterStatus.MagicSwordCount;
					request.agonyCauseSpecialSum3 = hunterStatus.StruggleCount;
				}
				if (HunterList.Length > 3) {
					var hunterStatus = HunterList[3].Status;
					request.type4 = hunterStatus.Profile.option.weaponId;
					request.attackSum4 = hunterStatus.NormalDamageNum;
					request.attackSpSum4 = hunterStatus.SpecialDamageNum;
					request.dmgMax4 = hunterStatus.MaxApplyDamage;
					request.dmgGbMax4 = hunterStatus.MaxApplyGearBurstDamage;
					request.dmgSum4 = hunterStatus.TotalDamage;
					request.healSum4 = hunterStatus.TotalRecover;
					request.stunSum4 = hunterStatus.TotalStun;
					request.guardSum4 = hunterStatus.GuardSuccessNum;
					request.justGuardSum4 = hunterStatus.JustGuardSuccessNum;
					request.gbSum4 = hunterStatus.ApplyGearBurstDamageNum;
					request.combineGbSum4 = hunterStatus.ApplyCombineGearBurstDamageNum;
					request.counterSum4 = hunterStatus.CounterSuccessNum;
					request.justCounterSum4 = hunterStatus.JustCounterSuccessNum;
					request.powerAttackSum4 = hunterStatus.PowerAttackNum;
					request.bulkAttackSum4 = hunterStatus.BulkAttackNum;
					request.bulkAttackTapMax4 = hunterStatus.BulkAttackTapMax;
					request.bulkAttackTapSum4 = hunterStatus.BulkAttackTapNum;
					request.magicAttackSum4 = hunterStatus.MagicAttackNum;
					request.potionSum4 = hunterStatus.PotionInvokeNum;
					request.cannonPerfectSum4 = hunterStatus.CannonPerfectNum;
					request.cannonGoodSum4 = hunterStatus.CannonGoodNum;
					request.cannonBadSum4 = hunterStatus.CannonBadNum;
					request.continuousGuard4 = hunterStatus.MaxContinuousGuardSuccessNum;
					request.continuousJustGuard4 = hunterStatus.MaxContinuousJustGuardSuccessNum;
					request.attack1ToSpecial4 = hunterStatus.ComboSpAttackCount[1];
					request.attack2ToSpecial4 = hunterStatus.ComboSpAttackCount[2];
					request.attack3ToSpecial4 = hunterStatus.ComboSpAttackCount[3];
					request.attack4ToSpecial4 = hunterStatus.ComboSpAttackCount[4];
					request.attack5ToSpecial4 = hunterStatus.ComboSpAttackCount[5];
					request.chargePowerAttackSum4 = hunterStatus.HammerChargePowerCount;
					request.bulkAttack5orMoreSum4 = hunterStatus.BowSpecial5HitCount;
					request.bulkAttack10orMoreSum4 = hunterStatus.BowSpecial10HitCount;
					request.bulkAttack15orMoreSum4 = hunterStatus.BowSpecial15HitCount;
					request.swordMaxChargeSum4 = hunterStatus.MaxSwordHoldingCount;
					request.magicAttackHitSum4 = hunterStatus.MagicSwordCount;
					request.agonyCauseSpecialSum4 = hunterStatus.StruggleCount;
				}
				return request;
			});
		}

		/// <summary>
		/// 個人成績を送信します.
		/// </summary>
		/// <returns></returns>
		private IEnumerator SendAchievement() {
			// Builds the own hunter's record when the request is sent; dmgMax is the larger of the
			// normal and gear burst maximum.
			return SendRequest(() => {
				var hunter = MyOwnHunter.Status;
				var battleContext = BattleContext.Instance;
				var request = new SimSeqHttpRequestBattleDetail()
				{
					order = MyOwnRank,
					guard = hunter.GuardSuccessNum,
					justGuard = hunter.JustGuardSuccessNum,
					dmgMax = new long[] { hunter.MaxApplyDamage, hunter.MaxApplyGearBurstDamage }.Max(),
					counter = hunter.CounterSuccessNum,
					gbJoin = hunter.JoinedCombineGearBurstNum,
					stun = MonsterCommon.AffectStunNum,
					justCounterSum = hunter.JustCounterSuccessNum,
					powerAttackSum = hunter.PowerAttackNum,
					bulkAttackSum = hunter.BulkAttackNum,
					bulkAttackTapMax = hunter.BulkAttackTapMax,
					bulkAttackTapSum = hunter.BulkAttackTapNum,
					magicAttackSum = hunter.MagicAttackNum,
					potionSum = hunter.PotionInvokeNum,

					comboMax = battleContext.MaxChainComboCount,
					mAttack = battleContext.MonsterAttackedNum,
					hammerSpin = battleContext.HammerSpinNum,
					gbNumH = battleContext.InvokeGearBurstNum[0],
					gbNumB = battleContext.InvokeGearBurstNum[1],
					gbNumA = battleContext.InvokeGearBurstNum[2],
					gbNumW = battleContext.InvokeGearBurstNum[3],
					justDamage = battleContext.ResultJustDamages,
					mTimes = battleContext.ResultClearTimes,
					mDamages = battleContext.ResultTotalDamages,
					attack = battleContext.AttackCount,
				};
				// The user id and death count of each of up to four hunters follow HunterList
				// order.
				if (HunterList.Length > 0) {
					var hunterStatus = HunterList[0].Status;
					request.userId1 = hunterStatus.Profile.userId;
					request.deadCount1 = hunterStatus.DeadCount;
				}
				if (HunterList.Length > 1) {
					var hunterStatus = HunterList[1].Status;
					request.userId2 = hunterStatus.Profile.userId;
					request.deadCount2 = hunterStatus.DeadCount;
				}
				if (HunterList.Length > 2) {
					var hunterStatus = HunterList[2].Status;
					request.userId3 = hunterStatus.Profile.userId;
					request.deadCount3 = hunterStatus.DeadCount;
				}
				if (HunterList.Length > 3) {
					var hunterStatus = HunterList[3].Status;
					request.userId4 = hunterStatus.Profile.userId;
					request.deadCount4 = hunterStatus.DeadCount;
				}
				
				return request;
			});
		}

		/// <summary>
		/// 結果発表を行います(ソロバトル).
		/// </summary>
		/// <param name="isWin"></param>
		/// <param name="isAbort"></param>
		/// <returns></returns>
		private IEnumerator SendSoloResult(bool isWin, bool isAbort) {
			// Writes into the shared solo result object, and does nothing if it is missing.
			BattleContext context = BattleContext.Instance;
			var result = SimParamManager.soloBattleResult;
			if (result != null) {
				result.score = context.Score;
				result.clearTime = context.ClearTime;
				result.dropItemIds = context.GetItems();
				result.roundResults = context.GetResults();
				result.coin = context.HasCoinSum;
				result.isWin = isWin;
				result.isAbort = isAbort;
			}
			// Yields once so that it behaves like the other queued tasks.
			yield return null;
		}

		/// <summary>
		/// 結果発表を行います(マルチバトル).
		/// </summary>
		/// <param name="isWin"></param>
		/// <returns></returns>
		private IEnumerator SendMultiResult(bool isWin) {
			BattleContext context = BattleContext.Instance;
			bool isWaitExit = true;
			// Waits for the negotiator's callback; result code 1 means win and 2 means loss.
			SysSingletonBase<RpgNegotiator>.instance.SendResult(
				context.Score, context.ClearTime, isWin ? 1 : 2, () => { isWaitExit = false; });
			while (isWaitExit) {
				yield return null;
			}
		}

		/// <summary>
		/// リクエスト送信を行います.
		/// </summary>
		/// <param name="factoryRequest"></param>
		/// <returns></returns>
		private IEnumerator SendRequest(Func<SimSeqHttpRequestBase> factoryRequest) {
			// 失敗した場合は成功するまで再送する.
			SimSeqHttpRequestBase request;
			// A failed request is built again and resent; the loop ends only when the response is
			// not a failure.
			do {
				request = factoryRequest();
				while (!request.request.isDone) { yield return null; }
			} while (SimHttpUtil.IsFail(request.request));
			// Only the successful request is destroyed.
			request.Destroy();
		}

		/// <summary>
		/// バトルのシーケンスを構築します.
		/// </summary>
		/// <param name="judgment"></param>
		/// <returns></returns>
		private IEnumerator BuildSequence(BattleJudgment judgment) {
			// Runs the whole quest: setup after the hunters exist, then per stage monster
			// creation, synced intro and start, the fight loop, ranking, end-of-stage sync and the
			// move to the next stage or the results.
			var rules = BattleRules.Instance;
			var context = BattleContext.Instance;

			// ハンターの生成を待つ.
			while (ProgressSyncTask()) { yield return null; }

			// 操作初期化
			RpgOperationRecognize.Setup();

			// ギアバーストのアイコンを設定
			SetupGearBurstIcons();

			// モンスターバーストのアイコンを設定
			SetupMonsterBurstIcon();

			// コンボ上限値追加要素を算出.
			var comboLimitBreak = 0;
			// Gear potentials of all hunters add to the combo gear limit and to the monster damage
			// cap.
			var additionalDamageCap = 0L;
			var maxHuntersLife = 0L;

			// The first ranking puts the own hunter first and the others in HunterList order.
			var initList = new List<Hunter>(HunterList.Length);
			monsterAttributeList.Clear();
			monsterClassisList.Clear();
			foreach (var hunter in HunterList) {
				comboLimitBreak += (int)hunter.GearPotential.Affect(7);
				additionalDamageCap += hunter.GearPotential.Affect(12);
				maxHuntersLife += hunter.Status.MaxLife;
				if (hunter.Status.IsMyOwn) {
					initList.Insert(0, hunter);
				} else {
					initList.Add(hunter);
				}
			}
			// Hearts heal the average max life times heartParamAlpha, rounded: 4000 over 4 hunters
			// with alpha 0.05 gives 50.
			context.RecoverLifePerHeart = (int)((int)(maxHuntersLife / HunterList.Length) * rules.heartParamAlpha + 0.5f);
			HunterRankList = initList.ToArray();
			judgment.HunterAdditionalDamageCap = 0;
			judgment.MonsterAdditionalDamageCap = additionalDamageCap;
			// The maximum combo gear is the default minus one plus the limit breaks, at least 0:
			// default 5 with 2 breaks gives 6.
			judgment.ChainComboMaxGearCount = Mathf.Max(0, rules.defaultChainComboMaxGearCount - 1 + comboLimitBreak);
			RpgUIManager.comboCtrl.SetMaxGear(judgment.ChainComboMaxGearCount);

			// Playing starts here, but activities stay off until each round begins.
			IsPlaying = true;
			enableActivity = false;
			SlideFade slideFade = null;
			// Each stage clears old monsters and effects, builds new monsters, and waits a frame
			// between clearing and building.
			foreach (var stageSpec in judgment.GetStageSpecs()) {
				RpgUIManager.resourceBar.numBattles = 
					string.Format("{0}/{1}", judgment.NowStage, judgment.MaxStage);
				context.ArrivalWave = judgment.NowStage;

				// ダメージエフェクトを削除する.
				Effector.AllowPurgeCount = 10;
				Effector.IsNeedPurge = true;
				Effector.IsNeedUnload = true;

				// モンスターを削除する.
				ClearMonsters();
				MonsterCommon.Clear();

				// One frame lets Unity finish destroying the old monster objects.
				yield return null;

				// モンスターを登録する.
				var totalLife = EntryMonsterSet(stageSpec.monsterSet);

				// モンスターの登録を待つ.
				while (ProgressSyncTask()) {
					yield return null;
				}

				SysDebug.Log("Monster HP : " + totalLife);

				// モンスターの情報更新(再登場でリセットされる要素).
				if (LeaderMonster != null) {
					// The shared monster state is reset for the stage with the leader's id and the
					// total life of all monsters.
					var profile = LeaderMonster.Status.Profile;
					MonsterCommon.Initialize(
						LeaderMonster.Id,
						totalLife,
						MonsterList.Length,
						stageSpec.isBoss,
						profile.monsterData.stayTime);
					monsterClassisList.Add(LeaderMonster.Status.Profile.baseData.classis);
					monsterAttributeList.Add(LeaderMonster.Attribute);

					// UI初期化.
					RpgUIManager.resourceBar.Position = profile.monsterData.gvgPosition;
					var monsterInfo = RpgUIManager.stageInfo;
					monsterInfo.MonsterName = profile.NickName;
					monsterInfo.AttrIcon = profile.baseData.property;
					monsterInfo.BeginInitializeStatusIcons();

					var iter = LeaderMonster.PassiveAbility.GetIconInfos();
					while (iter.MoveNext()) {
						var iconInfo = iter.Current;
						monsterInfo.AddPassiveIcon(iconInfo.Value1, iconInfo.Value2);
					}

					monsterInfo.EndInitializeStatusIcons();

					SysDebug.Log("Monster Name : " + LeaderMonster.Status.Profile.NickName);
					SysDebug.Log("Monster Life : " + LeaderMonster.Status.MaxLife);
					SysDebug.Log("Monster Power : " + LeaderMonster.Power(this, null));
					SysDebug.Log("Monster Defence : " + LeaderMonster.Defence(this, null));
					SysDebug.Log("Monster Critical : " + LeaderMonster.Critical);
				}
				PreloadTriggerEffect(false);


				// 待機中にバトル情報のバーを表示する.
				var infoType = (BattleInfoView.InfoType)0;
				// The info bar shows stay time only while monsters are escaping and the time bonus
				// only while the first bonus time has not passed.
				if (MonsterCommon.NowEscapePhase != MonsterCommonStatus.EscapePhase.Stay) {
					infoType |= BattleInfoView.InfoType.MonsterStay;
				}
				int nowQuestTime = (int)(context.NowQuestTime * 1000);
				if (timeBonusData.Length > 0 && nowQuestTime < timeBonusData[0].time) {
					infoType |= BattleInfoView.InfoType.TimeBonus;
				}
				RpgUIManager.battleInfo.Setup(infoType);
				RpgUIManager.battleInfo.SetStayTime((int)MonsterCommon.StayTime, true);
				RpgUIManager.battleInfo.SetQuestTime(timeBonusData, nowQuestTime, true);
				RpgUIManager.battleInfo.IsShow = true;

				// ハンターは気絶している場合に強制蘇生させる.
				foreach (Hunter hunter in HunterList) {
                    // Dead hunters come back at whichever is higher, the minimum recovery hp or a
                    // rate of max life, and announce it when the battle is prepared.
                    if (!hunter.Status.IsAlive) {
                    	hunter.Status.Life =
							    new long[] { rules.hunterRecoverHPMin,
								    hunter.Status.GetMaxLifeWithRate(rules.hunterRecoverHPRate, 100) }.Max();
                        hunter.onPrepareBattle += (_hunter) => {
						var msg = string.Format("{0}!", SysTextData.GetText("battle_rebirth"));
						_hunter.View.BalloonMsg(msg, HunterView.TalkMsgType.Continue);
                        };
                    }
					hunter.View.HideInfo(false);
					hunter.View.ShowInfo(false);
				}

				// 戦闘前処理を行う.
				foreach (Battler battler in BattlerList) {
					// Every battler gets its pre-battle setup before the sync wait.
					battler.InitBattle(this);
				}

				// ポテトちゃん開始
				HidePotato();

				// クエスト開始前の同期を待つ
				var waitSeq = WaitForSync(questIntroKey, 1f, 3f);
				// All clients wait here on the intro key before tips close and the stage intro
				// starts.
				while (waitSeq.MoveNext()) { yield return null; }

				// チップスを閉じる.
				HideTips();

				// スライドフェードが有効なら無効に
				if (slideFade != null) {
					// The slide fade held by the previous stage is released only now, once this
					// stage is ready.
					slideFade.HoldPause = false;
					slideFade = null;
				}

				// ステージ開始.
				var startSeq = new StartStageSequence(this, stageSpec.stageType);
				while (startSeq != null && startSeq.Execute()) {
					yield return null;
				}

				// 戦闘開始を待つ.
				waitSeq = WaitForSync(questStartKey, 1f, 3f);
				// A second sync means battlers start together after the intro.
				while (waitSeq.MoveNext()) { yield return null; }

				// 戦闘開始.
				foreach (Battler battler in BattlerList) {
					battler.StartBattle(this);
				}

				TutorialEventHandler.Trigger(TutorialEventTrigger.FinishStartStage);
				// From here activities run, round time starts, and the anger estimate starts from
				// the same moment.
				enableActivity = true;
				context.RoundStartTime = context.NowQuestTime;
				IsStoppedQuestTime = false;
				MonsterCommon.ReduceAngryStartTime = context.NowQuestTime;

                // Passing the same value twice refreshes the combo display and gear level without
                // animation.
                UpdateChainCombo(Judgment.ChainComboCount, Judgment.ChainComboCount);

				// 戦闘終了判定まで更新.
				while (MonsterCommon.IsAlive) {

					// ハンター全体の死亡チェックを行う.
					bool isHunterAlive = false;
					// Uses IsDie to see whether any hunter is still standing.
					foreach (Hunter hunter in HunterList) {
						if (!hunter.IsDie) {
							isHunterAlive = true;
						}
					}

					if (!isHunterAlive) {
						// On a wipe activities stop, monsters that may be interrupted go idle, a
						// running rebirth is aborted, and a continue is offered if one is allowed.
						enableActivity = false;
						foreach (var monster in MonsterList) {
							if((monster.Status.NowActionPolicy & MonsterStatus.ActionPolicy.NoCancelAction) == 0) {
								monster.SetState(this, "OnIdle");
							}
						}
						if (rebirthSeq != null) {
							rebirthSeq.IsAbort = true;
							while (rebirthSeq.Execute()) { yield return null; }
							rebirthSeq.Dispose();
							rebirthSeq = null;
						}
						if (IsEnableContinue && !Negotiator.IsInvokeContinue) {
							continueSeq = new ContinueSequence(this);
							while (continueSeq.Execute()) { yield return null; }
							continueSeq.Dispose();
							continueSeq = null;
						}
						// If no abort and no continue came, the round is reported with code 2 and
						// the loss path below runs.
						if (!IsAbort && !Negotiator.IsInvokeContinue) {
							Negotiator.SendRoundResult(Judgment.NowStage, 2, (int)context.RoundStartTime, (int)context.NowQuestTime);
							isRetire = true;
						}
					}
					else if (MonsterCommon.NowEscapePhase <= MonsterCommonStatus.EscapePhase.Standby) {
						// While the monster is not escaping, a dead own hunter gets a rebirth
						// sequence that is stepped once per loop pass.
						if (MyOwnHunter.IsDie && IsEnableRebirth){
							if (rebirthSeq == null) {
								rebirthSeq = new RebirthSequence(this);
							}
							// 再生成シーケンスが終了した場合は、再生成シーケンスを終了する.
							if (!rebirthSeq.Execute()) {
								rebirthSeq.Dispose();
								rebirthSeq = null;
							}
						}
					} else {
						// When escape begins, a running rebirth is stopped.
						if (rebirthSeq != null) {
							rebirthSeq.IsAbort = true;
							while (rebirthSeq.Execute()) { yield return null; }
							rebirthSeq.Dispose();
							rebirthSeq = null;
						}

						// モンスターが逃げた場合.
						if (MonsterCommon.NowEscapePhase == MonsterCommonStatus.EscapePhase.Escaped) {
							var board = SignBoard.Create("EscapeMessage", SysUIPanelId.Main, SysUIAnchorType.Center);

							if (board != null) {
								board.Show();
								while (board.IsShow) {
									yield return null;
								}
								board.Dispose();
							}
							// An escape ends the quest as a loss once the count reaches a positive
							// allowed number; otherwise the loop breaks and the stage ends as not
							// cleared, round result 3.
							if (Judgment.AllowMonsterEscapeNum > 0 && ++monsterEscapeNum >= Judgment.AllowMonsterEscapeNum) {
								// 既定の逃走可能回数に達したら敗北とする.
								Negotiator.SendRoundResult(Judgment.NowStage, 2, (int)context.RoundStartTime, (int)context.NowQuestTime);
								isRetire = true;
							} else {
								// 逃走可能回数内なら処理を次に進める.
								break;
							}
						}
					}

					// 負け時はその場でゲームが停止する.
					if (isRetire) {
						
						// モンスター/ハンターの行動を停止させる.
						foreach (Battler battler in BattlerList) {
							// On a loss every battler ends without finishing the quest.
							battler.EndBattle(this, false);
						}

						IsPlaying = false;

						// シーケンスを止める.
						if (rebirthSeq != null) {
							rebirthSeq.IsAbort = true;
							while (rebirthSeq.Execute()) { yield return null; }
							rebirthSeq.Dispose();
							rebirthSeq = null;
						}

						RpgUIManager.IsEnableOptions = false;

						// The round is recorded with code 4 when aborted and 2 otherwise.
						context.SetRoundResult((IsAbort ? 4 : 2), MonsterCommon.TotalDamage);

						if (!TutorialUtil.IsTutorial()) {
							// 成績送信.
							waitSeq = SendResult(BattleResult.Lose);
							// Outside the tutorial the loss is sent before the failure and tips
							// screens.
							while (waitSeq.MoveNext()) { yield return null; }

							// リザルト演出を行う.
							ResultFailureSequence resultFailureSeq = new ResultFailureSequence(this);
							while (resultFailureSeq.Execute()) { yield return null; }
							TipsSequence tipsSeq = new TipsSequence(this);
							while (tipsSeq.Execute()) { yield return null; }
						}

						// Result is set only after the screens finish, so the caller sees Lose
						// once everything is done.
						Result = BattleResult.Lose;
						yield break;
					}

					// コンティニュー要求が来たら.
					if (Negotiator.IsInvokeContinue) {
						// A continue turns activities back on, stops any rebirth, clears the flag
						// and revives via ApplyContinue.
						enableActivity = true;
						if (rebirthSeq != null) {
							rebirthSeq.IsAbort = true;
							while (rebirthSeq.Execute()) { yield return null; }
							rebirthSeq.Dispose();
							rebirthSeq = null;
						}
						Negotiator.IsInvokeContinue = false;
						ApplyContinue();
					}
					yield return null;
				}

				// 捕獲状態のまま戦闘が終了した場合はログを送信して解放する.
				foreach (Hunter hunter in HunterList) {
					// A hunter still captured when the fight ends is logged and forced to escape.
					if (hunter.Status.IsCaptured) {
						var sendMsg = string.Format(
							"It is still　captured at the end of the battle : hunter {0}, {1} {2}",
							hunter.Id,
							hunter.NowState,
							LeaderMonster.NowState);
						SysDebug.LogWarning(sendMsg);
						Utils.SendSuspectLog(sendMsg);

						// 当該ハンターのリリース状態に遷移開始するイベント.
						hunter.SetState(this, "OnCapturedEscape");
					}
				}

				// ゲーム、モンスター、ハンターのステートやアクティビティ等を終了.
				bool isFinished = judgment.NowStage >= judgment.MaxStage;
				// isFinished tells battlers whether this was the last stage.
				foreach (Battler battler in BattlerList) {
					battler.EndBattle(this, isFinished);
				}

				RpgUIManager.IsEnableOptions = false;
				enableActivity = false;
				IsStoppedQuestTime = true;

				// 再生成シーケンスを中止するなら、再生成シーケンスを終了する.
				if (rebirthSeq != null) {
					rebirthSeq.IsAbort = true;
					while (rebirthSeq.Execute()) { yield return null; }
					rebirthSeq.Dispose();
					rebirthSeq = null;
				}

				// ランキング更新.
				var newRankList = new List<Tuple<Hunter, long>>(HunterList.Length);
				// Hunters are ranked by score, highest first; equal scores keep their order, so
				// scores 100, 300, 300 give the second, the third, then the first hunter.
				foreach (var hunter in HunterList) {
					// The own hunter's score becomes the context score.
					var score = judgment.CalcHunterScore(hunter);
					if (hunter.Status.IsMyOwn) {
						context.Score = score;
					}
					var info = new Tuple<Hunter, long>(hunter, score);
					var i = 0;
					for (; i < newRankList.Count; ++i) {
						if (info.Value2 > newRankList[i].Value2) {
							break;
						}
					}
					newRankList.Insert(i, info);
				}
				HunterRankList = newRankList.Select((p) => p.Value1).ToArray();

				// キルアウト演出の設定.
				RpgUIManager.HideOut(true);

				// モンスターが撃破された場合は断末魔.
				if (!MonsterCommon.IsAlive) {
					// The death sequence plays only when the monster was killed.
					DeathThroesSequence deathThroesSeq = new DeathThroesSequence(this);
					while (deathThroesSeq.Execute()) { yield return null; }
				}

				// Multi-hit bursts finish before the stage ends.
				while (questTaskList.Count > 0) { yield return null; }

				TutorialEventHandler.Trigger(TutorialEventTrigger.StageEnd);

				// 同期を一旦行う(モンスターが死んでも動作が続いているかもしれないため).
				yield return null;

				// ホストでモンスターが死んでいたらステージクリアを送信する.
				if (Negotiator.IsHostPlayer && !MonsterCommon.IsAlive) {
					// Only the host reports the kill, and only after a frame.
					var command = Enqueue<StageClear>();
					command.StageNo = Judgment.NowStage;
				}

				// 一時停止が解除されるまで待つ.
				while (IsPaused) { yield return null; }
				
				// 同期の取れたクエスト時間を更新しておく.
				float lastClearTime = context.NowQuestTime;
				// クエスト終了同期を待つ
				waitSeq = WaitForSync(questEndKey, context.NowQuestTime, 3f); 
				// All clients sync the end time; each sends its own time and adopts the synced
				// value.
				while (waitSeq.MoveNext()) { yield return null; }
				context.NowQuestTime = Negotiator.SyncValue;

				// メトリクス情報を更新する.
				MetricsClearTime(lastClearTime, context.NowQuestTime);

				// 次回に備えてハンターステータスを戦闘前に戻しておく.
				foreach (var hunter in HunterList) {
					if (hunter.Status.IsAlive) {
						// Surviving hunters have their conditions reset; isFinished is passed on.
						hunter.ImmediateResetCondition(this, isFinished);
					}
				}

				// UI削除.
				Effector.CancelDelayAction("DamageEffect");
				// Pending damage and gear burst effects are cancelled and tagged effects cleared.
				Effector.CancelDelayAction("GearBurst");
				Effector.ClearWithTag(2);

				// ドロップアイテムシーケンス
				DropItemSequence dropItemSeq = null;
				// A kill counts, is recorded with code 1 and brings a drop sequence; otherwise the
				// round is recorded with code 3.
				if (!MonsterCommon.IsAlive) {
					context.KillMonster++;
					context.SetRoundResult(1, MonsterCommon.TotalDamage);
					Negotiator.SendRoundResult(judgment.NowStage, 1, (int)context.RoundStartTime, (int)context.NowQuestTime);
					dropItemSeq = new DropItemSequence(this);
				}
				else {
					context.SetRoundResult(3, MonsterCommon.TotalDamage);
					Negotiator.SendRoundResult(judgment.NowStage, 3, (int)context.RoundStartTime, (int)context.NowQuestTime);
				}

				// 次のステージに遷移
				if (isFinished) {
					// On the last stage drops finish first, then result sending and the success
					// screen run side by side until both end.
					ResultSuccessSequence.Prepare();
					RpgUIManager.resourceBar.IsShowMenu = false;
					RpgUIManager.battleInfo.IsShow = false;
					if(dropItemSeq != null) {
						while (dropItemSeq.Execute()) { yield return null; }
					}
					IsPlaying = false;
					if (!TutorialUtil.IsTutorial()) {
						// 成績送信.
						waitSeq = SendResult(BattleResult.Win);

						// リザルト演出を行う.
						var endSeq = new ResultSuccessSequence(this);

						// 遺物エフェクト非表示
						for (int i = 0; i<relicsEffectObj.Count; i++) {
							// Aura effects are hidden during the results.
							if (relicsEffectObj[i] != null) {
								relicsEffectObj[i].SetActive(false);
							}
						}

						while (waitSeq != null || endSeq != null) {
							if (waitSeq != null && !waitSeq.MoveNext()) {
								waitSeq = null;
							}
							if (endSeq != null && !endSeq.Execute()) {
								endSeq = null;
							}
							yield return null;
						}
					}
				} else {
					// Otherwise the move sequence runs with drops stepped alongside, a held slide
					// fade covers the change, and any drops left finish before the next stage.
					var endSeq = new MoveStageSequence(this);
					while (endSeq.Execute()) {
						if (dropItemSeq != null) {
							dropItemSeq.Execute();
						}
						yield return null;
					}
					slideFade = SlideFade.Create();
					slideFade.HoldPause = true;
					while (slideFade.CurrentState != SceneTransition.State.Hold) { yield return null; }
					if (dropItemSeq != null) {
						while (dropItemSeq.Execute()) { yield return null; }
					}
				}
			}

			// Reached only after the last stage.
			Result = BattleResult.Win;
		}

		/// <summary>
		/// 接続切断時のシーケンスを構築します.
		/// </summary>
		/// <returns></returns>
		private IEnumerator BuildAbortSequence() {

			// モンスター/ハンターの行動を停止させる.
			foreach (Battler battler in BattlerList) {
				// Stops every battler, blocks options and shades the screen before sending a loss.
				battler.EndBattle(this, false);
			}

			RpgUIManager.IsEnableOptions = false;

			var shadeScreen = WidgetUtils.CreateShadeScreen();
			IsPlaying = false;

			//中断した場合であっても成績を送信する.
			var waitSeq = SendResult(BattleResult.Lose);
			// Even an aborted battle sends its results.
			while (waitSeq.MoveNext()) { yield return null; }

			var dialog = DisconnectDialog.Open();
			// Waits for the player to answer the disconnect dialog.
			while (dialog.NowResponse == DisconnectDialog.Response.None) {
				yield return null;
			}
			dialog.Close(() => {
				dialog.Dispose();
				UnityEngine.Object.Destroy(shadeScreen);
				// Result becomes Lose only when the dialog's close callback runs, so it stays
				// Invalid until then.
				Result = BattleResult.Lose;
			});
		}
	}
}
