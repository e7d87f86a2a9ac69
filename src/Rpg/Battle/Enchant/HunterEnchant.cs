// ハンターにUIを経由して、バフあるいはデメリットを付与する
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle.Enchant
{
	// エンチャント(Behaviourから呼ばれる)
	public class HunterEnchant : AlterBehaviour<Hunter.EnchantFactor>
	{
		/// <summary>
		/// Shown in front of strEnchantUp; falls back to the factor's name when none is given.
		/// </summary>
		string enchantName;
		string strFactor;
		protected string strEnchantUp = DRAROTEC.SysTextData.GetText("battle_msg_status_up");
		SEPack sePack;

		public HunterEnchant(Hunter.EnchantFactor factor, string enchantName = null, string enchantUp = null)
			: base(factor)
		{
			// The factor name also builds the sound key "Hunter" plus factor and the cancel key.
			strFactor = factor.ToString();
			this.enchantName = string.IsNullOrEmpty(enchantName) ? strFactor : enchantName;
			if (!string.IsNullOrEmpty(enchantUp)) {
				this.strEnchantUp = enchantUp;
			}
			// May be null; OnActivate checks before playing.
			sePack = SEBaseData.Instance.GetSEPack("Hunter" + strFactor);
		}

		/// <summary>
		/// Example: a factor named X on battler 3 gives "X_3", so each battler and factor pair
		/// cancels its own delayed actions.
		/// </summary>
		string GetCancelKey(Battler battler)
		{
			return string.Format("{0}_{1}", strFactor, battler.Id);
		}

		// 非アクティブ化
		protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param)
		{
			// param is the FactorInfo that EnchantSet.Update passes in.
			var info = (EnchantSet<Hunter.EnchantFactor>.FactorInfo)param;
			// Clearing the value means the next Add starts again from zero.
			info.effectValue = 0;
			battleMaster.Effector.CancelDelayAction(GetCancelKey(battler));
		}
		// アクティブ化
		protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param)
		{
			var info = (EnchantSet<Hunter.EnchantFactor>.FactorInfo)param;
			// The status-up text is shown only when the stacked value is nonzero.
			if (info.effectValue != 0) {
				var hunter = battler.Cast<Hunter>();
				hunter.View.EnchantUp = enchantName + strEnchantUp;
			}
			string key = GetCancelKey(battler);
			// Cancelling under the same key first keeps a re-activation from stacking a second
			// sound.
			battleMaster.Effector.CancelDelayAction(key);
			if (sePack != null) {
				battleMaster.Effector.PlaySEWithCancelKey(sePack, key);
			}
		}

		// アクティブ
		protected override bool OnActive(BattleMaster battleMaster, Battler battler, object param)
		{
			var info = (EnchantSet<Hunter.EnchantFactor>.FactorInfo)param;
			// Counts down by frame time; once the time runs out it returns false, and
			// EnchantSet.Update writes that back into Check.
			info.effectTime -= Time.deltaTime;
			return (info.effectTime > 0.0f);
		}
	}

}
