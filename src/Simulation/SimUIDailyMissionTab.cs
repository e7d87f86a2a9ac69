/*
 * Drives a four-tab strip. Each tab index 0–3 has its own caption labels, count badge and notice
 * marker, and each is set through a per-index property. Setup marks one tab as selected and sets
 * the rest to either active or dark. Setting a notice to true hides that tab's count badge.
 * Setting the count afterwards can show the badge again if the count is positive, so the order of
 * the two setters decides what is visible.
 */
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// デイリーミッションタブ
	/// </summary>
	public class SimUIDailyMissionTab : MonoBehaviour {
		[SerializeField]
		private GameObject _goInactive;
		[SerializeField]
		private UILabel _labelInactive;
		/// <summary>
		/// Setup indexes this array by tab type. The initializer sizes it to four, matching the
		/// four per-index properties below.
		/// </summary>
		[SerializeField]
		private SimUIEquipTabIcon[] _tabButton = new SimUIEquipTabIcon[4];
		/// <summary>
		/// Each tab owns several caption labels, and its tabTextN setter writes the same text to
		/// all of them.
		/// </summary>
		[SerializeField]
		private UILabel[] _labelTab0 = new UILabel[3];
		[SerializeField]
		private UILabel[] _labelTab1 = new UILabel[3];
		[SerializeField]
		private UILabel[] _labelTab2 = new UILabel[3];
		[SerializeField]
		private UILabel[] _labelTab3 = new UILabel[3];

		[SerializeField]
		private GameObject[] _goBadge = new GameObject[4];
		[SerializeField]
		private UILabel[] _labelBadgeNum = new UILabel[4];
		[SerializeField]
		private GameObject[] _goBadgeNotice = new GameObject[4];
	
		/// <summary>
		/// タブボタンプロパティ
		/// </summary>
		public SimUIEquipTabIcon[] tabButton {
			get { return _tabButton; }
			set { _tabButton = value; }
		}
		/// <summary>
		/// オブジェクトプロパティ
		/// </summary>
		public GameObject goInactive {
			get{ return _goInactive; }
		}
		/// <summary>
		/// 開始可能クエスト数セット
		/// </summary>
		public int openMission {
			set {
				// The count is formatted into the "mission_clear_open2" text entry and shown on
				// the inactive label.
				_labelInactive.text = DRAROTEC.SysTextData.GetText("mission_clear_open2",value.ToString());
			}
		}

		/// <summary>
		/// テキストセット
		/// </summary>
		/// <value>The tab text0.</value>
		public string tabText0 {
			set {
				for( int i = 0; i < _labelTab0.Length; ++i ) {
					_labelTab0[i].text = value;
				}
			}
		}

		/// <summary>
		/// テキストセット
		/// </summary>
		/// <value>The tab text1.</value>
		public string tabText1 {
			set {
				for( int i = 0; i < _labelTab1.Length; ++i ) {
					_labelTab1[i].text = value;
				}
			}
		}

		/// <summary>
		/// テキストセット
		/// </summary>
		/// <value>The tab text2.</value>
		public string tabText2 {
			set {
				for( int i = 0; i < _labelTab2.Length; ++i ) {
					_labelTab2[i].text = value;
				}
			}
		}		

		/// <summary>
		/// テキストセット
		/// </summary>
		/// <value>The tab text3.</value>
		public string tabText3 {
			set {
				for( int i = 0; i < _labelTab3.Length; ++i ) {
					_labelTab3[i].text = value;
				}
			}
		}		

		/// <summary>
		/// 表示するバッジの数
		/// </summary>
		public int tabBadgeNum0{
			set {
				// Zero or a negative count hides the badge, but the label is still written; for
				// example, 0 writes "0" behind the hidden badge.
				_goBadge[0].SetActive (value > 0);
				_labelBadgeNum [0].text = value.ToString ();
			}
		}

		/// <summary>
		/// 表示するバッジの数
		/// </summary>
		public int tabBadgeNum1{
			set {
				_goBadge[1].SetActive (value > 0);
				_labelBadgeNum [1].text = value.ToString ();
			}
		}

		/// <summary>
		/// 表示するバッジの数
		/// </summary>
		public int tabBadgeNum2{
			set {
				_goBadge[2].SetActive (value > 0);
				_labelBadgeNum [2].text = value.ToString ();
			}
		}

		/// <summary>
		/// 表示するバッジの数
		/// </summary>
		public int tabBadgeNum3{
			set {
				_goBadge[3].SetActive (value > 0);
				_labelBadgeNum [3].text = value.ToString ();
			}
		}

		/// <summary>
		/// バッジの赤いお知らせを出すかどうか
		/// </summary>
		public bool tabBadgeNotice0{
			set {
				// True also hides the count badge. False hides only the notice and does not bring
				// the badge back, so tabBadgeNum0 must be set again to restore it.
				_goBadgeNotice [0].SetActive (value);
				if (value) {
					_goBadge [0].SetActive (false);
				}
			}
		}

		/// <summary>
		/// バッジの赤いお知らせを出すかどうか
		/// </summary>
		public bool tabBadgeNotice1{
			set {
				_goBadgeNotice [1].SetActive (value);
				if (value) {
					_goBadge [1].SetActive (false);
				}
			}
		}

		/// <summary>
		/// バッジの赤いお知らせを出すかどうか
		/// </summary>
		public bool tabBadgeNotice2{
			set {
				_goBadgeNotice [2].SetActive (value);
				if (value) {
					_goBadge [2].SetActive (false);
				}
			}
		}

		/// <summary>
		/// バッジの赤いお知らせを出すかどうか
		/// </summary>
		public bool tabBadgeNotice3{
			set {
				_goBadgeNotice [3].SetActive (value);
				if (value) {
					_goBadge [3].SetActive (false);
				}
			}
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="isActive">If set to <c>true</c> is active.</param>
		public void Setup( int type, bool isActive = false ) {
			// Every tab is first reset to Active or Dark according to isActive. The tab at index
			// type is then overwritten with Select. A type outside the array's range throws after
			// the loop has already run.
			for( int i = 0; i < _tabButton.Length; ++i ) {
				if( isActive ) {
					_tabButton[i].Setup( SimEquipTabType.Active );
				}else {
					_tabButton[i].Setup( SimEquipTabType.Dark );
				}
			}
			_tabButton[type].Setup( SimEquipTabType.Select );
		}		
	}
}
