/*
 * Shows a deck's hunters on a fixed, serialized set of hunter model slots and keeps the deck for
 * later reads. Setup fills slots from the deck and clears the rest. SetupDeck fully sets up only
 * the leader in slot 0 and uses deck-select setup for the others.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	// クエスト上陸 ルーム作成 デッキ用キャラ
	public class SimUICellQuestDeck : MonoBehaviour
	{
		[SerializeField]
		private SimUIHunterModel[]	_hunterModels;
		private SimJsonDeckData		deckData_;
		public SimJsonDeckData		deckData
		{ get { return deckData_; } }
		public	SimUIHunterModel[]	hunterModels
		{ get { return _hunterModels; } }

		public void Setup(SimJsonDeckData deckData, Camera modelCamela = null)
		{
			deckData_ = deckData;
			for (int j = 0; j < _hunterModels.Length; j++) {
				// With three slots and two hunters, slot 2 is cleared.
				if (deckData.hunterData.Length > j) {
					_hunterModels[j].Setup(deckData.hunterData[j], SimHunterUtil.GetCullingLayerName(0), false, modelCamela, SimUIHunterModel.RelicsEffectType.Normal, false);
				} else {
					_hunterModels[j].Clear();
				}
			}
		}
		
		public void SetupDeck(SimJsonDeckData deckData)
		{
			deckData_ = deckData;
			for (int j = 0; j < _hunterModels.Length; j++) {
				// Reads hunterData[j] for every slot, so the deck must have at least as many
				// hunters as there are slots.
				if (j > 0) {				
					_hunterModels[j].SetupDeckSelect(deckData.hunterData[j], SimHunterUtil.GetCullingLayerName(0));
				} else {
					// リーダーはデータの初期化をする
					_hunterModels[j].Setup(deckData.hunterData[j], SimHunterUtil.GetCullingLayerName(0), false, null, SimUIHunterModel.RelicsEffectType.Normal, false);				
				}
			}
		}
		
		public void releaseData_()
		{
		}
	}
}
