using System;
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// 時間
	/// clientTime is the server's clock as the client sees it: the server time of the last reply
	/// (AddResponseTime) plus half its round trip, advanced by real time since then. Before any
	/// reply it is the device clock.
	/// </summary>
	public static class SysTime
	{
		static bool hasServerTime_;
		static double serverTime_;
		static float realtimeAtServerTime_;

		/// <summary>
		/// 起動からの実時間（秒）
		/// </summary>
		public static float realtimeSinceStartup { get { return Time.realtimeSinceStartup; } }

		/// <summary>
		/// 起動からのフレーム数
		/// </summary>
		public static long frameCountSinceStartup { get { return Time.frameCount; } }

		/// <summary>
		/// クライアントが推定するサーバー時間（UNIX時間）
		/// </summary>
		public static long clientTime { get { return (long)Math.Floor( clientTime_ ); } }

		/// <summary>
		/// clientTime と同じ（UNIX時間）
		/// </summary>
		public static long clientUnixTime { get { return clientTime; } }

		static double clientTime_
		{
			get {
				if( !hasServerTime_ ){
					return SysUnixTime.ConvertUnixTime( DateTime.UtcNow );
				}
				return serverTime_ + ( realtimeSinceStartup - realtimeAtServerTime_ );
			}
		}

		/// <summary>
		/// サーバーの時刻を反映する
		/// </summary>
		/// <param name="serverTime">応答のサーバー時刻（UNIX時間）</param>
		/// <param name="responseTime">リクエストから応答までにかかった秒数</param>
		public static void AddResponseTime( long serverTime, float responseTime )
		{
			serverTime_ = serverTime + responseTime * 0.5;
			realtimeAtServerTime_ = realtimeSinceStartup;
			hasServerTime_ = true;
		}

		/// <summary>
		/// 現在の日時（clientTime）
		/// </summary>
		public static DateTime GetDateTime()
		{
			return SysUnixTime.ConvertDateTime( clientTime );
		}

		/// <summary>
		/// UNIX時間の日時
		/// </summary>
		public static DateTime GetDateTime( long unixTime )
		{
			return SysUnixTime.ConvertDateTime( unixTime );
		}
	}
}
