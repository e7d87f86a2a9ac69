/*
 * Fills a pickup-gear detail panel from gacha feature data, and hides itself unless the feature's
 * cell value is 2. It takes the gear at evoIndex (the first by default) and shows its power or HP,
 * its gear burst and the ability from its last awakening entry.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimUIGachaPickupGear : MonoBehaviour {
	[SerializeField]
	private UILabel _labelAttack;
	[SerializeField]
	private UILabel _labelAttackTitle;

	[SerializeField]
	private UILabel _labelGearBurstTitle;
	[SerializeField]
	private UILabel _labelGearBurstDetail;

	[SerializeField]
	private UILabel _labelAbilityTitle;
	[SerializeField]
	private UILabel _labelAbilityDetail;

	public void Setup(SimJsonGachaFeatureData featureData, int evoIndex = 0)
	{
		// Null data or any cell value other than 2 deactivates the panel and stops. Otherwise the
		// panel is re-activated, so it can be reused after it was hidden.
		if (featureData == null || featureData.cell != 2) {
			gameObject.SetActive(false);
			return;
		}
		else {
			gameObject.SetActive(true);
		}
		
		var gears = featureData.gear;
		// evoIndex must be within the gear array.
		var gearBaseData = SimBaseDataUtil.GetBaseData(gears[evoIndex]);
		
		if (SimHunterUtil.IsWeapon(gears[evoIndex].id)) {
			_labelAttack.text = gears[evoIndex].power.ToString();
			_labelAttackTitle.text = SysTextData.GetText("profile_atk");
		}
		else {
			_labelAttack.text = gears[evoIndex].hp.ToString();
			_labelAttackTitle.text = SysTextData.GetText("profile_hp");
		}
		
		_labelGearBurstTitle.text = gearBaseData.gearBurstName;
		_labelGearBurstDetail.text = SimBaseDataUtil.GetGearBurstBaseData(gearBaseData).detail;
		
		// The last awake entry supplies the ability, so awake must not be empty.
		_labelAbilityTitle.text = gearBaseData.awake[gearBaseData.awake.Length - 1].abilityName;
		_labelAbilityDetail.text = gearBaseData.awake[gearBaseData.awake.Length - 1].abilityDetail;
	}
}
}
