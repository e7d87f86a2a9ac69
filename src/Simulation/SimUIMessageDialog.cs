/*
 * Message dialog view. Setup fills in the text and creates one button per info at the anchors for
 * that button count. It also shrinks the frame for short messages and can lock the buttons behind
 * a toggle. While the caller's acceptance window is open, a press writes the 1-based button number
 * to result, and Escape counts as button 1.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimUIMessageDialog : MonoBehaviour
	{
		[SerializeField] SimUICellLabel _labelMessage;
		[SerializeField] SimUIScrollView _scrollView;
		[SerializeField] UISprite _sprFrame;
		[SerializeField] Animation _animation;
		[SerializeField] Transform[] _trsButton1;
		[SerializeField] Transform[] _trsButton2;
		[SerializeField] Transform[] _trsButton3;
		[SerializeField] UILabel _labelTitle;
		[SerializeField] GameObject _goTitle;
		[SerializeField] SimUIButton _buttonToggle;
		[SerializeField] UISprite _spriteToggle;
		int result_;
		public int result{get{return result_;}}
		public Action onUpdate;
		public Animation animation{get{return _animation;}}
		SimUIDialogButton[] buttons_;
		int numButton_;
		public NGUIText.Alignment alignment
		{
			set{ _labelMessage.alignment = value; }
			get{ return _labelMessage.alignment; }
		}

		public void Setup( string message,SimDialogButtonInfo[] buttonInfos, GameObject prefabButton, int depth )
		{
			_labelMessage.text = message;
			_scrollView.panel.depth = depth;
			numButton_ = buttonInfos.Length;
			Transform[] trs = null;
			// Any count other than one or two uses the three-button anchors.
			switch( numButton_ )
			{							
			case 1: trs = _trsButton1;break;
			case 2: trs = _trsButton2;break;
			default: trs = _trsButton3;break;
			}
			buttons_ = new SimUIDialogButton[ numButton_ ];
			for( int i = 0; i < numButton_; i ++ )
			{
				buttons_[i] = prefabButton.InstantiateAsChild(trs[i]).GetComponent<SimUIDialogButton>();
				buttons_[i].Setup(buttonInfos[i]);
				// Numbers start at 1, so a result of 0 means nothing has been pressed.
				buttons_[i].button.buttonNo = i + 1;
			}

			float viewHeight = _scrollView.widget.height;
			float labelHeight = _labelMessage.height;
			// With a 400-high view and a 200-high label, 400 > 290, so the frame shrinks by 110. A
			// 350-high label gives 400 > 440, which is false, so the frame is left as it is.
			if (viewHeight > labelHeight + 90f)
			{
				_sprFrame.height -= (int)(viewHeight - labelHeight - 90.0f);
			}
			_scrollView.ResetPosition(true);

			if (_buttonToggle != null) 
			{
				// Each press flips the check sprite and enables the buttons to match it, and they
				// start disabled.
				_buttonToggle.onPressOn += (_) => 
				{
					_spriteToggle.enabled = !_spriteToggle.enabled;
					buttons_.ForEach(p=>{ p.button.isEnable = _spriteToggle.enabled; });
				};

				_spriteToggle.enabled = false;
				buttons_.ForEach(p=>{ p.button.isEnable = false; });
			}

			// Escape handling begins only after Setup, and callers can replace this handler.
			onUpdate = OnUpdate;
		}

		public void SetTitle( string title )
		{
			_labelTitle.text = title;
			_goTitle.SetActive(!title.IsNullOrEmpty());
		}
		public void BeginAcceptButtonPress()
		{
			// Resetting to 0 means every window starts with no press.
			result_ = 0;
			for( int i = 0; i < buttons_.Length; i ++ )
			{
				buttons_[i].button.onPressOn += OnButtonPressOn;
			}
		}
		public void EndAcceptButtonPress()
		{
			for( int i = 0; i < buttons_.Length; i ++ )
			{
				buttons_[i].button.onPressOn -= OnButtonPressOn;
			}
		}
		protected void OnButtonPressOn(int buttonNo)
		{
			result_ = buttonNo;
		}
		public void Update()
		{
			if( onUpdate != null ) onUpdate();
		}

		void OnUpdate()
		{
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{
				// Escape sets result to 1 even outside the acceptance window.
				OnButtonPressOn(1);
			}
		}
	}
}
