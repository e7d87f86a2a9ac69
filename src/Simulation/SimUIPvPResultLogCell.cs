/*
 * Fills one row of the record list from an attack or defense record and keeps that record's id.
 * The list window reads the id when the row is pressed, to open the matching detail.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
	// 戦績セル
	public class SimUIPvPResultLogCell : MonoBehaviour {
		private long	recordId_;
		
		[SerializeField] private SimUIButton	_button			= null;
		[SerializeField] private UILabel		_labelTitle		= null;
		[SerializeField] private UILabel		_labelDate		= null;
		[SerializeField] private SimUIHunterRank	_hunterRank		= null;
		[SerializeField] private UILabel		_labelRivalName	= null;
		[SerializeField] private UILabel		_labelOther		= null;
		[SerializeField] private UILabel		_labelResult	= null;
		
		public SimUIButton button { get { return _button; } }
		public long recordId { get { return recordId_; } }
		
		public void SetupAttack( SimJsonPvPAttackRecordData recordData ) {
			_labelTitle.text = recordData.title;
			_labelRivalName.text = recordData.rivalName;

			_labelDate.text = SysTime.GetDateTime( recordData.time ).ToString( "yyyy/MM/dd" );
			
			_hunterRank.Setup( recordData.rivalRank );
			
			// The extra column shows the badge count for attack rows and the rate text for defense
			// rows.
			_labelOther.text = recordData.badge.ToString();
			
			_labelResult.text = recordData.result;
			
			// Set last, so recordId matches the labels only after Setup has run.
			recordId_ = recordData.id;
		}
		
		public void SetupDefense( SimJsonPvPDefenseRecordData recordData ) {
			_labelTitle.text = recordData.title;
			_labelRivalName.text = recordData.rivalName;
			
			_labelDate.text = SysTime.GetDateTime( recordData.time ).ToString( "yyyy/MM/dd" );
			
			_hunterRank.Setup( recordData.rivalRank );
			
			_labelOther.text = recordData.rate;
			
			_labelResult.text = recordData.result;
			
			recordId_ = recordData.id;
		}
	}	// class SimUIPvPResultLogCell
}	// namespace Simulation
