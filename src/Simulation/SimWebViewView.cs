/*
 * Loads the web view prefab asynchronously over several cmdCreate calls. It then places the prefab
 * on this panel or on the dialog panel and passes it the title and URL. The created object is
 * destroyed when the view is released or destroyed.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ウェブページ表示ビュー。Window 型は自分のパネルに、Dialog 型はダイアログパネルに出す
	/// </summary>
	public class SimWebViewView : SimPanelView
	{
		enum ResourceType
		{
			WebView,
			Num,
		}

		string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/WebView/SimWebView.prefab",
		};

		SysResourceRequest[] requests_;
		SimUIWebView webView_;
		string title_;
		string url_;
		WebViewSize size_;

		public SimUIWebView webView { get { return webView_; } }

		public SimWebViewView(string title, string url, WebViewSize size)
		{
			title_ = title;
			url_ = url;
			size_ = size;
		}

		public override void cmdCreate()
		{
			// phase moves forward once per call: 0 starts the loads, and 1 returns early on every
			// call while any request is still loading.
			switch (phase)
			{
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
				}
				phase++;
				break;

			case 1:
				for (int i = 0; i < (int)ResourceType.Num; ++i)
				{
					if (!requests_[i].isDone)
					{
						return;
					}
				}
				webView_ = SysUIPanelManager.Instantiate2d(
					size_ == WebViewSize.Dialog ? SysUIPanelId.Dialog : panelId,
					SysUIAnchorType.Center,
					requests_[(int)ResourceType.WebView].prefab).GetComponent<SimUIWebView>();
				webView_.Setup(title_, url_);
				Done();
				break;
			}
		}

		public override void cmdRelease()
		{
			release_();
			Done();
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		void release_()
		{
			// Clearing the field lets both cmdRelease and OnDestroy call this without destroying
			// the object twice.
			if (webView_ != null)
			{
				Object.Destroy(webView_.gameObject);
				webView_ = null;
			}
		}
	}
}
