/*
 * Sequence for the OrbRecipeIsNewOff call, with no request fields. Deserialize stores the parsed
 * reply in jsonResult for the getters, which fall back to -1 and an empty message while it is
 * null. cmdDummyServer queues a SimSeqDummyServerOrbRecipeIsNewOff in phase 0 and, on a later
 * call, finishes with its result.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqHttpRequestOrbRecipeIsNewOff : SimSeqHttpRequestBase
	{
		private SimJsonOrbRecipeIsNewOff __jsonResult = null;
		SysCommandRequest request_;

		public SimSeqHttpRequestOrbRecipeIsNewOff()
		{
		}

		public SimJsonOrbRecipeIsNewOff jsonResult
		{
			get { return __jsonResult; }
		}

		override protected string url
		{
			get { return "/socialsv/game/equip/OrbRecipeIsNewOff.do"; }
		}

		override protected void setupField_(SysHttpRequest httpRequest)
		{
		}

		override protected object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonOrbRecipeIsNewOffSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		override protected void cmdDummyServer()
		{
			// Phases past 1 match no case, so the method does nothing after finishing.
			switch (phase)
			{
				case 0:
					WaitSequence(setupDummyServer_(new SimSeqDummyServerOrbRecipeIsNewOff(this)));
					++phase;
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonOrbRecipeIsNewOff;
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
