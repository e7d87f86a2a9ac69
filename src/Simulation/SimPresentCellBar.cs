/*
 * A recycled list cell that displays one present from an array shared by the list. Setup stores
 * the array and triggers the wrap step. WrapSetup fills the text, the date, a pooled icon and the
 * selection mark for the entry at listIndex. The icon is taken from SimObjectPool once and
 * returned to it when the cell is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// プレゼント一覧のセル（品物のアイコンと個数、文言、受け取り日、まとめて受け取る選択）
	/// Each cell gets the whole list; WrapSetup shows the present at the cell's list index. The
	/// selection marks live in listToggle, shared by every cell.
	/// </summary>
	public class SimPresentCellBar : SimUICell
	{
		[SerializeField]
		private SimUIButton _button;
		[SerializeField]
		private SimUIButton _toggleButton;
		[SerializeField]
		private GameObject _check;
		[SerializeField]
		private UILabel _labelText;
		[SerializeField]
		private UILabel _labelDate;
		[SerializeField]
		private Transform _transIconPos;

		/// <summary>
		/// Starts as an empty array, so a wrap before Setup hits the bounds check below instead of
		/// a null array.
		/// </summary>
		private SimJsonPresentData[] presents_ = new SimJsonPresentData[0];
		private SimJsonPresentData presentData_;
		private SimUICommonIcon commonIcon_;

		public SimUIButton button { get { return _button; } }
		public SimUIButton toggleButton { get { return _toggleButton; } }
		/// <summary>
		/// まとめて受け取る選択の印
		/// </summary>
		public GameObject check_ { get { return _check; } }
		/// <summary>
		/// 一覧の項目ごとの選択（全セル共通）
		/// </summary>
		public List<bool> listToggle { get; set; }
		public SimJsonPresentData presentData { get { return presentData_; } }
		/// <summary>
		/// Returns 0 while no present has been shown in the cell.
		/// </summary>
		public long presentID { get { return presentData_ != null ? presentData_.id : 0; } }

		public void Setup(SimJsonPresentData[] presents, int cellNo, int listIndex)
		{
			presents_ = presents;
			OnWrapSetup(cellNo, listIndex);
		}

		public override void WrapSetup(int cellNo, int listIndex)
		{
			base.WrapSetup(cellNo, listIndex);
			// An out-of-range index leaves the previous present's text, icon and mark in place.
			if (listIndex < 0 || listIndex >= presents_.Length)
			{
				return;
			}
			presentData_ = presents_[listIndex];
			_labelText.text = presentData_.text;
			_labelDate.text = presentData_.obtainDate;
			if (commonIcon_ == null)
			{
				commonIcon_ = SimObjectPool.CreateCommonIcon(_transIconPos);
			}
			commonIcon_.Setup(presentData_.data.id, 1, false, presentData_.data.val);
			// The mark shows only when listToggle exists, covers this index and holds true. A
			// short or missing list hides it.
			_check.SetActive(listToggle != null && listIndex < listToggle.Count && listToggle[listIndex]);
		}

		void OnDestroy()
		{
			if (commonIcon_ != null)
			{
				SimObjectPool.ReleaseCommonIcon(commonIcon_);
				commonIcon_ = null;
			}
		}
	}
}
