/*
 * A NGUI button that turns press, click and long-tap events from a UIEventListener into its own
 * events, tagged with the button's type and number and filtered by display and enable flags. Each
 * flag setter refreshes the visuals through updateDisplay_ only when the value changes.
 * updateDisplay_ works out a dark state from the flags and the gauge value, toggles the press,
 * off, dark, effect, progress-bar and particle widgets, then calls the virtual updateDisplaySelf
 * for subclasses. A long tap sets a flag that swallows the click following it, and the next press
 * clears it.
 */
using UnityEngine;
using System;

namespace Rpg
{
	/// <summary>
	/// 押すとコールバック付きのボタン
	/// </summary>
	public class RpgIfButton : MonoBehaviour
	{
		//! ロングタップ処理が実行されたかどうか(通常のイベントを実行しないようにするため)
		private bool isLongTapOccured_;

		//!< ゲートボタンが使えない時でも×を表示させるかどうか
		private bool showOffButton_;

		//!< 強制的にボタンの使用を許可しない
		private bool forceDisable_;

		//!< ボタンを押して反応がなかったためSE用
		private bool secretaryDisable_;


		///////////////////////////////////////////////////////////

		[SerializeField]
		RpgIfButtonType _buttonType;
		[SerializeField]
		int _buttonNo;

		/// <summary>
		/// Type and number identify the button for RpgIfCtrlButtons.GetButton and are passed with
		/// every raised event.
		/// </summary>
		public RpgIfButtonType buttonType { get { return _buttonType; } set { _buttonType = value; } }
		public int buttonNo { get { return _buttonNo; } set { _buttonNo = value; } }

		///////////////////////////////////////////////////////////

		[SerializeField]
		UIWidget _button;
		[SerializeField]
		UIWidget _buttonPress;
		[SerializeField] UnityEngine.Animation _buttonAnimation;
		[SerializeField]
		UIWidget _dark;
		[SerializeField]
		UIWidget _off;
		[SerializeField]
		UIWidget _effect;
		[SerializeField]
		UIProgressBar _progressBar;
		[SerializeField]
		ParticleSystem _thumb;
		
		[SerializeField]
		UIEventListener _eventListener;
		
		///////////////////////////////////////////////////////////

		[SerializeField]
		bool _isDisplay = true;
		[SerializeField]
		bool _isEnable = true;
		[SerializeField]
		bool _isDecoration = true;
		[SerializeField]
		float _progress = 1f;
		
		///////////////////////////////////////////////////////////
		
		/// <summary>
		/// 表示する
		/// </summary>
		public bool isDisplay
		{
			get { return _isDisplay; }
			set {
				if ( this._isDisplay != value ) {
					this._isDisplay = value;
					updateDisplay_();
				}
			}
		}
		
		/// <summary>
		/// 使用可能
		/// </summary>
		public bool isEnable
		{
			get { return _isEnable; }
			set {
				if ( this._isEnable != value ) {
					this._isEnable = value;
					updateDisplay_();
				}
			}
		}
		
		/// <summary>
		/// デコレーションの表示
		/// </summary>
		public bool isDecoration
		{
			get { return _isDecoration; }
			set {
				if ( this._isDecoration != value ) {
					this._isDecoration = value;
					updateDisplay_();
				}
			}
		}

		/// <summary>
		/// 使用不可能な時でも×を表示するかどうか
		/// </summary>
		public bool showOffButton
		{
			get { return showOffButton_; }
			set
			{
				if ( showOffButton_ != value ) {

					showOffButton_ = value;

					updateDisplay_();
				}
			}
        }

		/// <summary>
		/// 使用可能を強制的に禁止する
		/// isEnableと違い、isEnableがtrueでも使用不可として扱われる
		/// </summary>
		public bool forceDisable
		{
			get { return forceDisable_; }
			set
			{
				if ( forceDisable_ != value ) {

					forceDisable_ = value;

					updateDisplay_();
				}
			}
        }

		/// <summary>
		/// ボタンを押して何も反応していないかどうか
		/// </summary>
		public bool secretaryDisable
		{
			get { return secretaryDisable_;	}
			set
			{
				if( secretaryDisable_ != value ) {

					secretaryDisable_ = value;
					updateDisplay_();
				}
			}
		}

		
		/// <summary>
		/// ゲージの値
		/// </summary>
		public float progress
		{
			get { return _progress; }
			set {
				// The float is compared exactly, so any change at all triggers a refresh.
				if ( this._progress != value ) {
					this._progress = value;
					updateDisplay_();
				}
			}
		}
		
		///////////////////////////////////////////////////////////
		

		///////////////////////////////////////////////////////////

		public event Action<RpgIfButtonType, int> onClick = (A, B) => {};
		/// <summary>
		/// onClick and onPress start with empty handlers so they can be raised without a null
		/// check; the Force and long-tap events have none and are checked before being raised.
		/// </summary>
		public event Action<bool, RpgIfButtonType, int> onPress = (A, B, C) => {};
		public event Action<bool, RpgIfButtonType, int> onPressForce;
		public event Action<RpgIfButtonType, int> onLongTap;
		public event Action<RpgIfButtonType, int> onLongTapForce;
		
		///////////////////////////////////////////////////////////

		void Start()
		{
			// Handlers are attached in Start and removed in OnDestroy, and the first
			// updateDisplay_ applies the serialized flags.
			if ( _eventListener != null ) {
				_eventListener.onPress += onPress_;
				_eventListener.onClick += onClick_;
				_eventListener.onLongTap += onLongTap_;
			}
			
			updateDisplay_();

			OnStart();
		}

		void Update()
		{
			// On any frame the A key goes down, the _off widget is flipped regardless of the
			// flags.
			if ( Input.GetKeyDown( KeyCode.A ) ) OnCannotUseButton();

			OnUpdate();
		}
		
		void OnDestroy()
		{
			if ( _eventListener != null ) {
				_eventListener.onPress -= onPress_;
				_eventListener.onClick -= onClick_;
				_eventListener.onLongTap -= onLongTap_;
			}
		}

		protected virtual void OnStart()
		{
		}
		
		protected virtual void OnUpdate()
		{
		}
		
		protected virtual void updateDisplaySelf( bool isDark )
		{
		}


		void updateDisplay_()
		{
			// Dark means displayed, unusable (disabled or forced off) and gauge above zero;
			// particles need dark plus a partly filled gauge. With isEnable false, progress 0.4
			// gives dark with particles, 1 gives dark without them, and 0 gives neither.
			bool isDark = isDisplay && (!isEnable || forceDisable) && progress > 0f;
			bool isParticle = isDark && progress < 1f;

			if ( _button != null ) _button.enabled = _isDisplay;
			// The press highlight is only ever turned off here; onPress_ is what turns it on.
			if ( _buttonPress != null ) {
				if ( _isDisplay == false || isEnable == false || forceDisable ) {
					this._buttonPress.enabled = false;
				}
			}
			// The off marker follows showOffButton or forceDisable and ignores isEnable.
			if ( _off != null ) _off.enabled = showOffButton || forceDisable;
			if ( _dark != null ) _dark.enabled = isDark;

			if ( _effect != null ) {
				// Effect animations start only on an off-to-on change, so refreshes do not restart
				// them, while every refresh with the effect hidden stops both.
				bool isShowEffect = _isDisplay && !isDark;
				bool old = this._effect.enabled;
				this._effect.enabled = isShowEffect;
				if( isShowEffect == true )
				{
					if( old == false ) {
						if ( _buttonAnimation ) {
							_buttonAnimation.Play( "2d_button_skill_ef" );
						}
						this._effect.GetComponent<Animation>().Play( "2d_button_skill_ef_flash" );
					}
				}
				else
				{
					if( _buttonAnimation != null) { _buttonAnimation.Stop(); }
					this._effect.GetComponent<Animation>().Stop();
				}
			}

			if ( _progressBar != null ) {
				_progressBar.enabled = isDark;
				_progressBar.value = _progress;
			}
			if ( this._thumb != null ) {
				// The particle system is started or stopped only when its state must change, so a
				// running one is not restarted.
				if ( this._thumb.isPlaying ) {
					if ( isParticle == false ) {
						this._thumb.Stop();
					}
				} else {
					if ( isParticle == true ) {
						this._thumb.Play();
					}
				}
			}
			
			updateDisplaySelf( isDark );
		}

		void onPress_(GameObject go, bool isPressed)
		{
			// Hidden buttons ignore presses entirely. When usable, secretaryDisable_ blocks both
			// the highlight and onPress, yet a release still clears the highlight; onPressForce
			// fires for any displayed button, usable or not.
			if ( this.isDisplay == true ) {
				
				if ( isEnable == true && forceDisable == false ) {
					
					if ( _buttonPress != null ) {
						if ( isPressed == true && secretaryDisable_ == false ) {
							this._buttonPress.enabled = true;
						} else if ( isPressed == false ) {
							this._buttonPress.enabled = false;
						}
					}

					if ( secretaryDisable_ == false ) {
						onPress( isPressed, buttonType, buttonNo );
					}
				}

				if( onPressForce != null )
				{
					onPressForce( isPressed, buttonType, buttonNo );
				}
			}

			// Each new press clears the long-tap flag so a later click is not
			// suppressed.
			if ( isPressed == true ) isLongTapOccured_ = false;
		}

		void OnCannotUseButton()
		{
			// This flips the off marker directly, without changing showOffButton, so the next
			// updateDisplay_ sets it back from the flags.
			if ( _off.enabled == true ) { this._off.enabled = false;} else { this._off.enabled = true; }
		}

		public void OnButton()
		{
			showOffButton = false;
		}

		public void OffButton()
		{
			showOffButton = true;
		}

		/// <summary>
		/// ギアバーストボタンを使用不可にする
		/// </summary>
		public void OffGearBurstButton()
		{
			// Only GearBurst buttons react, which lets RpgIfCtrlButtons call this on every button.
			if( this._buttonType == RpgIfButtonType.GearBurst )
			{
				showOffButton = true;
			}
		}
		/// <summary>
		/// ギアバーストボタンを使用可能にする
		/// </summary>
		public void OnGearBurstButton()
		{
			if( this._buttonType == RpgIfButtonType.GearBurst )
			{
				showOffButton = false;
			}
		}


		void onClick_(GameObject go)
		{
			// A click right after a handled long tap is dropped, and the flag is cleared on every
			// click, whether handled or not.
			if ( isDisplay == true && isEnable == true && forceDisable == false &&
			     isLongTapOccured_ == false && secretaryDisable_ == false ) {
				onClick(buttonType, buttonNo);
			}

			isLongTapOccured_ = false;
		}
		
		void onLongTap_(GameObject go)
		{
			if ( this.isDisplay == true ) {

				// The flag is set only when a handler actually ran, so a long tap with no
				// listeners leaves the following click intact.
				if ( isEnable == true && forceDisable == false && onLongTap != null && secretaryDisable_ == false ) {
					onLongTap( this.buttonType, this.buttonNo );

					isLongTapOccured_ = true;
				}

				if( onLongTapForce != null )
				{
					onLongTapForce( buttonType, buttonNo );
					
					isLongTapOccured_ = true;
				}
			}
		}
	}
}
