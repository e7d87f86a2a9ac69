/*
 * Base behaviour for hunter buffs. Activation cancels any delayed action under a key built from
 * the factor name and battler id, then plays the factor's sound pack under that same key. When the
 * stacked effect value is nonzero, it also shows the buff name followed by the status-up text.
 * Deactivation only cancels under that key.
 */
using DRAROTEC;
using Rpg.Battle.Data;
using Hunter = Rpg.Battle.Hunter;

namespace Rpg.Battle.MultiBuff {
	/// <summary>
	/// ハンター用多重バフのベース.
	/// </summary>
	public class HunterMultiBuff : StateBehaviour<Hunter.MultiBuffFactor> {

		#region メンバ変数
		private string magicName;	//魔法名(派生先引数)
		private string strFactor;	//ファクター文字列
		protected string strMagicUp	= SysTextData.GetText("battle_msg_status_up");
		#endregion

		public HunterMultiBuff(Hunter.MultiBuffFactor factor, string magicName = null, string magicUp = null) : base(factor) {
			strFactor = factor.ToString();
			// A null or empty name falls back to the factor's enum name for the display text.
			this.magicName = string.IsNullOrEmpty(magicName) ? strFactor : magicName;
			//任意の魔法の表示を差し替え
			if(!string.IsNullOrEmpty(magicUp)) {
				strMagicUp = magicUp;
			}
			sePack = SEBaseData.Instance.GetSEPack("Hunter" + strFactor);
		}
		Data.SEPack sePack = null;
		private string GetCancelKey(Battler battler) {
			return string.Format("{0}_{1}",strFactor, battler.Id);
		}

		protected override void OnInactivate(BattleMaster battleMaster, Battler battler, object param) {
			battleMaster.Effector.CancelDelayAction(GetCancelKey(battler));
		}

		protected override void OnActivate(BattleMaster battleMaster, Battler battler, object param) {
			// The param must be a FactorInfo of this factor set, or the cast throws.
			var info = (MultiBuffSet<Hunter.MultiBuffFactor>.FactorInfo)param;
			if(info.effectValue != 0) {
				var hunter = battler.Cast<Hunter>();
				hunter.View.MagicUp = magicName + strMagicUp;
			}
			string key = GetCancelKey(battler);
			battleMaster.Effector.CancelDelayAction(key);
			if(sePack != null) {
				battleMaster.Effector.PlaySEWithCancelKey(sePack, key);
			}
		}
	}
}
