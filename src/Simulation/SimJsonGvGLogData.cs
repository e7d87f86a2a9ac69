/*
 * One GvG log line: long id, category number, text and a long time.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGvGLogData
	{
		public long id;
		public int category;
		public string text = string.Empty;
		public long time;
	}
	
}
