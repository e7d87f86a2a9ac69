/*
 * Decides which service-ending stage applies from network time, not device time. Phase 0 starts a
 * SimNTP request whose callback stores the time and clears loading_. Phase 1 polls that flag and
 * compares the time with three cutoffs. It stores endingState 0 to 3 in SimParamManager and
 * finishes. A failed request, which yields a null time, leads to phase 1000 and an error dialog.
 */
using System;
using Simulation;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// 終了日付チェック
    /// </summary>
    public class SimSeqEndingDateCheck : SysSequenceBase
    {
        int cnt = 0;
        SimSeqHttpRequestVersionCheck httpRequest_ = null;
        SimJsonVersionCheck jsonResult_ = null;

        /// <summary>
        /// These three cutoffs are tested from the latest down, so a time past a later cutoff takes
        /// priority over the earlier ones.
        /// </summary>
        DateTime END_CHARGE_STOP_START_DATE = new DateTime(2018, 7, 30, 13, 0, 0);
        DateTime END_REFUND_START_DATE = new DateTime(2018, 8, 31, 13, 0, 0);
        DateTime END_ALL_START_DATE = new DateTime(2018, 11, 30, 14, 0, 0);
        /// <summary>
        /// This flag starts true and is cleared only inside the SimNTP callback, which is what
        /// phase 1 waits on.
        /// </summary>
        bool loading_ = true;
        DateTime? nowDate_ = null;

        public SimSeqEndingDateCheck() : base()
        {

        }

        protected override void OnDestroy()
        {
        }

        protected override void cmdEntry()
        {
            switch (phase)
            {
                case 0:
                    this.phase = 0;
                    loading_ = true;

                    //現在の日時チェック.
                    var seqTimestamp = new SimNTP();
                    seqTimestamp.GetTimestamp(delegate (DateTime? timestamp)
                    {
                        nowDate_ = timestamp;
                        loading_ = false;
                        SysDebug.Log(string.Format("Network Time {0}", nowDate_));
                    });
                    // The phase advances before the callback arrives, so later calls poll loading_
                    // instead of starting another request.
                    this.phase++;
                    break;
                case 1:
                    if (loading_)
                    {
                        return;
                    }

                    //通信エラー
                    if(nowDate_ == null)
                    {
                        this.phase = 1000;
                        return;
                    }

                    //全停止期間.
                    if (nowDate_ > END_ALL_START_DATE)
                    {
                        SimParamManager.endingState = 3;
                    }
                    //返金停止期間.
                    else if (nowDate_ > END_REFUND_START_DATE)
                    {
                        SimParamManager.endingState = 2;
                    }
                    //課金中止期間.
                    else if (nowDate_ > END_CHARGE_STOP_START_DATE)
                    {
                        SimParamManager.endingState = 1;
                    }
                    //通常
                    else
                    {
                        SimParamManager.endingState = 0;
                    }

                    //終了.
                    Done();
                    break;
                case 1000:
                    //ネットワーク無し.
                    this.phase = 1000;
                    // No branch leaves phase 1000, and Done is never called on this path.
                    WaitSequence(SimSeqMessageDialog.CreateError("お知らせ","通信エラーが発生しました。\n電波の良い所で再度試してください。", SysUIPanelId.System));
                    break;
            }
        }
    }
}
