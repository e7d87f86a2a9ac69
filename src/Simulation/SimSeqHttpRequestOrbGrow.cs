/*
 * Sequence for the OrbGrow call. uniqueId and type are sent only after their setters have run,
 * Deserialize parses the reply into jsonResult, and GetResCode, GetErrorMessage and GetResStatus
 * read from it. cmdDummyServer starts a SimSeqDummyServerOrbGrow in phase 0 and adopts its result
 * in phase 1.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqHttpRequestOrbGrow : SimSeqHttpRequestBase
	{
		private long __uniqueId = 0;
		private bool __uniqueId__set = false;

		private int __type = 0;
		private bool __type__set = false;

		private SimJsonOrbGrow __jsonResult = null;
		SysCommandRequest request_;

		public SimSeqHttpRequestOrbGrow()
		{
		}

		public long uniqueId
		{
			get { return __uniqueId; }
			set { __uniqueId = value; __uniqueId__set = true; }
		}

		public int type
		{
			get { return __type; }
			set { __type = value; __type__set = true; }
		}

		public SimJsonOrbGrow jsonResult
		{
			get { return __jsonResult; }
		}

		override protected string url
		{
			get { return "/socialsv/game/equip/OrbGrow.do"; }
		}

		override protected void setupField_(SysHttpRequest httpRequest)
		{
			// Assigning uniqueId = 0 still sends it, because the flag records assignment, not a
			// nonzero value.
			if (__uniqueId__set)
				httpRequest.AddField("uniqueId", __uniqueId.ToString());
			if (__type__set)
				httpRequest.AddField("type", __type.ToString());
		}

		override protected object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonOrbGrowSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		override protected void cmdDummyServer()
		{
			switch (phase)
			{
				case 0:
					WaitSequence(setupDummyServer_(new SimSeqDummyServerOrbGrow(this)));
					++phase;
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonOrbGrow;
					Done(__jsonResult);
					break;
			}
		}

		override protected int GetResCode()
		{
			// -1 is returned until jsonResult is set; GetResStatus does likewise, and
			// GetErrorMessage returns an empty string.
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
