/// <summary>
/// Sim UI time short dialog.
/// </summary>
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Body of the time-shortening dialog. Setup writes the message, picks the two- or three-button
	/// set that matches the recipe, fills the cost buttons, shrinks the frame to the text and
	/// starts Escape handling. The window then enables input and polls result.
	/// </summary>
	public class SimUITimeShortDialog : MonoBehaviour
	{
		[SerializeField]
		private SimUICellLabel	_labelMessage;

		[SerializeField]
		private SimUIScrollView	_scrollView;

		[SerializeField]
		private UISprite		_sprFrame;

		[SerializeField]
		private Animation		_animation;


		[SerializeField]
		private SimUITimeShortButton[] _rainbowButtons;

		[SerializeField]
		private SimUITimeShortButton _itemButton;

		/// <summary>
		/// Two-button set, used when the recipe needs only one kind of payment.
		/// </summary>
		[SerializeField]
		private SimUIButton[]	_buttons2;

		/// <summary>
		/// Three-button set, used when the recipe has both a non-zero itemId and a positive
		/// rainbowNum.
		/// </summary>
		[SerializeField]
		private SimUIButton[]	_buttons3;

		[SerializeField]
		private UILabel			_labelTitle;

		[SerializeField]
		private GameObject		_goTitle;


		public System.Action onUpdate;
   		/// <summary>
   		/// Number of the last button pressed, 1-based; 0 means no press since
   		/// BeginAcceptButtonPress.
   		/// </summary>
   		private int				result_;
		private SimUIButton[] 	buttons_;
		private int				numButton_;
		
		//==========================================================================
		/// <summary>
		/// ダイアログを表示
		/// </summary>
		/// <description>
		/// ダイアログを表示
		/// </description>
		//==========================================================================
		public void Setup( string message, SimJsonShortRecipeData recipeData )
		{
			_labelMessage.text = message;

			// Same three tests as SimTimeShortDialogWindow.cmdCreate, so the buttons match that
			// window's shortType_; the set not used is hidden.
			if ( recipeData.itemId == 0 )
			{
				buttons_ = _buttons2;

				foreach ( SimUIButton button in _buttons3 )
				{
					button.isDisplay = false;
				}

				_rainbowButtons[0].Setup( 10000002, recipeData.rainbowNum );
			}
			else if ( recipeData.itemId != 0 && recipeData.rainbowNum == 0 )
			{
				buttons_ = _buttons2;
				
				foreach ( SimUIButton button in _buttons3 )
				{
					button.isDisplay = false;
				}
				
				// Holding too few of the recipe item disables the item button, which is the second
				// button in this set and the third in the three-button set.
				if ( recipeData.num > SimItemUtil.GetItemNumber( recipeData.itemId ) )
				{
					buttons_[1].isEnable = false;
				}
				
				_rainbowButtons[0].Setup( recipeData.itemId, recipeData.num );
			}
			else if ( recipeData.itemId != 0 && recipeData.rainbowNum > 0 )
			{
				buttons_ = _buttons3;

				foreach ( SimUIButton button in _buttons2 )
				{
					button.isDisplay = false;
				}

				if ( recipeData.num > SimItemUtil.GetItemNumber( recipeData.itemId ) )
				{
					buttons_[2].isEnable = false;
				}

				_rainbowButtons[1].Setup( 10000002, recipeData.rainbowNum );
				_itemButton.Setup( recipeData.itemId, recipeData.num );
			}

			// This 0-based numbering is replaced by 1-based numbers in BeginAcceptButtonPress, and
			// those are what result reports.
			for ( int i = 0; i < buttons_.Length; ++i )
			{
				buttons_[i].buttonNo = i;
			}
			
			// Example: a scroll view 400 high and a label 200 high give labelHeight 230; 400 is
			// more than 290, so the frame shrinks by 400 - 230 - 60 = 110. A scroll view 290 high
			// or less is left as it is.
			float scrollHeight = _scrollView.widget.height;
			float labelHeight = _labelMessage.height + 30;	// 余裕を見て30px
			
			// スクロールビューがラベル + 余裕分の高さより大きい場合はスクロールビューの高さを調整
			if ( scrollHeight > ( labelHeight + 60 ) )
			{
				// スクロールビューのFrame部分のサイズを小さくする
				_sprFrame.height -= (int)( scrollHeight - labelHeight - 60 );
			}

			// スクロール位置リセット
			_scrollView.ResetPosition( true );
			
			// UpDate更新
			onUpdate = OnUpdate;

			// The title is set last, so this default confirm title replaces any title set before
			// Setup.
			SetTitle( SysTextData.GetText( "common_confirm" ) );
		}
		
		//==========================================================================
		/// <summary>
		/// タイトル変更
		/// </summary>
		/// <description>
		/// タイトル変更
		/// </description>
		//==========================================================================
		public void SetTitle( string title )
		{
			_labelTitle.text = title;
			// A null or empty title hides the title object.
			_goTitle.SetActive( !title.IsNullOrEmpty() );
		}
		
		//==========================================================================
		/// <summary>
		/// result取得
		/// </summary>
		/// <description>
		/// result取得
		/// </description>
		//==========================================================================
		public int result
		{
			get{ return result_; }
		}
		
		//==========================================================================
		/// <summary>
		/// Animationをプロパティで返す
		/// </summary>
		/// <description>
		/// Animationをプロパティで返す
		/// </description>
		//==========================================================================
		public Animation animation
		{
			get{ return _animation; }
		}

		//==========================================================================
		/// <summary>
		/// ボタンプレスコールバック開始
		/// </summary>
		/// <description>
		/// ボタンプレスコールバック開始
		/// </description>
		//==========================================================================
		public void BeginAcceptButtonPress()
		{
			// The result is cleared on each start so a press from an earlier round is not read
			// again. EndAcceptButtonPress leaves it as it is, so it can still be read after input
			// stops.
			result_ = 0;

			for ( int i = 0; i < buttons_.Length; ++i )
			{
				// Numbering starts at 1 so that 0 can mean no press; the first button reports 1.
				buttons_[i].buttonNo = i + 1;
				buttons_[i].onPressOn += OnButtonPressOn;
			}
		}
		
		//==========================================================================
		/// <summary>
		/// ボタンプレスコールバック終了
		/// </summary>
		/// <description>
		/// ボタンプレスコールバック終了
		/// </description>
		//==========================================================================
		public void EndAcceptButtonPress()
		{
			for ( int i = 0; i < buttons_.Length; ++i )
			{
				buttons_[i].onPressOn -= OnButtonPressOn;
			}
		}
		
		//==========================================================================
		/// <summary>
		/// プレスコールバック
		/// </summary>
		/// <description>
		/// プレスコールバック
		/// </description>
		//==========================================================================
        protected void OnButtonPressOn( int buttonNo )
        {
            result_ = buttonNo;
        }

		//==========================================================================
		/// <summary>
		/// Update
		/// </summary>
		/// <description>
		/// Update
		/// </description>
		//==========================================================================
		public void Update()
		{
			if( onUpdate != null ){onUpdate();}
		}

		//==========================================================================
		/// <summary>
		/// Update
		/// </summary>
		/// <description>
		/// Update
		/// </description>
		//==========================================================================
		private void OnUpdate()
		{
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{
				// Escape reports 1, the same as the first button, whether or not button callbacks
				// are registered; it works only after Setup has assigned onUpdate.
				OnButtonPressOn( 1 );
			}
		}
	}
}
