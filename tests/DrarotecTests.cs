using System;
using DRAROTEC;
using Xunit;

namespace Game.Tests
{
	public class DrarotecTests
	{
		[Fact]
		public void UnixTimeConvertsToJapanTimeAndBack()
		{
			// 2018-07-30 04:00:00 UTC is 13:00 in Japan.
			long unixTime = 1532923200;
			Assert.Equal(new DateTime(2018, 7, 30, 13, 0, 0), SysUnixTime.ConvertDateTime(unixTime));
			Assert.Equal(new DateTime(2018, 7, 30, 4, 0, 0), SysUnixTime.ConvertDateTime(unixTime, SysTimeLocale.GMT));
			Assert.Equal("2018/07/30 13:00", SysUnixTime.ConvertDateTimeString(unixTime, "yyyy/MM/dd HH:mm", SysTimeLocale.JST));
			Assert.Equal(unixTime, SysUnixTime.ConvertUnixTime(new DateTime(2018, 7, 30, 13, 0, 0)));
		}

		[Fact]
		public void SaveDataPersistsAcrossInstancesOnlyAfterSave()
		{
			string name = "test_" + Guid.NewGuid().ToString("N") + ".sav";
			var data = new SysSaveData(name);
			data.SetInt("count", 3);
			data.SetString("text", "a=b\nc");
			Assert.Equal(0, new SysSaveData(name).GetInt("count"));
			data.Save();
			var reread = new SysSaveData(name);
			Assert.Equal(3, reread.GetInt("count"));
			Assert.Equal("a=b\nc", reread.GetString("text"));
			Assert.Equal(-1, reread.GetInt("missing", -1));
		}

	}
}
