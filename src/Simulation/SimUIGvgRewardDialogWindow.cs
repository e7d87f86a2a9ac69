/*
 * Holds the GvG reward dialog's inspector-assigned MVP object and label, animation, tab icons,
 * scroll view and OK button, and exposes them read-only. It also manages one pooled common icon
 * under _iconRoot. SetupIcon creates the icon on first use and reuses it afterwards, and
 * releaseData_ returns it to the pool so that the next SetupIcon takes a fresh one. Tab selection
 * works as in the bonus dialog: ChangeTab finishes through SetupTab, which resets every tab and
 * then selects the chosen one.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギルド戦討伐報酬獲得ダイアログ.
	/// </summary>
	public class SimUIGvgRewardDialogWindow : MonoBehaviour
	{
		private SimUICommonIcon commonIcon_ = null;

		#region Private Member

		[SerializeField]
		private Transform _iconRoot = null;

		[SerializeField]
		private GameObject _goMvp = null;

		[SerializeField]
		private UILabel _labelMvp = null;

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
		private GameObject _goScrollBar = null;

		#endregion Private Member
		public GameObject goMvp
		{
			get
			{
				return _goMvp;
			}
		}
		public UILabel labelMvp
		{
			get
			{
				return _labelMvp;
			}
		}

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

		public void Setup()
		{
			ChangeTab(0);
		}

		/// <summary>
		/// level defaults to 1 when omitted.
		/// </summary>
		public void SetupIcon(int itemId, int level=1)
		{
			if (commonIcon_ == null)
			{
				commonIcon_ = SimObjectPool.CreateCommonIcon(_iconRoot);
				// The depth is set only when the icon is created; a reused icon keeps it.
				commonIcon_.depth = 20;
			}
			commonIcon_.Setup(itemId, level, false);
		}

		public void releaseData_()
		{
			// Clearing the field makes a second call do nothing and lets SetupIcon create a new
			// icon later.
			if (commonIcon_ != null)
			{
				SimObjectPool.ReleaseCommonIcon(commonIcon_);
				commonIcon_ = null;
			}
		}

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

		/// <summary>
		/// Resets every tab to Active and numbers its button by array position before selecting the
		/// chosen one; a type of 2 needs at least three entries.
		/// </summary>
		private void SetupTab(int type)
		{
			for (int i = 0; i < _tabButton.Length; i++)
			{
				_tabButton[i].Setup(SimEquipTabType.Active);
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
	}
}
