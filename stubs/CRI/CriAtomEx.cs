// Stand-in for CRI ADX2's CriAtomEx performance query: there is no sound server here, so every
// figure it reports is zero.
public static class CriAtomEx
{
	public struct PerformanceInfo
	{
		public uint averageServerTime;
		public uint averageServerInterval;
	}

	public static void GetPerformanceInfo(out PerformanceInfo info)
	{
		info = new PerformanceInfo();
	}
}
