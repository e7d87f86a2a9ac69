/*
 * Answers a log-info request locally by passing Done a default response: res, stat and lastLogId
 * 0, with an empty message and log.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerGvGLogInfo : SimSeqHttpDummyServerBase
	{
		public SimSeqDummyServerGvGLogInfo( SimSeqHttpRequestGvGLogInfo request )
		{
			request_ = request;
		}
	
		override protected void cmdEntry()
		{
			SimJsonGvGLogInfo result = new SimJsonGvGLogInfo();
			Done( result );
		}
		
		private SimSeqHttpRequestGvGLogInfo request_;
	}
}
