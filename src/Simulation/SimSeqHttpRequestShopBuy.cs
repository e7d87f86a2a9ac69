/*
 * Makes the shop purchase request. The id and count fields are sent only when set. Reading fills
 * jsonResult through SimJsonShopBuySerializer. In dummy-server mode, two phases run
 * SimSeqDummyServerShopBuy and take its result. The result code, message and status getters read
 * from the stored result, and return -1 or an empty string when there is none.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestShopBuy : SimSeqHttpRequestBase
	{
		private int	__id;
		/// <summary>
		/// Each set flag records that its value was assigned, so that a 0 is still sent once it has
		/// been set.
		/// </summary>
		private bool	__id__set;
		private int	__count;
		private bool	__count__set;
		
		private SimJsonShopBuy __jsonResult;
		
		private DRAROTEC.SysCommandRequest	request_;
		
		public SimSeqHttpRequestShopBuy()
		{
		}
		
		public int id
		{
			get { return __id; }
			set { __id = value; __id__set = true; }
		}
		
		public int count
		{
			get { return __count; }
			set { __count = value; __count__set = true; }
		}
		
		public SimJsonShopBuy jsonResult
		{
			get { return __jsonResult; }
		}

		protected override string url
		{
			get
			{
				return "/socialsv/shop/ShopBuy.do";
			}
		}
		
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// The id and count fields are checked separately, so a request can carry either one,
			// both, or neither.
			if (__id__set)
			{
				httpRequest.AddField("id", __id.ToString());
			}
			if (__count__set)
			{
				httpRequest.AddField("count", __count.ToString());
			}
		}

		/// <summary>
		/// Stores the parsed reply as well as returning it, so jsonResult and the getters below can
		/// read it.
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonShopBuySerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy server, waits on it and advances. Phase 1 takes the last
			// request's result and finishes with it.
			switch (phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerShopBuy(this)));
				++phase;
				break;

			case 1:
				// The as cast gives null if the result is not a SimJsonShopBuy. The getters then
				// report -1 and an empty message.
				__jsonResult = lastRequest.result as SimJsonShopBuy;
				Done(__jsonResult);
				break;
			}
		}
		
		/// <summary>
		/// -1 means no reply has been stored yet. Otherwise the reply's res is returned, which is 0
		/// for the dummy server's empty reply.
		/// </summary>
		protected override int GetResCode()
		{
			if (__jsonResult == null)
			{
				return -1;
			}
			
			return __jsonResult.res;
		}
		
		/// <summary>
		/// Returns an empty string when there is no reply, so callers never get null from this
		/// method.
		/// </summary>
		protected override string GetErrorMessage()
		{
			if (__jsonResult == null)
			{
				return string.Empty;
			}
			
			return __jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if (__jsonResult == null)
			{
				return -1;
			}
			
			return __jsonResult.stat;
		}
	}
}
