/*
 * Gear-burst damage-up aura that passes its looping effect id to HunterBase and loads its
 * localized aura name, status message format and start and end effect packs.
 */
using Rpg.Battle.Data;
using DRAROTEC;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAuraGearBurstDamageUp : HunterAura
	{
		public HunterAuraGearBurstDamageUp() : base(Hunter.ConditionFactor.AuraGearBurstDamageUp, false, "HUN_GB_DAMAGE_UP_AURA_LP")
		{
			this.auraName = SysTextData.GetText("battle_hunter_aura_gb_damage_up", new object[0]);
			this.message = SysTextData.GetText("battle_msg_hunter_aura_gb_damage_up", new object[0]);
			this.stPack = HunterBaseData.Instance.GetEffectPack("HUN_GB_DAMAGE_UP_AURA_ST");
			this.edPack = HunterBaseData.Instance.GetEffectPack("HUN_GB_DAMAGE_UP_AURA_ED");
		}
	}
}
