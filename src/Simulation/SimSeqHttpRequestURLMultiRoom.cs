using DRAROTEC;


namespace Simulation
{
	public class SimSeqHttpRequestURLMultiRoom : SimSeqHttpRequestBase
	{
		private	string	__mid;
		private	bool	__mid__set = false;

		private	SimJsonURLMultiRoom	__jsonResult;

		SysCommandRequest request_ = null;

		public	string	mid {
			get { return __mid; }
			set {
				__mid = value;
				__mid__set = true;
			}
		}

		public SimJsonURLMultiRoom jsonResult { get { return __jsonResult; } }

		protected override string url { get { return "/socialsv/game/quest/URLMultiRoom.do"; } }

		protected override void setupField_(SysHttpRequest httpRequest)
		{
			// mid is sent only after its setter has run. Setting it to null still marks it as set,
			// and ToString on null then throws.
			if (__mid__set) httpRequest.AddField("mid", __mid.ToString());
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonURLMultiRoomSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase) {
			case 0:
// 疑似サーバー実行
				WaitSequence( setupDummyServer_(new SimSeqDummyServerURLMultiRoom(this) ) );
				phase++;
				break;
			case 1:
				__jsonResult = lastRequest.result as SimJsonURLMultiRoom;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode() { return (__jsonResult != null) ? __jsonResult.res : -1; }
		protected override string GetErrorMessage() { return (__jsonResult != null) ? __jsonResult.msg : string.Empty; }
		protected override int GetResStatus() { return (__jsonResult != null) ? __jsonResult.stat : -1; }
	}
}
