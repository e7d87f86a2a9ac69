/*
 * Exception carrying a message and an optional result object; the executer's debug argument checks
 * throw it on a mismatch.
 */
using System;

namespace DRAROTEC
{
	//  うごくふれぇむわーく例外
	internal class SysCommandException : ApplicationException
	{
		public SysCommandException( string message ) : base( message ){}

		public SysCommandException( string message, object result ) : base( message )
		{
			result_ = result;
		}

		public object result{ get{ return result_; } }

		private object result_ = null;
	}

}
