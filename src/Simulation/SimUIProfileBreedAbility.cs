/*
 * Fills a profile panel with a breed monster's attribute, stats, level, limit breaks and skill
 * count. It also shows how far the monster's experience has progressed toward the next level.
 * Setup looks up the breed and monster base data for the labels, then ExpSetup computes the
 * progress bar and the remaining experience. The remaining-experience label shows "-" once the
 * level has reached the cap for the current limit break.
 */
using System.Linq;
using DRAROTEC;
using UnityEngine;

namespace Simulation {
public class SimUIProfileBreedAbility : MonoBehaviour {

	//----------------------------------------------
	// MonoBehaviour member
	//----------------------------------------------

	[SerializeField] private UISprite _spriteType;
	[SerializeField] private UILabel _labelType;
	[SerializeField] private UILabel _labelAttack;
	[SerializeField] private UILabel _labelHp;
	[SerializeField] private UILabel _labelDefense;
	[SerializeField] private UILabel _labelLevel;
	[SerializeField] private UILabel _labelExp;
	[SerializeField] private UILabel _labelNextExp;
	[SerializeField] private UILabel _labelLimit;
	[SerializeField] private UILabel _labelSkill;
	[SerializeField] private UISlider _expNextLevelSlider;

	//----------------------------------------------
	// method
	//----------------------------------------------

	public void Setup(SimJsonBreedMonsterData breedData) {
		// data
		var baseData = SimBaseDataUtil.GetBreedMonsterBaseData(breedData.id);
		var monsterBaseData = SimBaseDataUtil.GetMonsterBaseData(baseData.monsterId);

		
		// attribute
		_spriteType.spriteName = "spr_attribute_{0}_s".FormatString(SimIconUtil.GetAttributePostFix(monsterBaseData.property));
		_labelType.text = SysTextData.GetText("equip_" + SimIconUtil.GetAttributePostFix(monsterBaseData.property));
		_labelAttack.text = breedData.attack.ToString();
		_labelHp.text = breedData.hp.ToString();
		_labelDefense.text = breedData.defense.ToString();

		// parameter
		_labelLevel.text =  breedData.level.ToString() + "/" + SimBreedLevelUtil.getLimitLevelMax(breedData, breedData.exceedLimit) ;
		_labelExp.text = breedData.exp.ToString();
		_labelLimit.text = SysTextData.GetText("equip_fraction", breedData.exceedLimit.ToString(), SimBaseDataUtil.GetLevelBaseData(breedData).maxLimitBreak );
		// Counts the skills currently set against maxSkill, for example "2/3".
		_labelSkill.text = breedData.skill.Count(p => p.set) + "/" + breedData.maxSkill;

		ExpSetup( breedData );
	}

	private void ExpSetup(SimJsonBreedMonsterData breedData){
		// Remaining experience is the threshold returned for the current level minus the current
		// experience.
		int next = SimBreedLevelUtil.getLimitLevelExp(breedData.level, SimBaseDataUtil.GetBaseData(breedData).rarity) - breedData.exp;
		// The previous level's threshold is the bar's starting point; level 0 or below is held at
		// 0.
		int lv = breedData.level - 1; //所持しているLVからスタート
		if(lv < 0) {
			lv = 0;
		}
		float maxData = SimBreedLevelUtil.getLimitLevelExp(breedData.level, SimBaseDataUtil.GetBaseData(breedData).rarity) - SimBreedLevelUtil.getLimitLevelExp(lv, SimBaseDataUtil.GetBaseData(breedData).rarity); 
		float subData = breedData.exp - SimBreedLevelUtil.getLimitLevelExp(lv, SimBaseDataUtil.GetBaseData(breedData).rarity); 
		// The bar is the progress between the two thresholds. For example, a previous threshold of
		// 600, a current threshold of 1000 and 800 experience give (800-600)/(1000-600) = 0.5,
		// with 200 remaining.
		_expNextLevelSlider.value = subData / maxData;
		_expNextLevelSlider.alpha = 1.0f;

		// An empty bar is hidden entirely instead of being drawn at zero width.
		if(_expNextLevelSlider.value == 0.0f){
			_expNextLevelSlider.alpha = 0.0f;
		}

		_labelNextExp.text = next.ToString();
		if(!StrengthLimitCheck(breedData)){
			_labelNextExp.text = "-";
		}
	}

	/// <summary>
	/// Returns true only while the level is below the cap for the current limit break count; in
	/// every other case it returns false.
	/// </summary>
	private bool StrengthLimitCheck(SimJsonBreedMonsterData breedData){
		SimJsonBreedMonsterMaxLevelData maxLvData = SimBaseDataUtil.GetLevelBaseData(breedData);

		//強化限界に到達していない場合
		if(SimBreedLevelUtil.getLimitLevelMax(breedData, breedData.exceedLimit) > breedData.level) {
			return true;
		}
		//強化限界到達してる場合
		if(breedData.exceedLimit >= maxLvData.maxLimitBreak){
			return false;
		}
		return false;
	}
}

}
