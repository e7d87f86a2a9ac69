/*
 * Fills one skill row: the short name, "Lv" plus the level, an icon and a checked mark. The values
 * come from the skill's base data entry for its current level. The checked mark's sprite
 * visibility is the row's only selection state, which the check property reads and writes.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimUIMonsterSkillSet : MonoBehaviour {

	//----------------------------------------------
	// member
	//----------------------------------------------

	private SimJsonMonsterSkillData skillData_;

	//----------------------------------------------
	// accessor
	//----------------------------------------------

	public SimUIButton button {
		get { return _button; }
	}

	public SimUIButton buttonDetail {
		get { return _buttonDetail; }
	}

	public SimJsonMonsterSkillData skillData {
		get { return skillData_; }
	}

	/// <summary>
	/// With no checked sprite assigned, check always reads false and writes are ignored.
	/// </summary>
	public bool check {
		get { return (_sprChecked != null) ? _sprChecked.enabled : false; }
		set { if(_sprChecked != null) { _sprChecked.enabled = value; } }
	}

	//----------------------------------------------
	// method
	//----------------------------------------------

	public void Setup(SimJsonMonsterSkillData skillData) {
		skillData_ = skillData;
		// Each failed lookup below returns early, leaving the row's labels and icon as the prefab
		// had them.
		if(!SysDebug.VerifyNotNull(skillData_)) {
			return;
		}

		// set skill data
		var baseData = SimBaseDataUtil.GetMonsterSkillBaseData(skillData.id);
		if(!SysDebug.VerifyNotNull(baseData)) {
			return;
		}
		var level = skillData.level;
		// Picks the base entry whose level equals the skill's level; for example, a level 3 skill
		// uses the entry with level 3.
		var data = baseData.data.Find(p => p.level == skillData.level);
		if(!SysDebug.VerifyNotNull(data)) {
			return;
		}

		var passiveId = data.passiveId;

		if(_labelName != null) {
			_labelName.text = baseData.shortName;
		}
		
		if(_labelLevel != null) {
			_labelLevel.text = "Lv" + skillData.level.ToString();
		}

		if(_sprIcon != null) {
			// The icon is keyed by the passive id of that level's entry, not by the skill id.
			_sprIcon.spriteName = SimIconUtil.GetMonsterSkillIconName(passiveId);
		}

		if(_sprChecked != null) {
			// The initial check mirrors whether the skill is currently set.
			_sprChecked.enabled = skillData.set;
		}
	}

	//----------------------------------------------
	// MonoBehaviour method
	//----------------------------------------------

	[SerializeField] private SimUIButton _button;
	[SerializeField] private SimUIButton _buttonDetail;
	[SerializeField] private UILabel _labelName;
	[SerializeField] private UILabel _labelLevel;
	[SerializeField] private UISprite _sprIcon;
	[SerializeField] private UISprite _sprChecked;
}

} // namespace
