/*
 * Builds a bare test scene holding only the singletons SimRoot needs, then checks web-view windows
 * without going through the title. LoadScreensScene registers the scenes, adds the test scene
 * once, destroys every leftover root object, loads the test scene and waits for the UI manager to
 * report ready. One test opens a window as the first window and checks its labels. The other
 * checks which change each web base data entry produces.
 */
using System;
using DRAROTEC;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("player")]
	public class SimScreensTests
	{
		// The singletons the SimRoot scene relies on (as the Title scene leaves them), without the title itself.
		static readonly Type[] singletons =
		{
			typeof(SysResidentManager), typeof(SysCommandManager), typeof(SysUIRoot), typeof(SysUIPanelManager),
			typeof(SysTextData), typeof(SimParamManager), typeof(SimLoading), typeof(SimUIManager),
		};

		/// <summary>
		/// Static, so it lasts for the whole test run; it keeps the test scene from being added a
		/// second time when several tests load it.
		/// </summary>
		static bool added_;

		static void LoadScreensScene()
		{
			Host.Scenes.Register();
			if (!added_)
			{
				added_ = true;
				Player.AddScene("SimScreensTest", () =>
				{
					// Each singleton is created in the order of the array.
					foreach (Type t in singletons) Host.Scenes.Create(t);
				});
			}
			// What another test left (residents, with the commands they run) goes first, as at a fresh start.
			foreach (GameObject go in Player.Live()) if (go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
			Player.LoadSceneNow("SimScreensTest");
			// Gives the UI manager at most 10 frames to become ready; the assertion after the loop
			// fails the test otherwise.
			for (int i = 0; i < 10 && !SimUIManager.isReady; i++) Player.RunFrame();
			Assert.True(SimUIManager.isReady);
			// Set after loading, so each test starts with fresh login data.
			SimParamManager.jsonLoginData = new SimJsonLogin();
		}

		[Fact]
		public void WindowOpenedThroughTheWindowManagerShowsItsPage()
		{
			LoadScreensScene();
			const string url = "http://localhost/webview/info/1.html";
			var window = new SimWebViewWindow("Notice", url, WebViewSize.Window);

			SysCommandRequest request = SimWindowManager.SetFirstWindow(window);
			// Runs at most 60 frames, stopping early once the window reaches Disactive.
			for (int i = 0; i < 60 && window.state != SimWindowState.Disactive; i++) Player.RunFrame();

			Assert.Equal(SimWindowState.Disactive, window.state);
			SimUIWebView page = ((SimWebViewView)window.view).webView;
			Assert.Equal("Notice", page.labelTitle.text);
			Assert.Equal(url, page.labelUrl.text);
			// The request returned by SetFirstWindow is still not done while this window remains
			// the first window.
			Assert.False(request.isDone);
		}

		[Fact]
		public void WebPageOpensAsItsBaseDataSays()
		{
			LoadScreensScene();
			SimParamManager.jsonHome = new SimJsonHome();
			SimParamManager.jsonGameBaseData = new SimJsonGameBaseData
			{
				webBaseData = new[]
				{
					new SimJsonWebBaseData { id = 1, openType = GameDef.WEB_TYPE_WINDOW, title = "Help", url = "http://localhost/help" },
					new SimJsonWebBaseData { id = 2, openType = GameDef.WEB_TYPE_DIALOG, title = "Info", url = "http://localhost/info" },
					new SimJsonWebBaseData { id = 3, openType = GameDef.WEB_TYPE_BROWSER, title = "Shop", url = "http://localhost/shop" },
				},
			};

			// Entry 1 is WEB_TYPE_WINDOW, so it yields a Next change whose next window carries the
			// entry's title.
			SimWindowInputResult window = SimWebViewWindow.Create(1);
			Assert.Equal(SimWindowChangeType.Next, window.changeType);
			Assert.Equal("Help", window.nextWindow.menuTitle);
			// Entry 2 is WEB_TYPE_DIALOG and yields Open instead.
			Assert.Equal(SimWindowChangeType.Open, SimWebViewWindow.Create(2).changeType);
			// The browser page and an unknown page leave the screen as it is.
			Assert.Equal(SimWindowChangeType.None, SimWebViewWindow.Create(3).changeType);
			Assert.Null(SimWebViewWindow.Create(3).nextWindow);
			// Id 99 matches no entry in webBaseData.
			Assert.Equal(SimWindowChangeType.None, SimWebViewWindow.Create(99).changeType);
		}
	}
}
