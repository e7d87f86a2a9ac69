/*
 * Renders one page of a ranking event: the title, the banner, the player's own rank line, a page
 * label, and the ranking text split into 10-line cells in a scroll view. Setup may run again for
 * another page, and it clears the old cells first. Update then hides cells outside the panel's
 * clip region, so only cells near the visible area stay active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGuildRanking : MonoBehaviour
	{
		/// <summary>
		/// Number of ranking-text lines placed in each cell.
		/// </summary>
		const int LINE_HEIGHT = 10;
		SimJsonRankingEventInfo eventInfo_ = null;
		SimJsonRankingList rankingList_ = null;
		[SerializeField] SimUIScrollView _scrollView = null;
		[SerializeField] SimUITextureLoader _texBanner = null;
		[SerializeField] UILabel _labelTitle = null;
		[SerializeField] UILabel _labelRanking = null;
		[SerializeField] UILabel _labelMyRank = null;
		[SerializeField] UILabel _labelPage = null;
		[SerializeField] SimUIButton _buttonTop = null;
		[SerializeField] SimUIButton _buttonPrev = null;
		[SerializeField] SimUIButton _buttonNext = null;
		[SerializeField] SimUIButton _buttonBottom = null;
		[SerializeField] GameObject _prefabRanking = null;
		List<SimUICellLabel> cells_ = new List<SimUICellLabel>();

		public SimUIButton buttonTop { get { return _buttonTop; } }
		public SimUIButton buttonPrev { get { return _buttonPrev; } }
		public SimUIButton buttonNext { get { return _buttonNext; } }
		public SimUIButton buttonBottom { get { return _buttonBottom; } }

		public void Setup( SimJsonRankingEventInfo eventInfo, SimJsonRankingList rankingList )
		{
			eventInfo_ = eventInfo;
			rankingList_ = rankingList;

			_labelTitle.text = eventInfo_.rankingName;
			_texBanner.filename = "Assets/DLC/2DTextures/Ranking/{0}".FormatString( eventInfo_.banner.filename );
			_labelMyRank.text = rankingList_.myInfo;
			// A maxPage below 1 shows the disabled page label instead of current and max.
			if ( rankingList.maxPage >= 1 ) {
				_labelPage.text = SysTextData.GetText( "guild_ranking_page", rankingList.currentPage, rankingList.maxPage );
			} else {
				_labelPage.text = SysTextData.GetText( "guild_ranking_page_disable" );
			}

			// 長いテキストを分割して、セルとして作成する
			_prefabRanking.SetActive( false );
			_scrollView.ClearCells();
			cells_.Clear();

			// Trailing newlines are trimmed so that an empty last line makes no extra cell. Each
			// pass takes the next 10 lines: 23 lines yield cells of 10, 10 and 3 lines, while
			// empty text yields no cells because the first chunk joins to an empty string.
			IEnumerable<string> lines = rankingList_.rankingList.TrimEnd(new char[]{'\n'}).Split('\n');
			while ( true ) {
				string tmp = string.Join( "\n", lines.Take(LINE_HEIGHT).ToArray() );
				if ( !tmp.IsNullOrEmpty() ) {
					lines = lines.Skip(LINE_HEIGHT);
					// The hidden prefab is cloned and each clone is activated, so the template
					// itself never shows.
					var go = _prefabRanking.InstantiateAsChild( _scrollView.scrollView.transform );
					go.SetActive( true );
					var cell = go.GetComponent<SimUICellLabel>();
					cell.text = tmp;
					_scrollView.AddCell( cell );
					cells_.Add( cell );
				} else {
					break;
				}
			}

			_scrollView.ResetPosition( true );
			_scrollView.SetupDummyWidget();
		}

		void Update()
		{
			if ( _scrollView == null ) {
				return;
			}
			if ( cells_ == null ) {
				return;
			}

			var _panel = _scrollView.panel;
			var region = _panel.baseClipRegion;
			// top and bottom are the clip region's vertical bounds shifted by the panel's offset;
			// region y 0, w 400 and panel y 100 give -100 and 300.
			float top = region.y - region.w/2 + _panel.transform.localPosition.y;
			float bottom = region.y + region.w/2 + _panel.transform.localPosition.y;

			foreach( var cell in cells_ ) {
				// Cell positions are negated so they grow downward like the bounds, and a cell
				// stays active while cell_y plus or minus its height overlaps them; cell_y 350
				// with height 60 spans 290 to 410 and stays on.
				float cell_y = - cell.transform.localPosition.y;

				bool b = (( cell_y + cell.height ) >= top && ( cell_y - cell.height ) <= bottom);
				// SetActive is called only when the state actually changes.
				if ( cell.gameObject.activeSelf != b ) {
					cell.gameObject.SetActive( b );
				}
			}
		}
	}
}
