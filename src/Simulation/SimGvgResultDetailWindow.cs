/*
 * Drives the detail window for one GvG record: it fetches that record's log over HTTP, hands it to
 * SimGvgResultDetailView, and turns dialog button presses into window results. OnInitialize
 * creates the view and a request keyed by the record's id. cmdCreate waits for that request,
 * copies the log into both this window and the view, then waits on the view's own cmdCreate.
 * cmdInput subscribes the button handlers, polls for a result set either by a handler or by
 * SimUIManager, then unsubscribes and completes with that result. The ranking buttons and the
 * battle-log button open nested sequences and do not end input.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGvgResultDetailWindow : SimWindowBase
	{
		private SimGvgResultDetailView view_;
		private SimWindowInputResult inputResult_;
		private int defaultTab_;

		private SimJsonGvGRecordData recordData_;
		private SimJsonGvGRecordLogData recordLogData_;

		private SimSeqHttpRequestGvGRecordLog gvgRecordLogRequest_;

		public SimGvgResultDetailWindow( SimJsonGvGRecordData recordData) : base()
		{
			recordData_ = recordData;
		}

		public override SimViewBase OnInitialize ()
		{
			menuTitle = SysTextData.GetText("guild_gvg_result_log");
			view_ = new SimGvgResultDetailView();

			gvgRecordLogRequest_ = new SimSeqHttpRequestGvGRecordLog();
			gvgRecordLogRequest_.id = recordData_.id;

			return view_;
		}

		public override void cmdCreate()
		{
			switch(phase)
			{
				case 0:
				{
					// After the log is copied the request is nulled, so running phase 0 again goes
					// straight on to building the view.
					if(gvgRecordLogRequest_ != null)
					{
						if(!gvgRecordLogRequest_.request.isDone)
						{
							// Breaking leaves phase at 0, so the request is polled again on the
							// next call.
							break;
						}
						recordLogData_ = gvgRecordLogRequest_.jsonResult.record;
						gvgRecordLogRequest_ = null;

						view_.recordLogData = recordLogData_;
					}

					phase++;
				}
				break;

				case 1:
				{
					// The view's recordLogData was set in phase 0, before its cmdCreate starts
					// here, because the view passes it to the dialog's Setup.
					WaitCommand(view_, view_.cmdCreate);
					phase++;
				}
				break;

				case 2:
				{
					Done();
				}
				break;
			}
		}


		public override void cmdInput()
		{
			switch(phase)
			{
				case 0:
				{
					phase = 0;
					inputResult_ = null;

					addCallback_();

					SimUIManager.BeginAcceptButtonPress();
					phase++;
				}
				break;

				case 1:
				{
					// A handler such as OnPressOk may already have set inputResult_; only when
					// none has is the UI manager's result taken.
					if(inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
					}

					if(inputResult_ == null)
					{
						break;
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					if (inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					phase = 100;
				}
				break;

				case 100:
				{
					inputResult_ = lastRequest == null ? null : lastRequest.result as SimWindowInputResult;

					if(inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					goto case 0;
				}
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10109);
			SelfCommand(()=>base.cmdShow(), args[0]);
			Done();
		}

#region 画面遷移
		private void cmdDiaLogEnd()
		{
			switch(phase)
			{
				case 0:
				{
					SysUIUtil.PlayReverse(view_.resultLog.anime, string.Empty);

					phase++;
				}
				break;

				case 1:
				{
					// OutAnimation
					if(view_.resultLog.anime.isPlaying)
					{
						break;
					}

					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Close;

					Done(inputResult_);
				}
				break;
			}
		}
#endregion

		public override void cmdRelease()
		{
			// Clears the shared SimParamManager.jsonItemGet before the base release runs.
			SimParamManager.jsonItemGet = null;
			base.cmdRelease();
		}


		private void addCallback_()
		{
			view_.resultLog.buttonOk.onPressOn += OnPressOk;
			
			view_.resultLog.buttonGuild.onPressOn += OnPressGuild;
			// Both ranking buttons share OnPressGuild, which branches on buttonNo: 0 shows the own
			// guild's ranking and any other value shows the rival's, so these numbers are what
			// tell the two buttons apart.
			view_.resultLog.buttonGuild.buttonNo = 0;
			view_.resultLog.buttonRival.onPressOn += OnPressGuild;
			view_.resultLog.buttonRival.buttonNo = 1;
			view_.resultLog.buttonLog.onPressOn += OnPressLog;
		}

		private void removeCallback_()
		{
			view_.resultLog.buttonOk.onPressOn -= OnPressOk;

			view_.resultLog.buttonGuild.onPressOn -= OnPressGuild;
			view_.resultLog.buttonRival.onPressOn -= OnPressGuild;
			view_.resultLog.buttonLog.onPressOn -= OnPressLog;
		}

		private void OnPressOk(int buttonNo)
		{
			// A Back result lets phase 1 of cmdInput end input on its next poll.
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Back;
		}

		private void OnPressGuild(int buttonNo)
		{
			SimSeqMessageDialog data;

			if (buttonNo == 0)
			{
				data = SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("guild_my_gvg_detail"),
				                                         recordLogData_.guildRanking, SysUIPanelId.Dialog);
			}
			else
			{
				data = SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("guild_enemy_gvg_detal"),
				                                         recordLogData_.rivalRanking, SysUIPanelId.Dialog);
			}

			data.isLeft = true;

			WaitSequence(data);
		}

		private void OnPressLog(int buttonNo)
		{
			// Opens the battle log for this record's id without setting inputResult_, so input
			// keeps waiting after the log closes.
			WaitSequence(new SimSeqBattleLog(recordData_.id));
		}
	}
}
