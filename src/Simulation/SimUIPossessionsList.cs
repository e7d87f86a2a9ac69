/*
 * Builds a vertical list of possession cells from the shop item table and resizes its background
 * and enclosing cell to fit. UpdateList adds the items of a bought catalog entry to the shared
 * table in SimParamManager. It then refreshes each cell's count from that table, so the table
 * holds the numbers shown.
 */
using UnityEngine;
using System.Collections.Generic;

using DRAROTEC;

namespace Simulation
{
	public class SimUIPossessionsList : MonoBehaviour
	{
		#region Serialize

		[SerializeField]
		private Transform _root;

		[SerializeField]
		private GameObject _itemObject;

		#endregion // Serialize

		[SerializeField]
		private UISprite _bgSprite;		// 背景スプライト

		private List<SimUIPossessionCell> possessionsList_;		// POSシーン中のアイテムリスト

		public void Setup(SimJsonShopList shopList)
		{
			possessionsList_ = new List<SimUIPossessionCell>();

			//スタミナまでのセルを作る
			foreach(SimJsonItemData item in shopList.items) 
			{
				// Cells step down by the template background height plus 8, so with height 100
				// they sit at 0, -108 and -216. An item with id 0 still takes its slot, though its
				// cell hides itself.
				Vector3 pos = new Vector3(0, possessionsList_.Count * (_itemObject.GetComponent<SimUIPossessionCell>().bgSprite.height + 8) * -1, 0);
				SimUIPossessionCell cell = _itemObject.InstantiateAsChild(_root, pos).GetComponent<SimUIPossessionCell>() ;
				cell.Setup(item);
				possessionsList_.Add(cell);
			}
			// The background grows by one step for each cell after the first, so a single cell
			// leaves it unchanged.
			_bgSprite.height += (possessionsList_.Count -1) * (_itemObject.GetComponent<SimUIPossessionCell>().bgSprite.height + 8);

			//セルの高さを取得
			this.GetComponent<SimUICell>().height = _bgSprite.height;
		}

		// DressUp時アイテム数更新
		public void UpdateList(SimJsonShopList shopList, int goodsId) {
			foreach(SimJsonShopCatalog catalog in shopList.list) {
				if(catalog.goods_id == goodsId) {
					foreach(SimJsonShopItem cItem in catalog.item_list) {
						ItemListUpdate(cItem.id, cItem.val);
					}
				}
			}

			// Reads the shared table rather than the shopList argument, so it sees the counts just
			// added above.
			foreach(SimJsonItemData item in SimParamManager.jsonShopList.items) {
				foreach(SimUIPossessionCell cell in possessionsList_) {
					if(item.id == cell.itemId) {
						cell.UpdateCount(item.num);
						break;
					}
				}
			}
		}

		// テーブルを更新
		private void ItemListUpdate(int itemId, int itemNum) 
		{
			// Besides the table entry, two ids also add the same amount to user parameter
			// counters.
			if (itemId == 20000001)
			{
				SimParamManager.jsonHome.userParam.potStamina += itemNum;
			}
			if (itemId == 20000006)
			{
				SimParamManager.jsonHome.userParam.orbToreru += itemNum;
			}
			foreach(SimJsonItemData item in SimParamManager.jsonShopList.items)
			{
				if (item.id == itemId)
				{
					// Only the first entry with this id changes; an id missing from the table
					// changes no entry.
					item.num += itemNum;
					break;
				}
			}
		}

	}
}
