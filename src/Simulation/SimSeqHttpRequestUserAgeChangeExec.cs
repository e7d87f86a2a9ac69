using DRAROTEC;


namespace Simulation
{
	public class SimSeqHttpRequestUserAgeChangeExec : SimSeqHttpRequestBase
	{
		private	int	__year;
		private	bool	__year__set = false;
		private	int	__month;
		private	bool	__month__set = false;

		private	SimJsonUserAgeChangeExec	__jsonResult;

		SysCommandRequest request_ = null;

		public	int	year {
			get { return __year; }
			set {
				__year = value;
				__year__set = true;
			}
		}
		public	int	month {
			get { return __month; }
			set {
				__month = value;
				__month__set = true;
			}
		}

		public SimJsonUserAgeChangeExec jsonResult { get { return __jsonResult; } }

		protected override string url { get { return "/socialsv/iap/UserAgeChangeExec.do"; } }

		protected override void setupField_(SysHttpRequest httpRequest)
		{
			// Each field is sent only if its setter ran, as the int's decimal text; setting only
			// month = 4 sends just month "4".
			if (__year__set) httpRequest.AddField("year", __year.ToString());
			if (__month__set) httpRequest.AddField("month", __month.ToString());
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonUserAgeChangeExecSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase) {
			case 0:
// 疑似サーバー実行
				WaitSequence( setupDummyServer_(new SimSeqDummyServerUserAgeChangeExec(this) ) );
				phase++;
				break;
			case 1:
				__jsonResult = lastRequest.result as SimJsonUserAgeChangeExec;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode() { return (__jsonResult != null) ? __jsonResult.res : -1; }
		protected override string GetErrorMessage() { return (__jsonResult != null) ? __jsonResult.msg : string.Empty; }
		protected override int GetResStatus() { return (__jsonResult != null) ? __jsonResult.stat : -1; }
	}
}
