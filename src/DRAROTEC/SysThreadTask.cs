/*
 * Base unit of work for the thread pool; subclasses override Execute, and the pool sets isDone
 * after it returns or throws.
 */
namespace DRAROTEC
{
	public class SysThreadTask
	{
		private bool isDone_ = false;

		public bool isDone
		{
			get { return isDone_;}
			// Any assignment, even false, sets the flag to true, so a done task stays done.
			set{ isDone_ = true;}
		}

		public virtual void Execute(){
		}
	}
}
