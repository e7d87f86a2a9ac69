/*
 * Request step for the DbgRegistAccount path that sends dbg_account only once it has been
 * assigned. Response text goes through SimJsonDebugRegistAccountSerializer in Deserialize, and the
 * dummy path takes the result of SimSeqDummyServerDebugRegistAccount. Either way the result lands
 * in __jsonResult, the one field behind jsonResult, GetResCode, GetErrorMessage and GetResStatus.
 */
namespace Simulation
{
	public class SimSeqHttpRequestDebugRegistAccount : SimSeqHttpRequestBase
	{
		private string __dbg_account;
		private bool __dbg_account__set;
		private SimJsonDebugRegistAccount __jsonResult;
		private DRAROTEC.SysCommandRequest request_;
		public SimSeqHttpRequestDebugRegistAccount()
		{
		}
		public string dbg_account
		{
			get
			{
				return __dbg_account;
			}
			set
			{
				__dbg_account = value;
				// Assigning any value, even null, sets the flag that makes setupField_ send the
				// field.
				__dbg_account__set = true;
			}
		}
		public SimJsonDebugRegistAccount jsonResult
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
				return "/socialsv/dbg/DbgRegistAccount.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__dbg_account__set)
			{
				// A dbg_account assigned null throws NullReferenceException on this ToString call.
				httpRequest.AddField("dbg_account", __dbg_account.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonDebugRegistAccountSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				// The request passes itself to the dummy server, moves to phase 1, and on the next
				// run picks up lastRequest.result.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerDebugRegistAccount(this)));
				phase++;
				break;
			case 1:
				__jsonResult = (lastRequest.result as SimJsonDebugRegistAccount);
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			if (__jsonResult == null)
			{
				// -1 is returned until a result is stored; a parsed response without a res key
				// gives 0 instead.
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
