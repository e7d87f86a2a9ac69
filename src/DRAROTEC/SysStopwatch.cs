/*
 * Keeps named stopwatches in one static map: Start restarts a name, replacing any running one, and
 * Stop removes it, logs it and returns seconds, so each Start is paired with at most one Stop.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace DRAROTEC
{
	/// <summary>
	/// 名前付きの計測（Stop で経過時間をログに出す）
	/// </summary>
	public static class SysStopwatch
	{
		static Dictionary<string, Stopwatch> watches_ = new Dictionary<string, Stopwatch>();

		public static void Start( string name )
		{
			watches_[ name ] = Stopwatch.StartNew();
		}

		/// <summary>
		/// 計測を終える。Start していない名前は何もしない
		/// </summary>
		public static float Stop( string name )
		{
			Stopwatch watch;
			if( !watches_.TryGetValue( name, out watch ) ){
				return 0f;
			}
			watches_.Remove( name );
			watch.Stop();
			float seconds = watch.ElapsedMilliseconds / 1000f;
			SysDebug.Log( "[Stopwatch] {0} {1:F3}s", name, seconds );
			return seconds;
		}
	}
}
