using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("player")]
	public class NguiTweenTests
	{
		// The home screen scrolls its ranking with TweenScrollViewPosition: the tween runs over frames,
		// moves the content through the scroll view (the clipping region moves back by as much) and
		// calls onFinished at the end.
		[Fact]
		public void ScrollViewPositionTweenReachesItsTargetOverFramesThenCallsOnFinished()
		{
			var go = new GameObject("ranking");
			try
			{
				UIPanel panel = go.AddComponent<UIPanel>();
				go.AddComponent<UIScrollView>();
				bool finished = false;
				TweenScrollViewPosition tween = TweenScrollViewPosition.Begin(go, 0.5f, new Vector3(-300f, 0f, 0f));
				tween.SetOnFinished(() => finished = true);

				Player.RunFrame();
				Assert.False(finished);
				Assert.InRange(go.transform.localPosition.x, -299f, -1f);

				for (int i = 0; i < 30 && !finished; i++) Player.RunFrame();
				Assert.True(finished);
				Assert.False(tween.enabled);
				Assert.Equal(-300f, go.transform.localPosition.x, 3);
				Assert.Equal(300f, panel.clipOffset.x, 3);
			}
			finally
			{
				Object.DestroyImmediate(go);
			}
		}
	}
}
