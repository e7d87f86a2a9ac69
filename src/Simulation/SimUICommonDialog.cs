using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 汎用ダイアログ.
	/// </summary>
	public class SimUICommonDialog : MonoBehaviour 
	{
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
		/// このプロパティはクラス外部から参照されることはありません。
		///
		[SerializeField]
		private Animation _animation;

		///
		/// <summary>
		/// ボタン情報配列.
		/// </summary>
		///
		private SimUIDialogButton[] buttons_;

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

		///
		/// <summary>
		/// The tr button3.
		/// </summary>
		///
		[SerializeField]
		private Transform[] _trsButton3;

		///
		/// <summary>
		/// ボタン数.
		/// </summary>
		///
		private int numButton_;


		///
		/// <summary>
		/// アニメーションオブジェクト.
		/// </summary>
		/// <value>
		/// The animation.
		/// </value>
		public Animation animation
		{
			get
			{
				return _animation;
			}
		}
		#endregion // プロパティ

		#region メソッド

		///
		/// <summary>
		/// セットアップ.
		/// </summary>
		///
		/// <param name="buttonInfos">
		/// ボタン設定情報.
		/// </param>
		///
		/// <param name="prefabButton">
		/// ボタンプレハブ.
		/// </param>
		///
		/// <param name="depth">
		/// メッセージのデプス値.
		/// </param>
		///
		public void Setup(SimDialogButtonInfo[] buttonInfos, GameObject prefabButton, int depth)
		{
			_scrollView.panel.depth = depth;

			// ボタンの設置
			numButton_ = buttonInfos.Length;

			// Counts of 3 or more all use the three-button positions, so four or more buttons
			// would index past them.
			Transform[] bs = _trsButton3;
						switch(numButton_)
			{
				case 1:
					bs = _trsButton1;
					break;
				case 2:
					bs = _trsButton2;
					break;
				
			}

			buttons_ = new SimUIDialogButton[numButton_];
			for (int i = 0; i < numButton_; ++i)
			{
				buttons_ [i] = prefabButton.InstantiateAsChild(bs [i]).GetComponent <SimUIDialogButton> ();
				buttons_ [i].Setup(buttonInfos [i]);
				// Buttons are numbered from 1, leaving 0 to mean nothing pressed.
				buttons_ [i].button.buttonNo = i + 1;
			}
		}

		///
		/// <summary>
		/// セルの追加
		/// </summary>
		///
		public void AddCell(SimUICell cell)
		{
			_scrollView.AddCell(cell);
		}

		///
		/// <summary>
		/// スクロールビューを上からの位置にする.
		/// </summary>
		///
		public void ResetPosition()
		{
			float area = _scrollView.widget.height;
			float cell = _scrollView.cellTotalSize;

			// Two units of slack so the frame is not cut exactly to the cells.
			const float margin = 2;

			// 領域がセルの高さの合計 + margin より大きいならFrameをそれに合わせる
			if(area > cell  + margin)
			{
				// The frame only shrinks when the content is shorter than the view; it is never
				// made larger. For example, an area of 300 with cells of 200 removes 98.
				_sprFrame.height -= (int)(area - cell - margin);
			}

			_scrollView.ResetPosition(true);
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
		#endregion // メソッド
	}
}
