/*
 * Each property setter stores a value and raises a matching flag. setupField_ posts a form field
 * only for the properties whose flags are set. The server response is parsed into jsonResult. The
 * dummy-server path runs a canned sequence and takes its result. The status getters fall back to
 * -1 or an empty message while no result exists.
 */
namespace Simulation
{
	/// <summary>
	/// Login request the title sequence runs; a field is sent only once it has been assigned.
	/// SimSeqHttpRequestManager sends it encrypted.
	/// </summary>
	public class SimSeqHttpRequestLogin : SimSeqHttpRequestBase
	{
		private string __account;
		/// <summary>
		/// Each __x__set flag starts false and becomes true on the first assignment. An assigned
		/// default such as 0 or an empty string is still sent.
		/// </summary>
		private bool __account__set;
		private string __uuid;
		private bool __uuid__set;
		private int __platform;
		private bool __platform__set;
		private string __device;
		private bool __device__set;
		private int __check_code;
		private bool __check_code__set;
		private SimJsonLogin __jsonResult;
		private DRAROTEC.SysCommandRequest request_;
		public SimSeqHttpRequestLogin()
		{
		}
		public string account
		{
			get
			{
				return __account;
			}
			set
			{
				__account = value;
				__account__set = true;
			}
		}
		public string uuid
		{
			get
			{
				return __uuid;
			}
			set
			{
				__uuid = value;
				__uuid__set = true;
			}
		}
		public int platform
		{
			get
			{
				return __platform;
			}
			set
			{
				__platform = value;
				__platform__set = true;
			}
		}
		public string device
		{
			get
			{
				return __device;
			}
			set
			{
				__device = value;
				__device__set = true;
			}
		}
		public int check_code
		{
			get
			{
				return __check_code;
			}
			set
			{
				__check_code = value;
				__check_code__set = true;
			}
		}
		public SimJsonLogin jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}
		protected override string url
		{
			get
			{
				return "/socialsv/game/account/Login.do";
			}
		}

		/// <summary>
		/// Fields are added in a fixed order: account, uuid, platform, device, check_code. String
		/// properties must be non-null once assigned, since ToString is called on them.
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__account__set)
			{
				httpRequest.AddField("account", __account.ToString());
			}
			if (__uuid__set)
			{
				httpRequest.AddField("uuid", __uuid.ToString());
			}
			if (__platform__set)
			{
				// The int fields are sent as decimal text, so platform 2 becomes "2".
				httpRequest.AddField("platform", __platform.ToString());
			}
			if (__device__set)
			{
				httpRequest.AddField("device", __device.ToString());
			}
			if (__check_code__set)
			{
				httpRequest.AddField("check_code", __check_code.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			// The parsed object is kept for jsonResult and also returned.
			__jsonResult = SimJsonLoginSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				// The dummy sequence receives this request, so it can read the assigned fields.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerLogin(this)));
				phase++;
				break;
			case 1:
				// The as cast yields null for an unexpected result type. The getters then report
				// -1 and an empty message.
				__jsonResult = (lastRequest.result as SimJsonLogin);
				Done(__jsonResult);
				break;
			}
		}

		/// <summary>
		/// -1 means no response has been parsed.
		/// </summary>
		protected override int GetResCode()
		{
			if (__jsonResult == null)
			{
				return -1;
			}
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if (__jsonResult == null)
			{
				return string.Empty;
			}
			return __jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if (__jsonResult == null)
			{
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}
