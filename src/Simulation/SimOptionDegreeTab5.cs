/*
 * Marks a five-tab strip. Every tab first gets the Active or Dark look from isActive, and then one
 * tab is set to Select according to a type code.
 */
using UnityEngine;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 称号リスト内のアイテム。
	/// </summary>
	public class SimOptionDegreeTab5 : MonoBehaviour
	{
		[ SerializeField ] private
		SimUIEquipTabIcon[] _tabButton = new SimUIEquipTabIcon[5];

		/// <summary>
		/// 装備タブのボタン
		/// </summary>
		public SimUIEquipTabIcon[] tabButton
		{
			get
			{
				return _tabButton;
			}

			set
			{
				_tabButton = value;
			}
		}

		public void Setup(int type, bool isActive = false)
		{
			//選択状態設定
			for( int ii = 0;  ii < _tabButton.Length;  ii++ )
			{
				if(isActive)
				{
					_tabButton[ ii ].Setup( SimEquipTabType.Active );
				}
				else
				{
					_tabButton[ ii ].Setup( SimEquipTabType.Dark );
				}
			}

			//タブの選択
			switch( type )
			{
			// Type codes map to tab positions out of order: 0 selects tab 0, 2 selects tab 1, 1
			// selects tab 2, 3 selects tab 3, and any other value, including negatives, selects
			// tab 4.
			case 0://美髪
				_tabButton[ 0 ].Setup( SimEquipTabType.Select );
				break;
			case 2://ロング
				_tabButton[ 1 ].Setup( SimEquipTabType.Select );
				break;
			case 1://ショート
				_tabButton[ 2 ].Setup( SimEquipTabType.Select );
				break;
			case 3://屈強
				_tabButton[ 3 ].Setup( SimEquipTabType.Select );
				break;
			default://髭
				_tabButton[ 4 ].Setup( SimEquipTabType.Select );
				break;
			}
		}
	}

}
