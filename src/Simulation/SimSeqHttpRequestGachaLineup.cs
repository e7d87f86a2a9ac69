/*
 * Requests the gacha lineup at the path given by url. The response text becomes a
 * SimJsonGachaLineup through SimJsonGachaLineupSerializer and is kept in __jsonResult for
 * jsonResult and the result getters. In dummy mode, cmdDummyServer runs in two phases: first it
 * waits on a SimSeqDummyServerGachaLineup, then it takes lastRequest.result with as. That gives
 * null for a result of another type, and the getters then return -1 or String.Empty.
 */
using UnityEngine;
using System;
using DRAROTEC;
using Simulation;

namespace Simulation {
	public class SimSeqHttpRequestGachaLineup : SimSeqHttpRequestBase {
		SimJsonGachaLineup							__jsonResult;
		SysCommandRequest							request_;
		
		public SimSeqHttpRequestGachaLineup() {
		}
		
		public SimJsonGachaLineup				jsonResult { get { return( __jsonResult ); } }
		
		override protected string url { get { return( "/socialsv/game/gacha/GachaLineup.do" ); } }
		override protected void setupField_(SysHttpRequest httpRequest) {
		}
		
		override protected object Deserialize(string __jsonText) {
			__jsonResult = SimJsonGachaLineupSerializer.DeserializeJsonReader(new SysJsonReader( __jsonText ));
			return ( __jsonResult );
		}
		
		override protected void cmdDummyServer() {
			switch( phase ) {
			case 0:
				WaitSequence(
					setupDummyServer_( 
						new SimSeqDummyServerGachaLineup( this )
					)
				);
				++phase;
				break;
			case 1:
				__jsonResult = lastRequest.result as SimJsonGachaLineup;
				Done( __jsonResult );
				break;
			}
		}
		
		override protected int GetResCode() { if (__jsonResult == null) { return (-1); } return ( __jsonResult.res ); }
		override protected string GetErrorMessage() { if (__jsonResult == null) { return (String.Empty); } return ( __jsonResult.msg ); }
		override protected int GetResStatus() { if (__jsonResult == null) { return (-1); } return ( __jsonResult.stat ); }
		
	}
}
