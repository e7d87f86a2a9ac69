namespace Simulation
{

	/// <summary>
	/// [To Client] 友達申請承認
	/// </summary>
	public partial class SimSeqHttpRequestFriendAccept : SimSeqHttpRequestBase
	{
		/// <summary>
		/// アクセスURL
		/// </summary>
		override protected string url
		{
			get
			{
				return("/socialsv/friend/FriendAccept.do");
			}
		}
		
		/// <summary>
		///	Http通信用パラメータ作成コールバック
		/// </summary>
		/// <param name="httpRequest">Http request.</param>
		override protected void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// fid is sent only after the property has been assigned, so an unset id is left out
			// rather than sent as 0.
			if (__fid__set)
			{
				httpRequest.AddField("fid", __fid.ToString());
			}
		}
		
		#region 受け取りパラメータ
		/// <summary>
		/// レスポンス格納用領域
		/// </summary>
		private SimJsonFriendAccept __jsonResult;
		/// <summary>
		/// レスポンス格納用領域プロパティ
		/// </summary>
		public SimJsonFriendAccept jsonResult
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
			// Keeps the parsed reply in the field that the result getters read, as well as
			// returning it.
			__jsonResult = SimJsonFriendAcceptSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}
		
		#endregion
		#region 送信パラメータ
		/// <summary>
		/// フレンドID
		/// </summary>
		private int __fid;
		/// <summary>
		/// フレンドIDにアクセスするのに使用
		/// </summary>
		private bool __fid__set;
		/// <summary>
		/// フレンドID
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
		#endregion
		
		/// <summary>
		/// -1 means no reply was parsed; otherwise the server's res is returned unchanged.
		/// </summary>
		override protected int GetResCode()
		{
			if(__jsonResult==null)
			{
				return -1;
			}
			return __jsonResult.res;
		}
		/// <summary>
		/// An empty string stands for no message when nothing was parsed.
		/// </summary>
		override protected string GetErrorMessage()
		{
			if(__jsonResult==null)
			{
				return string.Empty;
			}
			return __jsonResult.msg;
		}
		/// <summary>
		/// Returns -1 when no reply exists, so it cannot be mistaken for a server status of 0.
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
