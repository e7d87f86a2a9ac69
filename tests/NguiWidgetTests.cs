using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("player")]
	public class NguiWidgetTests
	{
		// Comment and name fields keep what is typed within the label's line limit: JustFit lays the
		// text out on the label (wrapped to its width) and cuts characters off the end until it fits.
		[Fact]
		public void JustFitCutsTypedTextToTheLabelsLineLimit()
		{
			var go = new GameObject("comment");
			try
			{
				UIInput input = go.AddComponent<UIInput>();
				input.label = go.AddComponent<UILabel>();
				input.label.bitmapFont = go.AddComponent<UIFont>();
				input.label.overflow = UILabel.Overflow.ResizeHeight;
				input.label.width = 100;
				input.label.fontSize = 20;
				input.label.spacingY = 2;
				input.label.maxLineCount = 2;

				input.value = "abcdefghij" + "klmnopqrst" + "uvwxy";
				SimTextUtil.JustFit(input);

				Assert.Equal("abcdefghijklmnopqrst", input.value);
				Assert.Equal(2, input.label.maxLineCount);
				Assert.Equal(42, input.label.height);
			}
			finally
			{
				Object.DestroyImmediate(go);
			}
		}

		// The talk balloon opens and closes by playing its frame clip forward and back through
		// ActiveAnimation; the talk waits on isAnimating before it goes on.
		[Fact]
		public void TalkBalloonIsAnimatingWhileItsClipPlaysForwardThenBackward()
		{
			var go = Object.Instantiate(Player.Placeholder("talk_balloon"));
			try
			{
				SimUITalkBalloon balloon = go.GetComponent<SimUITalkBalloon>();
				// The balloon's clip holder, blank as the art is not here, is given a clip to play.
				Animation anim = go.transform.Find("_anime").GetComponent<Animation>();
				anim.AddClip(new AnimationClip { length = 0.25f }, "speaker_balloon_frame_in");
				Player.RunFrame();
				Assert.False(balloon.isAnimating);

				balloon.ChangeBalloon(SimTalkBalloonType.Normal);
				Assert.True(balloon.isAnimating);
				for (int i = 0; i < 60 && balloon.isAnimating; i++) Player.RunFrame();
				Assert.False(balloon.isAnimating);

				balloon.ChangeBalloon(SimTalkBalloonType.None);
				AnimationState state = anim["speaker_balloon_frame_in"];
				Assert.True(balloon.isAnimating);
				Assert.True(state.speed < 0f);
				Player.RunFrame();
				Assert.InRange(state.time, 0.001f, 0.2499f);
				for (int i = 0; i < 60 && balloon.isAnimating; i++) Player.RunFrame();
				Assert.False(balloon.isAnimating);
			}
			finally
			{
				Object.DestroyImmediate(go);
			}
		}
	}
}
