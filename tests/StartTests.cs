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
	}
}
