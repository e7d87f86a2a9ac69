using UnityEngine;

namespace Kayac
{
	namespace Lobi
	{
		namespace SDK
		{

			/// <summary>
			/// API Status code.
			/// </summary>
			public enum APIStatusCode
			{
		    /// <summary>
		    /// The error codes start at 100, so any nonzero value is a failure.
		    /// </summary>
		    Success          	 = 0,  // 正常リクエスト
				NetworkError       = 100, // ネットワークエラー (ネットワークに接続できない、レスポンスコードがエラー、等)
				ResponseError      = 101, // レスポンスエラー (responseのstatusではなくエラー)
				FatalError         = 102  // リトライ不可なエラー (内部エラーなど)
			};
		} // namespace SDK
	} // namespace Lobi
} // namespace Kayac
