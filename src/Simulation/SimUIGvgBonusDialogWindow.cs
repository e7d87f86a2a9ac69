/*
 * Holds the GvG bonus dialog's inspector-assigned animation, tab icons, scroll view, OK button and
 * detail label, and exposes them read-only. Setup selects tab 0. ChangeTab marks the chosen tab
 * and then calls SetupTab, which resets every tab to Active, numbers each button by its array
 * position and selects the chosen tab again. After either call exactly one tab in 0 to 2 is
 * selected; any other value leaves all tabs Active.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギルド戦ボーナスダイアログ.
	/// </summary>
	public class SimUIGvgBonusDialogWindow : MonoBehaviour
	{
		#region Private Member

		[SerializeField]
		private Animation _anime = null;

		[SerializeField]
		private SimUIEquipTabIcon[] _tabButton = null;

		[SerializeField]
		private SimUIScrollView _scrollView = null;

		[SerializeField]
		private Transform _scrollRoot = null;

		[SerializeField]
		private SimUIButton _buttonOk = null;

		[SerializeField]
		private UILabel _labelDetail = null;
		#endregion Private Member

		#region Public Member
		/// <summary>
		/// アニメーション.
		/// </summary>
		public Animation anime
		{
			get
			{
				return _anime;
			}
		}

		public SimUIEquipTabIcon[] buttonTab
		{
			get
			{
				return _tabButton;
			}
		}

		/// <summary>
		/// スクロールView.
		/// </summary>
		public SimUIScrollView scrollView
		{
			get
			{
				return _scrollView;
			}
		}

		/// <summary>
		/// スクロールルート.
		/// </summary>
		public Transform scrollRoot
		{
			get
			{
				return _scrollRoot;
			}
		}

		/// <summary>
		/// OKボタン.
		/// </summary>
		public SimUIButton buttonOk
		{
			get
			{
				return _buttonOk;
			}
		}

		public UILabel labelDetail
		{
			get
			{
				return _labelDetail;
			}
		}

		#endregion Public Member

		#region Public Methods

		public void Setup()
		{
			ChangeTab(0);
		}

		/// <summary>
		/// The final tab states come from SetupTab, which runs after this switch.
		/// </summary>
		public void ChangeTab(int type)
		{
			switch (type)
			{
				case 0:
					_tabButton[0].Setup(SimEquipTabType.Select);
					break;
				case 1:
					_tabButton[1].Setup(SimEquipTabType.Select);
					break;
				case 2:
					_tabButton[2].Setup(SimEquipTabType.Select);
					break;
			}
			SetupTab(type);
		}
		#endregion Public Methods
		#region Private Method
		private void SetupTab(int type)
		{
			// A type of 2 needs at least three entries in _tabButton, or the indexer throws.
			for (int i = 0; i < _tabButton.Length; i++)
			{
				_tabButton[i].Setup(SimEquipTabType.Active);
				// The button number is the array position, so a tab press reports which tab it
				// was.
				_tabButton[i].button.buttonNo = i;
			}
			switch (type)
			{
				case 0:
					_tabButton[0].Setup(SimEquipTabType.Select);
					break;
				case 1:
					_tabButton[1].Setup(SimEquipTabType.Select);
					break;
				case 2:
					_tabButton[2].Setup(SimEquipTabType.Select);
					break;
			}
		}
		#endregion Private Methods

	}
}
