/*
 * Builds the success dialog: Awake instantiates one cell prefab under each cellPos transform and
 * turns button clicks into the isClose flag. SetHunterList finds the largest total of each stat
 * across the hunters, then fills the cell whose index equals a hunter's profile posId, passing the
 * same maximums to every cell so the bars compare hunters with each other.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;
using Simulation;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	public class ResultSuccessDialogView : MonoBehaviour {

		public bool isClose;

		// 角になるウィジェットを確保
		[SerializeField] Transform[]			cellPos;

		[SerializeField] SimUIButton			button;

		// Dialog以下に配置されているScriptableのオブジェクトを格納
		List<ResultSuccessDialogCellView>		dialogCellView = new List<ResultSuccessDialogCellView>();
		
		private void Awake()
		{
			// cellのPrefabを読み込み
			var file = BattleResources.CommonModelPath("ResultSuccessDialogCell");
			for (int i = 0; i < cellPos.Length; i++)
			{
				dialogCellView.Add(BattleResources.GetPrefab (file).InstantiateAsChild (cellPos[i]).GetComponent<ResultSuccessDialogCellView> ());
			}

			if (button != null) {
				button.onClick += delegate(int buttonNo) {
					isClose = true;
				};
			}
		}

		private void OnDestroy()
		{
			dialogCellView.Clear();
		}

		// cellの表示
		public void ShowDialogCell()
		{
			for (int i = 0; i < dialogCellView.Count; i++)
			{
				if (dialogCellView[i] != null)
				{
					dialogCellView[i].gameObject.SetActive(true);
				}
			}
		}

		public void HideDialogCell()
		{
			for (int i = 0; i < dialogCellView.Count; i++)
			{
				if (dialogCellView[i] != null)
				{
					dialogCellView[i].gameObject.SetActive(false);
				}
			}
		}

		// hunterのステータス反映
		public void SetHunterList(Hunter[] hunter)
		{
			// 全ハンターの中からMAXを探す
			var paramMax = new long[5];

			// Hides every cell first; only hunters whose array index is below the cell count count
			// toward the maximums.
			for (int i = 0; i < dialogCellView.Count; i++)
			{
				dialogCellView[i].gameObject.SetActive(false);
				if (hunter.Length > i)
				{
					var status = hunter[i].Status;
					paramMax[0] = System.Math.Max(paramMax[0], status.TotalDamage);
					paramMax[1] = System.Math.Max(paramMax[1], status.TotalRecover);
					paramMax[2] = System.Math.Max(paramMax[2], status.TotalDamageNum);
					paramMax[3] = System.Math.Max(paramMax[3], (long)status.TotalStun);
					paramMax[4] = System.Math.Max(paramMax[4], (long)status.TotalGuardNum);
				}
			}

			for (int j = 0; j < dialogCellView.Count; j++)
			{
				foreach (var item in hunter)
				{
					var hunterStatus = item.Status;
					// 格納した位置のIdと同じならSetする
					if (hunterStatus.Profile.posId == j)
					{
						dialogCellView[j].SetStatus(hunterStatus, paramMax);
						dialogCellView[j].SetName(hunterStatus.Profile.userName);
						dialogCellView[j].SetIcon(hunterStatus, item.Id);
						dialogCellView[j].SetHunterModel(hunterStatus, j);

						dialogCellView[j].gameObject.SetActive(true);
					}
				}
			}

		}
	}

}
