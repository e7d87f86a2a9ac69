/*
 * Fills the header of a PvP record detail with the record's title, date, result, and both sides'
 * names, ranks, rates and roles. The isAttack flag decides which side is labelled attack: when
 * true the player is attack and the rival defense, and when false the two are swapped. The
 * player's name comes from the global player data and the rival's from the record.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	// ＰｖＰ戦績詳細ビュー
	public class SimUIPvPResultDetail : MonoBehaviour {
		[SerializeField] private SimUIScrollView	_scrollView		= null;
		[SerializeField] private Transform			_scrollRoot		= null;
		[SerializeField] private UILabel			_labelTitle		= null;
		[SerializeField] private UILabel			_labelDate		= null;
		[SerializeField] private UILabel			_labelResult	= null;
		[SerializeField] private UILabel			_labelMyType	= null;
		[SerializeField] private UILabel			_labelMyName	= null;
		[SerializeField] private UILabel			_labelMyRate	= null;
		[SerializeField] private SimUIHunterRank	_rankMy			= null;
		[SerializeField] private UILabel			_labelRivalType	= null;
		[SerializeField] private UILabel			_labelRivalName	= null;
		[SerializeField] private UILabel			_labelRivalRate	= null;
		[SerializeField] private SimUIHunterRank	_rankRival		= null;
		
		public SimUIScrollView	scrollView { get { return this._scrollView; } }
		public Transform		scrollRoot { get { return this._scrollRoot; } }
		
		public void Setup( SimJsonPvPRecordDetailData detailData, bool isAttack ) {
			_labelTitle.text = detailData.title;
			// The record time is converted through SysTime and shown as year/month/day only.
			_labelDate.text = SysTime.GetDateTime( detailData.time ).ToString( "yyyy/MM/dd" );
			_labelResult.text = detailData.result;
			
			_labelMyName.text = SimParamManager.jsonPlayerData.name;
			_rankMy.Setup( detailData.myRank );
			// The two role labels always take opposite texts, so exactly one side shows attack.
			_labelMyType.text = isAttack ? SysTextData.GetText( "common_attack" ) : SysTextData.GetText( "pvp_defense" );
			_labelMyRate.text = detailData.myRate;
			
			_labelRivalName.text = detailData.rivalName;
			_rankRival.Setup( detailData.rivalRank );
			_labelRivalType.text = isAttack ? SysTextData.GetText( "pvp_defense" ) : SysTextData.GetText( "common_attack" );
			_labelRivalRate.text = detailData.rivalRate;
		}
	}	// class SimUIPvPResultDetail
}	// namespace Simulation
