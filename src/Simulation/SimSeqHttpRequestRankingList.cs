/*
 * Requests a ranking list from the server's ranking endpoint and parses the reply into a
 * SimJsonRankingList, which the code, status and message accessors then read. In dummy-server mode
 * it runs a SimSeqDummyServerRankingList sequence instead and takes that request's result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	public class SimSeqHttpRequestRankingList : SimSeqHttpRequestBase {
		private int		__rankingEventId;
		/// <summary>
		/// The flag records that the setter ran, so an explicit zero is still sent while an
		/// unassigned field is left out of the form.
		/// </summary>
		private bool	__rankingEventId__set;
		private int		__page;
		private bool	__page__set;
		private SimJsonRankingList __jsonResult;
		SysCommandRequest request_;

		public SimSeqHttpRequestRankingList() { }

		public int rankingEventId {
			get	{ return __rankingEventId;	}
			set { __rankingEventId = value; __rankingEventId__set = true; }
		}
		public int page {
			get	{ return __page;	}
			set { __page = value; __page__set = true; }
		}
		public SimJsonRankingList jsonResult {
			get { return __jsonResult; }
		}
		protected override string url {
			get { 
				return "/socialsv/game/ranking/RankingList.do";
			}
		}
		protected override void setupField_(SysHttpRequest httpRequest) {
			if (__rankingEventId__set) {
				httpRequest.AddField("rankingEventId", __rankingEventId.ToString());
			}
			if (__page__set) {
				httpRequest.AddField("page", __page.ToString());
			}
		}
		protected override object Deserialize(string __jsonText) {
			__jsonResult = SimJsonRankingListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		protected override void cmdDummyServer() {
	    switch(phase) {
	    // Phase 0 starts the dummy sequence and advances; phase 1 takes lastRequest's result and
	    // finishes with it.
	    case 0 :
				WaitSequence(setupDummyServer_(new SimSeqDummyServerRankingList( this )));
				phase++;
		    break;
	    case 1 : 
				// The "as" cast yields null if the result is another type, which the accessors
				// below report as -1.
				__jsonResult = lastRequest.result as SimJsonRankingList;
				Done(__jsonResult);
				break;
			}
		}
		protected override int GetResCode() {
			// Without a parsed result, code and status give -1 and the message is empty.
			return (__jsonResult == null ) ? -1 : __jsonResult.res;
		}
		protected override string GetErrorMessage() {
			return ( __jsonResult == null ) ? string.Empty : __jsonResult.msg;
		}
		protected override int GetResStatus() {
			return (__jsonResult == null ) ? -1 : __jsonResult.stat;
		}
	}
}
