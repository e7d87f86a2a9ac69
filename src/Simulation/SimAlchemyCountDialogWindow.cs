/*
 * Drives the alchemy count dialog: it creates SimAlchemyCountDialogView, waits for it to be built,
 * then on each input tick turns the slider into a count and checks for a button result. Plus and
 * minus move the slider through the view's window, OK stores the current count in
 * SimParamManager.evolutionParameter.count, and both OK and cancel ask to Close. On Close the
 * window animation plays in reverse and the result is returned only once it stops; any other
 * result returns at once.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
/// <summary>
/// 錬成個数選択ダイアログウィンドウ.
/// </summary>
public class SimAlchemyCountDialogWindow : SimWindowBase {
	private SimAlchemyCountDialogView view_;

	private SimWindowInputResult inputResult_;

	private SimSeqHttpRequestGetEquipData equipData_ = null;
	private SimJsonAlchemyData alchemyData_;
	private int alchemyCount_;
	private int exchangeCount_;

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public SimAlchemyCountDialogWindow( SimJsonAlchemyData alchemyData, int exchangeCount ) {
		alchemyData_ = alchemyData;
		exchangeCount_ = exchangeCount;
	}

	/// <summary>
	/// ビュー作成.
	/// </summary>
	/// <returns>The initialize.</returns>
	public override SimViewBase OnInitialize() {
		view_ = new SimAlchemyCountDialogView(alchemyData_, exchangeCount_);
		return view_;
	}
	public override void cmdCreate() {
		switch( phase ) {
		case 0:
			++phase;
			break;
		case 1:
			// Phase 1 hands control to the view's own cmdCreate and waits on it; phase 2 completes
			// after that.
			WaitCommand( view_, view_.cmdCreate );
			++phase;
			break;
		case 2:
			Done();
			break;
		}
	}

	public override void cmdInput() {
		switch( phase ) {
		case 0:
			phase = 0;
			inputResult_ = null;

			addCallback_();

			SimUIManager.BeginAcceptButtonPress();
			++phase;
			break;
		case 1:
			// Runs before the result check each tick, so the count OK stores is the one shown in
			// the last tick.
			AlchemyCountUpdate();

			if( inputResult_ == null ) {
				// A result set by a button callback is used first; otherwise the manager's result
				// is taken, and if there is none the tick ends and the check repeats.
				inputResult_ = SimUIManager.inputResult;
				if( inputResult_ == null ) {
					break;
				}
			}

			removeCallback_();

			// ボタン受付終了.
			SimUIManager.EndAcceptButtonPress();

			if( inputResult_.changeType == SimWindowChangeType.Close ) {
				++phase;
				view_.dialogWindow.anime.PlayReverse();
			} else {
				Done( inputResult_ );
			}
			break;
		case 2:
			if( !view_.dialogWindow.anime.isPlaying ) {
				Done( inputResult_ );
			}
			break;
		}
	}

	public override void cmdRelease() {
		// タッチ許可レイヤー開放(通知しないと勝手に増えます)
		SysUIPanelManager.PopRaycastPriority( SysUILayerId.Dialog );

		Done();
	}
		
	/// <summary>
	/// コールバックを登録.
	/// </summary>
	private void addCallback_() {
		view_.dialogWindow.okButton.onPressOn += OnPressOk;
		view_.dialogWindow.cancelButton.onPressOn += OnPressCansel;
		view_.dialogWindow.plusButton.onPressOn += OnPressPlus;
		view_.dialogWindow.minusButton.onPressOn += OnPressMinus;
	}

	/// <summary>
	/// コールバックを開放.
	/// </summary>
	private void removeCallback_() {
		view_.dialogWindow.okButton.onPressOn -= OnPressOk;
		view_.dialogWindow.cancelButton.onPressOn -= OnPressCansel;
		view_.dialogWindow.plusButton.onPressOn -= OnPressPlus;
		view_.dialogWindow.minusButton.onPressOn -= OnPressMinus;
	}

	private void OnPressOk( int buttonNo ) {
		SimParamManager.evolutionParameter.count = alchemyCount_;
		inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Close };
	}

	private void OnPressCansel( int buttonNo ) {
		inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Close };
	}
	private void OnPressPlus( int buttonNo ) {
		view_.dialogWindow.SliderButtonPlusMinus( true );
	}

	private void OnPressMinus( int buttonNo ) {
		view_.dialogWindow.SliderButtonPlusMinus( false );
	}

	private void AlchemyCountUpdate() {		
		// The slider value scaled by maxCount and truncated: maxCount 10 and value 0.35 give 3.
		// Anything below one step gives 0, which is raised to 1.
		alchemyCount_ = (int)( view_.dialogWindow.maxCount * view_.dialogWindow.countSlider.value );
		if( alchemyCount_ == 0 ) {
			alchemyCount_ = 1;
		}
		view_.dialogWindow.selectNum = alchemyCount_;

		string text = alchemyCount_.ToString();
		view_.dialogWindow.nowNumLabel.text = text;
	}
}
}
