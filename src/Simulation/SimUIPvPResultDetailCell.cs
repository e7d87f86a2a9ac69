/*
 * Shows one wave of a PvP record detail: its position tag, the monster's name, icon and level,
 * clear time, damage, battle number and a cleared mark. A monsterId of 0 sets only the tag and an
 * empty name, then returns, leaving the other labels as they were.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
	// ＰｖＰ戦績詳細ビューの敵情報
	public class SimUIPvPResultDetailCell : SimUICell {
		private SimJsonPvPRecordWaveData		waveData_			= null;
		private SimJsonMonsterBaseData			monsterBaseData_	= null;
		
		// GUI
		[SerializeField] private SimUICommonIcon	_icon				= null;
		[SerializeField] private UILabel			_labelMonsterName	= null;
		[SerializeField] private UILabel			_labelClearTime		= null;
		[SerializeField] private UILabel			_labelDamage		= null;
		[SerializeField] private UILabel			_labelBattleNum		= null;
		[SerializeField] private SimUIGuildMonsterTag	_tag			= null;
		[SerializeField] private GameObject			_goClear			= null;
		
		// プロパティ
		public SimJsonPvPRecordWaveData waveData { get { return waveData_; } }
		
		public void Setup( SimJsonPvPRecordWaveData waveData, int num ) {
			waveData_ = waveData;
			
			// The tag is set before the empty-wave check, so even an empty wave shows its
			// position.
			_tag.Setup( (SimGuildMonsterPosition)waveData.position );
			
			if (waveData_.monsterId == 0) {
				_labelMonsterName.text = string.Empty;
				return;
			}
			
			monsterBaseData_ = SimBaseDataUtil.GetMonsterBaseData( waveData_.monsterId );
			_labelMonsterName.text = monsterBaseData_.name;
			_icon.Setup( monsterBaseData_.monsterId, waveData_.monsterLevel );
			_icon.gearIcon.showLabel = SimUIGearIcon.IconLabel.Level;
			
			// A negative clear time shows as an empty label.
			if( waveData_.clearTime < 0 )
			{
				_labelClearTime.text = string.Empty;
			}
			else
			{
				// Splits milliseconds into minutes, seconds and hundredths; e.g. 125430 gives
				// milli 43, sec 125, minute 2, second 5, shown as 02, 05 and 43.
				int milli = waveData_.clearTime % 1000 / 10;
				int sec = waveData_.clearTime / 1000;
				int minute = sec / 60;
				int second = sec - minute*60;

				// Times of 100 minutes or more are capped to 99:59, and the hundredths stay as
				// computed.
				if (minute > 99) {
					minute = 99;
					second = 59;
				}

				string stringClearTime = SysTextData.GetText( "quest_detail_score", new object[] {
					minute.ToString( "D2" ),
					second.ToString( "D2" )
				});
				string stringClearTimeMilli = SysTextData.GetText( "quest_detail_score_milli", new object[] {
					milli.ToString( "D2" )
				});
				
				_labelClearTime.text = stringClearTime + stringClearTimeMilli;
			}
			
			_labelDamage.text = waveData_.damage.ToString();
			// num is the caller's wave number and is only inserted into the text.
			_labelBattleNum.text = SysTextData.GetText( "pvp_wave_battle", num.ToString() );
			
			_goClear.SetActive( waveData_.isClear );
		}
	}	// class SimUIPvPResultDetailCell
}	// namespace Simulation
