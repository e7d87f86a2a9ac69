using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("player")]
	public class GuiTests
	{
		[Fact]
		public void SampleSphingoConnectsWhenItsButtonIsPressed()
		{
			Host.Scenes.Register();
			Player.LoadSceneNow("SampleSphingo");
			Player.RunFrame();
			Assert.Contains("gui: [Connect]", Host.Program.Screen());
			GUI.Press("Connect");
			for (int i = 0; i < 60 && !Host.Program.Screen().Contains("gui: [Disconnect]"); i++) Player.RunFrame();
			Assert.Contains("gui: [Disconnect]", Host.Program.Screen());
		}
	}
}
