using System;
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// SysJsonUtil's error log is one per process, as the responses share it.
	[Collection("player")]
	public class SimDataTests
	{
		[Fact]
		public void LoginReplyIsReadIntoSimJsonLogin()
		{
			const string text = @"{ ""res"": 0, ""msg"": """", ""stat"": 1, ""nextTutorialId"": 6,
				""optTutorialIds"": [101, 0, 103], ""assetVersion"": ""20180401"" }";
			SysJsonUtil.InitErrorLog();
			SimJsonLogin login = SimJsonLoginSerializer.DeserializeJsonReader(new SysJsonReader(text));

			Assert.Equal(0, login.res);
			Assert.Equal(1, login.stat);
			Assert.Equal(6, login.nextTutorialId);
			Assert.Equal(new[] { 101, 0, 103 }, login.optTutorialIds);
			Assert.Equal("20180401", login.assetVersion);
			Assert.False(SysJsonUtil.IsError());
		}

		// The singletons a request relies on, as the Title scene holds them, without the title itself.
		static readonly Type[] requestSingletons =
		{
			typeof(SysResidentManager), typeof(SysCommandManager), typeof(SysThreadPool), typeof(SysUIRoot), typeof(SysUIPanelManager),
			typeof(SysTextData), typeof(SimParamManager), typeof(SimSeqHttpRequestManager), typeof(SimLoading), typeof(SimUIManager),
		};

		static bool added_;

		// Loads that scene, before any login (the fields go out under the default key).
		static void loadRequestScene_()
		{
			Host.Scenes.Register();
			if (!added_)
			{
				added_ = true;
				Player.AddScene("SimRequestTest", () =>
				{
					foreach (Type t in requestSingletons) Host.Scenes.Create(t);
				});
			}
			SysBuildSettingUtil.LoadBuildSetting();
			// The singletons outlive a scene: those another test left (with the commands it left running)
			// go first, as at a fresh start.
			foreach (Type t in requestSingletons)
				foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(t)) UnityEngine.Object.DestroyImmediate(((Component)o).gameObject);
			Player.LoadSceneNow("SimRequestTest");
			for (int i = 0; i < 10 && !SimUIManager.isReady; i++) Player.RunFrame();
			Assert.True(SysCommandManager.instance && SimSeqHttpRequestManager.instance && SimUIManager.isReady);
			SimParamManager.jsonLoginData = null;
		}

		static void runUntil_(Func<bool> done)
		{
			for (int i = 0; i < 500 && !done(); i++) Player.RunFrame();
		}

		static SimSeqHttpRequestVersionCheck versionCheck_()
		{
			return new SimSeqHttpRequestVersionCheck { romVersion = SysBuildSetting.romName, platform = 2, keepAlive = false };
		}

		[Fact]
		public void VersionCheckRequestReachesTheServersReply()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				Dictionary<string, string> sent = null;
				server.replies["/socialsv/game/VersionCheck.do"] = fields =>
				{
					sent = fields;
					return @"{""res"":0,""msg"":"""",""stat"":0,""client_wait"":0,""result"":1,""assetVersion"":""20180401"",
						""name"":""local"",""keepAlive"":false,""policyVersion"":3}";
				};
				loadRequestScene_();

				SimSeqHttpRequestVersionCheck request = versionCheck_();
				runUntil_(() => request.request.isDone);

				Assert.True(request.request.isDone);
				Assert.True(request.isSuccess);
				Assert.Equal("1.0.0", sent["romVersion"]);
				Assert.Equal("2", sent["platform"]);
				SimJsonVersionCheck result = (SimJsonVersionCheck)request.request.result;
				Assert.Same(request.jsonResult, result);
				Assert.Equal(1, result.result);
				Assert.Equal("20180401", result.assetVersion);
				Assert.Equal("local", result.name);
				Assert.False(result.keepAlive);
				Assert.Equal(3, result.policyVersion);

				// After login the fields go out under the account's key, which the server gave out.
				server.keys.Add("account-1");
				SysAccount.accountId = "account-1";
				SimParamManager.jsonLoginData = new SimJsonLogin();
				try
				{
					sent = null;
					request = versionCheck_();
					runUntil_(() => request.request.isDone);
					Assert.True(request.isSuccess);
					Assert.Equal("1.0.0", sent["romVersion"]);
				}
				finally
				{
					SysAccount.accountId = null;
					SimParamManager.jsonLoginData = null;
				}
			}
		}

		// A body that is not JSON is retried silently (once, before the confirm dialog), with the same
		// timestamp as the first try; the answer to the retry is the result.
		[Fact]
		public void BrokenBodyIsRetriedAndTheRetrysReplyIsTheResult()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				var timestamps = new List<string>();
				server.replies["/socialsv/game/VersionCheck.do"] = fields =>
				{
					lock (timestamps)
					{
						timestamps.Add(fields["timestamp"]);
						return timestamps.Count == 1 ? "<html>502 Bad Gateway</html>" : @"{""res"":0,""msg"":"""",""stat"":0,""result"":2}";
					}
				};
				loadRequestScene_();

				SimSeqHttpRequestVersionCheck request = versionCheck_();
				runUntil_(() => request.request.isDone);

				Assert.True(request.request.isDone);
				Assert.True(request.isSuccess);
				Assert.Equal(2, ((SimJsonVersionCheck)request.request.result).result);
				Assert.Equal(2, timestamps.Count);
				Assert.Equal(timestamps[0], timestamps[1]);
			}
		}
	}
}
