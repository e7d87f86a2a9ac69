namespace Simulation
{

	/// <summary>
	/// [To Client] 友達申請拒否
	/// </summary>
	public partial class SimSeqHttpRequestFriendDeny : SimSeqHttpRequestBase
	{
		/// <summary>
		/// アクセスURL
		/// </summary>
		override protected string url
		{
			get
			{
				return("/socialsv/friend/FriendDeny.do");
			}
		}
		
		/// <summary>
		///	Http通信用パラメータ作成コールバック
		/// </summary>
		/// <param name="httpRequest">Http request.</param>
		override protected void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// Each field is sent only if its property was assigned, so either one, both or neither
			// may go out.
			if (__fid__set)
			{
				httpRequest.AddField("fid", __fid.ToString());
			}
			if (__friendList__set)
			{
				// The string goes out exactly as given; no format is applied here. Assigning null
				// still marks it as set, and then ToString throws.
				httpRequest.AddField("friendList", __friendList.ToString());
			}
		}
		
		#region 受け取りパラメータ
		/// <summary>
		/// レスポンス格納用領域
		/// </summary>
		private SimJsonFriendDeny __jsonResult;
		/// <summary>
		/// レスポンス格納用領域プロパティ
		/// </summary>
		public SimJsonFriendDeny jsonResult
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
			__jsonResult = SimJsonFriendDenySerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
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
		/// <summary>
		/// friendList
		/// </summary>
		private string __friendList;
		/// <summary>
		/// friendListにアクセスするのに使用
		/// </summary>
		private bool __friendList__set;
		/// <summary>
		/// friendList
		/// </summary>
		public string friendList
		{
			get
			{
				return __friendList;
			}
			// Any assignment, even null, marks friendList to be sent.
			set
			{
				__friendList = value;
				__friendList__set = true;
			}
		}
		#endregion
		
		/// <summary>
		/// -1 when nothing was parsed.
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
		/// -1 stands for a missing reply, not a server status.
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
