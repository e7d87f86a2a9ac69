using System;

namespace DalreNor
{
	/// <summary>
	/// Disposable, so the owner must dispose it when finished.
	/// </summary>
	public interface IConnector : IDisposable
	{
		uint UserSPID { get; }

		bool Initialize();

		/// <summary>
		/// Returns an int status; its meaning is defined by the implementation.
		/// </summary>
		int Execute();
	}

	/// <summary>
	/// What IConnector.Execute returns: Error -1, Busy 0 while the login or matching runs, Ok 1
	/// once the distributor to join is known.
	/// </summary>
	public static class Connector
	{
		public enum Status
		{
			Error = -1,
			Busy = 0,
			Ok = 1
		}
	}
}
