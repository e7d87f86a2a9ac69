/*
 * Fills one ranking-event banner cell from its event data: the title, the time span, the banner
 * texture, a single status marker, and whether the ranking button is enabled. The window reads the
 * three buttons to attach handlers.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUICellGuildRankingBanner : SimUICell
	{
		SimJsonRankingEventInfo jsonData_ = null;
		[SerializeField] SimUIButton _buttonRule = null;
		[SerializeField] SimUIButton _buttonRanking = null;
		[SerializeField] SimUITextureLoader _texBanner = null;
		[SerializeField] UILabel _labelTitle = null;
		[SerializeField] UILabel _labelTime = null;
		[SerializeField] GameObject[] _goStatuses = null;
		[SerializeField] SimUIButton _buttonBanner = null;

		public SimUIButton buttonRule { get { return _buttonRule; } }
		public SimUIButton buttonRanking { get { return _buttonRanking; } }
		public SimJsonRankingEventInfo jsonData { get { return jsonData_; } }
		public SimUIButton buttonBanner { get { return _buttonBanner; } }

		public void Setup( SimJsonRankingEventInfo jsonData )
		{
			jsonData_ = jsonData;

			_labelTitle.text = jsonData.rankingName;
			_labelTime.text = SimTimeUtil.ConvertTimeSpanString( jsonData.rankingStartTs, jsonData.rankingEndTs );

			// Only the marker whose index equals status is active: status 3 shows _goStatuses[3]
			// and hides the rest, and a status beyond the array hides them all. Null entries are
			// skipped.
			for ( int i=0; i<_goStatuses.Length; ++i ) {
				if ( _goStatuses[i] != null ) {
					_goStatuses[i].SetActive( i == jsonData.status );
				}
			}

			// The banner's file name is appended to the fixed Ranking texture folder.
			_texBanner.filename = "Assets/DLC/2DTextures/Ranking/{0}".FormatString( jsonData.banner.filename );
			buttonRanking.isEnable = isRankingEnable_( jsonData.status );
		}

		/// <summary>
		/// Statuses 2 through 5 enable the ranking button; any other value disables it.
		/// </summary>
		bool isRankingEnable_( int status )
		{
			switch ( status ) {
			case 2:	return true;
			case 3:	return true;
			case 4:	return true;
			case 5:	return true;
			default:	return false;
			}
		}
	}
}
