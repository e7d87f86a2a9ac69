/*
 * Runs the potential detail dialog. cmdCreate waits for the view to load and build its panel.
 * cmdInput then waits for the OK button or Escape, plays the panel's open animation in reverse,
 * and finishes with a Close result once the animation stops. cmdRelease pops the dialog layer's
 * raycast priority.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
public class SimPotentialDialogWindow : SimWindowBase
{
	public SimPotentialDialogWindow(SimJsonGearPotentialBaseData baseData)
	{
		potentialBaseData_ = baseData;
	}

	public override SimViewBase OnInitialize()
	{
		view_        = new SimPotentialDialogView(potentialBaseData_);
		isPressOk    = false;
		return view_;
	}

	public override void cmdCreate()
	{
		// Phase 0 only advances, so the view's create command starts on the second call.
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
			// Escape is read straight from Unity input each tick and has the same effect as the OK
			// button.
			if( UnityEngine.Input.GetKeyDown ( KeyCode.Escape) ) {
				isPressOk = true;
			}
			
			if ( !isPressOk                                  ) { return; }
			removeCallback_();
			// 自身のキー入力を無効化.
			SimUIManager.EndAcceptButtonPress();
			
			// Jumping to 100 means unsubscribing and building the result happen once. Phase 100
			// starts the reverse animation, and phase 101 waits for it to stop before Done.
			phase        = 100;
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Close };
			break;

		case 100:
			phase      = 100;
			view_.itemDetail.animOpen.PlayReverse();
			phase++;
			break;

		case 101:
			if ( view_.itemDetail.animOpen.isPlaying ) { return; }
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
		view_.itemDetail.okButton.onPressOn     += OnPressOkButton;
	}

	// コールバック除去.
	private void removeCallback_()
	{
		view_.itemDetail.okButton.onPressOn     -= OnPressOkButton;
	}

	private void OnPressOkButton(Int32 buttonNo)
	{
		isPressOk = true;
	}


	private SimPotentialDialogView       view_;
	private SimWindowInputResult         inputResult_;
	private SimJsonGearPotentialBaseData potentialBaseData_;
	private Boolean                      isPressOk;
}
}
