namespace Simulation
{

	/// <summary>
	/// [To Client] 友達申請
	/// </summary>
	public partial class SimSeqHttpRequestFriendOffer : SimSeqHttpRequestBase
	{
		/// <summary>
		/// アクセスURL
		/// </summary>
		override protected string url
		{
			get
			{
				return("/socialsv/friend/FriendOffer.do");
			}
		}
		
		/// <summary>
		///	Http通信用パラメータ作成コールバック
		/// </summary>
		/// <param name="httpRequest">Http request.</param>
		override protected void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// fid and isResult are each sent only once assigned, so a plain offer can leave
			// isResult out.
			if (__fid__set)
			{
				httpRequest.AddField("fid", __fid.ToString());
			}
			if (__isResult__set)
			{
				// Sent as the decimal text of the int; the range is not checked here.
				httpRequest.AddField("isResult", __isResult.ToString());
			}
		}
		
		#region 受け取りパラメータ
		/// <summary>
		/// レスポンス格納用領域
		/// </summary>
		private SimJsonFriendOffer __jsonResult;
		/// <summary>
		/// レスポンス格納用領域プロパティ
		/// </summary>
		public SimJsonFriendOffer jsonResult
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
			// Stored for the result getters as well as returned.
			__jsonResult = SimJsonFriendOfferSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}
		
		#endregion
		#region 送信パラメータ
		/// <summary>
		/// フレンドID(call友達の場合はユーザID)
		/// </summary>
		private int __fid;
		/// <summary>
		/// フレンドID(call友達の場合はユーザID)にアクセスするのに使用
		/// </summary>
		private bool __fid__set;
		/// <summary>
		/// フレンドID(call友達の場合はユーザID)
		/// </summary>
		public int fid
		{
			get
			{
				return __fid;
			}
			set
			{
				__fid = value;
				__fid__set = true;
			}
		}
		/// <summary>
		/// 友達申請に対する回答 0(拒否)or1(承認)
		/// </summary>
		private int __isResult;
		/// <summary>
		/// 友達申請に対する回答 0(拒否)or1(承認)にアクセスするのに使用
		/// </summary>
		private bool __isResult__set;
		/// <summary>
		/// 友達申請に対する回答 0(拒否)or1(承認)
		/// </summary>
		public int isResult
		{
			get
			{
				return __isResult;
			}
			// Any assignment, including values other than 0 or 1, marks the field to be sent.
			set
			{
				__isResult = value;
				__isResult__set = true;
			}
		}
		#endregion
		
		/// <summary>
		/// -1 when nothing was parsed, otherwise the server's res.
		/// </summary>
		override protected int GetResCode()
		{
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
		/// <summary>
		/// -1 marks a missing reply, not a server status.
		/// </summary>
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
