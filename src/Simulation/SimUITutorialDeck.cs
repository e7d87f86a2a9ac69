/*
 * Fills one tutorial deck panel. Setup instantiates the deck cell prefab under _trsPlayer and
 * hands it the deck data. It then writes each hunter's total power, HP and power into the matching
 * DeckPlayer labels. releaseData_ drops the reference to the created cell.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// シミュレーション用デッキ.
	/// </summary>
	public class SimUITutorialDeck : MonoBehaviour {
		SimUICellQuestDeck cellDecks_ = null;

		/// <summary>
		/// プレイヤー.
		/// </summary>
		[Serializable]
		class DeckPlayer {
			public UILabel _labelTotalPower = null;
			public UILabel _labelHp = null;
			public UILabel _labelPower = null;

			/// <summary>
			/// セットアップ.
			/// </summary>
			public void Setup( SimJsonPlayerData player ){
				// This overload only forwards the player's hunter, so both overloads fill the same
				// three labels.
				Setup( player.hunter );
			}

			/// <summary>
			/// セットアップ.
			/// </summary>
			public void Setup( SimJsonHunterData hunter ){
				_labelTotalPower.text = hunter.totalPower.ToString();

				_labelHp.text = hunter.hp.ToString();

				_labelPower.text = hunter.power.ToString();
			}
		}

		[SerializeField]
		DeckPlayer[] _players = null;

		[SerializeField]
		Transform _trsPlayer = null;

		[SerializeField]
		UIScrollView _scrollView = null;
		/// <summary>
		/// スクロールビュー.
		/// </summary>
		public UIScrollView scrollView{ get{ return _scrollView; } } 

		[SerializeField]
		Animation _inAnimation = null;
		/// <summary>
		/// InAnimation.
		/// </summary>
		public Animation inAnimation{ get{ return _inAnimation; } } 

		bool setup_ = false;
		int deckId_ = 0;

		/// <summary>
		/// デッキ番号.
		/// </summary>
		public int deckId{ get{ return deckId_; } }

		/// <summary>
		/// セットアップ.
		/// </summary>
		public void Setup( GameObject prefabCell, SimJsonDeckData decckData ){
			var cellDecks = prefabCell.InstantiateAsChild( _trsPlayer ).GetComponent<SimUICellQuestDeck>();
			cellDecks_ = cellDecks;
			cellDecks_.SetupDeck( decckData );
			cellDecks = null;

			// Hunters map to _players by position, so the deck must not hold more hunters than
			// _players has entries; any label sets beyond the hunter count are left untouched.
			int count = 0;
			foreach( var player in decckData.hunterData ){
				_players[count].Setup( player );
				count++;
			}
		}

		/// <summary>
		/// 解放.
		/// </summary>
		public void releaseData_(){
			// Only the reference is cleared; the instantiated cell object stays in the hierarchy.
			cellDecks_ = null;
		}

		public SimUICellQuestDeck cellDecks{ get{ return cellDecks_; } }
	}
}
