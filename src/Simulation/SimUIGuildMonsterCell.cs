/*
 * A scroll-view cell that shows one formation entry. It displays the monster name looked up from
 * base data, the hunter and nickname, an icon with level, its position's fill ratio and its
 * position tag. The entry is kept so the window can read a pressed cell's formation back.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGuildMonsterCell : SimUICell
	{
		public SimUIButton button {
			get { return _button; }
		}
		
		public SimUIButton buttonIcon {
			get { return _icon.button; }
		}
		
		public SimJsonGvGFormationData formation {
			get { return jsonData_; }
		}
		
		public void Setup (SimJsonGvGFormationData jsonData, SimGuildFormationInfo[] infos)
		{
			jsonData_ = jsonData;
			
			monsterBaseData_ = SimBaseDataUtil.GetMonsterBaseData (jsonData_.breed.id);
			
			_labelMonsterName.text = SysTextData.GetText ("breed_nick_name", monsterBaseData_.name);
			_labelHunterName.text = jsonData_.hunter;
			_labelNickName.text = jsonData_.breed.name;
			
			_icon.Setup (jsonData_.breed.id, jsonData_.breed.level, false);
			_icon.gearIcon.showLabel = SimUIGearIcon.IconLabel.Level;
			
			// The entry's position serves both as an index into infos and as the tag's position
			// value.
			_labelRatio.text = infos [jsonData.position].ratioString;
			
			_tag.Setup((SimGuildMonsterPosition)jsonData.position);
		}
		
		[SerializeField] UILabel _labelMonsterName;
		[SerializeField] UILabel _labelHunterName;
		[SerializeField] UILabel _labelNickName;
		[SerializeField] SimUICommonIcon _icon;
		[SerializeField] UILabel _labelRatio;
		[SerializeField] SimUIButton _button;
		[SerializeField] SimUIGuildMonsterTag  _tag;
		
		private SimJsonGvGFormationData jsonData_;
		
		private SimJsonMonsterBaseData monsterBaseData_;
	}
}
