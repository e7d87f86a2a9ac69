/*
 * Shows one owned item as an icon, a name and a count. It keeps the item id so the list can match
 * the cell to later count changes.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIPossessionCell : MonoBehaviour
	{
		#region Serialize

		[SerializeField]
		private SimUITextureLoader _textureItem;		// アイテム画像

		[SerializeField]
		private UILabel _labelItemName;		// アイテム名

		[SerializeField]
		private UILabel _labelCount;		// アイテム数

		[SerializeField]
		private UISprite _bgSprite;		// 背景スプライト

		#endregion // Serialize

		private int itemId_ = 0;

		public UISprite bgSprite
		{
			get { return _bgSprite; }
		}

		public int itemId
		{
			get {return itemId_;}
		}

		#region Public

		public void Setup(SimJsonItemData item)
		{
			// The cell starts hidden and is shown only for a nonzero id. With id 0, the texture,
			// labels and stored id keep their earlier values.
			this.gameObject.SetActive(false);
			if (item.id != 0)
			{
				itemId_ = item.id;
				this.gameObject.SetActive(true);
				_textureItem.filename = string.Format("Assets/DLC/2DTextures/Item_Icon/item_{0:D7}.png", item.id);
				_labelItemName.text = SimBaseDataUtil.GetItemBaseData(item.id).name;
				_labelCount.text = item.num + DRAROTEC.SysTextData.GetText("item_count_ko");
			}
		}

		// アイテム数だけ更新
		public void UpdateCount(int num) {
			// Only the number changes; the name, icon and stored id stay as Setup set them.
			_labelCount.text = num + DRAROTEC.SysTextData.GetText("item_count_ko");
		}
		#endregion // Public

	}
}
