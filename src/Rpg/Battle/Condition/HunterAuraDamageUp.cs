/*
 * Damage-up aura that hands its looping effect id to HunterBase and loads its aura name, message
 * format and start and end effect packs.
 */
using Rpg.Battle.Data;
using DRAROTEC;
using UnityEngine;

namespace Rpg.Battle.Condition
{
	public class HunterAuraDamageUp : HunterAura
	{
		public HunterAuraDamageUp() : base(Hunter.ConditionFactor.AuraDamageUp, false, "HUN_DAMAGE_UP_AURA_LP")
		{
			this.auraName = SysTextData.GetText("battle_hunter_aura_damage_up", new object[0]);
			this.message = SysTextData.GetText("battle_msg_hunter_aura_damage_up", new object[0]);
			this.stPack = HunterBaseData.Instance.GetEffectPack("HUN_DAMAGE_UP_AURA_ST");
			this.edPack = HunterBaseData.Instance.GetEffectPack("HUN_DAMAGE_UP_AURA_ED");
		}
	}
}
