/*
 * Plays the end-of-contest result as a sequence: the constructor raises the dialog layer's raycast
 * priority, and OnDestroy lowers it again, which blocks other input while the sequence lives.
 * cmdEntry loads two cut-in prefabs asynchronously, plays the first with a sound effect and
 * destroys it when its animation ends, then shows the second, filled with the result data, until
 * its close button is pressed. If the result holds rewards, a multi-item reward dialog is awaited
 * before the sequence finishes. Phases jump to 100, 300 and 400 with direct calls, so the next
 * step starts in the same call.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimSeqContestResult : SysSequenceBase
	{
        /// <summary>
        /// Each entry indexes both ResourceNames and requests_, and Num sizes the request array and
        /// bounds the loops.
        /// </summary>
        private enum ResourceType {
            CutIn01,
            CutIn02,
            Num
        }

        private string[] ResourceNames = {
            "Assets/Sim Assets/Interfaces/Prefabs/Contest/Result/SimPVPResultCutIn01Contest.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Contest/Result/SimPVPResultCutIn02Contest.prefab",
        };

		private DRAROTEC.SysResourceRequest[] requests_;
        private SimUIPVPResultCutIn01Contest cutIn01_;
        private SimUIPVPResultCutIn02Contest cutIn02_;

        private SimJsonContestResultData jsonData_;
        private ActiveAnimation activeAnimation_;


		// コンストラクタ.
        public SimSeqContestResult(SimJsonContestResultData jsonData) : base()
		{
            jsonData_ = jsonData;

            // 操作を禁止.
            DRAROTEC.SysUIPanelManager.PushRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
		}

		
		// 破棄.
		protected override void OnDestroy()
		{
            // 操作を許可.
            DRAROTEC.SysUIPanelManager.PopRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
		}

		// エントリー.
		protected override void cmdEntry()
		{
			switch(phase) 
			{
			case 0:
				phase = 0;

				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for(int i = 0; i < (int)ResourceType.Num; i++) {
					requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
				}
				phase++;
				break;
				
			case 1:
				for(int i = 0; i < (int)ResourceType.Num; i++) {
					if (!requests_[i].isDone) {
						// Phase stays 1, so the next call checks the loads again.
						return;
					}
				}

                // カットイン1生成.
                cutIn01_ = SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.CutIn01].prefab).GetComponent<SimUIPVPResultCutIn01Contest>();

                // カットイン1演出開始.
			    cutIn01_.cutInAnimation.PlayForward();
			    SysAudioPlayer.PlaySE("se_competition_rankup");

                phase++;
				break;

            case 2:
                // カットイン1演出終了待ち.
                if (cutIn01_.cutInAnimation.isPlaying) {
                    return;
                }

                // カットイン1削除.
                UnityEngine.Object.Destroy(cutIn01_.gameObject);
                cutIn01_ = null;

                // Jumping to 100 and calling cmdEntry directly creates the second cut-in in this
                // same call, without waiting for the next one.
                phase = 100;
                cmdEntry();
                break;

			case 100:
				phase = 100;

                // カットイン2生成.
                cutIn02_ = SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Dialog, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.CutIn02].prefab).GetComponent<SimUIPVPResultCutIn02Contest>();

                // パラメータセット
                cutIn02_.Setup(jsonData_);

                // Subscribes the close handler; case 101 unsubscribes it before the cut-in is
                // destroyed.
                cutIn02_.BeginAcceptButtonPress();
				phase++;
				break;

            case 101:
                // カットイン2演出終了待ち.
                if (!cutIn02_.isEnd) {
                    // Waits for the close button to set isEnd.
                    break;
                }

                cutIn02_.EndAcceptButtonPress();

                // カットイン2削除.
                UnityEngine.Object.Destroy(cutIn02_.gameObject);
                cutIn02_ = null;

                phase = 300;
                cmdEntry();
                break;

			case 300:
				phase = 300;

                // アイテム受取画面生成
                if (jsonData_.reward.reward.Length > 0) {
                    SimJsonMultiRewardData sendColloboData = new SimJsonMultiRewardData();
                    sendColloboData.iconId = jsonData_.reward.iconId;
                    sendColloboData.reward = jsonData_.reward.reward;
                    // phase++ runs after the wait is set, so case 301 runs only once the dialog
                    // has finished.
                    WaitSequence(new SimSeqItemMultiDialog(sendColloboData));
                }

                phase++;
                break;


            case 301:
                phase = 400;
                cmdEntry();
                break;


			case 400:
				phase = 400;
				Done();
				break;
			}
		}
	}
}
