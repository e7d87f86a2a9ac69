using System;

namespace DRAROTEC
{
	/// <summary>
	/// UNIX時間（1970/1/1 00:00:00 UTC からの秒数）の変換
	/// The server's times are unix seconds. Default and JST give Japan time (UTC+9, the service's
	/// time), GMT gives UTC, and Local the device's time zone.
	/// </summary>
	public static class SysUnixTime
	{
		static readonly DateTime Epoch = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
		static readonly TimeSpan JstOffset = TimeSpan.FromHours( 9 );

		/// <summary>
		/// UNIX時間を日時にする
		/// </summary>
		public static DateTime ConvertDateTime( long unixTime, SysTimeLocale locale = SysTimeLocale.Default )
		{
			DateTime utc = Epoch.AddSeconds( unixTime );
			switch( locale ){
			case SysTimeLocale.GMT:
				return utc;
			case SysTimeLocale.Local:
				return utc.ToLocalTime();
			default:
				return DateTime.SpecifyKind( utc + JstOffset, DateTimeKind.Unspecified );
			}
		}

		/// <summary>
		/// UNIX時間を書式に従って文字列にする
		/// </summary>
		public static string ConvertDateTimeString( long unixTime, string format, SysTimeLocale locale = SysTimeLocale.Default )
		{
			return ConvertDateTime( unixTime, locale ).ToString( format );
		}

		/// <summary>
		/// 日時をUNIX時間にする（Kind が Utc/Local 以外の日時は locale の時刻として扱う）
		/// </summary>
		public static long ConvertUnixTime( DateTime dateTime, SysTimeLocale locale = SysTimeLocale.Default )
		{
			DateTime utc;
			if( dateTime.Kind == DateTimeKind.Utc || locale == SysTimeLocale.GMT ){
				utc = DateTime.SpecifyKind( dateTime, DateTimeKind.Utc );
			}else if( dateTime.Kind == DateTimeKind.Local || locale == SysTimeLocale.Local ){
				utc = DateTime.SpecifyKind( dateTime, DateTimeKind.Local ).ToUniversalTime();
			}else{
				utc = DateTime.SpecifyKind( dateTime - JstOffset, DateTimeKind.Utc );
			}
			return (long)Math.Floor( ( utc - Epoch ).TotalSeconds );
		}
	}
}
