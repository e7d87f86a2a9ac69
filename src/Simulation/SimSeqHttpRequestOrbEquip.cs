/*
 * Sequence for the OrbEquip call. The equip property feeds setupField_, Deserialize parses the
 * reply into jsonResult, and the getters report res, msg and stat from it. cmdDummyServer instead
 * runs a SimSeqDummyServerOrbEquip in phase 0 and adopts its result in phase 1.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqHttpRequestOrbEquip : SimSeqHttpRequestBase
	{
		private string __equip = string.Empty;
		/// <summary>
		/// Set by the equip setter, so equip is sent only once assigned, even as an empty string.
		/// </summary>
		private bool __equip__set = false;

		private SimJsonOrbEquip __jsonResult = null;
		SysCommandRequest request_;

		public SimSeqHttpRequestOrbEquip()
		{
		}

		public string equip
		{
			get { return __equip; }
			set { __equip = value; __equip__set = true; }
		}

		public SimJsonOrbEquip jsonResult
		{
			get { return __jsonResult; }
		}

		override protected string url
		{
			get { return "/socialsv/game/equip/OrbEquip.do"; }
		}

		override protected void setupField_(SysHttpRequest httpRequest)
		{
			if (__equip__set)
				httpRequest.AddField("equip", __equip.ToString());
		}

		override protected object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonOrbEquipSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		override protected void cmdDummyServer()
		{
			switch (phase)
			{
				case 0:
					WaitSequence(setupDummyServer_(new SimSeqDummyServerOrbEquip(this)));
					++phase;
					break;

				case 1:
					// The as cast yields null if the result is some other type, and the getters
					// below then report -1 or an empty message.
					__jsonResult = lastRequest.result as SimJsonOrbEquip;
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
