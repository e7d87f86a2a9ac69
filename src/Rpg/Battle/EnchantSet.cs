/*
 * Holds the enchant state of one battler, with one FactorInfo slot per value of the enum T,
 * indexed by the value's integer. Add stacks a value up to a limit, extends the time and sets the
 * behaviour's Check flag. Update runs each behaviour and copies its result back into Check, while
 * Clear and ClearAll only drop Check. Bias shifts values when read, and ActiveBias and
 * ActiveBiasRate scale them when added.
 */
using DRAROTEC;
using System;
using UnityEngine;
using Rpg.Battle.Data;
using Rpg.Battle.Enchant;

namespace Rpg.Battle
{
	// エンチャントセット
	public class EnchantSet<T> where T : struct
	{
		public class FactorInfo
		{
			public AlterBehaviour<T> behaviour;
			public long effectValue;
			/// <summary>
			/// Starts at -1 until an Add sets it.
			/// </summary>
			public float effectTime = -1.0f;
			public FactorInfo(AlterBehaviour<T> behaviour){
				this.behaviour = behaviour;
			}
		}
		
		private FactorInfo[] infos;

		public EnchantSet(FactorInfo[] infos, int bias, int activeBias, int activeBiasRate) {
			this.Bias = bias;
			this.ActiveBias = activeBias;
			// The rate is a percentage: activeBiasRate 20 gives 120, and -150 gives 0.
			this.ActiveBiasRate = Mathf.Max(0, 100 + activeBiasRate);
			// The array length is the enum's value count, so enum values must run from 0 upward.
			// Factors missing from infos stay null, and every method skips them.
			this.infos = new FactorInfo[Enum.GetValues(typeof(T)).Length];
			foreach (var info in infos) {
				// If two entries share a factor, the later one wins.
				this.infos[Convert.ToInt32(info.behaviour.Factor)] = info;
			}
		}
		public int Bias {get; private set;}
		public int ActiveBias {get; private set;}
		public int ActiveBiasRate {get; private set;}

		// アクティブ
		public bool IsActive(T factor) {
			FactorInfo info = infos[Convert.ToInt32(factor)];
			// An active factor must also not need an update.
			return (info != null && info.behaviour.Check && !info.behaviour.NeedUpdate);
		}

		public float GetRemainTime(T factor) {
			FactorInfo info = infos[Convert.ToInt32(factor)];
			// Returns 0 for a missing slot, but otherwise the raw time, which may still be -1.
			return (info != null) ? info.effectTime : 0.0f;
		}

		// 有効エフェクトを得る
		public int GetEffectValue(T factor) {
			FactorInfo info = infos[Convert.ToInt32(factor)];
			// Example: a value of 5 with Bias -8 gives 0, never a negative.
			return (info != null) ? Mathf.Max(0, (int)info.effectValue + this.Bias) : 0;
		}

		// 状態のチェック
		public bool IsAnyActive(Predicate<FactorInfo> match = null)
		{
			foreach (var info in infos) {
				if (info != null && info.behaviour.Check && (match == null || match(info))) {
					return true;
				}
			}
			return false;
		}
		
		// ファクター追加
		public void Add(T factor, long effectValue, long limitValue, float effectTime = 0.0f)
		{
			FactorInfo info = infos[Convert.ToInt32(factor)];
			if (info != null) {
				// When the factor is not checked, the old value and time are dropped, so a fresh
				// add starts from zero.
				if (!info.behaviour.Check) {
					info.effectValue = 0;
					info.effectTime = 0.0f;
				}
				// At or above the limit the value is left unchanged, but the time is still
				// extended.
				if (info.effectValue < limitValue) {
					// Example: effectValue 10, rate 120 and ActiveBias 2 give 10*120/100 + 2 = 14,
					// then capped at limitValue.
					long v = (int)(effectValue * this.ActiveBiasRate / 100) + this.ActiveBias;
					info.effectValue = SysUtil.Min(info.effectValue + v, limitValue);
				}
				// Add never shortens the remaining time.
				info.effectTime = Mathf.Max(info.effectTime, effectTime);
				info.behaviour.Check = true;
			}
		}
		
		// ファクターの消去
		public void Clear(T factor)
		{
			FactorInfo info = infos[Convert.ToInt32(factor)];
			if (info != null) {
				info.behaviour.Check = false;
			}
		}
		// ファクターの消去
		public void ClearAll()
		{
			foreach (var info in infos) {
				if (info != null) {
					info.behaviour.Check = false;
				}
			}
		}
		// 表示リセット
		public void ResetAll()
		{
			foreach (var info in infos) {
				if (info != null) {
					info.behaviour.Reset();
				}
			}
		}

		// 更新
		public void Update(BattleMaster battleMaster, Battler battler) {
			foreach (var info in infos) {
				if (info != null) {
					bool check = info.behaviour.Update(battleMaster, battler, info);
					// Check is written only when it changes.
					if (info.behaviour.Check != check) {
						info.behaviour.Check = check;
					}
				}
			}
		}
	}
}
