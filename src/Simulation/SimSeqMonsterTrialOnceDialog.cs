/*
 * Runs a one-time trial dialog as a sequence that ends with an int result. The constructor stores
 * a position value for the window and pushes a raycast priority for the Dialog panel's layer,
 * which OnDestroy pops again. cmdEntry loads the prefab, instantiates it with that position, plays
 * the open animation and enables button presses once it stops. On done or cancel it disables
 * input, reverses the animation, releases the window and asset, then calls Done with the saved
 * result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqMonsterTrialOnceDialog : SysSequenceBase
	{
		/// <summary>
		/// position defaults to 0 and is passed unchanged to the window's Setup in phase 1.
		/// </summary>
		public SimSeqMonsterTrialOnceDialog(int position = 0) : base()
		{
			position_ = position;
			SysUIPanelManager.PushRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
		}

		// 開放.
		protected override void OnDestroy()
		{
			release_();
			SysUIPanelManager.PopRaycastPriority(SysLayerUtil.LayerIdFromPanelId(panelId_));
			base.OnDestroy();
		}

		// 繰り返し処理.
		protected override void cmdEntry()
		{
			switch (phase)
			{
				case 0:
					{
						request_ = SysResourceLoader.Load(getDialogName_(), SysResourceLoadType.Async, false);

						++phase;
					}
					break;

				case 1:
					{
						// This break ends the switch with phase unchanged, so the load is polled
						// again on the next call.
						if (! request_.isDone)
						{
							break;
						}

						goDialog_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center, request_.prefab);
						dialog_ = goDialog_.GetComponent<SimUIMonsterTrialOnceDialog>();
						dialog_.Setup(position_);
						SysUIUtil.PlayForward(dialog_.anime);

						++phase;
					}
					break;

				case 2:
					{
						if (dialog_.anime.isPlaying)
						{
							break;
						}

						dialog_.BeginAcceptButtonPress();

						++phase;
					}
					break;

				case 3:
					{
						if (dialog_.isDone || dialog_.isCancel)
						{
							goto case 100;
						}
					}
					break;

				// 閉じる演出.
				case 100:
					{
						// Reached by goto from phase 3, where phase is still 3; forcing 100 makes
						// the increment below yield 101.
						phase = 100;

						result_ = dialog_.result;

						dialog_.EndAcceptButtonPress();
						SysUIUtil.PlayReverse(dialog_.anime);

						++phase;
					}
					break;

				// 閉じる演出中.
				case 101:
					{
						if (dialog_.anime.isPlaying)
						{
							break;
						}

						release_();

						Done(result_);
					}
					break;
			}
		}

		// 解放.
		private void release_()
		{
			if (goDialog_ != null)
			{
				GameObject.Destroy(goDialog_);
				goDialog_ = null;
			}

			// dialog_ is a component on goDialog_, so it is only cleared here, not destroyed
			// separately.
			dialog_ = null;

			// リソース解放.
			if (request_ != null)
			{
				request_.UnloadAsset();
				request_ = null;
			}
		}

		// ダイアログのリソース名を返す.
		private string getDialogName_()
		{
			return "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterTrialOnceDialog.prefab";
		}

		// 使用パネルID.
		private SysUIPanelId panelId_ = SysUIPanelId.Dialog;
		// ダイアログリソース
		private SysResourceRequest request_;
		// ダイアログゲームオブジェクト.
		private GameObject goDialog_;
		// ダイアログクラス.
		SimUIMonsterTrialOnceDialog dialog_;

		// 結果.
		private int result_;

		// 座標タイプ.
		private int position_ = 0;
	}
}
