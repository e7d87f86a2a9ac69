/*
 * Runs a trial-deck dialog as a sequence that ends with an int result. The constructor pushes a
 * raycast priority for the Dialog panel's layer and OnDestroy pops the same layer, so the push and
 * pop are paired per instance. cmdEntry loads the prefab, instantiates it and plays the open
 * animation. Once the animation stops it enables button input and waits for done or cancel. It
 * then closes in reverse and passes the result to Done.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqMonsterTrialDeckDialog : SysSequenceBase
	{
		public SimSeqMonsterTrialDeckDialog() : base()
		{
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
						if (! request_.isDone)
						{
							break;
						}

						goDialog_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center, request_.prefab);
						dialog_ = goDialog_.GetComponent<SimUIMonsterTrialDeckDialog>();
						dialog_.Setup();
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
							// Jumps into the close phase within the same call instead of waiting
							// for another call.
							goto case 100;
						}
					}
					break;

				// 閉じる演出.
				case 100:
					{
						// Arriving by goto leaves phase at 3; forcing 100 here makes the increment
						// below land on 101.
						phase = 100;

						// Read before release_ clears dialog_; a cancel also reports whatever
						// dialog_.result holds.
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

						// release_ runs here and again from OnDestroy; the null checks make the
						// second call do nothing.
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
			return "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterTrialDeckDialog.prefab";
		}

		// 使用パネルID.
		private SysUIPanelId panelId_ = SysUIPanelId.Dialog;
		// ダイアログリソース
		private SysResourceRequest request_;
		// ダイアログゲームオブジェクト.
		private GameObject goDialog_;
		// ダイアログクラス.
		SimUIMonsterTrialDeckDialog dialog_;

		// 結果.
		private int result_;
	}
}
