/*
 * Holds one FactorInfo per value of the enum T, in an array indexed by the enum's integer value,
 * and routes activation, queries and messages to each factor's behaviour. Activate stores the
 * effect value, option value and extra parameter and raises the behaviour's Check flag; Deactivate
 * and DeactivateAll lower it. Update asks each stored behaviour for its new state and writes the
 * result back into Check. A factor with no entry answers false, 0 or null to queries and ignores
 * commands.
 */
using System;
using UnityEngine;

using Rpg;

namespace Rpg.Battle
{
	///------------------------------------
	/// <summary>
	/// 条件フラグの集合
	/// </summary>
	public class ConditionFlagSet<T> where T : struct
	{
		///------------------------------------
		/// <summary>
		/// 状態異常情報
		/// </summary>
		public class FactorInfo
		{
			/// <summary>
			/// Update passes this object to its behaviour, so the behaviour reads the values stored
			/// here.
			/// </summary>
			public AlterBehaviour<T>	behaviour;	///< ふるまい
			public Int64				effectValue;///< 効果値
			public Int64				optionValue;///< 補助値
			public object				extraParam;	///< 追加パラメータ
			/// <summary>
			/// Set only by the constructor. A kept factor survives DeactivateAll unless that call
			/// is forced.
			/// </summary>
			public bool isKeep
			{
				get;
				private set;
			}

			public FactorInfo(AlterBehaviour<T> behaviour, bool isKeep = false)
			{
				this.behaviour = behaviour;
				this.isKeep = isKeep;
			}
		}


		// 状態異常情報
		private FactorInfo[] infos;


		///------------------------------------
		public ConditionFlagSet(FactorInfo[] infos = null)
		{
			// One slot per enum member. Each factor's integer value must be below that count: an
			// enum with values 0 to 9 gives ten slots, and a value of 10 would index out of range.
			this.infos = new FactorInfo[Enum.GetValues(typeof(T)).Length];

			if (infos != null) {
				foreach (FactorInfo info in infos) {
					// When two entries share a factor, the later one replaces the earlier.
					this.infos [Convert.ToInt32 (info.behaviour.Factor)] = info;
				}
			}
		}

		///------------------------------------
		/// <summary>
		/// 状態異常を設定する
		/// </summary>
		/// <param name="info">Info.</param>
		public void SetCondition(FactorInfo info)
		{
			// Replaces the whole entry stored for the factor, including its values and behaviour.
			infos[Convert.ToInt32(info.behaviour.Factor)] = info;
		}

		///------------------------------------
		/// <summary>
		/// 状態異常チェック
		/// </summary>
		/// <param name="factor">Factor.</param>
		public Boolean Check(T factor)
		{
			FactorInfo info = infos[Convert.ToInt32(factor)];

			// The on/off flag lives on the behaviour, not on FactorInfo.
			return (info != null ? info.behaviour.Check : false);
		}

		///------------------------------------
		/// <summary>
		/// 状態異常の効果値を取得
		/// </summary>
		/// <returns>The effect value.</returns>
		/// <param name="factor">Factor.</param>
		public Int64 GetEffectValue(T factor)
		{
			FactorInfo info = infos[Convert.ToInt32(factor)];

			return (info != null ? info.effectValue : 0);
		}
		///------------------------------------

		/// <summary>
		/// 状態異常の補助値を取得
		/// </summary>
		/// <returns>The option value.</returns>
		/// <param name="factor">Factor.</param>
		public Int64 GetOptionValue(T factor)
		{
			FactorInfo info = infos[Convert.ToInt32(factor)];

			return (info != null ? info.optionValue : 0);
		}


		///------------------------------------
		/// <summary>
		/// 状態異常の追加パラメータ
		/// </summary>
		/// <returns>The extra parameter.</returns>
		/// <param name="factor">Factor.</param>
		public object GetExtraParam(T factor)
		{
			FactorInfo info = infos[Convert.ToInt32(factor)];
			
			return (info != null ? info.extraParam : null);
		}


		///------------------------------------
		/// <summary>
		/// 有効にする
		/// </summary>
		/// <param name="factor">Factor.</param>
		/// <param name="effectValue">Effect value.</param>
		/// <param name="optionValue">Option value.</param>
		/// <param name="extraParam">Extra parameter.</param>
		public void Activate(T factor, Int64 effectValue, Int64 optionValue, object extraParam = null)
		{
			FactorInfo info = infos[Convert.ToInt32(factor)];
			if (info != null) {
				info.effectValue = effectValue;
				info.optionValue = optionValue;
				// extraParam defaults to null, so activating without it clears any earlier
				// parameter.
				info.extraParam = extraParam;
				// Check is raised last, after all three values are in place.
				info.behaviour.Check = true;
			}
		}

		///------------------------------------
		/// <summary>
		/// 無効にする
		/// </summary>
		/// <param name="factor">Factor.</param>
		public void Deactivate(T factor)
		{
			FactorInfo info = infos[Convert.ToInt32(factor)];
			if (info != null) {
				info.behaviour.Check = false;
			}
		}

		///------------------------------------
		/// <summary>
		/// 全て無効にする
		/// </summary>
		/// <param name="isForce">強制的にOFFにするか</param>
		public void DeactivateAll(bool isForce = false)
		{
			foreach (FactorInfo info in infos) {
				if (info != null) {
					// Kept entries stay on unless isForce is true.
					if( isForce || !info.isKeep ){
						info.behaviour.Check = false;
					}
				}
			}
		}

		public void SendMessage4LongValue(T factor, BattleMaster battleMaster, Battler battler, Int64 message, Int64 value = 0, object param = null)
		{
			// A factor with no entry drops the message silently; the same holds for SendMessage.
			FactorInfo info = infos[Convert.ToInt32(factor)];
			if (info != null) {
				info.behaviour.SendMessage4LongValue(battleMaster, battler, message, value, param);
			}
		}

		///------------------------------------
		/// <summary>
		/// メッセージを送信する
		/// </summary>
		/// <param name="factor">Factor.</param>
		/// <param name="message">Message.</param>
		/// <param name="value">Value.</param>
		/// <param name="param">Parameter.</param>
		public void SendMessage(T factor, BattleMaster battleMaster, Battler battler, Int32 message, Int32 value = 0, object param = null)
		{
			FactorInfo info = infos[Convert.ToInt32(factor)];
			if (info != null) {
				info.behaviour.SendMessage(battleMaster, battler, message, value, param);
			}
		}

		///------------------------------------
		/// <summary>
		/// メッセージを送信する(全要素に送信される)
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="value">Value.</param>
		/// <param name="param">Parameter.</param>
		public void SendMessageAll(BattleMaster battleMaster, Battler battler, Int32 message, Int32 value = 0, object param = null)
		{
			foreach (FactorInfo info in infos) {
				if (info != null) {
					info.behaviour.SendMessage(battleMaster, battler, message, value, param);
				}
			}
		}

		///------------------------------------
		/// <summary>
		/// 状態異常の更新
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="battler">Battler.</param>
		public void Update(BattleMaster battleMaster, Battler battler)
		{
			foreach (FactorInfo info in infos) {
				if (info != null) {
					// The behaviour returns its new state, which is copied into Check only when it
					// differs, so an unchanged state is never reassigned.
					Boolean resultFlag = info.behaviour.Update(battleMaster, battler, info);

					if (info.behaviour.Check != resultFlag) {
						info.behaviour.Check = resultFlag;
					}
				}
			}
		}
	}
}
