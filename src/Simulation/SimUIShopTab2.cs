/*
 * Controls a row of shop tabs. Setup puts every tab into Active or Dark and then marks one as
 * selected. SetupTitle writes the tab names, and isGoBadge shows or hides the progress badge.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	public class SimUIShopTab2 : MonoBehaviour
	{
		#region Serialize

		[SerializeField]
		private SimUIEquipTabIcon[] _tabButton;		// タブボタン

		[System.Serializable]
		public class TabLabel
		{
			public UILabel normal;
			public UILabel cursor;
			public UILabel none;
		}

		[SerializeField]
		private TabLabel[] _tabTitle;		// タブ名

		[SerializeField]
		private GameObject _goBadge;		// 進行バッジ

		#endregion // Serialize

		private bool isBadge = false;

		#region Public

		public SimUIEquipTabIcon[] tabButton
		{
			get { return _tabButton; }
			set { _tabButton = value; }
		}

		public bool isGoBadge
		{
			get { return isBadge; }
			set
			{
				isBadge = value;
				// The badge object follows the flag on every set.
				_goBadge.SetActive(isBadge);
			}
		}

		/// <summary>
		/// タブセットアップ
		/// </summary>
		/// <param name="type">セットアップするボタンのタイプ.</param>
		public void Setup(int type, bool isActive = false)
		{
			// All tabs are reset first, so the selection below is the only tab in the Select
			// state.
			for( int i = 0; i < _tabButton.Length; i++ )
			{
				if (isActive)
				{
					_tabButton[i].Setup(SimEquipTabType.Active);
				}
				else
				{
					_tabButton[i].Setup(SimEquipTabType.Dark);
				}
			}

			// Only types 0 to 2 select a tab; any other value leaves all tabs in their reset
			// state.
			switch (type)
			{
			case 0: _tabButton[0].Setup(SimEquipTabType.Select); break;
			case 1: _tabButton[1].Setup(SimEquipTabType.Select); break;
			case 2: _tabButton[2].Setup(SimEquipTabType.Select); break;
			}
		}

		public void SetupTitle(params string[] name)
		{
			int cnt = 0;
			// Names are given in tab order. Each one is written to the normal, cursor and none
			// labels, so the text stays the same whatever state the tab is in. A null entry stops
			// the loop.
			foreach( string n in name )
			{
				if( _tabTitle[cnt] == null )
					break;
				_tabTitle[cnt].normal.text = n;
				_tabTitle[cnt].cursor.text = n;
				_tabTitle[cnt].none.text   = n;
				cnt++;
			}
		}

		#endregion // Public
	}
}
