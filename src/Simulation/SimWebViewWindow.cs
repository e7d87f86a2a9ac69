/*
 * Opens a web base data page in the external browser, as a dialog over the current window, or as a
 * window of its own, and runs the input loop that closes it. The static Create picks the
 * transition from openType. The window builds a SimWebViewView in OnInitialize. cmdInput then
 * waits guardTime, hooks the close button, and waits for a close press, Escape or, for the window
 * size only, an input result from the UI manager.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ウェブページ表示ウィンドウ
	/// Window size is a screen of its own (Next, left with Back); Dialog size opens over the
	/// current screen (Open, left with Close). Input is accepted after guardTime seconds.
	/// </summary>
	public class SimWebViewWindow : SimWindowBase
	{
		/// <summary>
		/// ヘルプページ（web base data の id）
		/// </summary>
		public enum HelpUrlType
		{
			ranking = GameDef.WEB_URL_CONTEST_INFO,
			contest = GameDef.WEB_URL_HELP_CONTEST,
		}

		/// <summary>
		/// web base data の id のページを開く遷移。ブラウザ型は外部ブラウザで開き、画面は変わらない
		/// </summary>
		public static SimWindowInputResult Create(int webId)
		{
			SimJsonWebBaseData webData = SimBaseDataUtil.GetWebBaseData(webId);
			if (webData == null)
			{
				return new SimWindowInputResult { changeType = SimWindowChangeType.None };
			}
			// webviewWaitFrame is a frame count, converted to seconds at 60 frames per second; for
			// example, 30 frames gives 0.5 seconds.
			float guardTime = SimParamManager.jsonHome.systemInfo.webviewWaitFrame / 60f;
			switch (webData.openType)
			{
			case GameDef.WEB_TYPE_BROWSER:
				Application.OpenURL(webData.url);
				return new SimWindowInputResult { changeType = SimWindowChangeType.None };

			case GameDef.WEB_TYPE_DIALOG:
				return new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Open,
					nextWindow = new SimWebViewWindow(webData.title, webData.url, WebViewSize.Dialog) { guardTime = guardTime },
				};

			// Any openType other than browser or dialog opens as a window of its own.
			default:
				return new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimWebViewWindow(webData.title, webData.url, WebViewSize.Window) { guardTime = guardTime },
				};
			}
		}

		public static SimWindowInputResult Create(HelpUrlType type)
		{
			return Create((int)type);
		}

		/// <summary>
		/// 入力を受け付けるまでの時間 [sec]
		/// </summary>
		public float guardTime { get; set; }

		SimWebViewView view_;
		string title_;
		string url_;
		WebViewSize size_;
		float counter_;
		bool isPressClose_;
		SimWindowInputResult inputResult_;

		public SimWebViewWindow(string title, string url, WebViewSize size)
		{
			title_ = title;
			url_ = url;
			size_ = size;
			if (size_ == WebViewSize.Window)
			{
				// Only the window size sets a menu title; the dialog size only passes its title to
				// the web view.
				menuTitle = title;
			}
		}

		public override SimViewBase OnInitialize()
		{
			view_ = new SimWebViewView(title_, url_, size_);
			return view_;
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				counter_ = 0;
				inputResult_ = null;
				isPressClose_ = false;
				phase++;
				break;

			case 1:
				counter_ += Time.deltaTime;
				if (counter_ < guardTime)
				{
					return;
				}
				view_.webView.buttonClose.onPressOn += onPressClose_;
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;

			case 2:
				// Only the window size takes the UI manager's input result, so another button on
				// screen can leave the page; the first non-null result is kept.
				if (inputResult_ == null && size_ == WebViewSize.Window)
				{
					inputResult_ = SimUIManager.inputResult;
				}
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					isPressClose_ = true;
				}
				if (!isPressClose_ && inputResult_ == null)
				{
					return;
				}
				// The close handler is removed and button acceptance is ended before Done, so
				// neither stays active after the page is gone.
				view_.webView.buttonClose.onPressOn -= onPressClose_;
				SimUIManager.EndAcceptButtonPress();
				if (inputResult_ == null)
				{
					inputResult_ = size_ == WebViewSize.Dialog ? SimWindowInputResult.Close : SimWindowInputResult.Back;
				}
				Done(inputResult_);
				break;
			}
		}

		void onPressClose_(int buttonNo)
		{
			isPressClose_ = true;
		}
	}
}
