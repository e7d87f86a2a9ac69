#define BATTLE_DEBUG


namespace Rpg.Battle
{
		/// <summary>
		/// バトルユニットのグループ分け。
		/// </summary>
		public enum BattlerType {
				/// <summary>
				/// ハンター。
				/// </summary>
				Hunter = 0,

				/// <summary>
				/// モンスター。
				/// </summary>
				Monster = 1,
		}

		/// <summary>
		/// 動作主の種類。
		/// </summary>
		public enum ActivityType {
				/// <summary>
				/// プレイヤー。
				/// </summary>
				Player = 0,

				/// <summary>
				/// AI。
				/// </summary>
				AI = 1,
		}

		/// <summary>
		/// ダメージの表示タイプ。
		/// </summary>
		public enum DamageType {
				/// <summary>
				/// 通常。
				/// </summary>
				Normal = 0,

				/// <summary>
				/// 毒。
				/// </summary>
				Poison = 1,

				/// <summary>
				/// 回復。
				/// </summary>
				Heal = 2,

				/// <summary>
				/// 雷。
				/// </summary>
				Thunder = 3,

				/// <summary>
				/// 熱病。
				/// </summary>
				Feaver = 4,

				/// <summary>
				/// ジャストガード。
				/// </summary>
				JustGuard = 5,
		}

		/// <summary>
		/// モンスターの大きさ。
		/// </summary>
		public enum MonsterSize {
				/// <summary>
				/// 小[SS]。
				/// </summary>
				SS = 0,

				/// <summary>
				/// 中[S]。
				/// </summary>
				S = 1,

				/// <summary>
				/// 大[M]。
				/// </summary>
				M = 2,

				/// <summary>
				/// 特大[L]。
				/// </summary>
				L = 3,
		}

		/// <summary>
		/// 特技の対象。
		/// </summary>
		public enum TargetObject {
				/// <summary>
				/// 自分。
				/// </summary>
				Self = 0,

				/// <summary>
				/// 相手。
				/// </summary>
				Opponent = 1,

				/// <summary>
				/// ハンター全体。
				/// </summary>
				HunterAll = 2,

				/// <summary>
				/// 自分以外のハンター全体。
				/// </summary>
				HunterAllWithoutSelf = 3,

				/// <summary>
				/// モンスター全体。
				/// </summary>
				MonsterAll = 4,

				/// <summary>
				/// 自分以外のモンスター全体。
				/// </summary>
				MonsterAllWithoutSelf = 5,

				/// <summary>
				/// フィールド全体。
				/// </summary>
				Field = 6,
		}

		/// <summary>
		/// アセットのタイプ。
		/// </summary>
		public enum AssetType {
				/// <summary>
				/// エフェクトモデル。
				/// </summary>
				EffectModel = 0,
		}

		/// <summary>
		/// 防御のタイプ。
		/// </summary>
		public enum DefenceType {
				/// <summary>
				/// ガード。
				/// </summary>
				Guard = 0,

				/// <summary>
				/// 回避。
				/// </summary>
				Dodge = 1,
		}

		/// <summary>
		/// ギアの種類。
		/// </summary>
		public enum GearType {
				/// <summary>
				/// 頭。
				/// </summary>
				Helmet = 0,

				/// <summary>
				/// 胴。
				/// </summary>
				Armor = 1,

				/// <summary>
				/// 腕。
				/// </summary>
				Gauntlet = 2,

				/// <summary>
				/// 武器。
				/// </summary>
				Weapon = 3,
		}

		/// <summary>
		/// 武器の種類。
		/// </summary>
		public enum BattleWeapon {
				/// <summary>
				/// 片手剣。
				/// </summary>
				Sword = 0,

				/// <summary>
				/// 槍。
				/// </summary>
				Lance = 1,

				/// <summary>
				/// ハンマー。
				/// </summary>
				Hammer = 2,

				/// <summary>
				/// 双剣。
				/// </summary>
				Dagger = 3,

				/// <summary>
				/// 弓。
				/// </summary>
				Bow = 4,

				/// <summary>
				/// 大砲。
				/// </summary>
				Cannon = 5,

				/// <summary>
				/// 魔導砲。
				/// </summary>
				Rod = 6,
		}
		/// <summary>
		/// チュートリアルで使う予測の種類。
		/// </summary>
		public enum TutorialSituation {
				/// <summary>
				/// すべて。
				/// </summary>
				All = 0,

				/// <summary>
				/// 無し。
				/// </summary>
				None = 1,

				/// <summary>
				/// ガード。
				/// </summary>
				Guard = 2,

				/// <summary>
				/// ガード or 攻撃01弱。
				/// </summary>
				Guard_Attack01 = 3,

				/// <summary>
				/// 攻撃01弱。
				/// </summary>
				Attack01 = 4,

				/// <summary>
				/// 攻撃01弱 or 攻撃02強。
				/// </summary>
				Attack01_Attack02 = 5,

				/// <summary>
				/// 攻撃02強。
				/// </summary>
				Attack02 = 6,

				/// <summary>
				/// 攻撃。
				/// </summary>
				NormalAttack = 7,

				/// <summary>
				/// 鬼人化。
				/// </summary>
				GearBurst = 8,

				/// <summary>
				/// モンスタースキル選択。
				/// </summary>
				SkillSelect = 9,

				/// <summary>
				/// モンスタースキル準備。
				/// </summary>
				SkillAttack = 10,

				/// <summary>
				/// ゲージ満タン。
				/// </summary>
				Full = 11,
		}

		/// <summary>
		/// チュートリアル上での矢印の示す物。
		/// </summary>
		public enum TutorialArrowTarget {
				/// <summary>
				/// ガードアクションボタン。
				/// </summary>
				Guard = 0,

				/// <summary>
				/// 攻撃_弱アクションボタン。
				/// </summary>
				Attack01 = 1,

				/// <summary>
				/// 攻撃_強アクションボタン。
				/// </summary>
				Attack02 = 2,

				/// <summary>
				/// 鬼人化溢れ出るアクションボタン。
				/// </summary>
				GearBurst01 = 3,

				/// <summary>
				/// 鬼人化溢れ出るスキルの止めるアクションボタン。
				/// </summary>
				GearBurst02 = 4,

				/// <summary>
				/// 鬼人化抑えつけるアクションボタン。
				/// </summary>
				GearBurst03 = 5,

				/// <summary>
				/// 鬼人化抑えつけるスキルの止めるアクションボタン。
				/// </summary>
				GearBurst04 = 6,

				/// <summary>
				/// コンボ・ボーナスゲージ。
				/// </summary>
				Combo = 7,

				/// <summary>
				/// アイコンモニター(気絶)。
				/// </summary>
				Stun = 8,

				/// <summary>
				/// アイコンモニター(毒)。
				/// </summary>
				Poison = 9,

				/// <summary>
				/// アイコンモニター(ハート)。
				/// </summary>
				Heart = 10,

				/// <summary>
				/// モンスタースキルボタン。
				/// </summary>
				SkillSelect = 11,

				/// <summary>
				/// 個数。
				/// </summary>
				Num = 12,
		}

		/// <summary>
		/// チュートリアルでのイベントのきっかけ。
		/// </summary>
		public enum TutorialEventTrigger {
				/// <summary>
				/// 発動なし。
				/// </summary>
				None = 0,

				/// <summary>
				/// バトル開始ステージ終了。
				/// </summary>
				FinishStartStage = 1,

				/// <summary>
				/// モンスターにダメージ成功。
				/// </summary>
				ApplyMonsterDamage = 2,

				/// <summary>
				/// 攻撃ボタンを最大まで溜める。
				/// </summary>
				MaxHoldingAttack = 3,

				/// <summary>
				/// 攻撃ボタンを最大以下で離す。
				/// </summary>
				LessHoldingAttack = 4,

				/// <summary>
				/// ハンターにダメージ成功。
				/// </summary>
				ApplyHunterDamage = 5,

				/// <summary>
				/// スキル発動ボタン押す。
				/// </summary>
				PressSpAttack = 6,

				/// <summary>
				/// アイドルに入る。
				/// </summary>
				OnIdleEnter = 7,

				/// <summary>
				/// ガード。
				/// </summary>
				Guard = 8,

				/// <summary>
				/// ステージ終了。
				/// </summary>
				StageEnd=9,

				/// <summary>
				/// 3連続攻撃成立。
				/// </summary>
				Attack3Times = 10,

				/// <summary>
				/// 5連続攻撃成立。
				/// </summary>
				Attack5Times = 11,

				/// <summary>
				/// 狩猟スキル（連撃系）の成功。
				/// </summary>
				ApplyRengekiSpAttack = 12,

				/// <summary>
				/// 狩猟スキル（連撃系以外）の成功。
				/// </summary>
				ApplySpAttack = 13,

				/// <summary>
				/// カウンター成功。
				/// </summary>
				CounterAttack = 14,

				/// <summary>
				/// 鬼人化発動。
				/// </summary>
				GearBurst = 15,

				/// <summary>
				/// 気絶発動。
				/// </summary>
				Stun = 16,

				/// <summary>
				/// 砲撃選択。
				/// </summary>
				CannonAttack = 17,

				/// <summary>
				/// 砲撃タイミング正常起動。
				/// </summary>
				CannonTiming = 18,

				/// <summary>
				/// 砲撃タイミング失敗。
				/// </summary>
				CannonFail = 19,

				/// <summary>
				/// 砲撃入力受付。
				/// </summary>
				CannonInput = 20,

				/// <summary>
				/// 魔導砲珠化選択。
				/// </summary>
				RodSkillSelect = 21,

				/// <summary>
				/// ハンター状態異常発動。
				/// </summary>
				AffectHunterCondition = 22,

				/// <summary>
				/// モンスター状態異常発動。
				/// </summary>
				AffectMonsterCondition = 23,

				/// <summary>
				/// モンスターに鬼人化ダメージ成功。
				/// </summary>
				ApplyMonsterGearBurstDamage = 24,
		}

		/// <summary>
		/// チュートリアルで使用するフラグ。
		/// </summary>
		public enum TutorialFlagType {
				/// <summary>
				/// AI行動の起動フラグ。
				/// </summary>
				AIMonsterActivityOff = 0,

				/// <summary>
				/// ダメージを無効にするフラグ。
				/// </summary>
				NoDamage = 1,

				/// <summary>
				/// モンスターダメージを無効にするフラグ。
				/// </summary>
				MonsterNoDamage = 2,

				/// <summary>
				/// HP0になっても描画をしなくする。
				/// </summary>
				HunterNoDead = 3,

				/// <summary>
				/// ハンター攻撃力Max設定。
				/// </summary>
				HunterMax = 4,

				/// <summary>
				/// 赤カウンターがMaxでも中断しない。
				/// </summary>
				InfinityCounter = 5,

				/// <summary>
				/// 怒り状態突入。
				/// </summary>
				MonsterSuddenAttack = 6,

				/// <summary>
				/// 常に怒った状態モード(IsAngry無視して全アクション行う)。
				/// </summary>
				ForceHolding = 7,

				/// <summary>
				/// 無敵の緑カウンター。
				/// </summary>
				MaxCombo3 = 8,

				/// <summary>
				/// 魔導砲回数制限1。
				/// </summary>
				CannonLimit1 = 9,

				/// <summary>
				/// 魔導砲回数制限2。
				/// </summary>
				CannonLimit2 = 10,

				/// <summary>
				/// 魔導砲使用不可に。
				/// </summary>
				DisableCannon = 11,

				/// <summary>
				/// 魔導砲パーフェクト。
				/// </summary>
				CannonPerfect = 12,

				/// <summary>
				/// 魔導砲1発無効。
				/// </summary>
				CannonOnce = 13,

				/// <summary>
				/// 個数。
				/// </summary>
				Num = 14,
		}
}
