/*
 * Describes the gacha reset HTTP call, which has one optional gachaId field. Replies are parsed
 * into SimJsonGachaReset. In dummy-server mode, the result is taken from
 * SimSeqDummyServerGachaReset.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestGachaReset : SimSeqHttpRequestBase
	{
		private int __gachaId;
		private bool __gachaId__set;
		public int gachaId
		{
			get
			{
				return __gachaId;
			}
			set
			{
				__gachaId = value;
				__gachaId__set = true;
			}
		}

		private SimJsonGachaReset __jsonResult;

		public SimJsonGachaReset jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}

		private DRAROTEC.SysCommandRequest request_;

		public SimSeqHttpRequestGachaReset()
		{
		}


		protected override string url
		{
			get
			{
				return "/socialsv/game/gacha/GachaReset.do";
			}
		}

		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
				// gachaId is sent, as its int ToString text, only after the setter has run. An
				// unassigned request sends no fields.
				if(__gachaId__set)
				{
					httpRequest.AddField("gachaId", __gachaId.ToString());
				}
		}

		protected override object Deserialize( string __jsonText )
		{
			// The parsed reply is cached before it is returned, so the jsonResult property and the
			// Get methods read the same object.
			__jsonResult = SimJsonGachaResetSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
					WaitSequence(setupDummyServer_( new SimSeqDummyServerGachaReset(this) ));
					phase++;
				break;
			case 1:
					// A result of another type becomes null here, which the Get methods turn into
					// -1, -1 and an empty message.
					__jsonResult = lastRequest.result as SimJsonGachaReset;
					Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			if(__jsonResult == null){return -1;}
			return __jsonResult.res;
		}
		protected override string GetErrorMessage()
		{
			if(__jsonResult == null){return string.Empty;}
			return __jsonResult.msg;
		}
		protected override int GetResStatus()
		{
			if(__jsonResult == null){return -1;}
			return __jsonResult.stat;
		}
	}
}
