/*
 * A confirmation dialog that compares the entry's current position with the target position after
 * the move. Setup fills row 0 from the current position's record and row 1 from the target's
 * record with one monster added. Start waits for Setup, plays the open animation, takes a single
 * OK or cancel press and closes. The window then reads isDone and isOK.
 */
using UnityEngine;
using System.Collections;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGuildMonsterRoleChangeDialog02 : MonoBehaviour
	{
		public bool isDone {
			get;
			private set;
		}
		
		public bool isOK {
			get;
			private set;
		}
		
		public void Setup (SimJsonGvGFormationData formation, SimGuildMonsterPosition newPosition, SimGuildFormationInfo[] info)
		{
			// formation.position and newPosition both index info by position value.
			SimGuildFormationInfo curInfo = info [formation.position];
			SimGuildFormationInfo newInfo = info [(int)newPosition];
			
			_positionInfo [0].labelNum.text = curInfo.numString;
			_positionInfo [0].labelLimit.text = curInfo.limitString;
			_positionInfo [0].labelRatio.text = curInfo.ratioString;
			_positionInfo [0].labelWave.text = curInfo.waveString;
			_positionInfo [0].labelAttackRate.text = curInfo.attackRateString;
			_positionInfo [0].labelHpRate.text = curInfo.hpRateString;
			_positionInfo [0].tag.Setup (curInfo.position);
			
			// Target figures include the moving monster: with num 2, limit 4 and wave 3, the row
			// shows 3 and 3 / 3 = 100 percent.
			_positionInfo [1].labelNum.text = newInfo.appendNumString;
			_positionInfo [1].labelLimit.text = newInfo.limitString;
			_positionInfo [1].labelRatio.text = newInfo.appendRatioString;
			_positionInfo [1].labelWave.text = newInfo.waveString;
			_positionInfo [1].labelAttackRate.text = newInfo.attackRateString;
			_positionInfo [1].labelHpRate.text = newInfo.hpRateString;
			_positionInfo [1].tag.Setup (newInfo.position);

			_icon.Setup (formation.breed.id, formation.breed.level, false);
			_icon.gearIcon.showLabel = SimUIGearIcon.IconLabel.Level;
			
			setup_ = true;
		}
		
		IEnumerator Start ()
		{
			transform.localScale = Vector3.zero;
			while (!setup_)
				yield return null;
			
			transform.localScale = Vector3.one;
			
			var animation = ActiveAnimation.Play (_animation, "common_window_01", AnimationOrTween.Direction.Forward);
			while (animation.isPlaying)
				yield return null;
			
			// 0 means no press yet; OK and NG both clear the handlers, so only the first press
			// counts.
			int response = 0;
			var removeCallback = new Action (() => {
				_buttonOK.onPressOn = null;
				_buttonNG.onPressOn = null;				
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
			});
			
			addCallback ();
			while (response == 0) {
				yield return null;
			}
						
			// Unlike the first dialog there is a single round, and either answer closes the
			// dialog.
			switch (response) {
			case (int)Response.OK:
				yield return StartCoroutine (CloseDialog ());
				isDone = true;
				isOK = true;
				yield break;
				
			case (int)Response.NG:
				yield return StartCoroutine (CloseDialog ());
				isDone = true;
				isOK = false;
				yield break;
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
		}
		
		[Serializable]
		private class PositionInfo
		{
			public UILabel labelNum;
			public UILabel labelLimit;
			public UILabel labelRatio;
			public UILabel labelWave;
			public SimUIGuildMonsterTag tag;
			public UILabel labelAttackRate;
			public UILabel labelHpRate;
		}
		
		
		[SerializeField] PositionInfo[] _positionInfo;
		[SerializeField] SimUIButton _buttonOK;
		[SerializeField] SimUIButton _buttonNG;
		[SerializeField] SimUICommonIcon _icon;
		[SerializeField] Animation _animation;
		
		private bool setup_;
	}
}
