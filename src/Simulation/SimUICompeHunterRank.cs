/*
 * Fills the rank header from competition data. When the event limit is non-empty it shows the
 * event block with daily rank, total rank and points; otherwise it shows the normal block. In both
 * cases it fills the hunter rank name, short name, icon and point labels from the base rank table.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUICompeHunterRank : MonoBehaviour
	{
		[SerializeField]
		private GameObject    _goNormal = null;

		[SerializeField]
		private GameObject    _goEvent = null;

		[SerializeField]
		private SimUIButton   _challengeButton = null;

		[SerializeField]
		private UILabel	      _eventDateLabel = null;

		[SerializeField]
		private UILabel		  _dailyRankingLabel = null;

		[SerializeField]
		private UILabel	      _totalRankingLabel = null;

		[SerializeField]
		private UILabel		  _totalPointLabel = null;

		[SerializeField]
		private SimUIButton   _tournamentButton = null;

		[SerializeField]
		private SimUIButton   _pointButton = null;

		[SerializeField]
		private UILabel		  _nextRankExpLabel = null;

		[SerializeField]
		private UILabel       _hunterRankLabel = null;

		[SerializeField]
		private UILabel		  _totalRankExpLabel = null;

		[SerializeField]
		private UILabel       _hunterRankShortLabel = null;

		[SerializeField]
		private UISprite      _rankSprite = null;

		/// <summary>
		/// SimCompeTopView anchors the reward list's scroll view to this transform.
		/// </summary>
		[SerializeField]
		private Transform 	  _rulerRoot = null;			//目盛root

		[SerializeField]
		private UIPanel	      _rulerPanel = null;			//目盛のパネル

		[SerializeField]
		private SimUIMainBanner _mainBanner = null;			//バナー

		#region Variables

		public SimUIButton tournamentButton	{
			get { return _tournamentButton; }
			set { _tournamentButton = value; }
		}

		public SimUIButton pointButton {
			get { return _pointButton; }
			set { _pointButton = value; }
		}

		public SimUIButton challengeButton {
			get { return _challengeButton; }
			set { _challengeButton = value; }
		}

		public Transform rulerRoot {
			get { return _rulerRoot; }
			set { _rulerRoot = value; }
		}

		public UIPanel rulerPanel {
			get { return _rulerPanel; }
		}

		#endregion


		public void Setup(SimJsonCompeTop compeData)
		{
			string str = string.Empty;
			if(compeData.eventInfo.limit != string.Empty){
				_goEvent.SetActive (true);
				_goNormal.SetActive (false);
				_eventDateLabel.text = "2000/01/01～2100/01/01";
				// A rank of 0 means no participation, so the label shows the none-participation
				// text instead of a number.
				if(compeData.eventInfo.dailyRank != 0){
					str = compeData.eventInfo.dailyRank.ToString();
					_dailyRankingLabel.text = SysTextData.GetText("compe_rank", str);
				}else{
					_dailyRankingLabel.text = SysTextData.GetText("compe_none_participation");
				}

				if(compeData.eventInfo.totalRank != 0){
					str = compeData.eventInfo.totalRank.ToString();
					_totalRankingLabel.text = SysTextData.GetText("compe_rank", str);
				}else{
					_totalRankingLabel.text = SysTextData.GetText("compe_none_participation");
				}
				str = compeData.eventInfo.totalPoint.ToString();
				_totalPointLabel.text = SysTextData.GetText("compe_point", str);	
			}else{
				_goNormal.SetActive (true);
				_goEvent.SetActive (false);
			}

			str = compeData.hunterRankInfo.rankUpPoint.ToString();
			_nextRankExpLabel.text = SysTextData.GetText("compe_exp", str);

			// hunterRankId is 1-based: id 1 reads index 0. Id 0, or an id beyond the table, goes
			// out of range.
			_hunterRankLabel.text = SimParamManager.jsonGameBaseData.hunterRank [compeData.hunterRankInfo.hunterRankId - 1].name;
			str = compeData.hunterRankInfo.hunterPoint.ToString();
			_totalRankExpLabel.text = SysTextData.GetText("compe_exp", str);

			_hunterRankShortLabel.text = SimParamManager.jsonGameBaseData.hunterRank [compeData.hunterRankInfo.hunterRankId - 1].shortName;
			// The layer is appended to the sprite prefix; for example, layer 3 gives
			// "spr_icon_hr_03".
			_rankSprite.spriteName = "spr_icon_hr_0" + SimParamManager.jsonGameBaseData.hunterRank [compeData.hunterRankInfo.hunterRankId - 1].layer.ToString();
		}

	}
}
