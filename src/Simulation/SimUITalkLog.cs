/*
 * Fills a scrolling talk-log view from a list of entries. Each Setup destroys the cells from the
 * previous call. It gives the scroll view the full entry count but creates at most eight cells
 * from a hidden template. It then anchors the view and jumps to the newest entry.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUITalkLog : MonoBehaviour 
	{
        [SerializeField]
        private GameObject _prefabCell;
        [SerializeField]
        private SimUIScrollView _scrollView;
        [SerializeField]
		private SimUIButton _buttonClose;

        // セルのリスト
        private	List<SimUICellTalkLog> logs_ = new List<SimUICellTalkLog>();
				
        /// <summary>
        /// クローズボタンを取得
        /// </summary>
        public SimUIButton buttonClose
		{
			get { return _buttonClose; }
		}
		
        // 初期化
        void Start()
		{
            // The template stays inactive so it is never shown itself; each copy is activated in
            // Setup.
            _prefabCell.gameObject.SetActive(false);
        }
		
        /// <summary>
        /// 会話ログを設定
        /// </summary>
        public void Setup(Transform parent, List<SimTalkLog> logs)
		{
			// データ破棄
            releaseData_();

			// スクロールビューを初期化
			_scrollView.WrapCell(true, logs.Count);

			// セルを8つまで表示
			var count = Mathf.Min(8, logs.Count);
			// With 20 entries, 8 cells are made for indexes 0 to 7 while WrapCell is told 20. With
			// 3 entries, 3 cells are made. With no entries, none are made.
			for(int i = 0; i < count; i++)
			{
				var go      = _prefabCell.InstantiateAsChild(_scrollView.scrollView.transform);
				var ui      = go.GetComponent<SimUICellTalkLog>();
                ui.gameObject.SetActive(true);
                ui.Setup(logs, i);
				logs_.Add(ui);
				_scrollView.AddCell(ui);
			}

			// アンカーを設定
			_scrollView.SetAnchor(parent, 0, 0, 0, 0);
            _scrollView.ResetPosition(true);

            // 最後のログを表示する
            if (_scrollView.scrollView.shouldMoveVertically) {
                _scrollView.scrollView.verticalScrollBar.value = 1f;
            }
        }
		
        // データの解放
        private void releaseData_()
		{
            foreach (var log in logs_) {
				UnityEngine.Object.Destroy(log.gameObject);
			}
			logs_.Clear();
		}
    }
}
