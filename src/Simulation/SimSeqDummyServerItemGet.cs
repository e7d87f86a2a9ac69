/*
 * Answers the item-get request locally: on entry it finishes at once with a default SimJsonItemGet
 * whose fields are all zero or empty.
 */
using DRAROTEC;
namespace Simulation
{
	// Url: /game/ItemGet.do
	public class SimSeqDummyServerItemGet
		: SimSeqHttpDummyServerBase
	{
		// constractor
		public SimSeqDummyServerItemGet( SimSeqHttpRequestItemGet request )
		{
			request_ = request;
		}
		
		// universal scheduled
		protected override void cmdEntry()
		{
			// No fields are filled, so res and stat are 0 and items is empty.
			var _jsonResult = new SimJsonItemGet();
			Done( _jsonResult );
		}
		private SimSeqHttpRequestItemGet request_;
	}
}
