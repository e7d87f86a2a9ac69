/*
 * Holds the contest dialog's serialized parts for SimContestDialogView and SimContestDialogWindow:
 * the animation reversed on close, the scroll view and its anchor root, the OK button, and the
 * title and detail labels that Setup writes.
 */
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// コンテスト用のダイアログのwindow。報酬・ボーナス・減点を表示する。
	/// </summary>
	public class SimUIContestDialogWindow : MonoBehaviour {

		[SerializeField]
		private Animation _anime;
		[SerializeField]
		private SimUIScrollView _scrollView;
		[SerializeField]
		private Transform _scrollRoot;
		[SerializeField]
		private SimUIButton _buttonOk;
		[SerializeField]
		private UILabel _labelTitle;
		[SerializeField]
		private UILabel _labelDetail;
		
		public Animation anime { get { return _anime; } }
		public SimUIScrollView scrollView { get { return _scrollView; } }
		public Transform scrollRoot { get { return _scrollRoot; } }
		public SimUIButton buttonOk { get { return _buttonOk; } }
		public void Setup(string title, string detail) {
			_labelTitle.text = title;
			_labelDetail.text = detail;
		}
	}
}
