/*
 * Runs the optional content download screen. cmdInput waits for the download button or any other
 * window input, and a press hands control to cmdDownload. That command scans every content
 * downloader for files not yet loaded, spreading the scan over several frames, and then requests
 * the download and tracks progress. The same button toggles the work: a press during the scan
 * cancels it and resets the view; a press during the download pauses it, and the next press
 * resumes with the list already collected. On finishing, the asset version is marked complete and
 * a confirm dialog is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// SimOptionDownloadWindow
	/// </summary>
	public class SimOptionDownloadWindow : SimWindowBase
	{
		// private variables.
		private bool isPressed_ = false;
		private SimOptionDownloadView view_ = null;
		private SimWindowInputResult inputResult_ = null;
		/// <summary>
		/// Downloaders found not yet loaded; the list is kept across a pause so that resuming skips
		/// the scan.
		/// </summary>
		private List<SysContentsDownloader> statuses_ = new List<SysContentsDownloader>();
		private SysContentsDownloader [] allStatus_ = null;
		/// <summary>
		/// Next index into allStatus_ to check; it lets an interrupted scan continue on the next
		/// frame.
		/// </summary>
		private int checked_ = 0;
		/// <summary>
		/// Time at which the current frame's slice of the scan began.
		/// </summary>
		private float time_ = 0f;
		/// <summary>
		/// total_ is the number of all downloaders and num_ the number treated as done; their ratio
		/// drives the label and the slider.
		/// </summary>
		private float total_ = 0f;
		private float num_ = 0f;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SimOptionDownloadWindow()
		{

		}

		/// <summary>
		/// OnInitialize.
		/// </summary>
		/// <returns></returns>
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_option_download");

			view_ = new SimOptionDownloadView();

			return view_;
		}

		/// <summary>
		/// cmdCreate.
		/// </summary>
		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;

			case 1:
				view_.download.labelProgress.text = SysTextData.GetText("option_download_progress_begin");
				view_.download.labelButton.text = SysTextData.GetText("option_download_begin");
				view_.download.slider.value = 0;
				Done();
				break;
			}
		}

		/// <summary>
		/// cmdShow.
		/// </summary>
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10098);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		/// <summary>
		/// cmdInput.
		/// </summary>
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
				phase = 0;

				inputResult_ = null;

				addCallback_();

				SimUIManager.BeginAcceptButtonPress();

				phase++;
				break;

			case 1:
				// Menu, back and support buttons are re-enabled on each call and disabled again
				// only just before handing over to cmdDownload.
				SimUIManager.menuButtons.isEnable = true;
				SimUIManager.menuTitle.buttonBack.isEnable = true;
				SimUIManager.resources.buttonSupport.isEnable = true;

				// isPressed_ is set by OnPressDownload, the only handler added in phase 0.
				if(isPressed_ == true)
				{
					SimUIManager.menuButtons.isEnable = false;
					SimUIManager.menuTitle.buttonBack.isEnable = false;
					SimUIManager.resources.buttonSupport.isEnable = false;

					SelfCommand(cmdDownload);
				}
				else
				{
					// The input result is polled on each call; the command stays in phase 1 until
					// SimUIManager provides one.
					if(inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if(inputResult_ == null) { return; }
					}

					removeCallback_();

					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
				}
				break;
			}
		}

		/// <summary>
		/// cmdDownload.
		/// </summary>
		private void cmdDownload()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				isPressed_ = false;

				view_.download.labelButton.text = SysTextData.GetText("option_download_pause");

				// An empty list means no scan has run yet or the last one was cancelled, so
				// scanning starts; otherwise a paused download resumes directly at case 200.
				if(statuses_.Count == 0)
				{
					allStatus_ = SysContentsManager.instance.downloaders.ToArray();

					view_.download.labelProgress.text = SysTextData.GetText("option_download_progress_check");
					checked_ = 0;

					goto case 100;
				}
				else
				{
					goto case 200;
				}

			// 未ローカルの確認.
			case 100:
				phase = 100;
				// A press while scanning cancels the scan: progress and the collected list are
				// cleared and the view returns to its initial labels.
				if(isPressed_ == true)
				{
					isPressed_ = false;

					checked_ = 0;
					statuses_.Clear();

					view_.download.labelProgress.text = SysTextData.GetText("option_download_progress_begin");
					view_.download.labelButton.text = SysTextData.GetText("option_download_begin");
					view_.download.slider.value = 0;

					Done();
				}
				else
				{
					time_ = Time.realtimeSinceStartup;
					// The scan uses at most 1/30 of a second per call. On timeout it returns with
					// phase still 100 and checked_ unchanged, so the next call continues from the
					// same index.
					while(checked_ < allStatus_.Length)
					{
						if((Time.realtimeSinceStartup - time_) >= (1f/30f))
						{
							return;
						}

						var status = allStatus_[checked_];
						// Null entries are skipped, and only downloaders whose file is not loaded
						// are queued.
						if(status != null && status.IsFileLoaded() != true)
						{
							statuses_.Add(status);
						}
						checked_++;
					}

					// With nothing left to fetch, the download is finished at once without
					// entering the download phases.
					if(statuses_.Count == 0)
					{
						view_.download.labelProgress.text = SysTextData.GetText("option_download_progress_finished");
						view_.download.labelButton.text = SysTextData.GetText("option_download_finish");
						view_.download.button.isEnable = false;

						view_.download.slider.value = 1f;

						SimOptionDownloadUtil.Complete();

						WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("option_download_msg_finished"), SysUIPanelId.Dialog));

						Done();
					}
					else
					{
						goto case 200;
					}
				}
				break;

			// ダウンロード.
			case 200:
				phase = 200;
				foreach(var status in statuses_)
				{
					// Both flags are set on every queued downloader and cleared again when the
					// download is paused.
					status.requestDownload = true;
					status.forceDownload = true;
				}

				goto case 201;

			case 201:
				phase = 201;

				// Progress is recomputed on each call while in phase 201.
				var isFinish = updateProgress_();
				if(isFinish == true)
				{
					view_.download.labelProgress.text = SysTextData.GetText("option_download_progress_finish");
					view_.download.labelButton.text = SysTextData.GetText("option_download_finish");
					view_.download.button.isEnable = false;

					SimOptionDownloadUtil.Complete();

					WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("option_download_msg_finish"), SysUIPanelId.Dialog));

					Done();
				}
				else if(isPressed_ == true)
				{
					isPressed_ = false;

					// The paused label shows the same percentage as updateProgress_: for example,
					// num_ 170 of total_ 200 gives 85.
					view_.download.labelProgress.text = SysTextData.GetText("option_download_progress_pause", ((int)((num_*100)/total_)).ToString());
					view_.download.labelButton.text = SysTextData.GetText("option_download_resume");

					foreach(var status in statuses_)
					{
						status.requestDownload = false;
						status.forceDownload = false;
					}

					Done();
				}
				break;
			}
		}
		
		/// <summary>
		/// ダウンロード状態.
		/// </summary>
		private bool updateProgress_()
		{
			// Queued downloaders not yet Downloaded or Created count as remaining, and num_ is all
			// downloaders minus the remaining ones. For example, 200 downloaders with 50 queued,
			// of which 20 are finished, leave 30 remaining, so num_ is 170, the label reads 85,
			// the slider is 0.85 and the result is false. It returns true only when none remain.
			// total_ is never 0 here, because an empty downloader list ends at the scan.
			int count = 0;
			int progress = 0;

			foreach(var status in statuses_)
			{
				count++;
				if(status.state == SysContentsDownloader.State.Downloaded ||
					status.state == SysContentsDownloader.State.Created)
				{
					progress++;
				}
			}

			total_ = allStatus_.Length;
			num_ = total_ - (count - progress);

			view_.download.labelProgress.text = SysTextData.GetText("option_download_progress", ((int)((num_*100)/total_)).ToString());
			view_.download.slider.value = num_ / total_;

			return (num_ == total_);
		}

		/// <summary>
		/// Adds the callback.
		/// </summary>
		private void addCallback_()
		{
			// The handler is added in cmdInput phase 0 and removed before that command ends, so
			// presses only register while input is accepted.
			view_.download.button.onPressOn += OnPressDownload;
		}
		
		/// <summary>
		/// Removes the callback.
		/// </summary>
		private void removeCallback_()
		{
			view_.download.button.onPressOn -= OnPressDownload;
		}

		/// <summary>
		/// OnPress update.
		/// </summary>
		/// <param name="buttonNo">Button no.</param>
		private void OnPressDownload(int buttonNo)
		{
			isPressed_ = true;
		}
	}
}
