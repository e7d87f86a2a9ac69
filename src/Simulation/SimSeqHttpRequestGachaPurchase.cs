/*
 * Describes the gacha purchase HTTP call: which path it targets, which form fields it sends, and
 * how the response text becomes a SimJsonGachaPurchase. In dummy-server mode, the result comes
 * from SimSeqDummyServerGachaPurchase instead. The three Get overrides expose res, stat and msg of
 * the cached result.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestGachaPurchase : SimSeqHttpRequestBase
	{
		private int __gachaId;
		/// <summary>
		/// The set flags record explicit assignment, so setupField_ sends only the fields a caller
		/// assigned. Assigning 0 still sends gachaId=0, while never assigning it omits the field.
		/// </summary>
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
		private int __multi;
		private bool __multi__set;
		public int multi
		{
			get
			{
				return __multi;
			}
			set
			{
				__multi = value;
				__multi__set = true;
			}
		}
		private int __type;
		private bool __type__set;
		public int type
		{
			get
			{
				return __type;
			}
			set
			{
				__type = value;
				__type__set = true;
			}
		}

		private SimJsonGachaPurchase __jsonResult;

		public SimJsonGachaPurchase jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}

		private DRAROTEC.SysCommandRequest request_;

		public SimSeqHttpRequestGachaPurchase()
		{
		}


		protected override string url
		{
			get
			{
				return "/socialsv/game/gacha/GachaPurchase.do";
			}
		}

		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
				if(__gachaId__set)
				{
					httpRequest.AddField("gachaId", __gachaId.ToString());
				}
				if(__multi__set)
				{
					httpRequest.AddField("multi", __multi.ToString());
				}
				if(__type__set)
				{
					httpRequest.AddField("type", __type.ToString());
				}
		}

		protected override object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonGachaPurchaseSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy server sequence and waits on it, and phase 1 takes its
			// result. The as cast yields null if the result is another type, and the Get methods
			// then report -1 and an empty message.
			switch(phase)
			{
			case 0:
					WaitSequence(setupDummyServer_( new SimSeqDummyServerGachaPurchase(this) ));
					phase++;
				break;
			case 1:
					__jsonResult = lastRequest.result as SimJsonGachaPurchase;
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
