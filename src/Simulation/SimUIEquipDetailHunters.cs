/*
 * Manages three detail hunter models under a scroll view that centres one child. Setup must run
 * first to create the models. ModelSetup then loads a deck's hunters onto them and centres the
 * first slot. centerHunterId reads the hunterId of whichever model the scroll view has centred.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 装備詳細の３人のハンターモデル。横スクロールで中央のハンターを選ぶ
	/// Slot i shows hunter (first hunter + i) mod 3, so the hunter opened first starts centred.
	/// </summary>
	public class SimUIEquipDetailHunters : MonoBehaviour
	{
		const int HUNTER_NUM = 3;

		[SerializeField]
		private Transform _trsHunters;
		[SerializeField]
		private UICenterOnChild _centerOnChild;
		[SerializeField]
		private UIScrollView _scrollView;

		private List<SimUIDetailHunterModel> huntersModel_ = new List<SimUIDetailHunterModel>();

		public List<SimUIDetailHunterModel> huntersModel { get { return huntersModel_; } }
		public UIScrollView ScrollView { get { return _scrollView; } }

		/// <summary>
		/// 中央のハンター（最初は ModelSetup のハンター）
		/// </summary>
		public int centerHunterId
		{
			get
			{
				GameObject obj = _centerOnChild.centeredObject;
				SimUIDetailHunterModel model = obj != null ? obj.GetComponent<SimUIDetailHunterModel>() : null;
				// Falls back to the id passed to ModelSetup while nothing is centred or the
				// centred object has no model.
				return model != null ? model.hunterId : centerHunterId_;
			}
		}
		private int centerHunterId_;

		/// <summary>
		/// スクロール中
		/// </summary>
		public bool isScrollMove { get { return _scrollView.isDragging; } }

		/// <summary>
		/// hunterModelPrefab: SimDetailHunterModel.prefab（SimUIDetailHunterModel）
		/// </summary>
		public void Setup(GameObject hunterModelPrefab)
		{
			for (int i = 0; i < HUNTER_NUM; ++i)
			{
				// Each call adds three more models, so a second Setup leaves six in the list, and
				// ModelSetup then loops over all of them.
				huntersModel_.Add(hunterModelPrefab.InstantiateAsChild(_trsHunters).GetComponent<SimUIDetailHunterModel>());
			}
		}

		/// <summary>
		/// デッキのハンターをモデルに載せ、hunterId を中央にする
		/// </summary>
		public void ModelSetup(int deckId, int hunterId)
		{
			SimJsonHunterData[] hunterData = SimParamManager.jsonDeckDatas[deckId].hunterData;
			for (int i = 0; i < huntersModel_.Count; ++i)
			{
				// For example, hunterId 2 puts hunters 2, 0 and 1 into slots 0, 1 and 2. This
				// indexes hunterData up to 2, so the deck needs at least three hunters.
				int id = (hunterId + i) % HUNTER_NUM;
				huntersModel_[i].hunterId = id;
				huntersModel_[i].hunterModel.Setup(hunterData[id], null, false, null, SimUIHunterModel.RelicsEffectType.Only, true);
			}
			// Kept for the centerHunterId getter to use until the scroll view reports a centred
			// model.
			centerHunterId_ = hunterId;
			// Slot 0 always holds hunterId, so centring it shows the requested hunter.
			_centerOnChild.CenterOn(huntersModel_[0].transform);
		}
	}
}
