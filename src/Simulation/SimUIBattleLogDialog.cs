using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// バトルログのダイアログ
	/// </summary>
	public class SimUIBattleLogDialog : MonoBehaviour 
	{
		#region 定数
		/// <summary>
		/// 一つのセルに表示する行数
		/// </summary>
		private const int LINE_HEIGHT = 3;
		#endregion // 定数


		#region プロパティ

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
		/// メッセージ.
		/// </summary>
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

		/// <summary>
		/// タイトルラベル.
		/// </summary>
		[SerializeField]
		private UILabel _labelTitle;

		/// <summary>
		/// タイトル背景
		/// </summary>
		[SerializeField]
		private GameObject _goTitle;

		/// <summary>
		/// 行表示プレハブ
		/// </summary>
		[SerializeField]
		private GameObject _prefabText;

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
		private SimUIDialogButton[] buttons_;

		///
		/// <summary>
		/// ボタン数.
		/// </summary>
		///
		private int numButton_;

		/// <summary>
		/// セルリスト
		/// </summary>
		private List<SimUICellLabel> cells_ = new List<SimUICellLabel>();

		///
		/// <summary>
		/// セットアップ.
		/// </summary>
		///
		/// <param name="logs_">
		/// ログ.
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
		/// <param name="depth">
		/// メッセージのデプス値.
		/// </param>
		///
		public void Setup(string[] logs_, SimDialogButtonInfo[] buttonInfos, GameObject prefabButton, int depth)
		{
			_scrollView.panel.depth = depth;

			// ボタンの設置
			numButton_ = buttonInfos.Length;

			var bs = _trsButton3;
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
				buttons_ [i].button.buttonNo = i + 1;
			}

			// The template row stays hidden; each copy below is activated one by one.
			_prefabText.SetActive(false);
			_scrollView.ClearCells(true);
			cells_.Clear();

			// A lazy query; each pass below builds a further Skip on it.
			var logs = logs_.Select(p => p);
			while(true)
			{
				// 3行単位で文字列を連結する

				// 表示行
				var s = string.Join("\n" , logs.Take(LINE_HEIGHT).ToArray());
				// The loop stops at the first empty join, so an empty string sitting at the start
				// of a group ends the log early.
				if(s.IsNullOrEmpty())
				{
					break;
				}

				// 読み込んだ分スキップ
				logs = logs.Skip(LINE_HEIGHT);

				var go = _prefabText.InstantiateAsChild(_scrollView.scrollView.transform);
				go.SetActive(true);

				var cell = go.GetComponent<SimUICellLabel>();
				cell.text = s;
				_scrollView.AddCell(cell);
				cells_.Add(cell);
			}

			// スクロールビューを表示位置リセットして再描画する
			_scrollView.ResetPosition(true);
			_scrollView.SetupDummyWidget();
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
		public void Update()
		{
			if(_scrollView == null || cells_ == null)
			{
				return;
			}

			UIPanel panel = _scrollView.panel;

			// 表示している箇所の上端下端をワールド座標で取得する
			Vector4 viewRange = panel.baseClipRegion;
			float view_y0 = viewRange.y + panel.transform.localPosition.y;
			// The visible band is the clip region's y, and y plus w, shifted by the panel's local
			// offset.
			float view_y1 = viewRange.y + viewRange.w + panel.transform.localPosition.y;

			foreach (var i in cells_)
			{
				// 座標はスクロールバーと逆方向なので反転している
				float cell_pos = -i.transform.localPosition.y;

				// 表示するかどうか判定する
				bool flg = (cell_pos + i.height) >= view_y0 && cell_pos <= view_y1;
				if(i.gameObject.activeSelf != flg)
				{
					i.gameObject.SetActive(flg);
				}
			}
		}
	}
}
