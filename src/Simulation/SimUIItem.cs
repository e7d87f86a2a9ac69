/*
 * Shows one owned item in a wrapping list, with a common icon borrowed from the pool. Setup gives
 * the cell its button number and draws the item at the same index. WrapSetup redraws the cell for
 * a new index, creating the icon on first use and reusing it afterwards. releaseData_ hands the
 * icon back to the pool.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 所持アイテム一覧のセル
	/// Each cell gets the whole list; WrapSetup shows the item at the cell's list index.
	/// </summary>
	public class SimUIItem : SimUICell
	{
		[SerializeField]
		private SimUIButton _button;
		[SerializeField]
		private UILabel _labelName;
		[SerializeField]
		private UILabel _labelNum;
		[SerializeField]
		private Transform _transIconPos;

		private SimJsonItemData[] items_ = new SimJsonItemData[0];
		private SimUICommonIcon commonIcon_;

		public SimUIButton button { get { return _button; } }

		/// <summary>
		/// items: 一覧全体、cellNo: このセルの番号（ボタン番号。最初は同じ番号の項目を表示）
		/// </summary>
		public void Setup(SimJsonItemData[] items, int cellNo)
		{
			items_ = items;
			// The button number stays the cell number even after wrapping shows other items, so a
			// press reports the cell, not the list index.
			_button.buttonNo = cellNo;
			// Starts at the list index equal to cellNo, so cell 3 first shows items[3].
			OnWrapSetup(cellNo, cellNo);
		}

		public override void WrapSetup(int cellNo, int listIndex)
		{
			base.WrapSetup(cellNo, listIndex);
			// An out-of-range index keeps the previous name, count and icon.
			if (listIndex < 0 || listIndex >= items_.Length)
			{
				return;
			}
			SimJsonItemData itemData = items_[listIndex];
			_labelName.text = SimItemUtil.GetItemName(itemData.id);
			_labelNum.text = SimItemUtil.GetItemNum(itemData.id, itemData.num);
			// The icon is borrowed once and set up again for each item, not borrowed again on
			// every wrap.
			if (commonIcon_ == null)
			{
				commonIcon_ = SimObjectPool.CreateCommonIcon(_transIconPos);
			}
			commonIcon_.Setup(itemData.id);
		}

		/// <summary>
		/// プールから借りたアイコンを返す
		/// </summary>
		public void releaseData_()
		{
			if (commonIcon_ != null)
			{
				SimObjectPool.ReleaseCommonIcon(commonIcon_);
				commonIcon_ = null;
			}
		}
	}
}
