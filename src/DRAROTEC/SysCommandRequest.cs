/*
 * Caller-side handle to a queued command. Without an entry it acts as already finished: isDone is
 * true, isError false, result and target null, and HaltRequest does nothing.
 */
namespace DRAROTEC
{
	public class SysCommandRequest
	{
		public SysCommandRequest( SysCommandInfo info = null )
		{
			info_ = info;
		}

		public bool isDone
		{
			get
			{
				if( info_ != null )
				{
					return info_.isDone;
				}

				return true;
			}
		}

		public bool isError
		{
			get
			{
				if( info_ != null )
				{
					return info_.isError;
				}

				return false;
			}
		}

		public object result
		{
			get
			{
				if( info_ != null )
				{
					return info_.result;
				}

				return null;
			}
		}

		public void HaltRequest()
		{
			if( info_ != null )
			{
				info_.HaltRequest();
			}
		}

		/// <summary>
		/// target is the executer running the command, typed as object.
		/// </summary>
		public object target
		{
			get
			{
				if( info_ != null )
				{
					return info_.target;
				}

				return null;
			}
		}

		internal SysCommandInfo info
		{
			get
			{
				return info_;
			}
		}

		private SysCommandInfo info_;
	}
}
