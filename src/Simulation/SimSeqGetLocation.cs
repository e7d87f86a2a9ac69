/*
 * Gets the device position as a phase-numbered state machine and hands a SimLocationResult to
 * Done. It may first show a one-time explanation prompt and request permission. It then starts
 * polling under a loading panel that can be tapped to cancel. Phase 100 adds up elapsed time and
 * maps SysLocationManager.status to success, timeout, denial or failure. Errors set a message and
 * open a cancel/retry/help dialog, and help opens a web page before restarting at phase 0. When
 * acceptUserDeny is set, every error instead goes to a continue dialog that reports success with
 * zero coordinates.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	//======================================================
	/** 位置情報の取得.
	*/
	public class SimSeqGetLocation : SysSequenceBase
	{
		/// <summary>
		/// This is the shortest time the loading panel stays up on success. For example, a fix at
		/// 0.2 s waits another 0.3 s before finishing.
		/// </summary>
		private const float MinDialogTime = 0.5f;

		//------------------------------------------------------
		/**
		*/
		public SimSeqGetLocation(bool destroyLoadingManually = false)
		{
			destroyLoadingManually_ = destroyLoadingManually;
		}

		static public bool HideLocation()
		{
			return SimParamManager.jsonHome.systemInfo.noLocation;
		}

		//------------------------------------------------------
		/**
		*/
		protected override void OnDestroy()
		{
			// With destroyLoadingManually set, the panel outlives the sequence until the caller
			// calls DestroyUI.
			if (!destroyLoadingManually_)
				releaseLoading_();
		}

		//------------------------------------------------------
		/**
		*/
		public void DestroyUI()
		{
			releaseLoading_();
		}

		public string error_message
		{
			get { return error_message_; }
		}

		public bool acceptUserDeny { get; set; }

		//------------------------------------------------------
		/**
		*/
		protected override void cmdEntry()
		{
			switch (phase)
			{
			case 0:
				// Each case assigns its own number so the phase is correct when reached by goto
				// from an earlier case.
				phase = 0;

				//iOS・Androidともに初回起動以降に位置情報の許可設定を強制的に変更した場合、アプリ内ではそのことを検知できない
				//→再度許可を促しかつ手順を説明するため、初回はプロンプトを追加する
				if (SysGlobalSaveData.GetInt("LocationConfirm", 0) == 0)
				{
					// The flag is saved before the dialog is shown, so the prompt appears only
					// once, even on retry.
					SysGlobalSaveData.SetInt("LocationConfirm", (int)1);
					//次のシーケンスを予約
					WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("location_confirm"), SysUIPanelId.System));
					phase++;
				}
				else
					goto case 1;
				break;

			case 1:
				phase = 1;

				// Permission is requested only when polling is off and permission is missing.
				// Otherwise the flow goes straight to polling.
				if (!SysLocationManager.polling && !SysLocationManager.hasPermissionGetLocation)
				{
					SysLocationManager.RequestPermissionGetLocation();
					phase++;
				}
				else
					goto case 3;
				break;

			case 2:
				phase = 2;
				// While the permission answer is pending, this case re-runs after each 0.1 s wait.
				if(SysLocationManager.isWaitRequestPermission)
				{
					//Unity実機では権限ダイアログの応答でシーケンスが一旦解除されてしまう個所があるため
					//権限が得られるまでしばし待つ
					//(UnityEditorでは問題なく動くケースが多いので実機でのみ発生する可能性が高い)
					WaitSequence(new SimSeqWaitForSeconds(0.1f));
				}
				else
				{
					SysDebug.Log("[SimSeqGetLocation] SysLocationManager.isRequestPermitted = " + (SysLocationManager.isRequestPermitted ? "true" : "false"));

					// A refusal goes straight to the user-deny or continue dialog without polling.
					if (!SysLocationManager.isRequestPermitted)
					{
						//権限がないのにいつまでも待機するわけにいかないのでリトライせずに権限を促しへ
						if (acceptUserDeny)
							goto case 800;
						goto case 500;
					}

					phase++;
				}
				break;

			case 3:
				phase = 3;
				SysLocationManager.polling = true;
				SysLocationManager.RefreshPolling();
				GameObject res = SysResourceLoader.LoadImmediate("Assets/Sim Assets/Interfaces/Prefabs/Location/SimLocationWaiting.prefab", false).asset as GameObject;
				SysUIPanelId panelId = SysUIPanelId.System;
				// 自動ローディング用にタップを誘発できるようにしておく
				loading_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, res).GetComponent<SimUIFriendLoading>();
				// A tap on the panel only sets canceled_, and phase 100 ends the sequence on its
				// next pass.
				loading_.button.onPressOn += (_) =>
				{
					canceled_ = true;
				};
				// The timer is reset on every entry to case 3, so a retry gets a full 30 s again.
				counter_ = 0;
				phase = 100;
				break;
				
			case 100:
				phase = 100;
				// Unscaled time keeps the timeout running even when Time.timeScale is zero.
				counter_ += Time.unscaledDeltaTime;

				if (canceled_)
				{
					Done(new SimLocationResult()
						{
							succeed = false
						});
					return;
				}

				switch (SysLocationManager.status)
				{
				case SysLocationManager.Status.Initializing:
					// After 5 s still initializing, a last position newer than expireLastResult_
					// is reused. Otherwise the timeout (or continue) dialog appears at 30 s.
					if(counter_ >= reuseLasyLocationTime_ && SysLocationManager.timeSinceLastLocation < expireLastResult_)
					{
						goto case SysLocationManager.Status.Running;
					}
					// For example, if the status is still Initializing at 30 s with no recent
					// position, the flow goes to the timeout dialog, or to the continue dialog
					// when acceptUserDeny is set.
					if (counter_ >= retrieveTime_)
						phase = acceptUserDeny ? 800 : 200;
					break;

				case SysLocationManager.Status.Running:
					if (counter_ < MinDialogTime)
						WaitSequence(new SimSeqWaitForSeconds(MinDialogTime - counter_));
					Done(new SimLocationResult()
						{
							succeed = true,
							latitude = SysLocationManager.latitude,
							longitude = SysLocationManager.longitude,
						});
					return;

				case SysLocationManager.Status.TimeOut:
					// Without acceptUserDeny, each failing status picks its own message: timeout
					// 200, failure 300, denial 500, and any other status 400.
					if (acceptUserDeny)
						phase = 800;
					else
						phase = 200;
					break;

				case SysLocationManager.Status.UserDeny:
					if (acceptUserDeny)
						phase = 800;
					else
						phase = 500;
					break;

				case SysLocationManager.Status.Failed:
					if (acceptUserDeny)
						phase = 800;
					else
						phase = 300;
					break;

				default:
					if (acceptUserDeny)
						phase = 800;
					else
						phase = 400;
					break;
				}
				break;

			case 200:
				phase = 200;
				error_message_ = SysTextData.GetText("location_error_timeout");
				goto case 600;

			case 400:
				phase = 400;
				error_message_ = SysTextData.GetText("location_error_unknown");
				goto case 600;

			case 500:
				phase = 500;
				error_message_ = SysTextData.GetText("location_error_user_deny");
				goto case 600;

			case 300:
				phase = 300;
				error_message_ = SysTextData.GetText("location_error_fail");
				goto case 600;

			case 600:
				phase = 600;
				// The panel is removed before the dialog. A retry goes back through case 3, which
				// creates a new panel.
				releaseLoading_();
				WaitSequence(new SimSeqMessageDialog(
					error_message_, SysUIPanelId.System,
					new SimDialogButtonInfo { text = SysTextData.GetText("location_error_cancel"), color = SimDialogButtonColor.Red },
					new SimDialogButtonInfo { text = SysTextData.GetText("location_error_retry"), color = SimDialogButtonColor.Green },
					new SimDialogButtonInfo { text = SysTextData.GetText("location_error_help"), color = SimDialogButtonColor.Green }));
				phase++;
				break;

			case 601:
				// The result is the pressed button's position: 1 is cancel, 2 is retry, 3 is help.
				// Any other value also cancels, with a default result whose succeed is false.
				switch ((int)lastRequest.result)
				{
				default:
				case 1://キャンセル
					Done(new SimLocationResult());
					break;

				case 2://再チャレンジ
					phase = 0;
					break;

				case 3://ヘルプ
					phase = 700;
					break;
				}
				break;

			case 800:
				phase = 800;
				releaseLoading_();
				WaitSequence(new SimSeqMessageDialog(
					SysTextData.GetText("location_error_ignore_location"),
					SysUIPanelId.System,
					new SimDialogButtonInfo { text = SysTextData.GetText("location_error_continue"), color = SimDialogButtonColor.Green },
					null,
					null));
				phase++;
				break;

			case 801:
				// Continue reports succeed true with coordinates 0,0, so callers cannot tell this
				// outcome apart from a real fix by succeed alone.
				Done(new SimLocationResult()
					{
						succeed = true,
						latitude = 0.0f,
						longitude = 0.0f,
					});
				break;

			case 700:
				phase = 700;
				SimJsonWebBaseData webPage = SimBaseDataUtil.GetWebBaseData(9);
				// If no web page data is found, no dialog is shown and phase 701 restarts the flow
				// at once.
				if (webPage != null)
					WaitSequence(new SimSeqWebViewDialog(SysTextData.GetText("webview_info"), webPage.url, WebViewSize.Dialog, null));
				phase++;
				break;

			case 701:
				phase = 0;
				break;
			}
		}

		//------------------------------------------------------
		/**
		*/
		private void releaseLoading_()
		{
			// The null check lets release run more than once: from OnDestroy, DestroyUI and both
			// dialog cases.
			if(loading_ != null)
			{
				UnityEngine.Object.Destroy(loading_.gameObject);
				loading_ = null;
			}
		}

		private string error_message_;
		private SimUIFriendLoading loading_;
		private bool	canceled_;
		private bool destroyLoadingManually_;

		private float counter_;
		/// <summary>
		/// counter_ is compared with retrieveTime_ and reuseLasyLocationTime_ in seconds.
		/// expireLastResult_ is compared with SysLocationManager.timeSinceLastLocation.
		/// </summary>
		private float retrieveTime_ = 30f;
		private float reuseLasyLocationTime_ = 5f;
		private float expireLastResult_ = 600f;
	}
}
