/*
 * Builds the competition result panel: phase 0 starts loading its prefab, phase 1 polls until it
 * is ready, places the panel and fills it with the stored result data. Release destroys the panel
 * and unloads the prefab.
 */
namespace Simulation
{
	/// <summary>
	/// Result screen of a competition battle, read from SimParamManager.jsonCompeResultData.
	/// </summary>
	public class SimCompeResultView : SimPanelView
	{
		private const string ResourceName = "Assets/Sim Assets/Interfaces/Prefabs/Compe/Result/SimCompeResult.prefab";

		private DRAROTEC.SysResourceRequest request_;
		private SimUICompeResult compeResult_;

		public override void cmdCreate()
		{
			switch (phase) {
				case 0:
					request_ = DRAROTEC.SysResourceLoader.Load (ResourceName, DRAROTEC.SysResourceLoadType.Async, false);
					phase++;
					break;
				case 1:
					if (request_.isDone == false) {
						return;
					}
					compeResult_ = DRAROTEC.SysUIPanelManager.Instantiate2d (panelId, DRAROTEC.SysUIAnchorType.CenterScale, request_.prefab ).GetComponent<SimUICompeResult> ();
					// Without result data the panel stays as the prefab shows it.
					if (SimParamManager.jsonCompeResultData != null) {
						compeResult_.Setup (SimParamManager.jsonCompeResultData);
					}
					Done ();
					break;
			}
		}

		public override void cmdRelease()
		{
			release_();
			Done();
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		protected void release_()
		{
			// Both fields are nulled, so the second call, from OnDestroy after cmdRelease, does
			// nothing.
			if (compeResult_ != null) {
				UnityEngine.Object.Destroy(compeResult_.gameObject);
				compeResult_ = null;
			}
			if (request_ != null) {
				request_.UnloadAsset();
				request_ = null;
			}
		}
	}
}
