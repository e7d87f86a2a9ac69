/*
 * Runs the exploration list screen. It fetches the list into `SimParamManager.jsonExploreList`,
 * has the view build cells, and polls for a choice. It refetches the list when an exploration has
 * come back or the static `isUpdate` flag is set. Before refetching again, it plays each pending
 * result in turn and queues any breed reward dialogs.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimExploreSelectWindow : SimWindowBase
	{

		SimExploreSelectView view_;
		SimWindowInputResult inputResult_;
		SimSeqHttpRequestExploreList exploreList_;//初回出した奴のキャッシュ保持
		SysCommandRequest cmdRequest_;
		int resultNum_;


		/// <summary>
		/// Shared with the detail window, which raises it after a start, return or retire. It is
		/// cleared on initialize and when it is consumed in `cmdInput`.
		/// </summary>
		public static bool isUpdate
		{
			get; set;
		}
		
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_explore_select");
			SetBGM("bgm_sim_quest");
			
			bgType = SimBGType.BgQuestEvent;
			
			exploreList_ = new SimSeqHttpRequestExploreList();
			
			view_ = new SimExploreSelectView();

			isUpdate = false;
			
			return view_;
		}

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				
				//通信完了まで待機
				if(!exploreList_.request.isDone)
				{
					break;
				}
				
				// A failed request is replaced, and the phase stays 0, so the replacement is
				// polled on the next call.
				if(exploreList_.isFail)
				{
					//UIも作れないので.
					exploreList_ = new SimSeqHttpRequestExploreList();
					break;
				}
				
				SimParamManager.jsonExploreList = exploreList_.jsonResult;
				
				SimRecoveryTimeManager.ResetExploreReturnTimes();
				
				// Falls through with the phase set to 1, so a repeated call does not fetch again.
				goto case 1;
				
			case 1:
				
				phase = 1;
				WaitCommand(view_, view_.cmdCreate, SimParamManager.jsonExploreList);
				
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			//Ticker
			SimUIManager.ticker.Setup(10138);
			
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public override void cmdRelease()
		{
			WaitCommand(view_, view_.cmdRelease);
			Done();
		}
		
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				resultNum_ = 0;
				//初回チュートリアル.
				if(SimTutorialUtil.IsOptionTutorial(130))
				{
					inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Open, nextWindow = new SimTutorialDialogWindow(130) };
					Done(inputResult_);
					return;
				}

				//探索から戻った時はリストの更新が必要.それ以外はUIだけ作り直してインプットへ.
				if(isUpdate)
				{
					isUpdate = false;//ここからフラグ解除なので終了まで通常動作でアウトプットされないこと.
					goto case 200;
				}
				else
				{
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
				}

				break;

			case 1:
				// Checked before anything else in the polling pass: a returned exploration disarms
				// the buttons and refetches.
				if(IsExploreBack())
				{
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					isUpdate = false;
					goto case 200;
				}

				// Pending results take priority over reading input.
				if(SimParamManager.jsonExploreList.result.Length > 0)
				{
					goto case 300;
				}
				
				//リザルトに遷移して終了するためにこっちに行かない.
				if(cmdRequest_ != null)
				{
					goto case 100;
				}
				else
				{
					if(inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if(inputResult_ == null)
						{
							return;
						}
					}

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
				}
				break;
			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);
				phase++;
				break;
			case 101:
				//タブ遷移.
				//Backで帰ったらリストを更新する.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if(inputResult_ != null)
				{
					Done(inputResult_);
				}
				else
				{
					goto case 0;
				}

				break;

			case 200:
				// 探索中から帰ってきたためリスト更新
				phase = 200;
				exploreList_ = new SimSeqHttpRequestExploreList();
				WaitSequence(exploreList_);
				phase++;
				break;

			case 201:
				phase = 201;
				
				//通信完了まで待機
				if(!exploreList_.request.isDone)
				{
					break;
				}
				
				// As in `cmdCreate`, the phase stays 201 so the replacement request is polled on
				// the next call.
				if(exploreList_.isFail)
				{
					//UIも作れないので.
					exploreList_ = new SimSeqHttpRequestExploreList();
					break;
				}

				SimParamManager.jsonExploreList = exploreList_.jsonResult;
				
				SimRecoveryTimeManager.ResetExploreReturnTimes();

				cmdRequest_ = view_.Command(view_.cmdSetupTab, SimParamManager.jsonExploreList);
				WaitRequest(cmdRequest_);
				phase++;

				break;

			case 202:
				// Going back to phase 0 re-arms the callbacks on the freshly built cells.
				phase = 0;
				break;

			case 300:
				//リザルト.
				phase = 300;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				phase++;
				break;

			case 301:
				// A result value of 3 picks the item sound; any other value picks the area-clear
				// sound.
				if(SimParamManager.jsonExploreList.result[resultNum_].result == 3)
				{
					SysAudioPlayer.PlaySE("se_get_item");
				}
				else
				{
					SysAudioPlayer.PlaySE("se_area_clear");
				}

				view_.exploreResult.gameObject.SetActive(true);
				view_.exploreResult.Setup(SimParamManager.jsonExploreList.result[resultNum_]);
				view_.exploreResult.BeginAcceptButtonPress();
				view_.exploreResult.anime.PlayForward();
				phase++;
				break;

			case 302:
				if(view_.exploreResult.isEnd)
				{
					phase++;
					view_.exploreResult.EndAcceptButtonPress();
					view_.exploreResult.anime.PlayReverse();
				}
				break;
			case 303:
				if(view_.exploreResult.anime.isPlaying)
				{
					break;
				}
				// With two results, result 0 plays through phases 301 to 303. `resultNum_` then
				// becomes 1, which is below 2, so the flow goes back to 301 for result 1. After
				// that it moves on to 304.
				++resultNum_;
				if(SimParamManager.jsonExploreList.result.Length > resultNum_)
				{
					//複数回報酬を受けている場合.
					phase = 301;
				}
				else
				{
					phase++;
				}
				break;

			case 304:
				// One multi-reward dialog is queued for each non-null breed reward across all
				// results. The results panel is then hidden and the list fetched again.
				foreach(var result in SimParamManager.jsonExploreList.result)
				{
					if(result == null || result.breedReward == null)
					{
						continue;
					}

					foreach(var reward in result.breedReward)
					{
						if(reward == null)
						{
							continue;
						}

						SelfCommand(cmdMultiRewarDialog, reward);
					}
				}


				view_.exploreResult.gameObject.SetActive(false);
				goto case 200;
			}
		}

		void cmdMultiRewarDialog()
		{
			WaitSequence(new SimSeqItemMultiDialog((SimJsonMultiRewardData)args[0]));

			Done();
		}

		#region private

		void addCallback_()
		{
			// Buttons are numbered by cell position, which matches the list index, so
			// `OnPressQuest` can index `jsonExploreList.list` directly.
			int cellNo = 0;
			foreach(var cell in view_.cells)
			{
				cell.button.buttonNo = cellNo;
				cell.button.onClick += OnPressQuest;
				cellNo++;
			}
			view_.buttonBreed.onPressOn += OnPressBreed;
		}
		
		void removeCallback_()
		{
			foreach(var cell in view_.cells)
			{
				cell.button.onClick -= OnPressQuest;
			}
			view_.buttonBreed.onPressOn -= OnPressBreed;
		}

		void OnPressQuest(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult(){ nextWindow = new SimExploreDetailWindow(SimParamManager.jsonExploreList.list[buttonNo].exploreId), changeType = SimWindowChangeType.Next };
		}

		void OnPressBreed(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult(){ changeType = SimWindowChangeType.Top, nextWindow = new SimBreedTopWindow(SimParamManager.jsonPlayerData.userId, true, true, false, true, true) };
		}

		//探索タイム
		bool IsExploreBack()
		{
			
			foreach(var exploreData in SimParamManager.jsonExploreList.list)
			{
				if(exploreData.isExploring && exploreData.returnTime <= 0)
				{
					return true;
				}
			}
			return false;
		}

		#endregion
	}
}
