using System.Linq;
using System.Text;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 時刻ユーティリティクラス.
	/// </summary>
	public class SimTimeUtil
	{
		/// <summary>
		/// 時刻(経過)を取得する.
		/// </summary>
		/// <returns>時刻(経過).</returns>
		/// <param name="time">時刻.</param>
		/// <param name="footer">足を含めるか.</param>
		/// <param name="about">要約(例えば なん時間前).</param>
		public static string GetTimePast (long time, bool footer = true, bool about = true)
		{
			// Clock skew can put the time in the future; negative elapsed time is shown as zero.
			int second = (int)(DRAROTEC.SysTime.clientUnixTime - time);
			if (second < 0) {
				second = 0;
			}
			string result = GetTimeString (second, about);
			if (footer) {
				result = DRAROTEC.SysTextData.GetText ("time_past", result);
			}
			return result;
		}
		
		/// <summary>
		/// 秒数を時刻に変換する.
		/// </summary>
		/// <returns>時刻.</returns>
		/// <param name="second">秒数.</param>
		/// <param name="about">要約(例えば なん時間前).</param>
		public static string GetTimeString (int second, bool about = false)
		{
			if (second < 0) {
				second = 0;
			}
			StringBuilder builder = new StringBuilder ();
			// With about set, only the largest non-zero unit is shown, e.g. 90061 seconds gives
			// one day; without it the same value reads 1 day 1 hour 1 minute 1 second.
			int day = second / 24 / 60 / 60;
			if (day > 0) {
				builder.Append (DRAROTEC.SysTextData.GetText ("time_day", day));
				if (about) {
					return builder.ToString ();
				}
				// Each unit is subtracted before the next smaller one is computed, so later units
				// hold only the remainder.
				second -= day * 24 * 60 * 60;
			}
			int hour = second / 60 / 60;
			if (hour > 0) {
				builder.Append (DRAROTEC.SysTextData.GetText ("time_hour", hour));
				if (about) {
					return builder.ToString ();
				}
				second -= hour * 60 * 60;
			}
			int minute = second / 60;
			if (minute > 0) {
				builder.Append (DRAROTEC.SysTextData.GetText ("time_minute", minute));
				if (about) {
					return builder.ToString ();
				}
				second -= minute * 60;
			}
			// Seconds are always appended, so zero, or an exact number of whole minutes when about
			// is off, still ends in a seconds text.
			builder.Append (DRAROTEC.SysTextData.GetText ("time_second", second));
			return builder.ToString ();
		}
		
		/// <summary>
		/// 時刻の文字列を変換.
		/// </summary>
		/// <returns>The current time string.</returns>
		/// <param name="time">Time.</param>
		public static string ConvertTimeString (long time)
		{
			// The format string comes from localized text, so the date layout follows the language
			// setting.
			return DRAROTEC.SysUnixTime.ConvertDateTimeString (time, SysTextData.GetText ("time_format"), SysTimeLocale.Default);
		}
		
		/// <summary>
		/// 期間の文字列を変換.
		/// </summary>
		/// <returns>The time span string.</returns>
		/// <param name="timeBegin">Time begin.</param>
		/// <param name="timeEnd">Time end.</param>
		public static string ConvertTimeSpanString (long timeBegin, long timeEnd)
		{
			// Both ends use the same format, joined by the localized span template.
			return SysTextData.GetText ("time_span_format", ConvertTimeString (timeBegin), ConvertTimeString (timeEnd));
		}
		
		/// <summary>
		/// 時刻の文字列を変換(年月日時分).
		/// </summary>
		/// <returns>The current time string yMDHM.</returns>
		/// <param name="time">Time.</param>
		public static string ConvertTimeStringYMDHM (long time)
		{
			return DRAROTEC.SysUnixTime.ConvertDateTimeString (time, SysTextData.GetText ("time_format_ymdhm"), SysTimeLocale.Default);
		}
		
		/// <summary>
		/// 期間の文字列を変換(年月日時分).
		/// </summary>
		/// <returns>The time span string yMDHM.</returns>
		/// <param name="timeBegin">Time begin.</param>
		/// <param name="timeEnd">Time end.</param>
		public static string ConvertTimeSpanStringYMDHM (long timeBegin, long timeEnd)
		{
			return SysTextData.GetText ("time_span_format", ConvertTimeStringYMDHM (timeBegin), ConvertTimeStringYMDHM (timeEnd));
		}
	}
}
