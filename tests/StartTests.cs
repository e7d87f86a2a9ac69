using System;
using System.Linq;
using System.Threading;
using DRAROTEC;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The player loop and scene table are one per process: tests that drive them run one at a time.
	[CollectionDefinition("player", DisableParallelization = true)]
	public class PlayerCollection { }

	[Collection("player")]
	public class StartTests
	{
		[Fact]
		public void LevelZeroLoadsTheTitle()
		{
			Host.Scenes.Register();
			Player.LoadSceneNow(Player.SceneName(0));
			Assert.Equal("bootstrap", Application.loadedLevelName);
			for (int i = 0; i < 5 && Application.loadedLevelName == "bootstrap"; i++) Player.RunFrame();
			Assert.Equal("Title", Application.loadedLevelName);
		}

		// The downloader test scene runs its two commands: each fetches the file from the download server, and the
		// checksum the second one gives, which is wrong, ends it in an error.
		[Fact]
		public void TheDownloaderSceneFetchesItsFileAndRejectsAWrongChecksum()
		{
			const string path = "/dl/DownloadFiles/CriAssets/0a96d56365b06599ce53aabf6a917029/SE_Sim.acb";
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				server.files[path] = new byte[] { 1, 2, 3, 4 };
				Host.Scenes.Register();
				Player.LoadSceneNow("TestSysDownloader");
				Func<SysDownloadRequest[]> requests = SysDownloadManager.GetRequests;
				for (var until = DateTime.Now.AddSeconds(30); DateTime.Now < until && !requests().Any(r => r.error != null && r.error.Contains("Should Be'00000")); Thread.Sleep(1)) Player.RunFrame();

				lock (server.asked) Assert.Equal(2, server.asked.Count(p => p == path));
				Assert.Contains(requests(), r => r.error != null && r.error.Contains("CRC Error") && r.error.Contains("Should Be'00000"));
			}
		}
	}
}
