/*
 * Sends the breed request, with optional breedId and sacrifice form fields, to a fixed path and
 * parses the reply into a SimJsonBreedMonster. In dummy-server mode it runs
 * SimSeqDummyServerBreedMonster and takes its result. The stored reply backs the code, message and
 * status accessors.
 */
using Simulation;

namespace Simulation
{
	/// 
	/// 使用モンスターの育成を行います
	/// 
	public class SimSeqHttpRequestBreedMonster : SimSeqHttpRequestBase
	{
		private int __breedId;
		/// <summary>
		/// Each flag records whether its property was assigned, so an unset field is left out of
		/// the request rather than sent as 0 or empty.
		/// </summary>
		private bool __breedId__set;
		private string __sacrifice;
		private bool __sacrifice__set;
		private SimJsonBreedMonster __jsonResult;
		private DRAROTEC.SysCommandRequest  request_;

		public SimSeqHttpRequestBreedMonster(){
		}

		// fld breedId
		// モンスターID
		public int breedId {
			set {
				__breedId = value;
				__breedId__set = true;
			}
			get {
				return __breedId;
			}
		}
		// fld sacrifice
		public string sacrifice {
			set {
				__sacrifice = value;
				__sacrifice__set = true;
			}
			get {
				return __sacrifice;
			}
		}
		// 結果
		public SimJsonBreedMonster jsonResult {
			get {
				return __jsonResult;
			}
		}

		protected override string url {
			get {
				return "/socialsv/game/breed/BreedMonster.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if(__breedId__set){
				httpRequest.AddField("breedId", __breedId.ToString() );
			}
			if(__sacrifice__set){
				httpRequest.AddField("sacrifice", __sacrifice.ToString() );
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = Simulation.SimJsonBreedMonsterSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) );
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy server and advances. Phase 1, on a later call, takes its
			// result, which the as cast turns into null if it is not a SimJsonBreedMonster.
			switch(phase){
				case 0:
					WaitSequence( setupDummyServer_(new SimSeqDummyServerBreedMonster(this)));
					++phase;
					break;
				case 1:
					__jsonResult = lastRequest.result as SimJsonBreedMonster;
					Done(__jsonResult);
					break;
			}
		}

		protected override int GetResCode()
		{
			// Before any reply is stored, code and status read -1 and the message reads empty.
			if(__jsonResult == null){
				return -1;
			}
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if(__jsonResult == null){
				return string.Empty;
			}
			return __jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if(__jsonResult == null){
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}
