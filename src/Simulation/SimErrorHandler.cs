/*
 * Collects downloaders that report an error and shows a single error dialog for all of them. Once
 * the dialog's request is done, every collected downloader is retried. Update runs a small phase
 * machine: phase 0 idles while the list is empty, phase 100 opens the dialog, and phase 101 waits
 * for the dialog, retries and clears the list, then returns to phase 0 in the same frame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
    public class SimErrorHandler : SysSingletonBase<SimErrorHandler>
    {
        private SimSeqMessageDialog  dialog_;
        private int phase_;
        private List<DRAROTEC.SysDownloader> downloaders_ = new List<DRAROTEC.SysDownloader>();

        protected override void OnSingletonAwake()
        {
            DRAROTEC.SysDownloader.onErrorDownload += this.onErrorDownload_;
        }
        protected override void OnSingletonDestroy()
        {
            releaseDialog_();
            DRAROTEC.SysDownloader.onErrorDownload -= this.onErrorDownload_;
        }
        
        private void Update()
        {
            switch (phase_)
            {
            case 0: // 初期化
                phase_ = 0;
                // Errors reported while the dialog is open are only queued. They are retried
                // together with the rest when the dialog closes.
                if (downloaders_.Count <= 0) break;
                goto case 100;
            case 100: // エラー発行
                phase_ = 100;
                dialog_ = SimSeqMessageDialog.CreateError
                    (DRAROTEC.SysTextData.GetText("title_download_fail"), DRAROTEC.SysUIPanelId.System);
                phase_++;
                break;
            case 101:
                // request.isDone is read on a dialog created in phase 100, so phase 101 relies on
                // dialog_ being set.
                if (!dialog_.request.isDone) break;
                releaseDialog_();
                foreach (DRAROTEC.SysDownloader downloader in downloaders_)
                {
                    downloader.Retry();
                }
                downloaders_.Clear();
                goto case 0;
            }
        }

        private void onErrorDownload_(DRAROTEC.SysDownloader downloader)
        {
            downloaders_.Add(downloader);
        }

        private void releaseDialog_()
        {
            if (dialog_ != null)
            {
                dialog_.Destroy();
                dialog_ = null;
            }
        }
    }
}
