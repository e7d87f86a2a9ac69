/// <summary>
/// Sim UI deck npc action dialog.
/// </summary>
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Dialog for picking the NPC AI type of three deck hunters, with one row of switch buttons per
	/// hunter. Setup loads the current types from the deck, a button press edits aiType_ and
	/// redraws that row, and OK and cancel only raise isOK and isClose for a caller to poll.
	/// </summary>
	public class SimUIDeckNpcActionDialog : MonoBehaviour
	{
		/// <summary>
		/// One hunter's row: button receives the presses, and spriteButton holds one switch sprite
		/// per AI type, indexed by the type value.
		/// </summary>
		[System.Serializable]
		public class SimNpcActionButton
		{
			public SimUIButton[] button;
			public UISprite[] spriteButton;
		}

		[SerializeField]
		private Animation		_animation;
	
		[SerializeField]
		private SimUIButton 	_buttonsOk;

		[SerializeField]
		private SimUIButton		_buttonsCancel;
		
		[SerializeField]
		private SimNpcActionButton[] _npcActionButton;
		
		private SimUIButton[] 	buttons_;
		private int				numButton_;
		/// <summary>
		/// Current AI type per hunter slot. The fixed length of 3 sets how many hunterData entries
		/// Setup reads and how many rows _npcActionButton must have.
		/// </summary>
		private int[]			aiType_ = new int[3];

		/// <summary>
		/// Run once per frame by Update while non-null.
		/// </summary>
		public System.Action onUpdate;
		
		//==========================================================================
		/// <summary>
		/// ダイアログを表示
		/// </summary>
		/// <description>
		/// ダイアログを表示
		/// </description>
		//==========================================================================
		public void Setup( SimJsonDeckData deckData )
		{
			// Both flags are cleared so a press from an earlier showing is not taken as a new one.
			isClose = false;
			isOK	= false;
			
			for ( int i = 0; i < aiType_.Length; ++i )
			{
				// deckData.hunterData must hold at least three entries; fewer throw an index error
				// here.
				aiType_[i] = deckData.hunterData[i].npcAiType;
				UpdateAiType( i, deckData.hunterData[i].npcAiType );
			}
		}
		
		//==========================================================================
		/// <summary>
		/// Aiタイプ取得
		/// </summary>
		/// <description>
		/// Aiタイプ取得
		/// </description>
		//==========================================================================
		public int[] aiType
		{
			// Returns the array itself rather than a copy, so callers see later presses and can
			// also change it.
			get{ return aiType_; }
		}

		//==========================================================================
		/// <summary>
		/// アクション設定を終了
		/// </summary>
		/// <description>
		/// アクション設定を終了
		/// </description>
		//==========================================================================
		public bool isClose
		{
			set;
			get;
		}
		
		//==========================================================================
		/// <summary>
		/// アクション設定が選択された
		/// </summary>
		/// <description>
		/// アクション設定が選択された
		/// </description>
		//==========================================================================
		public bool isOK
		{
			set;
			get;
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
			// OKボタン
			_buttonsOk.onPressOn += OnPressOk;

			// キャンセルボタン
			_buttonsCancel.onPressOn += OnPressClose;
			
			// アクション選択ボタン
			for (int i = 0; i < _npcActionButton.Length; ++i )
			{
				// Every row button shares one handler, which works out the row and the type from
				// buttonNo alone, so each button's buttonNo must equal row * 3 + type.
				foreach( var button in _npcActionButton[i].button )
				{
					button.onPressOn += OnButtonPressOn;
				}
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
			// OKボタン
			_buttonsOk.onPressOn -= OnPressOk;
			
			// キャンセルボタン
			_buttonsCancel.onPressOn -= OnPressClose;
			
			// アクション選択ボタン
			for (int i = 0; i < _npcActionButton.Length; ++i )
			{
				foreach( var button in _npcActionButton[i].button )
				{
					// Removes the handlers added by BeginAcceptButtonPress; calling Begin twice
					// without End would leave each handler added twice.
					button.onPressOn -= OnButtonPressOn;
				}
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
            // Decodes buttonNo: for example, 7 gives hunter slot 7 / 3 = 2 and AI type 7 % 3 = 1.
            // A value of 9 or more indexes past aiType_.
            int no = buttonNo / 3;

            aiType_[ no ] = buttonNo % 3;

            UpdateAiType( no, aiType_[ no ] );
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
			// Escape calls the press handler with buttonNo 1, which sets hunter slot 0 to AI type
			// 1; it does not raise isClose.
			if( Input.GetKeyDown( KeyCode.Escape ) )
			{
				OnButtonPressOn( 1 );
			}
		}
		
		//==========================================================================
		/// <summary>
		/// プレス時コールバック
		/// </summary>
		/// <description>
		/// プレス時コールバック
		/// </description>
		//==========================================================================
		private void OnPressOk( int buttonNo )
		{
			// OK only raises the flag; the chosen types stay in aiType_ for the caller to read.
			isOK = true;
		}

		//==========================================================================
		/// <summary>
		/// プレス時コールバック
		/// </summary>
		/// <description>
		/// プレス時コールバック
		/// </description>
		//==========================================================================
		private void OnPressClose( int buttonNo )
		{
			isClose = true;
		}

		//==========================================================================
		/// <summary>
		/// スイッチをアップデート
		/// </summary>
		/// <description>
		/// スイッチをアップデート
		/// </description>
		//==========================================================================
		private void UpdateAiType( int position, int type )
		{
			// Turns on only the sprite whose index equals type. Example: type 2 with three sprites
			// gives off, off, on; a type outside the sprite range leaves the whole row off.
			for ( int i = 0; i < _npcActionButton[position].spriteButton.Length; ++i )
			{
				if ( i == type )
				{
					_npcActionButton[position].spriteButton[i].spriteName = "btn_switch_on";
				}
				else
				{
					_npcActionButton[position].spriteButton[i].spriteName = "btn_switch_off";
				}
			}
		}
	}
}
