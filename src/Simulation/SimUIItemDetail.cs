using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// アイテム詳細ダイアログ（SimItemDetail.prefab）
	/// Name, text and count of one item, or of a gear potential; closed with okButton, or used or
	/// cancelled with buttonUse / buttonCancel where the dialog offers them.
	/// </summary>
	public class SimUIItemDetail : MonoBehaviour
	{
		[SerializeField]
		private Animation _animOpen;
		[SerializeField]
		private SimUIButton _okButton;
		[SerializeField]
		private SimUIButton _buttonUse;
		[SerializeField]
		private SimUIButton _buttonCancel;
		[SerializeField]
		private SimUIDetailItemProfile _profile;
		[SerializeField]
		private Transform _transIconPos;

		private SimUICommonIcon commonIcon_;

		public Animation animOpen { get { return _animOpen; } }
		public SimUIButton okButton { get { return _okButton; } }
		public SimUIButton buttonUse { get { return _buttonUse; } }
		public SimUIButton buttonCancel { get { return _buttonCancel; } }

		/// <summary>
		/// 所持アイテムの詳細
		/// </summary>
		public void Setup(SimJsonItemData itemData)
		{
			Setup(itemData.id, itemData.num);
		}

		/// <summary>
		/// アイテムIDの詳細
		/// </summary>
		public void Setup(int id, int num, int level = 1)
		{
			_profile.Setup(id, num, level);
			if (commonIcon_ == null)
			{
				commonIcon_ = SimObjectPool.CreateCommonIcon(_transIconPos);
			}
			commonIcon_.Setup(id, level);
		}

		/// <summary>
		/// 武具ポテンシャルの詳細（アイコン・個数なし）
		/// </summary>
		public void Setup(SimJsonGearPotentialBaseData potentialBaseData)
		{
			releaseIcon_();
			_profile._labelTitle.text = potentialBaseData.name;
			_profile._labelText.text = potentialBaseData.detail;
			foreach (UILabel label in _profile._labelNum)
			{
				label.text = string.Empty;
			}
		}

		void OnDestroy()
		{
			releaseIcon_();
		}

		void releaseIcon_()
		{
			if (commonIcon_ != null)
			{
				SimObjectPool.ReleaseCommonIcon(commonIcon_);
				commonIcon_ = null;
			}
		}
	}
}
