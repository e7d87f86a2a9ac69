/*
 * Answers the item-use request locally: on entry it finishes at once with a default SimJsonItemUse
 * whose result fields are zero or empty.
 */
using DRAROTEC;
namespace Simulation
{
	// Url: /game/quest/ItemUse.do
	public class SimSeqDummyServerItemUse
		: SimSeqHttpDummyServerBase
	{
		// constractor
		public SimSeqDummyServerItemUse( SimSeqHttpRequestItemUse request )
		{
			// Kept but not read in cmdEntry.
			request_ = request;
		}
		
		// universal scheduled
		protected override void cmdEntry()
		{
			var _jsonResult = new SimJsonItemUse();
			Done( _jsonResult );
		}
		private SimSeqHttpRequestItemUse request_;
	}
}
