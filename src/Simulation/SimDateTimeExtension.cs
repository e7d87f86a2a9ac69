/*
 * Converts a DateTime to whole seconds since the Unix epoch, treating non-UTC values as local time
 * and truncating any fractional second.
 */
using System;

using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 日時表記のややこしさ解消のため、UnixTimeについては
	/// 呼び出しが多い情報をプロパティで、日時計算などに使うものを
	/// 拡張メソッドで用意します
	/// </summary>
	public static class SimDateTimeExtension
	{
		public static long Timestamp(this DateTime self)
		{
			TimeSpan span;
			span = System.TimeZoneInfo.ConvertTimeToUtc(self) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return (long)span.TotalSeconds;
		}

		
	}
}
