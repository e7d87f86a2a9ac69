/*
 * Fills the summary panel above the record list for either attack or defense, using the same seven
 * labels with different meanings. Both modes share the shown count and the three rate texts set by
 * SetupRate.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
	// 戦績　上部情報　ビュー
	public class SimUIPvPResultLog : MonoBehaviour {
		[SerializeField] private UILabel	_labelCount;	//戦闘回数
		[SerializeField] private UILabel	_labelText01;	//攻撃勝利
		[SerializeField] private UILabel	_labelText02;	//攻撃敗北
		[SerializeField] private UILabel	_labelShow;		//防衛発動数
		[SerializeField] private UILabel	_labelAverage;	//防衛平均
		[SerializeField] private UILabel	_labelSkipRate;	//スキップ時補正
		[SerializeField] private UILabel	_labelRate;		//防衛補正
		
		public void SetupAttack( SimJsonPvPRecord recordData ) {
			_labelCount.text = SysTextData.GetText( "pvp_total_combat", recordData.attackNum );
			_labelText01.text = SysTextData.GetText( "common_times", recordData.attackWin );
			
			// Losses are derived rather than sent, e.g. 10 attacks with 7 wins gives 3.
			int attackLose = recordData.attackNum - recordData.attackWin;
			_labelText02.text = SysTextData.GetText( "common_times", attackLose );
			
			_labelShow.text = SysTextData.GetText( "guild_result_new_show", recordData.show );
			
			SetupRate( recordData );
		}
		
		public void SetupDefense( SimJsonPvPRecord recordData ) {
			_labelCount.text = SysTextData.GetText( "pvp_total_matcing", recordData.defenseNum );
			_labelText01.text = SysTextData.GetText( "common_times", recordData.defenseWin );
			// In defense mode the second slot shows the skip count instead of losses.
			_labelText02.text = SysTextData.GetText( "common_times", recordData.defenseSkip );
			
			_labelShow.text = SysTextData.GetText( "guild_result_new_show", recordData.show );
			
			SetupRate( recordData );
		}
		
		private void SetupRate( SimJsonPvPRecord recordData ) {
			// These values are already strings and are shown as they are.
			_labelAverage.text = recordData.defAvg;
			_labelSkipRate.text = recordData.skipAdd;
			_labelRate.text = recordData.deckRate;
		}
	}	// class SimUIPvPResultLog
}	// namespace Simulation
