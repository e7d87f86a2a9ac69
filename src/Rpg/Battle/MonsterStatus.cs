using System;
using Rpg.Battle;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle {
	/// <summary>
	/// モンスターのステータスを保持するクラス.
	/// </summary>
	public class MonsterStatus {
		/// <summary> HEART判定の回数に使うビット数 </summary>
		public const int heartChanceCountBit = 5;

		public MonsterCommonStatus CommonStatus { get; private set; }

		public MonsterProfile Profile { get; private set; }
		public OrderAttackData OrderAttackData { get { return Profile.orderAttackData; } }
		/// <summary>
		/// 責任者フラグ.
		/// </summary>
		public bool	IsResponsible	{ get { return CommonStatus.IsResponsible; } }
		/// <summary>
		/// 最大ライフ(64bit)
		/// </summary>
		public long MaxLife { get { return CommonStatus.MaxLife; } }
		/// <summary>
		/// 最大ライフ(32bit-Cap)
		/// </summary>
		public int Int32MaxLife { get { return (CommonStatus.MaxLife > int.MaxValue) ? int.MaxValue : (int)CommonStatus.MaxLife; } }
		/// <summary>
		/// 現在ライフ(64bit)
		/// </summary>
		public long	Life	{ get { return CommonStatus.Life; } }
		/// <summary>
		/// 現在ライフ(32bit-Cap)
		/// </summary>
		public int Int32Life { get { return (CommonStatus.Life > int.MaxValue) ? int.MaxValue : (int)CommonStatus.Life; } }

		/// <summary> 気絶値 </summary>
		public int StunRate { get { return CommonStatus.StunRate; } }
		/// <summary> 怒り値 </summary>
		public int AngryRate { get { return CommonStatus.AngryRate; } }
		/// <summary> 生存しているか </summary>
		public bool	IsAlive { get { return CommonStatus.IsAlive; } }
		/// <summary>
		/// 無敵かどうか.
		/// </summary>
		public bool IsInvincible { get { return (NowCapability & Capability.TargetNoDamage) != 0; } }
		/// <summary>
		/// 振り回し中.
		/// </summary>
		public bool IsArmor { get { return (NowCapability & Capability.TargetArmor) != 0; } }

		/// <summary> リアクション値 </summary>
		public long ReactionDamage { get; set; }
		/// <summary>
		/// HEART判定用乱数
		/// </summary>
		public uint HeartChance { get; set; }
		/// <summary> なんでもアクション用ID </summary>
		public int OrderAttackId { get; set; }
		/// <summary> なんでもアクション回数 </summary>
		public int OrderAttackCount { get; set; }

		/// <summary>
		/// 現在の能力
		/// </summary>
		public Capability NowCapability	{ get; set; }
		/// <summary>
		/// 現在の行動ポリシー
		/// </summary>
		public ActionPolicy NowActionPolicy { get; set; }

		/// <summary>
		/// サブ行動
		/// </summary>
		public int SubAction { get; set; }

		/// <summary>
		/// サブ行動の値 (MonsterStateBase: 1 弱点, 4 弱点で捕獲チャンス).
		/// </summary>
		public static class SubActionType {
			public const int 打倒可能 = 1;
			public const int 捕獲中 = 4;
		}
		/// <summary>
		/// 部位壊し部位
		/// </summary>
		public int NowWeakPoint	{ get; set; }

		/// <summary>
		/// 地上にいるか.
		/// </summary>
		public bool IsGround { get; set; }

		/// <summary>
		/// ヒットアタックのロックオン通知を受けたか.
		/// </summary>
		public bool IsHitAttack { get; set; }

		/// <summary>
		/// モンスターの能力
		/// </summary>
		[Flags]
		public enum Capability {
			Attack				= 0x01,	// 攻撃
			AttackInput			= 0x02,	// 攻撃モーション中の入力受付
			NonTarget			= 0x10,	// ターゲットにならない
			TargetArmor			= 0x20,	// 振り回し中
			TargetNoDamage		= 0x40,	// 無敵
			None				= 0x00, // 動けない(気絶とか)
		}

		/// <summary>
		/// モンスターの行動ポリシー.
		/// </summary>
		[Flags]
		public enum ActionPolicy {
			NoCancelAction		= 0x01, // 行動を一定の間キャンセルさせない.
			OrderRestart		= 0x02, // 順番を探すために抽選からやり直し.
			OrderChange			= 0x04, // 順番を固定に切り替え
			RestartAction		= 0x08, // 現在のアクションを先頭から繰り返す.
			KeepStayTime		= 0x10, // 滞在時間を通常維持
			UpdateSpeed			= 0x20, // モーション速度更新
			Bypass				= 0x40, // バイパス（次の行動選択で消える。値はコードから分からず、次のビット）
			None				= 0x00, // ポリシーなし(指定しないと必ず0)
		}

		/// <summary>
		/// 攻撃の種類
		/// </summary>
		public static class AttackType {
			// Numbered in order; the number is not known from the code.
			public const int Normal = 0;
		}

		/// <summary> 生成 </summary>
		public MonsterStatus (MonsterProfile profile, MonsterCommonStatus commonStatus) {
			Profile = profile;

			CommonStatus = commonStatus;

			OrderAttackId = 0;
			OrderAttackCount = 0;

			IsGround = true;
			IsHitAttack = true;

			RefreshHeartChance();
		}

		/// <summary> 残ライフ%の取得 </summary>
		public int GetLifeRate() {
			return CommonStatus.GetLifeRate();
		}
		/// <summary>
		/// 現在HPに指定した分数を掛けた値を得る
		/// </summary>
		public long GetLifeWithRate(long rate, long denom = 100) {
			return CommonStatus.GetLifeWithRate(rate, denom);
		}
		/// <summary>
		/// 1倍時最大HPを指定した分数で割った値を得る
		/// </summary>
		public long GetMaxLifeWithRate(long rate, long denom = 100) {
			return CommonStatus.GetMaxLifeWithRate(rate, denom);
		}

		/// <summary>
		/// HEART判定.
		/// </summary>
		public bool CheckHeartChance() {
			BattleRules rule = BattleRules.Instance;

			// The low 5 bits count how many checks have been made since the last seed refresh.
			int y = (int)(HeartChance & 0x1F);
			// The result bit for check y sits y places above the 5 counter bits.
			bool rv = (HeartChance & (0x00000001 << (y + heartChanceCountBit))) != 0;

			// Incrementing HeartChance only advances the counter, because y stays below
			// heartChanceX and so never carries into the seed bits.
			if(++y < rule.heartChanceX) {
				// 乱数更新
				HeartChance++;
			} else {
				// シード値の更新
				RefreshHeartChance();
			}
			// After heartChanceX checks the seed is redrawn, so each round uses a fresh pattern.
			return rv;
		}
		/// <summary>
		/// HEARTシード値の更新.
		/// </summary>
		public void RefreshHeartChance() {
			BattleRules rule = BattleRules.Instance;
			// Starts with the lowest heartChanceY bits set, which is heartChanceY hits per round.
			uint seed = ((uint)1 << rule.heartChanceY) - 1;

			for(int i = 0 ; i < rule.heartChanceY ; i++) {
				// Picks a position from 0 up to heartChanceX - 2, since the int overload of Range
				// excludes its upper bound.
				int pos = UnityEngine.Random.Range(0, rule.heartChanceX - 1);
				// 空いている位置ならビットを移す
				if((seed & (0x00000001 << pos)) == 0) {
					seed |= ((uint)1 << (pos & 31));
					seed &= ~((uint)1 << (i & 31));
				}
			}

			// 判定処理の分の区画を空けておく.
			HeartChance = seed << 5;
		}

		/// <summary> 現在のパーツデータを取得 </summary>
		public SimJsonBattleMonsterPartsData GetPartsData(int weakPoint) {
			if(Profile.monsterData != null) {
				SimJsonBattleMonsterPartsData[] array = Profile.monsterData.parts;
				if(array != null) {
					// Only sub actions 1 and 4 have a part lookup; any other value returns null.
					switch(SubAction) {
						case 1:
						case 4:
							// Matches on NowWeakPoint, so the weakPoint argument has no effect on
							// the result.
							return Array.Find(array, (p) => p.partsType == NowWeakPoint);
					}
				}
			}
			return null;
		}
	}
}
