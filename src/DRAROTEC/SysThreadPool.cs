/*
 * Runs queued tasks on one background thread created in Start. AddTask enqueues under a lock and
 * wakes waiters; the worker blocks while the queue is empty, takes one task under the lock, then
 * runs it outside the lock so callers can keep enqueuing, logging any exception and marking the
 * task done either way. Tasks run one at a time in queue order. Quitting interrupts the worker,
 * which ends quietly when its wait is interrupted, and destroying the singleton aborts it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DRAROTEC
{
	public class SysThreadPool : SysSingletonBase<SysThreadPool>
	{
		private Thread thread_;
		private Queue<SysThreadTask> tasks_ = new Queue<SysThreadTask>(); 
		
		private object lockObject_ = new System.Object();
		
		public static void AddTask( SysThreadTask task)
		{
			instance.addTask_ ( task );
		}
		
		public void addTask_( SysThreadTask task )
		{
			// Exit sits in finally so the lock is released even if Enqueue throws.
			Monitor.Enter( lockObject_ );
			try
            {
		        tasks_.Enqueue( task );
                Monitor.PulseAll( lockObject_ );
            }
            catch
            {
            }
		    finally
		    {Monitor.Exit(lockObject_ );
		    }
		}
		
		/// <summary>
		/// Reads the default priority and ignores sets until the singleton exists and Start has
		/// created the thread.
		/// </summary>
		public static ThreadPriority priority { get {return instance != null && instance.thread_ != null ? instance.thread_.Priority : default(ThreadPriority);} 
			set{
				if ( instance != null && instance.thread_ != null ) 
				{
					instance.thread_.Priority = value;
				}
			} 
		}
		
		void Start()
		{
			thread_ = new Thread( threadWork_ );
			thread_.Priority =ThreadPriority.AboveNormal ;
			thread_.Start();
		}
		
		protected override void OnSingletonDestroy()
		{			
			if( thread_ != null )
			{
				thread_.Abort();
				thread_ = null;
			}
		}
		
		void OnApplicationQuit()
		{
			if ( thread_ != null) 
			{
				// Interrupt takes effect only at a blocking call such as Monitor.Wait, so a task
				// already running finishes and the worker stops when it next waits.
				thread_.Interrupt();
				thread_ = null;
			}
		}
		void threadWork_()
		{
			try
			{
				while (true)
				{
					SysThreadTask task = null;

					Monitor.Enter(lockObject_);
					try
					{
						// Looping rather than waiting once rechecks the count after every wake-up.
						while( tasks_.Count == 0 )
						{
							Monitor.Wait(lockObject_);
						}
						task =tasks_.Dequeue();
						Monitor.PulseAll( lockObject_ );
					}
					catch( ThreadInterruptedException ){ throw; }
					catch( System.Exception ){ throw; }
					finally
					{
						Monitor.Exit( lockObject_ );
					}					

					if( task != null )
					{
						try
						{
							task.Execute();
						}
						catch (System.Exception e)
						{						
							SysDebug.LogError(e.ToString());
						} 
						finally
						{
							// isDone is set even when Execute threw, so polling it tells
							// completion but not success.
							task.isDone = true;
						}
					}
				}
			}
			catch( ThreadInterruptedException )
			{}
			catch( System.Exception e)
			{
				// Any other exception is logged and rethrown, ending the worker thread.
				SysDebug.LogError(e.ToString());
				throw;
			}
		}
	}
}
