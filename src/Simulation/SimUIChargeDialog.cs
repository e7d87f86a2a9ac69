using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// アイテム消費ダイアログ.
	/// </summary>
	public class SimUIChargeDialog : MonoBehaviour 
	{
		#region 変数定義

		/// <summary>
		/// レインボーギアのアイテムID.
		/// </summary>
		private const int ITEM_ID_RAINBOW_GEAR = 10000002;

		/// <summary>
		/// スタミナ回復アイテムのアイテムID.
		/// </summary>
		private const int ITEM_ID_POT_STAMINA = 20000001;

		///
		/// <summary>
		/// NGUIの値更新メソッドを登録する.
		/// </summary>
		///
		public System.Action onUpdate;
		
		#endregion // 変数定義

		#region プロパティ

		///
		/// <summary>
		/// 選択されたボタンの結果.
		/// </summary>
		/// <value>
		/// The result.
		/// </value>
		public int result
		{
			get
			{
				return result_;
			}
		}

		///
		/// <summary>
		/// 選択されたボタンの結果.
		/// </summary>
		/// <value>
		/// The result.
		/// </value>
		private int result_;

		///
		/// <summary>
		/// ボタン情報配列.
		/// </summary>
		///
		[SerializeField]
		private SimUIDialogButton[] buttons_;

		///
		/// <summary>
		/// ボタン数.
		/// </summary>
		///
		private int numButton_;

		///
		/// <summary>
		/// メッセージ.
		/// </summary>
		///
		[SerializeField]
		private SimUICellLabel _labelMessage;

		///
		/// <summary>
		/// スクロールビュー.
		/// </summary>
		///
		[SerializeField]
		private SimUIScrollView _scrollView;

		///
		/// <summary>
		/// フレーム.
		/// </summary>
		///
		[SerializeField]
		private UISprite _sprFrame;

		///
		/// <summary>
		/// アニメーションオブジェクト.
		/// </summary>
		///
		/// <value>
		/// The animation.
		/// </value>
		///
		/// このプロパティはクラス外部から参照されることはありません。
		///
		[SerializeField]
		private Animation _animation;

		///
		/// <summary>
		/// The tr button1.
		/// </summary>
		///
		[SerializeField]
		private Transform[] _trsButton1;

		///
		/// <summary>
		/// The tr button2.
		/// </summary>
		///
		[SerializeField]
		private Transform[] _trsButton2;

		/// <summary>
		/// タイトルラベル.
		/// </summary>
		[SerializeField]
		private UILabel _labelTitle;

		/// <summary>
		/// 説明
		/// </summary>
		[SerializeField]
		private UILabel _labelBody;

		/// <summary>
		/// 所持数
		/// </summary>
		[SerializeField]
		private UILabel _labelItemAmount;

		/// <summary>
		/// 消費アイテムプレゼントBOXReource読み込み用テクスチャ
		/// </summary>
		[SerializeField]
		private SimUITextureLoader _texItemIcon;

		/// <summary>
		/// タイトル背景
		/// </summary>
		[SerializeField]
		private GameObject _goTitle;

		/// <summary>
		/// アニメーションオブジェクト.
		/// </summary>
		/// <value>
		/// The animation.
		/// </value>
		///
		public Animation animation
		{
			get
			{
				return _animation;
			}
		}

		/// <summary>
		/// トグル．消費回復のチェックボタン
		/// </summary>
		[SerializeField]
		private SimUIButton _buttonToggle;

		/// <summary>
		/// トグルチェック
		/// </summary>
		[SerializeField]
		private UISprite _spriteToggle;

		#endregion // プロパティ

		#region メソッド

		///
		/// <summary>
		/// セットアップ.
		/// </summary>
		///
		/// <param name="message">
		/// メッセージ.
		/// </param>
		///
		/// <param name="buttonInfos">
		/// ボタン設定情報.
		/// </param>
		///
		/// <param name="prefabButton">
		/// ボタンプレハブ.
		/// </param>
		///
		/// <param name="itemId">
		/// 消費アイテムID.
		/// </param>
		///
		public void Setup(string message, SimDialogButtonInfo[] buttonInfos, GameObject prefabButton, int itemId)
		{
			_labelBody.text = message;

			if(itemId == ITEM_ID_RAINBOW_GEAR)
			{
				// Free and paid counts are added together for display.
				int itemCount = SimParamManager.jsonHome.userParam.rainbowGearFree + SimParamManager.jsonHome.userParam.rainbowGearPaid;
				_labelItemAmount.text = itemCount.ToString();
			}
			if(itemId == ITEM_ID_POT_STAMINA)
			{
				_labelItemAmount.text = SimParamManager.jsonHome.userParam.potStamina.ToString();
			}

			// The file path uses the ID padded to eight digits.
			_texItemIcon.filename = GetItemFilename(itemId);

			// ボタンの設置
			numButton_ = buttonInfos.Length;

			// Any count other than 1 uses the two-button positions, so three or more buttons would
			// index past _trsButton2.
			Transform[] bs = _trsButton2;
						switch(numButton_)
			{
				case 1:
					bs = _trsButton1;
					break;
			}

			buttons_ = new SimUIDialogButton[numButton_];
			for (int i = 0; i < numButton_; ++i)
			{
				buttons_ [i] = prefabButton.InstantiateAsChild(bs [i]).GetComponent <SimUIDialogButton> ();
				buttons_ [i].Setup(buttonInfos [i]);
				buttons_ [i].button.buttonNo = i + 1;
			}

			if(_buttonToggle != null)
			{
				// Ticking the toggle enables every dialog button and unticking disables them. The
				// handler is added on each Setup call and never removed.
				_buttonToggle.onPressOn += (_) => { _spriteToggle.enabled = !_spriteToggle.enabled; buttons_.ForEach(p => p.button.isEnable = _spriteToggle.enabled);};
				_spriteToggle.enabled = false;
				// Buttons start disabled until the toggle is ticked.
				buttons_.ForEach(p => p.button.isEnable = false);
			}

			onUpdate = OnUpdate;
		}

		/// <summary>
		/// タイトル設定
		/// </summary>
		public void SetTitle(string title)
		{
			_labelTitle.text = title;
			_goTitle.SetActive(!title.IsNullOrEmpty());
		}

		///
		/// <summary>
		/// ボタンの選択検出を開始する.
		/// </summary>
		///
		public void BeginAcceptButtonPress()
		{
			// 結果情報の初期化
			result_ = 0;

			// 通知から呼ばれる関数間の関連付け
			for(int i = 0; i < buttons_.Length; ++i)
			{
				buttons_ [i].button.onPressOn += OnButtonPressOn;
			}
		}

		///
		/// <summary>
		/// ボタンの選択検出を終了する.
		/// </summary>
		///
		public void EndAcceptButtonPress()
		{
			for(int i = 0; i < buttons_.Length; ++i)
			{
				buttons_ [i].button.onPressOn -= OnButtonPressOn;
			}
		}

		///
		/// <summary>
		/// ボタン押下通知.
		/// </summary>
		///
		/// <param name="buttonNo">
		/// 押下したボタン番号.
		/// </param>
		///
		/// このコールバック関数はフレームワークがコールバック時に使うもので
		/// Unity の通常イベント関数とは異なり、引数の差は関数名も含めて固有に
		/// なります。
		///
		protected void OnButtonPressOn(int buttonNo)
		{
			result_ = buttonNo;
		}

		#region 素材ファイル名取得

		///
		/// <summary>
		/// 特定素材ファイル名取得.
		/// </summary>
		///
		/// <returns>
		/// ファイル名.
		/// </returns>
		///
		/// <param name="itemId">
		/// アイテムID.
		/// </param>
		///
		private string GetItemFilename(int itemId)
		{
			return SysStringExtension.FormatString(

				"Assets/DLC/2DTextures/Item_Icon/item_{0:d8}.png", itemId);
		}

		#endregion	// 素材ファイル名の取得

		#endregion // メソッド


		///
		/// <summary>
		/// 更新.
		/// </summary>
		///
		/// このメソッドは Unity の更新処理から処理されます。
		///
		public void Update()
		{
			if(onUpdate != null)
			{
				onUpdate();
			}
		}

		///
		/// <summary>
		/// 更新(用途ごとに中身が切り替わる).
		/// </summary>
		///
		private void OnUpdate()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape reports button 1 even when the buttons are disabled by the toggle, and
				// even before BeginAcceptButtonPress.
				OnButtonPressOn(1);
			}
		}
	}
}
