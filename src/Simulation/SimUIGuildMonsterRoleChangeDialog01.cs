/*
 * A dialog for picking the position a formation entry should move to. Setup fills one row per
 * position and marks the entry's current position as selected. Start, run by Unity as a coroutine,
 * waits for Setup and plays the open animation. It then loops on button presses until OK is
 * pressed on a different position or the dialog is cancelled. The window polls isDone, isOK and
 * positionTo.
 */
using UnityEngine;
using System.Collections;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGuildMonsterRoleChangeDialog01 : MonoBehaviour
	{
		public bool isDone {
			get;
			private set;
		}
		
		public bool isOK {
			get;
			private set;
		}
		
		public SimGuildMonsterPosition positionTo {
			get;
			private set;
		}
		
		public void Setup (SimJsonGvGFormationData formation, SimGuildFormationInfo[] infos)
		{
			formation_ = formation;
			infos_ = infos;
			
			// Row i shows position i, so infos must have at least as many records as there are
			// rows.
			for (int i = 0; i < _positionInfo.Length; i++) {
				_positionInfo [i].labelNum.text = infos_ [i].numString;
				_positionInfo [i].labelLimit.text = infos_ [i].limitString;
				_positionInfo [i].labelPosition.text = infos_ [i].positionString;
			}
			
			SetSelectedButton ((SimGuildMonsterPosition)formation_.position);			
			
			setup_ = true;
		}
		
		public void SetSelectedButton (SimGuildMonsterPosition position)
		{
			for (int i = 0; i < _positionInfo.Length; i++) {
				// The selected position's button is disabled so it cannot be pressed again.
				_positionInfo [i].buttonPosition.isEnable = ((int)position != i);
			}
			
			selected_position_ = position;
		}
		
		IEnumerator Start ()
		{
			// Kept at zero scale until Setup sets setup_.
			transform.localScale = Vector3.zero;
			while (!setup_)
				yield return null;
			
			transform.localScale = Vector3.one;

			var animation = ActiveAnimation.Play (_animation, "common_window_01", AnimationOrTween.Direction.Forward);
			while (animation.isPlaying)
				yield return null;
			
			// 0 means no press yet, which is why Response starts at 1.
			int response = 0;
			var press_position = selected_position_;
			// Clearing every handler after a press means only one response is taken per round; the
			// next loop iteration attaches them again.
			var removeCallback = new Action (() => {
				_buttonOK.onPressOn = null;
				_buttonNG.onPressOn = null;
				
				for (int i = 0; i < _positionInfo.Length; i++) {
					_positionInfo [i].buttonPosition.onPressOn = null;
				}
			});
			
			var addCallback = new Action (() => {
				_buttonOK.onPressOn += (_) => {
					response = (int)Response.OK;
					removeCallback ();
				};
	
				_buttonNG.onPressOn += (_) => {
					response = (int)Response.NG;
					removeCallback ();
				};
	
				for (int i = 0; i < _positionInfo.Length; i++) {
					// A fresh copy for each iteration, because lambdas capturing i directly would
					// all share the loop variable and see its final value.
					var p = (SimGuildMonsterPosition)i;
					_positionInfo [i].buttonPosition.onPressOn = (_) => {
						response = (int)Response.Change;
						press_position = p;
						removeCallback ();
					};
				}
			});

			while (true) {
				response = 0;
				press_position = selected_position_;
				
				addCallback ();
				while (response == 0) {
					yield return null;
				}
				
				switch (response) {
				case (int)Response.OK:
					// 同じポジションだったらダメ
					if ((int)selected_position_ == formation_.position) {
						// The user must dismiss the message, and then a new round starts with the
						// selection unchanged.
						var dlg = SimSeqMessageDialog.CreateConfirm (SysTextData.GetText ("formation_dialog_same_position"), SysUIPanelId.System);
						while (!dlg.request.isDone)
							yield return null;
						
						continue;
					}
					
					yield return StartCoroutine (CloseDialog ());
					isDone = true;
					isOK = true;
					positionTo = selected_position_;
					yield break;
					
				case (int)Response.NG:
					yield return StartCoroutine (CloseDialog ());
					isDone = true;
					isOK = false;
					yield break;
					
				case (int)Response.Change:
					// Only moves the selection; the dialog stays open for another round.
					SetSelectedButton (press_position);
					break;
				}
			}
			
		}
		
		IEnumerator CloseDialog ()
		{
			var animation = ActiveAnimation.Play (_animation, "common_window_01", AnimationOrTween.Direction.Reverse);
			while (animation.isPlaying)
				yield return null;
		}

		enum Response
		{
			OK = 1,
			NG,
			Change,
		}
		
		[Serializable]
		private class PositionInfo
		{
			public SimUIButton buttonPosition;
			public UILabel labelNum;
			public UILabel labelLimit;
			public UILabel labelPosition;
		}
		
		
		[SerializeField] PositionInfo[] _positionInfo;
		[SerializeField] SimUIButton _buttonOK;
		[SerializeField] SimUIButton _buttonNG;
		[SerializeField] Animation _animation;
		
		private bool setup_;
		
		private SimJsonGvGFormationData formation_;
		
		private SimGuildFormationInfo[] infos_;
		
		private SimGuildMonsterPosition selected_position_;
	}
}
