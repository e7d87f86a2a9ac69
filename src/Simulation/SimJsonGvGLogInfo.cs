/*
 * Log response: result code, message, status, log entries and the last log id.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGLogInfo
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public SimJsonGvGLogData[] log = new SimJsonGvGLogData[0];
		public long lastLogId;
	}
	
}
