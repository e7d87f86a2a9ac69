/*
 * Sequence for the OrbIsNewOff call, which sends no fields because setupField_ is empty.
 * Deserialize parses the reply into jsonResult, and the getters report res, msg and stat from it,
 * or -1 and an empty message while it is null. cmdDummyServer runs a SimSeqDummyServerOrbIsNewOff
 * in phase 0 and finishes with its result in phase 1.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqHttpRequestOrbIsNewOff : SimSeqHttpRequestBase
	{
		private SimJsonOrbIsNewOff __jsonResult = null;
		SysCommandRequest request_;

		public SimSeqHttpRequestOrbIsNewOff()
		{
		}

		public SimJsonOrbIsNewOff jsonResult
		{
			get { return __jsonResult; }
		}

		override protected string url
		{
			get { return "/socialsv/game/equip/OrbIsNewOff.do"; }
		}

		override protected void setupField_(SysHttpRequest httpRequest)
		{
		}

		override protected object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonOrbIsNewOffSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		override protected void cmdDummyServer()
		{
			switch (phase)
			{
				case 0:
					WaitSequence(setupDummyServer_(new SimSeqDummyServerOrbIsNewOff(this)));
					++phase;
					break;

				case 1:
					// The as cast gives null for any other result type, and Done then receives
					// that null.
					__jsonResult = lastRequest.result as SimJsonOrbIsNewOff;
					Done(__jsonResult);
					break;
			}
		}

		override protected int GetResCode()
		{
			if (__jsonResult == null)
				return -1;
			return __jsonResult.res;
		}

		override protected string GetErrorMessage()
		{
			if (__jsonResult == null)
				return string.Empty;
			return __jsonResult.msg;
		}

		override protected int GetResStatus()
		{
			if (__jsonResult == null)
				return -1;
			return __jsonResult.stat;
		}
	}
}
