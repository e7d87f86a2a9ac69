/*
 * Plays the GvG result presentation as a phased sequence: a cut-in animation with a sound effect,
 * the SimUIGvGResultCutIn02 result dialog, an optional scenario, then one item dialog for each
 * non-empty reward. The phases are grouped in hundreds, and goto case moves straight into the next
 * stage within the same call. The constructor pushes the dialog layer's raycast priority and
 * OnDestroy pops it, so the two stay paired over the sequence's life.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	public class SimSeqGvGResult : SysSequenceBase
	{
		private enum ResourceType
		{
			CutIn01,
			CutIn02,
			Num
		}

		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Result/SimGVGResultCutIn01.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Result/SimGVGResultCutIn02.prefab",
		};

		private int								rewardIndex_;
		private SysResourceRequest[]			requests_;
		private SimUIMissionCutIn				cutin_;
		private SimUIGvGResultCutIn02			dialog_;
		private SimJsonGvGResultData			jsonData_;
		private ActiveAnimation					activeAnimation_;

		public SimSeqGvGResult(SimJsonGvGResultData jsonData)
			: base()
		{
			jsonData_ = jsonData;

			SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
		}

		protected override void OnDestroy()
		{
			SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
		}

		protected override void cmdEntry()
		{
			switch(phase)
			{
				case 0:
				{
					phase = 0;

					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for(int i = 0; i < (int)ResourceType.Num; i++)
					{
						requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
					}
				}
				phase++;
				break;

				case 1:	// カットイン
				{
					for(int i = 0; i < (int)ResourceType.Num; i++)
					{
						if(!requests_[i].isDone)
						{
							return;
						}
					}

					cutin_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.CutIn01].prefab).GetComponent<SimUIMissionCutIn>();
					activeAnimation_ = ActiveAnimation.Play(cutin_.cutInAnimation, "gvg_result_cutin", AnimationOrTween.Direction.Forward);

					SysAudioPlayer.PlaySE("se_competition_rankup");

					phase++;
				}
				break;

				case 2:
				{
					// Returning leaves phase at 2 until the cut-in animation stops; only then is
					// the cut-in destroyed and the dialog built, in the same call.
					if(activeAnimation_.isPlaying)
					{
						return;
					}
					GameObject.Destroy(cutin_.gameObject);
					cutin_ = null;
				}
				goto case 100;

				case 100:
				{
					phase = 100;

					// ダイアログ生成
					dialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.CutIn02].prefab).GetComponent<SimUIGvGResultCutIn02>();
					dialog_.Setup(jsonData_);
					dialog_.ShowAnimation();

					phase++;
				}
				break;

				case 101:
				{
					// The dialog's coroutine sets isDone only after its second touch wait, so this
					// phase waits for the player.
					if(!dialog_.isDone)
					{
						break;
					}

					GameObject.Destroy(dialog_.gameObject);
					dialog_ = null;
				}
				goto case 200;

				case 200:
				{
					phase = 200;

					// With no scenario, phase still advances and case 201 falls through to the
					// rewards.
					if(!jsonData_.scenario.IsNullOrEmpty())
					{
						WaitSequence(new SimSeqScenario(jsonData_.scenario));
					}
				}
				phase++;
				break;

				case 201:
				goto case 300;

				case 300:
				{
					phase = 300;

					// rewardIndex_ walks jsonData_.reward. For example, with rewards holding 2, 0
					// and 3 items, index 1 is skipped by the empty check, so two item dialogs are
					// shown before case 400.
					if(rewardIndex_ >= jsonData_.reward.Length)
					{
						goto case 400;
					}

					if(jsonData_.reward[rewardIndex_].reward.reward.Length == 0)
					{
						rewardIndex_++;
						goto case 300;
					}

					WaitSequence(new SimSeqItemMultiDialog(jsonData_.reward[rewardIndex_].reward));
				}
				phase++;
				break;

				case 301:
				{
					// Reached on a later call, after the item dialog sequence has been started;
					// advancing the index and re-entering case 300 checks the next reward.
					rewardIndex_++;
					goto case 300;
				}

				case 400:
				{
					phase = 400;

					// 終了
					Done();
				}
				break;
			}
		}
	}
}
