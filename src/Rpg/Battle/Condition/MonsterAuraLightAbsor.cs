/*
 * Drives a timed monster aura that here affects only display. The constructor reads the name and
 * message text and size-keyed start and end effect packs. Activation shows the aura, plays the
 * start pack and prints the message with the effect and option values. At check start the
 * reciprocal of the effect time is kept; each active update multiplies by it for the time gauge.
 * Deactivation hides the aura and plays the end pack.
 */
using UnityEngine;
using Rpg.Battle.Data;


namespace Rpg.Battle.Condition
{
	// ============================================================
	/*!
		@brief	光属性無効オーラ
	*/
	public class MonsterAuraLightAbsor : MonsterBase
	{
		private string		auraName;
		private string		message;
		private EffectPack	stPack;
		private EffectPack	edPack;
		private EffectPack	sgPack;

		/// <summary>
		/// 1 / effectTime saved when checking starts. An effectTime of 8 gives 0.125, and a later
		/// effectTime of 2 draws a gauge of 0.25. A zero time keeps 0 rather than dividing by zero.
		/// </summary>
		protected float	timeRecp = 0f;

		// コンストラクタ
		public MonsterAuraLightAbsor(string size)
				:  base(Monster.ConditionFactor.AuraLightAbsor, false, "MON_ABSB_LIGHT_AURA_LP_" + size)
		{
			auraName = DRAROTEC.SysTextData.GetText("battle_monster_aura_light_absr");
			message  = DRAROTEC.SysTextData.GetText("battle_msg_monster_aura_light_absr");

			stPack = MonsterBaseData.Instance.GetEffectPack("MON_ABSB_LIGHT_AURA_ST_" + size);
			edPack = MonsterBaseData.Instance.GetEffectPack("MON_ABSB_LIGHT_AURA_ED_" + size);
		}

		/*!
			@brief	状態固有の監視処理
					チェックがtrueになったら、１回だけ呼ばれる
		*/
		protected override void OnUpdateCheckSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			//	チェック開始時に発動時間の逆数を求めておく
			if( Check )
				timeRecp = (info.effectTime != 0.0f) ? ( 1.0f / info.effectTime ) : 0.0f;
		}

		
		/*!
			@brief	状態固有の状態解除時の処理
		*/
		protected override void OnInactivateSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			//	モンスター表示処理
			monster.View.ShowAura(false, false);
			monster.CreateEffect( battleMaster, edPack );

		}

		/*!
			@brief	状態固有の状態に入った時の処理
		*/
		protected override void OnActivateSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			//	モンスター表示処理
			monster.View.ShowAura(true, false);
			monster.CreateEffect( battleMaster, stPack );

			//	表示用文字列設定
			monster.View.AuraName		= auraName;
			// {0} in the template receives effectValue and {1} receives optionValue.
			monster.View.DispAuraStatus( string.Format(message, info.effectValue, info.optionValue) );
		}



		/*!
			@brief	状態固有メイン処理
		*/
		protected override bool OnActiveSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			//	継続時間をタイマーに描画させる
			monster.View.TimeGauge = (info.effectTime > 0.0f) ? ( info.effectTime * timeRecp ) : 0.0f;

			return false;
		}
	}
}
