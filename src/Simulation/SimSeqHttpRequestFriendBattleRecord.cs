/*
 * Describes the opponent-history request for the sequence runner. The url names the endpoint and
 * no form fields are sent. Deserialize parses the reply text into a stored result, and the three
 * getters report code, message and status from that stored result.
 */
namespace Simulation
{

	/// <summary>
	/// [To Client] 対戦履歴フレンド
	/// </summary>
	public partial class SimSeqHttpRequestFriendBattleRecord : SimSeqHttpRequestBase
	{
		/// <summary>
		/// アクセスURL
		/// </summary>
		override protected string url
		{
			get
			{
				return("/socialsv/friend/FriendBattleRecord.do");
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
		private SimJsonFriendBattleRecord __jsonResult;
		/// <summary>
		/// レスポンス格納用領域プロパティ
		/// </summary>
		public SimJsonFriendBattleRecord jsonResult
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
			// Stores the parsed reply so that jsonResult and the getters below can read it. The
			// dummy-server path sets this same field directly.
			__jsonResult = SimJsonFriendBattleRecordSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}
		
		#endregion
		#region 送信パラメータ
		#endregion
		
		override protected int GetResCode()
		{
			// Before any reply is stored, code and status fall back to -1 and the message to an
			// empty string.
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
