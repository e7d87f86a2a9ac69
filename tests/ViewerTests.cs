using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The model viewer scenes, driven by their OnGUI buttons as a user would.
	[Collection("player")]
	public class ViewerTests
	{
		// Presses the OnGUI button; its flag, set in this frame's pass, acts in the next frame's Update. Gives the screen.
		internal static List<string> press(string text)
		{
			GUI.Press(text);
			Player.RunFrame();
			Player.RunFrame();
			return Host.Program.Screen();
		}

		static GameObject shownModel()
		{
			return Player.Live().Single(go => go.activeInHierarchy && go.name.EndsWith("(Clone)"));
		}

		[Fact]
		public void HunterViewerButtonsSwitchTheShownModel()
		{
			Host.Scenes.Register();
			Player.LoadSceneNow("TestHunterView");
			Player.RunFrame();
			GameObject first = shownModel();
			Assert.Equal("SimBaseModels(Clone)", first.name);
			Assert.Contains("gui: Animation : sword_idle_sim_M_B_lp", Host.Program.Screen());

			Assert.Contains("gui: Animation : lance_idle_sim_M_B_lp", press("Lance"));
			Assert.True(first == null);
			List<string> screen = press("Gender");
			Assert.Contains("gui: Animation : lance_idle_sim_F_B_lp", screen);
			// The face list comes from the material files under Assets/ (faces 0001 and 0002): the next face is the other.
			string face = screen[screen.IndexOf("gui: [PrevFace]") + 1];
			screen = press("NextFace");
			Assert.Equal(face == "gui: 0001" ? "gui: 0002" : "gui: 0001", screen[screen.IndexOf("gui: [PrevFace]") + 1]);
			press("ベース切り替え");
			Assert.Contains("gui: Animation : sword_idle", press("Sword"));
			Assert.Equal("BaseModels(Clone)", shownModel().name);
		}

		[Fact]
		public void MonsterViewerShowsTheChosenProfilesModel()
		{
			Host.Scenes.Register();
			Player.LoadSceneNow("TestMonsterView");
			Player.RunFrame();
			Assert.Equal("em068_base(Clone)", shownModel().name);
			Assert.Contains("gui: Model：em068", Host.Program.Screen());

			Assert.Contains("gui: Model：em067", press("PrevModel"));
			Assert.Equal("em067_base(Clone)", shownModel().name);
			GUI.Type("30");
			Assert.Contains("gui: Model：em055", press("Jump"));
			GUI.Type("30");
			GUI.Type("026");
			Assert.Contains("gui: Model：em026", press("changeModelByMonID"));
			Assert.Equal("em026_base(Clone)", shownModel().name);
			Assert.Contains("gui: BaseAnimName：em026_angry", press("BaseNext"));
		}
	}
}
