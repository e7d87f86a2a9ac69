/*
 * Fetches the advent quest list. The url names the endpoint and Deserialize parses the response
 * into jsonResult. The dummy-server path runs a canned sequence and takes its result, and the
 * three status getters fall back to -1 or an empty string while no result exists.
 */
namespace Simulation
{
	/// <summary>
	/// Advent quest list request. It posts no fields.
	/// </summary>
	public class SimSeqHttpRequestAdventQuestList : SimSeqHttpRequestBase
	{
		private SimJsonAdventQuestList __jsonResult;

		public SimSeqHttpRequestAdventQuestList()
		{
		}

		public SimJsonAdventQuestList jsonResult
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
				return "/socialsv/game/quest/AdventQuestList.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
		}

		protected override object Deserialize(string __jsonText)
		{
			// The parsed object is kept for jsonResult and also returned.
			__jsonResult = SimJsonAdventQuestListSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerAdventQuestList(this)));
				++phase;
				break;
			case 1:
				// The as cast yields null if the dummy result has another type. The status getters
				// then report -1.
				__jsonResult = lastRequest.result as SimJsonAdventQuestList;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			// -1 stands for "no response parsed yet" in both the code and status getters.
			if (__jsonResult == null) { return -1; }
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if (__jsonResult == null) { return string.Empty; }
			return __jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if (__jsonResult == null) { return -1; }
			return __jsonResult.stat;
		}
	}
}
