using System.Collections.Generic;

namespace DRAROTEC
{
	/// <summary>
	/// 広告効果計測の送信
	/// No tracking service is reached from here: each event is written to the log.
	/// </summary>
	public static class SysFoxWrapper
	{
		/// <summary>
		/// 成果地点（LTV）を送る
		/// </summary>
		public static void sendLtv( int ltvId )
		{
			SysDebug.Log( "[Fox] ltv {0}", ltvId );
		}

		/// <summary>
		/// 課金の成果地点を送る
		/// </summary>
		public static void sendLtvPurchase( int ltvId, string productId, double price, string name, KeyValuePair<string, string>[] parameters )
		{
			SysDebug.Log( "[Fox] ltv {0} purchase {1} {2} {3} ({4} params)", ltvId, productId, price, name, parameters == null ? 0 : parameters.Length );
		}

		/// <summary>
		/// イベントを送る
		/// </summary>
		public static void sendEvent( string eventName, string action = null, string label = null, int value = 0 )
		{
			SysDebug.Log( "[Fox] event {0} {1} {2} {3}", eventName, action, label, value );
		}
	}
}
