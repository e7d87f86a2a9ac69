/*
 * Drives the GvG result history window: it requests the records over HTTP, stores them in
 * SimParamManager.jsonGvgRecord for the view and for later lookups, and waits for
 * SimGvgResultLogView to build. During input each list cell's button is hooked to OnPressCell,
 * which produces a Next result that opens SimGvgResultDetailWindow for the pressed record. Input
 * ends once a result comes from a handler or from SimUIManager, and the cell handlers are then
 * removed.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGvgResultLogWindow : SimWindowBase
	{
		private SimSeqHttpRequestGvGRecord gvgRecordRequest_;
		private SimGvgResultLogView view_;
		private SimWindowInputResult inputResult_;
		private enum ButtonPress
		{
			None,
			Tab,
			Ok,
		}
		private ButtonPress buttonPress_;
		private int defaultTab_;

		public SimGvgResultLogWindow() : base()
		{
		}

		public override SimViewBase OnInitialize ()
		{
			menuTitle = SysTextData.GetText("guild_gvg_result_log");
			view_ = new SimGvgResultLogView();

			gvgRecordRequest_ = new SimSeqHttpRequestGvGRecord();
			
			return view_;
		}

		public override void cmdCreate()
		{
			switch(phase)
			{
				case 0:
				{
					if(gvgRecordRequest_ != null)
					{
						if(!gvgRecordRequest_.request.isDone)
						{
							break;
						}
						// The view reads the records from this shared field, not from the request,
						// so the field must be set before the view's cmdCreate runs.
						SimParamManager.jsonGvgRecord = gvgRecordRequest_.jsonResult;
						gvgRecordRequest_ = null;
					}

					phase++;
				}
				break;

				case 1:
				{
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
					if(inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
					}

					if(buttonPress_ == ButtonPress.None && inputResult_ == null)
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
			SimUIManager.ticker.Setup(10108);
			SelfCommand(()=>base.cmdShow(), args[0]);
			Done();
		}


		public override void cmdRelease()
		{
			SimParamManager.jsonItemGet = null;
			base.cmdRelease();
		}

		private void addCallback_()
		{
			buttonPress_ = ButtonPress.None;

			// Handlers go onto the cells that exist when input starts; removeCallback_ walks the
			// same cellList, so each subscription has a matching removal.
			foreach( SimUIGvgResultLogCell p in view_.cellList )
			{
				p.button.onClick += OnPressCell;
			}
		}

		private void removeCallback_()
		{

			foreach( SimUIGvgResultLogCell p in view_.cellList )
			{
				p.button.onClick -= OnPressCell;
			}
		}

		private void OnPressCell(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			// buttonNo is the cell index assigned in cmdScrollView, so it indexes record directly.
			inputResult_.nextWindow = new SimGvgResultDetailWindow( SimParamManager.jsonGvgRecord.record[buttonNo] );
		}

		private void OnPressOk(int buttonNo)
		{
			buttonPress_ = ButtonPress.Ok;
		}
	}
}
