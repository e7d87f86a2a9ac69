/*
 * Checks DRAROTEC helpers without running the player: Unix time conversion in Japan time and GMT,
 * save data that reaches disk only through Save, and pooled resource requests that are shared per
 * path and dropped by collection once no user holds them.
 */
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
			// The default locale is Japan time, nine hours ahead of UTC, so 04:00 UTC gives 13:00.
			Assert.Equal(new DateTime(2018, 7, 30, 13, 0, 0), SysUnixTime.ConvertDateTime(unixTime));
			Assert.Equal(new DateTime(2018, 7, 30, 4, 0, 0), SysUnixTime.ConvertDateTime(unixTime, SysTimeLocale.GMT));
			Assert.Equal("2018/07/30 13:00", SysUnixTime.ConvertDateTimeString(unixTime, "yyyy/MM/dd HH:mm", SysTimeLocale.JST));
			// A DateTime passed back is read as Japan time, so 13:00 returns the same Unix time.
			Assert.Equal(unixTime, SysUnixTime.ConvertUnixTime(new DateTime(2018, 7, 30, 13, 0, 0)));
		}

		[Fact]
		public void SaveDataPersistsAcrossInstancesOnlyAfterSave()
		{
			// A fresh name for each run keeps any earlier save file from being read.
			string name = "test_" + Guid.NewGuid().ToString("N") + ".sav";
			var data = new SysSaveData(name);
			data.SetInt("count", 3);
			data.SetString("text", "a=b\nc");
			// Before Save, a new instance finds nothing on disk and GetInt falls back to 0.
			Assert.Equal(0, new SysSaveData(name).GetInt("count"));
			data.Save();
			var reread = new SysSaveData(name);
			Assert.Equal(3, reread.GetInt("count"));
			// A value holding '=' and a newline comes back unchanged.
			Assert.Equal("a=b\nc", reread.GetString("text"));
			Assert.Equal(-1, reread.GetInt("missing", -1));
		}

		[Fact]
		public void PooledLoadsOfOnePathShareOneRequestUntilUnusedAndCollected()
		{
			string path = "Assets/Test Assets/Resources/Prefabs/Box" + Guid.NewGuid().ToString("N") + ".prefab";
			SysResourceRequest first = SysResourceLoader.LoadAsync(path);
			Assert.True(first.isDone);
			Assert.False(first.isError);
			Assert.Equal(System.IO.Path.GetFileNameWithoutExtension(path), first.prefab.name);

			SysResourceRequest second = SysResourceLoader.Load(path, SysResourceLoadType.Async);
			Assert.Same(first, second);
			// An Immediate load with false as its third argument gets its own request, not the
			// pooled one.
			Assert.NotSame(first, SysResourceLoader.Load(path, SysResourceLoadType.Immediate, false));

			// One user left: collecting keeps the request.
			first.UnloadAsset();
			SysResourceRequestPool.GarbageCollect();
			Assert.NotNull(second.asset);

			// No user left: collecting drops it, and the next load starts a new request.
			second.UnloadAsset();
			SysResourceRequestPool.GarbageCollect();
			Assert.Null(second.asset);
			Assert.NotSame(second, SysResourceLoader.LoadAsync(path));
		}

	}
}
