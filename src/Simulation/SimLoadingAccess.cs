/*
 * Gives each caller its own handle on the shared loading indicator. lock_ limits every instance to
 * one unmatched Show, and the finalizer releases a lock that is still held and clears the download
 * flag.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimLoadingAccess
	{
		bool lock_;
		bool download_;

		public SimLoadingAccess(bool islock = false)
		{
			if (islock)
			{
				Lock();
			}
		}

		~SimLoadingAccess()
		{
			Unlock();
			download = false;
		}

		public void Lock(bool immediate = false)
		{
			if (lock_ == false)
			{
				SimLoading.Show(immediate);
				lock_ = true;
			}
		}
		public bool download
		{
			set
			{
				if (download_ != value)
				{
					download_ = value;
					SimLoading.download = value;
				}
			}
		}

		public void Unlock()
		{
			if (lock_)
			{
				SimLoading.Hide();
				lock_ = false;
			}
		}
	}

}
