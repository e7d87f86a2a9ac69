/*
 * Shows the player's count of each of four quest key items. Setup looks up each key's item id in
 * the list's items and assigns the count through a property. Each setter stores the number and
 * writes it, followed by that item's unit, into the matching label. A key missing from the items
 * is shown as 0. The labels are inspector references and must be assigned before any setter runs.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// イベントクエストの鍵情報.
	/// </summary>
	public class SimUIEventQuestKey : MonoBehaviour {
		#region property
		/// <summary>
		/// ゴールデンの鍵の枚数のプロパティ.
		/// </summary>
		public int goldKey {
			get {
				return goldKey_;
			}
			set {
				goldKey_ = value;
				// The label shows the count plus the gold key item's unit; the other three setters
				// do the same with their own item id and label.
				_labelGoldKey.text = value.ToString()
					+ SimItemUtil.GetItemUnit(ITEM_QUEST_EVENT_KEY_GOLD);
			}
		}

		/// <summary>
		/// プラチナの鍵の枚数のプロパティ.
		/// </summary>
		public int platinaKey {
			get {
				return platinaKey_;
			}
			set {
				platinaKey_ = value;
				_labelPlatinaKey.text = value.ToString()
					+ SimItemUtil.GetItemUnit(ITEM_QUEST_EVENT_KEY_PLATINA);
			}
		}

		/// <summary>
		/// １週間耐久の鍵の枚数のプロパティ.
		/// </summary>
		public int weekKey {
			get {
				return weekKey_;
			}
			set {
				weekKey_ = value;
				_labelWeekKey.text = value.ToString()
					+ SimItemUtil.GetItemUnit(ITEM_QUEST_WEEK_KEY);
			}
		}

		/// <summary>
		/// 大侵攻の鍵の枚数のプロパティ.
		/// </summary>
		public int invasionKey {
			get {
				return invasionKey_;
			}
			set {
				invasionKey_ = value;
				_labelInvasionKey.text = value.ToString()
					+ SimItemUtil.GetItemUnit(ITEM_QUEST_INVASION_KEY);
			}
		}
		#endregion


		#region members
		/// <summary>
		/// These item ids are searched for in the list's items, and each one also supplies the unit
		/// appended to its label.
		/// </summary>
		private const int ITEM_QUEST_EVENT_KEY_GOLD		= 20000004;	//!< ゴールデンの鍵.
		private const int ITEM_QUEST_EVENT_KEY_PLATINA	= 20000005;	//!< プラチナの鍵.
		private const int ITEM_QUEST_WEEK_KEY			= 20000009;	//!< １週間耐久の鍵.
		private const int ITEM_QUEST_INVASION_KEY		= 20000010;	//!< 大侵攻の鍵.

		/// <summary>
		/// ゴールデンの鍵の枚数.
		/// </summary>
		private int goldKey_;

		/// <summary>
		/// プラチナの鍵の枚数.
		/// </summary>
		private int platinaKey_;

		/// <summary>
		/// １週間耐久の鍵の枚数.
		/// </summary>
		private int weekKey_;

		/// <summary>
		/// 大侵攻の鍵の枚数.
		/// </summary>
		private int invasionKey_;

		[SerializeField]
		private UILabel _labelGoldKey = null;		//!< 金色のラベル.

		[SerializeField]
		private UILabel _labelPlatinaKey = null;	//!< プラチナラベル.

		[SerializeField]
		private UILabel _labelWeekKey = null;		//!< 1週間耐久ラベル.

		[SerializeField]
		private UILabel _labelInvasionKey = null;	//!< 大侵攻ラベル.
		#endregion


		#region methods
		/// <summary>
		/// ウィンドウからのセットアップ.
		/// </summary>
		/// <param name="jsonData">Json data.</param>
		public void Setup(SimJsonEventQuestList jsonData) {
			// 鍵枚数取得.
			goldKey = getItemNum_(jsonData, ITEM_QUEST_EVENT_KEY_GOLD);
			// Each assignment goes through its property setter, so all four labels are refreshed
			// by one Setup call.
			platinaKey = getItemNum_(jsonData, ITEM_QUEST_EVENT_KEY_PLATINA);
			weekKey = getItemNum_(jsonData, ITEM_QUEST_WEEK_KEY);
			invasionKey = getItemNum_(jsonData, ITEM_QUEST_INVASION_KEY);
		}

		/// <summary>
		/// Json情報からアイテム情報を取得する
		/// </summary>
		/// <returns>アイテム個数.</returns>
		/// <param name="jsonData">Json data.</param>
		/// <param name="itemId">アイテムID</param>
		private int getItemNum_(SimJsonEventQuestList jsonData, int itemId) {
			// If an id appears twice, the first match wins; a null items list makes this call
			// throw.
			var itemData = jsonData.items.Find(p => p.id == itemId);
			// A missing item counts as 0 instead of causing an error.
			return itemData != null ? itemData.num : 0;
		}
		#endregion
	}
}
