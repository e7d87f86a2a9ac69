/*
 * Drives a button from a UIEventListener. Press, click and long-tap events are routed by the
 * display, enable, dim and drag state into callbacks that each receive _buttonNo, together with
 * sound effects and an animation. Every state setter acts only on a real change and then calls
 * updateDisplay_, which sets the normal, pressed and dark child objects and the listener's
 * BoxCollider. The listener handlers are attached in Start and removed in OnDestroy.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{

	public class SimUIButton : MonoBehaviour
	{
		[SerializeField]
		int _buttonNo;
		[SerializeField]
		GameObject _button;
		[SerializeField]
		GameObject _buttonPress;
		[SerializeField]
		GameObject _buttonDark;
		[SerializeField]
		Animation _animation;
		[SerializeField]
		UIEventListener _eventListener;
		[SerializeField]
		bool _isDisplay = true;
		[SerializeField]
		bool _isEnable = true;
		[SerializeField]
		string _seName = "se_decision";
		[SerializeField]
		string _seError = "se_error";

		/// <summary>
		/// Static, so it applies to every button. When true, pressing an enabled button plays no
		/// sound or animation unless onPressOn is set, though the pressed visual still appears.
		/// </summary>
		public static bool IgnorePressIfNoEvent = false;

		public Action<int> onClick;
		public Action<int> onPressOn;
		public Action<int> onPressOff;
		public Action<int> onLongTap;
		public Action<int> onClickWithoutDim;
		public Action<int> onLongTapWithoutDim;
		public Action<int> onClickDim;
		public Action<int> onLongTapDim;
		public Action<int> onClickDisable;
		public Action<int> onPressOnDisable;
		public Action<int> onPressOffDisable;
		public Action<int> onLongTapDisable;
		public Action<int> onUpdateDisplay;

		public Transform buttonRoot{ get { return _button.transform; } }
		public int buttonNo{ get { return _buttonNo; } set { _buttonNo = value; } }

		public bool isDisplay
		{
			get { return _isDisplay; }
			set { if ( _isDisplay != value ) { _isDisplay = value; updateDisplay_(); } }
		}

		public bool isEnable
		{
			get { return _isEnable; }
			set { if ( _isEnable != value ) { _isEnable = value; updateDisplay_(); } }
		}

		bool isDim_;
		public bool isDim
		{
			get { return isDim_; }
			set { if ( isDim_ != value ) { isDim_ = value; updateDisplay_(); } }
		}

		bool disableCollider_;
		public bool disableCollider
		{
			get { return disableCollider_; }
			set { if ( disableCollider_ != value ) { disableCollider_ = value; updateDisplay_(); } }
		}

		/// <summary>
		/// Dark means disabled or dimmed.
		/// </summary>
		public bool isDark { get { return !_isEnable || isDim_; } }

		public UIScrollView scrollView; // UIScrollView（設定されていれば スクロール中は押下無効）

		public bool isDragging
		{
			get
			{
				// The parent scroll view is looked up once and cached; if none is found, the
				// search repeats on every read.
				if ( scrollView == null ) { scrollView = NGUITools.FindInParents<UIScrollView>( transform ); }
				return scrollView != null && scrollView.isDragging;
			}
		}

		bool cancelTap_;

		public UIEventListener eventListener{ get { return _eventListener; } }
		
		public string seName{ get { return _seName; } set { _seName = value; } }
		
		public string seError{ get { return _seError; } set { _seError = value; } }
		
		void Start()
		{
			if ( _eventListener != null )
			{
				_eventListener.onPress += onPress_;
				_eventListener.onClick += onClick_;
				_eventListener.onLongTap += onLongTap_;
			}
			updateDisplay_();
		}

		void OnDestroy()
		{
			if ( _eventListener != null )
			{
				_eventListener.onPress -= onPress_;
				_eventListener.onClick -= onClick_;
				_eventListener.onLongTap -= onLongTap_;
			}
		}

		/// <summary>
		/// The pressed visual is cleared on enable and on disable, so it never stays visible after
		/// a press that an object toggle interrupted.
		/// </summary>
		void OnEnable()
		{
			if ( _buttonPress != null ) { _buttonPress.SetActive( false ); }
		}

		void OnDisable()
		{
			if ( _buttonPress != null ) { _buttonPress.SetActive( false ); }
		}

		/// <summary>
		/// Runs in the editor when serialized values change, so the visuals follow inspector edits.
		/// </summary>
		void OnValidate()
		{
			updateDisplay_();
		}

		void updateDisplay_()
		{
			if ( _button != null ) { _button.SetActive( _isDisplay ); }
			// This only hides the pressed visual; only onPress_ shows it.
			if ( _buttonPress != null ) { if ( !_isDisplay || !isEnable || isDragging ) { _buttonPress.SetActive( false ); } }
			if ( _buttonDark != null ) { _buttonDark.SetActive( _isDisplay && ( !_isEnable || isDim_ ) ); }
			// The collider is on only while the button is displayed and disableCollider is false.
			if ( cachedCollider != null ) { cachedCollider.enabled = _isDisplay && !disableCollider_; }
			if ( onUpdateDisplay != null ) { onUpdateDisplay( _buttonNo ); }
		}

		BoxCollider cachedCollider_;
		BoxCollider cachedCollider
		{
			get
			{
				// Fetched from the listener's object once and cached; with no listener it returns
				// null without caching.
				return cachedCollider_ ?? ( _eventListener != null ? cachedCollider_ = _eventListener.GetComponent<BoxCollider>() : null );
			}
		}

		void onPress_( GameObject go, bool isPressed )
		{
			// Hidden buttons ignore presses entirely.
			if ( !isDisplay ) { return; }
			if ( isPressed )
			{
				if ( isEnable )
				{
					if ( _buttonPress != null ) { _buttonPress.SetActive( true ); }
					if ( !IgnorePressIfNoEvent || onPressOn != null )
					{
						if ( onPressOn != null ) { onPressOn( _buttonNo ); }
						playSE_();
						if ( _animation != null ) { _animation.Play(); }
					}
				}
				else
					if ( onPressOnDisable != null )
				{
					playErrorSE_();
					onPressOnDisable( _buttonNo );
				}
			}
			else
			{
				if ( _buttonPress != null ) { _buttonPress.SetActive( false ); }
				// A release that ends a scroll drag fires no release callback.
				if ( !isDragging )
				{
					if ( isEnable )
					{
						// The release sound plays only when an onPressOff handler is set.
						if ( onPressOff != null )
						{
							onPressOff( _buttonNo );
							playSE_();
						}
					}
					else
						if ( onPressOffDisable != null )
					{
						playErrorSE_();
						onPressOffDisable( _buttonNo );
					}
				}
			}
		}

		void onClick_( GameObject go )
		{
			if ( isDisplay && !isDragging )
			{
				if ( isEnable )
				{
					// Each handler is checked on its own. With onClick and onClickDim both set on
					// a dimmed button, both run, and the sound and animation play twice.
					if ( onClick != null )
					{
						onClick( _buttonNo );
						playSE_();
						if ( _animation != null ) { _animation.Play(); }
					}
					if ( onClickWithoutDim != null && !isDim )
					{
						onClickWithoutDim( _buttonNo );
						playSE_();
						if ( _animation != null ) { _animation.Play(); }
					}
					if ( onClickDim != null && isDim )
					{
						onClickDim( _buttonNo );
						playSE_();
						if ( _animation != null ) { _animation.Play(); }
					}
				}
				else
					if ( onClickDisable != null )
				{
					playErrorSE_();
					onClickDisable( _buttonNo );
				}
			}
		}

		void onLongTap_( GameObject go )
		{
			if ( isDisplay && !isDragging )
			{
				if ( isEnable )
				{
					// Long taps follow the same rules as clicks, including the double sound when
					// two matching handlers are set.
					if ( onLongTap != null )
					{
						onLongTap( _buttonNo );
						playSE_();
						if ( _animation != null ) { _animation.Play(); }
					}
					if ( onLongTapWithoutDim != null && !isDim )
					{
						onLongTapWithoutDim( _buttonNo );
						playSE_();
						if ( _animation != null ) { _animation.Play(); }
					}
					if ( onLongTapDim != null && isDim )
					{
						onLongTapDim( _buttonNo );
						playSE_();
						if ( _animation != null ) { _animation.Play(); }
					}
				}
				else
					if ( onLongTapDisable != null )
				{
					playErrorSE_();
					onLongTapDisable( _buttonNo );
				}
			}
		}
		void playSE_()
		{
			// A null or empty name plays nothing.
			if ( !_seName.IsNullOrEmpty() )
			{
				SysAudioPlayer.PlaySE( _seName );
			}
		}
		void playErrorSE_()
		{
			if ( !_seError.IsNullOrEmpty() )
			{
				SysAudioPlayer.PlaySE( _seError );
			}
		}
	}
}
