/*
 * Shows the gear detail dialog and closes it on OK or Escape. Each constructor records one of
 * three display modes: gear data with an ability flag (on by default), a monster-core ability list
 * with its monster, or a monster burst entry. OnInitialize builds a SimGearDetailDialogView in the
 * same mode, and cmdCreate hands creation to that view. cmdInput binds the view's OK button and
 * waits until isPressOk is set. It then plays the open animation in reverse and reports a Close
 * result once it stops. cmdRelease pops the dialog layer's raycast priority.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// 装備してる武器、防具情報ダイアログウィンドウ
	/// </summary>
	public class SimGearDetailDialogWindow:SimWindowBase {
		//ビュー
		private SimGearDetailDialogView view_;

		//結果
		private SimWindowInputResult inputResult_;
		private SimJsonGearData gearData_;
		private bool isPressOk;
		private bool isAbility_;
		private List<SimJsonAbilityBaseData> moncoreAbilityList_ = new List<SimJsonAbilityBaseData>();
		private bool isMoncoreAbility_;
		private bool isMonsterBurst_;
		/// <summary>
		/// Initializes a new instance of the <see cref="Simulation.SimGearDetailDialogWindow"/> class.
		/// </summary>
		/// <param name="gearData">Gear data.</param>
		public SimGearDetailDialogWindow ( SimJsonGearData gearData, bool isAbility = true ) {
			gearData_ = gearData;
			isAbility_ = isAbility;
			isMoncoreAbility_ = false;
			isMonsterBurst_ = false;
		}

		private SimJsonMonsterBaseData monsterData_;

		private SimJsonGearBurstBaseData gearBurstBaseData_;
		/// <summary>
		/// Stores the caller's list by reference in place of the empty default. This mode is
		/// checked first in OnInitialize.
		/// </summary>
		public SimGearDetailDialogWindow ( List<SimJsonAbilityBaseData> moncoreAbilityList,SimJsonMonsterBaseData monsterData ) {
			isMoncoreAbility_ = true;
			isMonsterBurst_ = false;
			moncoreAbilityList_ = moncoreAbilityList;
			monsterData_ = monsterData;
		}

		public SimGearDetailDialogWindow ( GearBurstBaseNameClass monsterBurstClass ) {
			isMoncoreAbility_ = false;
			isMonsterBurst_ = true;
			monsterBurstClass_ = monsterBurstClass;
		}

		private GearBurstBaseNameClass monsterBurstClass_;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <returns>The initialize.</returns>
		public override SimViewBase OnInitialize () {
			// The branch order matches the view's own cmdCreate, so the mode chosen here is the
			// mode the dialog is set up in.
			if ( isMoncoreAbility_ ) {
				view_ = new SimGearDetailDialogView( moncoreAbilityList_,monsterData_ );
			}else if ( isMonsterBurst_ ) {
				view_ = new SimGearDetailDialogView( monsterBurstClass_ );
			}else {
				view_ = new SimGearDetailDialogView( gearData_,isAbility_ );
			}
			// Cleared before input begins, so phase 1 of cmdInput waits for a fresh press.
			isPressOk = false;

			return view_;
		}

		/// <summary>
		/// 作成時の処理
		/// </summary>
		public override void cmdCreate () {
			switch( phase ) {
			case 0:
				phase++;
				break;
			case 1:
				WaitCommand( view_,view_.cmdCreate );
				phase++;
				break;
			case 2:
				Done( null );
				break;
			}
		}

		/// <summary>
		/// 入力待機
		/// </summary>
		public override void cmdInput() {
			switch( phase ) {
			case 0:
				phase = 0;
				inputResult_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			case 1:
				// Escape sets the flag directly rather than calling OnPressOkButton; the result is
				// the same close path as the button.
				if(Input.GetKeyDown(KeyCode.Escape)) {
					isPressOk = true;
				}
				if (!isPressOk) {
					return;
				}
				// The handler is unbound before the phase moves to 100, so it does not stay
				// attached to the button after the dialog closes.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				phase = 100;
				inputResult_ = new SimWindowInputResult()
				{
					changeType = SimWindowChangeType.Close,
				};


				break;
			case 100:
				phase = 100;
				DRAROTEC.SysUIUtil.PlayReverse(view_.detailDialog.animOpen, string.Empty);
				this.phase++;
				break;

			case 101:
				// Polled on each call; Done with the Close result waits until the reversed open
				// animation has finished.
				if ( view_.detailDialog.animOpen.isPlaying ) {
					return;
				}

				Done( inputResult_ );
				break;
			}
		}


		/// <summary>
		/// 終了
		/// </summary>
		public override void cmdRelease() {
			DRAROTEC.SysUIPanelManager.PopRaycastPriority( DRAROTEC.SysUILayerId.Dialog );
			Done( null );
		}

		/// <summary>
		/// コールバックを追加する
		/// </summary>
		private void addCallback_() {
			view_.detailDialog.okButton.onPressOn += OnPressOkButton;
		}


		/// <summary>
		/// コールバックを削除する
		/// </summary>
		private void removeCallback_() {
			view_.detailDialog.okButton.onPressOn -= OnPressOkButton;
		}

		/// <summary>
		/// OKボタン押下
		/// </summary>
		/// <param name="buttonNo">Button no.</param>
		private void OnPressOkButton( int buttonNo ) {
			isPressOk = true;
		}
	}
}
