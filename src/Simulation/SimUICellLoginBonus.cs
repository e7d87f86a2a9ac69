/*
 * Shows one login bonus entry: date labels, received and pickup marks, and an item icon with a
 * count. SetupIcon creates a pooled common icon under _transRoot the first time it runs and reuses
 * it afterwards. releaseData_ returns the icon to the pool, so the next SetupIcon creates a fresh
 * one.
 */
using DRAROTEC;

namespace Simulation {
	public class SimUICellLoginBonus : SimUICell {
		[UnityEngine.SerializeField] private UISprite _sprIcon;
		[UnityEngine.SerializeField] private UnityEngine.GameObject _goIconGet;
		[UnityEngine.SerializeField] private UnityEngine.GameObject _goIconPickup;
		[UnityEngine.SerializeField] private UILabel _labelDate;
		[UnityEngine.SerializeField] private UILabel _labelDateMulti;
		[UnityEngine.SerializeField] private UnityEngine.Transform _transRoot;
		/// <summary>
		/// Both labels always receive the same text and the same visibility.
		/// </summary>
		[UnityEngine.SerializeField] private UILabel[] _labelNum = new UILabel[2];
		private SimUICommonIcon commonIcon_;
		public UISprite sprIcon { get { return _sprIcon; } }
		//	受取済み
		public bool isGet { set { _goIconGet.SetActive(value); } }

		//	ピックアップ商品
		public bool isPickup { set { _goIconPickup.SetActive(value); } }

		//	日付
		public string strDate { set { _labelDate.gameObject.SetActive(true); _labelDate.text = value; } }
		/// <summary>
		/// Like strDate, this setter also makes its label visible.
		/// </summary>
		public string strDateMulti { set { _labelDateMulti.gameObject.SetActive(true); _labelDateMulti.text = value; } }

		public UnityEngine.Transform transRoot { get { return _transRoot; } }

		public string itemNum { set { _labelNum[0].text = _labelNum[1].text = value; } }

		public bool dispNum { set { _labelNum[0].gameObject.SetActive(value);_labelNum[1].gameObject.SetActive(value); } }

		/// <summary>
		/// level defaults to 1 and is passed straight through to the icon.
		/// </summary>
		public void SetupIcon(int itemId, int num, int level = 1) {
			if (commonIcon_ == null) { 
				// The icon is created only once and kept for later calls until releaseData_ runs.
				commonIcon_ = SimObjectPool.CreateCommonIcon(_transRoot);
				commonIcon_.depth = 20;
			}
			commonIcon_.Setup(itemId, level, false);

			SimItemType itemType = SimItemUtil.GetItemType(itemId);
			// Only the Item type writes a count. That branch does not make the count labels
			// visible again, and every other type hides them.
			switch (itemType) {
				case SimItemType.Item:
					itemNum = SysTextData.GetText("login_item_num", num.ToString()); break;
				default: dispNum = false; break;
			}
		}

		public void releaseData_() {
			if (commonIcon_ != null) {
				// The reference is cleared so a later SetupIcon creates a new icon rather than
				// using the released one.
				SimObjectPool.ReleaseCommonIcon(commonIcon_);
				commonIcon_ = null;
			}
		}
	}
}
