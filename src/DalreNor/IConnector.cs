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
}
