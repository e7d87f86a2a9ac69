/*
 * Posts breedId and name. Each is sent only after its property has been assigned, so either can be
 * left out. The reply is parsed into jsonResult. The dummy-server path runs a canned sequence that
 * receives this request, then takes its result. The status getters fall back to -1 or an empty
 * message while no result exists.
 */
namespace Simulation
{
	/// <summary>
	/// Sets the nickname of a bred monster.
	/// </summary>
	public class SimSeqHttpRequestMonsterNameSet : SimSeqHttpRequestBase
	{
		private int __breedId;
		private bool __breedId__set;
		private string __name;
		private bool __name__set;
		private SimJsonMonsterNameSet __jsonResult;

		public SimSeqHttpRequestMonsterNameSet()
		{
		}

		public int breedId
		{
			get
			{
				return __breedId;
			}
			set
			{
				__breedId = value;
				// Assigning marks the field for sending, even when the value is 0.
				__breedId__set = true;
			}
		}

		public string name
		{
			get
			{
				return __name;
			}
			set
			{
				__name = value;
				__name__set = true;
			}
		}

		public SimJsonMonsterNameSet jsonResult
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
				return "/socialsv/game/breed/MonsterNameSet.do";
			}
		}

		/// <summary>
		/// breedId is added before name. name must be non-null once assigned, because ToString is
		/// called on it, and no length or content check happens here.
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__breedId__set)
			{
				httpRequest.AddField("breedId", __breedId.ToString());
			}
			if (__name__set)
			{
				httpRequest.AddField("name", __name.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			// The parsed object is kept for jsonResult and also returned.
			__jsonResult = SimJsonMonsterNameSetSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				// The dummy sequence receives this request, so it can read breedId and name.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerMonsterNameSet(this)));
				++phase;
				break;
			case 1:
				// The as cast gives null for an unexpected type, and the getters then report -1.
				__jsonResult = lastRequest.result as SimJsonMonsterNameSet;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			// -1 means no parsed response.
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
