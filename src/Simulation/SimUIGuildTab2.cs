/*
 * Controls a tab header of guild screens. Setup sets every tab to Active or Dark, then marks the
 * tab for the given type as selected. SetupTitle writes tab titles, and two properties toggle
 * badge objects.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIGuildTab2 : MonoBehaviour {

		[SerializeField]
		SimUIEquipTabIcon[] _tabButton;
		public SimUIEquipTabIcon[] tabButton{
			get {
				return _tabButton;
			}
			set{ 
				_tabButton = value;
			}
		}

		[SerializeField]
		TabLabel[] _tabTitle;

		bool isBadge;

		bool isBadgeOffer;

		[SerializeField]
		GameObject _goBadge;

		[SerializeField]
		GameObject _goBadgeOffer;

		public bool isGoBadge
		{
			get {
				return isBadge;
			}

			// Setting either badge property also shows or hides its object, so the flag and the
			// display stay in step.
			set {
				isBadge = value;
				_goBadge.SetActive (isBadge);
			}
		}

		public bool isGoBadgeOffer
		{
			get {
				return isBadgeOffer;
			}
			
			set {
				isBadgeOffer = value;
				_goBadgeOffer.SetActive (isBadgeOffer);
			}
		}

		[System.Serializable]
		public class TabLabel{
			public UILabel normal;
			public UILabel cursor;
			public UILabel none;
		}

		public void Setup(int type, bool isActive = false)
		{
			for (int i=0; i<_tabButton.Length; ++i) {
				if (isActive  == true) {
					_tabButton [i].Setup (SimEquipTabType.Active);
				} else {
					_tabButton [i].Setup (SimEquipTabType.Dark);
				}
			}
			// Search selects tab 1 and Lodge selects tab 0; any other type leaves every tab in the
			// state set above.
			switch (type) {
			case (int)GuildTabType.Search:
				_tabButton [1].Setup (SimEquipTabType.Select);
				break;
			case (int)GuildTabType.Lodge:
				_tabButton [0].Setup (SimEquipTabType.Select);
				break;
			}
		}

		public void SetupTitle(params string[] name)
		{
			int index = 0;
			foreach (string objName in name) {
				// Names fill tabs in order and stop at the first null entry, and each name goes to
				// all three labels of its tab.
				if (_tabTitle[index] == null)
				{
					break;
				}
				_tabTitle[index].normal.text = objName;
				_tabTitle[index].cursor.text = objName;
				_tabTitle[index].none.text = objName;

				++index;
			}
		}
	}
}
