using System;
using System.Collections.Generic;
using System.Text;

namespace DRAROTEC
{
	/// <summary>
	/// JSON デシリアライズの検証とエラーログ
	/// 
	/// The log is shared by every thread (responses are parsed on the thread pool). A broken
	/// text is a fatal error; a missing, mistyped or unknown key is an error only.
	/// InitErrorLog clears both.
	/// </summary>
	public static class SysJsonUtil
	{
		private const string CLIENT_WAIT = "client_wait";

		private static readonly object lock_ = new object();
		private static StringBuilder errorLog_ = new StringBuilder();
		private static bool isError_ = false;
		private static bool isFatalError_ = false;
		private static HashSet<string> ignoreParameters_ = new HashSet<string>();

		/// <summary>
		/// Given the server's client_wait whenever a response carries one.
		/// </summary>
		public static Action<int> cbClientWait = null;

		// ---------------------------------------------------------------
		#region エラーログ

		public static void InitErrorLog()
		{
			lock (lock_) {
				errorLog_.Length = 0;
				isError_ = false;
				isFatalError_ = false;
			}
		}

		public static bool IsError()
		{
			lock (lock_) {
				return isError_;
			}
		}

		public static bool IsFatalError()
		{
			lock (lock_) {
				return isFatalError_;
			}
		}

		public static string GetErrorLog()
		{
			lock (lock_) {
				return errorLog_.ToString();
			}
		}

		public static void LogError(string message)
		{
			lock (lock_) {
				isError_ = true;
				errorLog_.AppendLine(message);
			}
			SysDebug.LogError(message);
		}

		/// <summary>
		/// 解析できない JSON テキスト
		/// </summary>
		internal static void LogFatalError(string message)
		{
			lock (lock_) {
				isFatalError_ = true;
			}
			LogError(message);
		}

		#endregion

		// ---------------------------------------------------------------
		#region 検証

		/// <summary>
		/// 使わないパラメータを登録する. Such keys are passed over without an error.
		/// </summary>
		public static void AddIgnoreParameter(string key)
		{
			lock (lock_) {
				ignoreParameters_.Add(key);
			}
		}

		/// <summary>
		/// key が className に無いキーだったときに呼ぶ. Reads and drops the key's value from
		/// reader, whatever its shape. True for a registered ignore parameter; any other key is
		/// logged as an error and gives false.
		/// </summary>
		public static bool CheckOptionParams(string className, string key, SysJsonReader reader)
		{
			if (key == null) {
				return false;
			}
			SysJsonData value = SysJsonData.Read(reader, reader.GetToken());
			return checkOptionParam_(className, key, value);
		}

		/// <summary>
		/// Pickout した値を検証する
		/// </summary>
		/// <param name="name">ログに出す名前 (クラス名.キー)</param>
		/// <param name="data">値. A missing value becomes defaultValue when one is given; a
		/// Long where a Double is asked for becomes a Double.</param>
		/// <param name="type">期待する型</param>
		/// <param name="isNecessary">必須か. A missing optional value gives false with no error.</param>
		/// <param name="min">数値の最小値 (含む)</param>
		/// <param name="max">数値の最大値 (含む)</param>
		/// <param name="defaultValue">値が無いときの値</param>
		/// <returns>data が使えるとき true</returns>
		public static bool Verify(string name, ref SysJsonData data, SysJsonType type, bool isNecessary = false, double min = double.MinValue, double max = double.MaxValue, SysJsonData defaultValue = null)
		{
			if (data == null || data.jsonType == SysJsonType.Null) {
				if (defaultValue != null) {
					data = defaultValue;
					return true;
				}
				if (isNecessary) {
					LogError(string.Format("'{0}' not Found", name));
				}
				return false;
			}

			if (type == SysJsonType.Double && data.jsonType == SysJsonType.Long) {
				data = data.GetDouble();
			}
			if (data.jsonType != type) {
				LogError(string.Format("'{0}' is {1}, not {2}", name, data.jsonType, type));
				return false;
			}
			if (type == SysJsonType.Long || type == SysJsonType.Double) {
				double value = data.GetDouble();
				if (value < min || value > max) {
					LogError(string.Format("'{0}' {1} is out of range {2} - {3}", name, value, min, max));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 全キーを Pickout した後に呼ぶ. Each key still left is checked as in CheckOptionParams.
		/// </summary>
		public static void VerifyEmptyObject(string className, SysJsonData data)
		{
			if (data == null || data.jsonType != SysJsonType.Dictionary) {
				return;
			}
			foreach (var item in data.dictionary) {
				checkOptionParam_(className, item.Key, item.Value);
			}
		}

		private static bool checkOptionParam_(string className, string key, SysJsonData value)
		{
			if (key == CLIENT_WAIT && value != null) {
				Action<int> cb = cbClientWait;
				if (cb != null) {
					cb(value.intValue);
				}
			}

			bool isIgnore;
			lock (lock_) {
				isIgnore = ignoreParameters_.Contains(key);
			}
			if (!isIgnore) {
				LogError(string.Format("{0}: unknown key '{1}'", className, key));
			}
			return isIgnore;
		}

		#endregion
	}
}
