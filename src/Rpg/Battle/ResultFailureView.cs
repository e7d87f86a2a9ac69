/*
 * Shows the battle failure result: Create instantiates the failure prefab and returns its
 * component, or null when the prefab cannot be loaded or lacks the component. On Awake the view
 * adds a centred title object to the Above UI panel and destroys it again in OnDestroy.
 */
using Rpg.Battle.Data;
using UnityEngine;

namespace Rpg.Battle
{
	public class ResultFailureView : MonoBehaviour
	{
		private GameObject titleView;

		private void Awake()
		{
			// 失敗タイトル
			var file = BattleResources.CommonModelPath("ResultFailureTitle");
			titleView = DRAROTEC.SysUIPanelManager.Instantiate2d(RpgUIManager.GetPanelId(RpgUIPanelId.Above), DRAROTEC.SysUIAnchorType.Center, BattleResources.GetPrefab(file));
		}

		private void OnDestroy()
		{
			if(titleView != null)
			{
				Destroy(titleView);
				titleView = null;
			}
		}

		public static ResultFailureView Create () {
			ResultFailureView resultFailureView = null;
			var file = BattleResources.CommonModelPath("ResultFailure");
			var prefab = BattleResources.GetPrefab (file);
			if (prefab != null) {
				var instance = GameObject.Instantiate<GameObject> (prefab);
				resultFailureView = instance.GetComponent<ResultFailureView>();
			}
			return resultFailureView;
		}
	}
}
