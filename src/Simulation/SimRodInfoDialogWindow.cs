/*
 * Runs the rod info dialog in the same way as the potential dialog. cmdCreate waits for the view
 * to load and set up its panel. cmdInput waits for an OK press or Escape, reverses the open
 * animation, and returns a Close result only after the animation has finished. cmdRelease pops the
 * raycast priority that the dialog layer uses.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
public class SimRodInfoDialogWindow : SimWindowBase
{
	public SimRodInfoDialogWindow(SimJsonRodInfoData rodData)
	{
		rodData_ = rodData;
	}

	public override SimViewBase OnInitialize()
	{
		view_        = new SimRodInfoDialogView(rodData_);
		isPressOk    = false;
		return view_;
	}

	public override void cmdCreate()
	{
		// Phase 0 spends one call before the view's create command is queued in phase 1.
		switch (phase)
		{
		case 0:
			phase++;
			break;
			
		case 1:
			WaitCommand(view_, view_.cmdCreate);
			phase++;
			break;
			
		case 2:
			Done();
			break;
		}
	}


	//---------------------------------------------
	// コマンド / Input フェーズ
	//---------------------------------------------
	public override void cmdInput()
	{
		switch (phase)
		{
		case 0:
			phase        = 0;
			inputResult_ = null;
			addCallback_();
			// 自身のキー入力を有効化.
			SimUIManager.BeginAcceptButtonPress();

			phase++;
			break;
			
		case 1:
			// Escape closes the dialog just like OK; both only set isPressOk.
			if( UnityEngine.Input.GetKeyDown ( KeyCode.Escape) ) {
				isPressOk = true;
			}
			
			if ( !isPressOk                                  ) { return; }
			removeCallback_();
			// 自身のキー入力を無効化.
			SimUIManager.EndAcceptButtonPress();
			
			// The jump to 100 runs the close steps once: unsubscribe and store the result here,
			// then start the reverse animation, then wait for it to stop.
			phase        = 100;
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Close };
			break;

		case 100:
			phase      = 100;
			view_.rodDialog.animOpen.PlayReverse();
			phase++;
			break;

		case 101:
			// Returns each tick while the closing animation plays, so Done fires only after it
			// ends.
			if ( view_.rodDialog.animOpen.isPlaying ) { return; }
			Done(inputResult_);
			break;
		}
	}

	// 解放.
	public override void cmdRelease()
	{
		SysUIPanelManager.PopRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
		Done();
	}


	//---------------------------------------------
	// 内部関数
	//---------------------------------------------

	// コールバック登録.
	private void addCallback_()
	{
		view_.rodDialog.okButton.onPressOn     += OnPressOkButton;
	}

	// コールバック除去.
	private void removeCallback_()
	{
		view_.rodDialog.okButton.onPressOn     -= OnPressOkButton;
	}

	private void OnPressOkButton(Int32 buttonNo)
	{
		isPressOk = true;
	}


	private SimRodInfoDialogView   view_;
	private SimWindowInputResult   inputResult_;
	private SimJsonRodInfoData     rodData_;
	private Boolean                isPressOk;
}
}
