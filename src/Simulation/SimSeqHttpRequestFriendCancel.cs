namespace Simulation
{

	/// <summary>
	/// [To Client] 友達申請キャンセル
	/// </summary>
	public partial class SimSeqHttpRequestFriendCancel : SimSeqHttpRequestBase
	{
		/// <summary>
		/// アクセスURL
		/// </summary>
		override protected string url
		{
			get
			{
				return("/socialsv/friend/FriendCancel.do");
			}
		}
		
		/// <summary>
		///	Http通信用パラメータ作成コールバック
		/// </summary>
		/// <param name="httpRequest">Http request.</param>
		override protected void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// fid is added only once assigned; without it no id field is sent.
			if (__fid__set)
			{
				httpRequest.AddField("fid", __fid.ToString());
			}
		}
		
		#region 受け取りパラメータ
		/// <summary>
		/// レスポンス格納用領域
		/// </summary>
		private SimJsonFriendCancel __jsonResult;
		/// <summary>
		/// レスポンス格納用領域プロパティ
		/// </summary>
		public SimJsonFriendCancel jsonResult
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
			// The parsed reply is kept for the result getters.
			__jsonResult = SimJsonFriendCancelSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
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
		/// -1 for no reply, otherwise the server's res.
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
		/// -1 marks a missing reply rather than a real status.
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
