using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ウェブページのダイアログ表示シーケンス
	/// No browser is built in: a message dialog shows the page's title and address, after
	/// guardTime seconds. With no buttons given it has a close button. The result is the number
	/// of the button pressed (1 = first).
	/// </summary>
	public class SimSeqWebViewDialog : SysSequenceBase
	{
		/// <summary>
		/// 押されたボタン（NO: 1番目、YES: 2番目）
		/// </summary>
		public enum RESULT
		{
			NONE = 0,
			NO = 1,
			YES = 2,
		}

		/// <summary>
		/// 表示までの時間 [sec]
		/// </summary>
		public float guardTime { get; set; }

		string title_;
		string url_;
		SimDialogButtonInfo[] buttons_;
		float counter_;

		public SimSeqWebViewDialog(string title, string url, WebViewSize size, params SimDialogButtonInfo[] buttons)
		{
			title_ = title;
			url_ = url;
			buttons_ = (buttons == null || buttons.Length == 0) ? new SimDialogButtonInfo[] { SimDialogButtonInfo.Close } : buttons;
		}

		protected override void cmdEntry()
		{
			switch (phase)
			{
			case 0:
				counter_ += Time.deltaTime;
				if (counter_ < guardTime)
				{
					return;
				}
				WaitSequence(new SimSeqMessageDialog(title_, url_, SysUIPanelId.Dialog,
					buttons_[0],
					buttons_.Length > 1 ? buttons_[1] : null,
					buttons_.Length > 2 ? buttons_[2] : null));
				phase++;
				break;

			case 1:
				Done((RESULT)(int)lastRequest.result);
				break;
			}
		}
	}
}
