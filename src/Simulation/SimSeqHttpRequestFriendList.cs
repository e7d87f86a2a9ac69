/*
 * Describes the friend-list request. It posts to a fixed endpoint with no form fields and parses
 * the reply into the stored result. From that result it reports the code, status and message,
 * using fallbacks when nothing has been parsed.
 */
namespace Simulation
{

	/// <summary>
	/// [To Client] フレンドリスト
	/// </summary>
	public partial class SimSeqHttpRequestFriendList : SimSeqHttpRequestBase
	{
		/// <summary>
		/// アクセスURL
		/// </summary>
		override protected string url
		{
			get
			{
				return("/socialsv/friend/FriendList.do");
			}
		}
		
		/// <summary>
		///	Http通信用パラメータ作成コールバック
		/// </summary>
		/// <param name="httpRequest">Http request.</param>
		override protected void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
		}
		
		#region 受け取りパラメータ
		/// <summary>
		/// レスポンス格納用領域
		/// </summary>
		private SimJsonFriendList __jsonResult;
		/// <summary>
		/// レスポンス格納用領域プロパティ
		/// </summary>
		public SimJsonFriendList jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}
		
		/// <summary>
		/// リクエスト
		/// </summary>
		private DRAROTEC.SysCommandRequest request_;
		
		/// <summary>
		///	受取プロックのデシリアライザ
		/// </summary>
		/// <param name="__jsonText">Json text.</param>
		override protected object Deserialize(string __jsonText)
		{
			// Keeping the parsed reply here lets jsonResult expose it. The dummy-server path
			// writes the same field without going through this method.
			__jsonResult = SimJsonFriendListSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}
		
		#endregion
		#region 送信パラメータ
		#endregion
		
		override protected int GetResCode()
		{
			// With no stored reply, the code is -1. GetResStatus does the same, and
			// GetErrorMessage returns an empty string.
			if(__jsonResult==null)
			{
				return -1;
			}
			return __jsonResult.res;
		}
		override protected string GetErrorMessage()
		{
			if(__jsonResult==null)
			{
				return string.Empty;
			}
			return __jsonResult.msg;
		}
		override protected int GetResStatus()
		{
			if(__jsonResult==null)
			{
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}
