using DRAROTEC;
using Simulation;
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
	}
}
