/*
 * Fills a profile panel with a breed monster's attribute icon and name, its movement type, its
 * kill count, its height and weight text and its flavor text. The attribute comes from the monster
 * base data found through the breed base data. The remaining values come from the breed data's
 * monster record.
 */
using DRAROTEC;
using UnityEngine ;

namespace Simulation {
public class SimUIProfileBreedInfo : MonoBehaviour {

	//----------------------------------------------
	// MonoBehaviour member
	//----------------------------------------------

	[SerializeField] private UISprite _spriteAttribute;
	[SerializeField] private UILabel _labelAttribute;
	[SerializeField] private UILabel _labelType;
	[SerializeField] private UILabel _labelHunt;
	[SerializeField] private UILabel _labelHeight;
	[SerializeField] private UILabel _labelWeight;
	[SerializeField] private UILabel _labelBook;
	
	//----------------------------------------------
	// method
	//----------------------------------------------

	public void Setup(SimJsonBreedMonsterData breedData) {
		// data
		var baseData = SimBaseDataUtil.GetBreedMonsterBaseData(breedData.id);
		var monsterBaseData = SimBaseDataUtil.GetMonsterBaseData(baseData.monsterId);

		// The sprite name is built from the attribute postfix; the same postfix also forms the
		// text key below.
		_spriteAttribute.spriteName = "spr_attribute_{0}_s".FormatString(SimIconUtil.GetAttributePostFix(monsterBaseData.property));
		_labelAttribute.text = SysTextData.GetText("equip_" + (SimIconUtil.GetAttributePostFix(monsterBaseData.property)));

		WriteFGTypeData(monsterBaseData.fgType);

		_labelHunt.text = breedData.monster.killNum.ToString();
		_labelHeight.text = breedData.monster.lengthText;
		_labelWeight.text = breedData.monster.weightText;
		_labelBook.text = breedData.monster.flavorText;

	}
	/// <summary>
	/// 空中/陸上の出力テキスト
	/// </summary>
	private void WriteFGTypeData(int type){
		// Types 1 and 2 have fixed keys. Any other type looks up "equip_monster_type_" plus the
		// number (for example, 5 gives "equip_monster_type_5"), and falls back to the unknown text
		// when that lookup gives null or empty.
		switch(type){
			case 1://陸
				_labelType.text = SysTextData.GetText( "equip_monster_land");
				break;
			case 2://空
				_labelType.text = SysTextData.GetText( "equip_monster_air");
				break;
			default:
				_labelType.text = SysTextData.GetText("equip_monster_type_" + type);
				if(string.IsNullOrEmpty(_labelType.text)) {
					_labelType.text = SysTextData.GetText("equip_unknown");
				}
				break;
		}
	}
}
}
