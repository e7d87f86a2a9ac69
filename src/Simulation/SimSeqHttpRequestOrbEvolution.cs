/*
 * Sequence for the OrbEvolution call. uniqueId, target and type each pair with a flag that their
 * setter raises, and setupField_ sends only flagged fields, as text. Deserialize fills jsonResult,
 * which the res, msg and stat getters read. cmdDummyServer instead runs a
 * SimSeqDummyServerOrbEvolution in phase 0 and takes its result in phase 1.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqHttpRequestOrbEvolution : SimSeqHttpRequestBase
	{
		private long __uniqueId = 0;
		private bool __uniqueId__set = false;

		private string __target = string.Empty;
		private bool __target__set = false;

		private int __type = 0;
		private bool __type__set = false;

		private SimJsonOrbEvolution __jsonResult = null;
		SysCommandRequest request_;

		public SimSeqHttpRequestOrbEvolution()
		{
		}

		public long uniqueId
		{
			get { return __uniqueId; }
			set { __uniqueId = value; __uniqueId__set = true; }
		}

		public string target
		{
			get { return __target; }
			set { __target = value; __target__set = true; }
		}

		public int type
		{
			get { return __type; }
			set { __type = value; __type__set = true; }
		}

		public SimJsonOrbEvolution jsonResult
		{
			get { return __jsonResult; }
		}

		override protected string url
		{
			get { return "/socialsv/game/equip/OrbEvolution.do"; }
		}

		override protected void setupField_(SysHttpRequest httpRequest)
		{
			// A field assigned 0 is still sent, since the flag tracks assignment rather than
			// value: setting type = 0 adds a type field with text 0, while never setting type adds
			// nothing.
			if (__uniqueId__set)
				httpRequest.AddField("uniqueId", __uniqueId.ToString());
			if (__target__set)
				httpRequest.AddField("target", __target.ToString());
			if (__type__set)
				httpRequest.AddField("type", __type.ToString());
		}

		override protected object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonOrbEvolutionSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		override protected void cmdDummyServer()
		{
			switch (phase)
			{
				// Phase is advanced after queuing the dummy server, so a later call lands in case
				// 1 and reads lastRequest.result.
				case 0:
					WaitSequence(setupDummyServer_(new SimSeqDummyServerOrbEvolution(this)));
					++phase;
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonOrbEvolution;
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
