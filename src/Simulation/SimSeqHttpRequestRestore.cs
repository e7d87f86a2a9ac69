/*
 * Sends a restore request with optional account and password fields and parses the reply as
 * SimJsonRestore. Each field is sent only if its property was assigned. In dummy-server mode,
 * cmdDummyServer takes the reply from SimSeqDummyServerRestore instead. Whichever path runs, the
 * reply lands in __jsonResult, which jsonResult and the Get methods read.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestRestore : SimSeqHttpRequestBase
	{
		private string 																__account;
		/// <summary>
		/// Each __set flag records that the matching setter ran. It stays true for the life of the
		/// instance.
		/// </summary>
		private bool 																__account__set;
		private string 																__password;
		private bool 																__password__set;
		private SimJsonRestore 														__jsonResult;
		private DRAROTEC.SysCommandRequest												request_;

		public SimSeqHttpRequestRestore()
		{
		}

		public string account
		{
			get
			{
				return __account;
			}
			set
			{
				__account = value;
				__account__set = true;
			}
		}
		
		public string password
		{
			get
			{
				return __password;
			}
			set
			{
				__password = value;
				__password__set = true;
			}
		}
		
		public SimJsonRestore jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}
		
		protected override string url
		{
			get
			{
				return("/socialsv/game/account/Restore.do");
			}
		}
		
		/// <summary>
		/// Fields are added independently. Setting only account sends one field, account, and
		/// leaves password out of the request.
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if(__account__set)
			{
				httpRequest.AddField("account", __account.ToString());
			}
			if(__password__set)
			{
				httpRequest.AddField("password", __password.ToString());
			}
		}
		
		protected override object Deserialize(string __jsonText)
		{
			// The parsed reply is kept so that the Get methods and jsonResult expose it after the
			// call.
			__jsonResult = SimJsonRestoreSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return(__jsonResult);
		}
		
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerRestore(this)));
					phase++;
				}
				break;
				
			case 1:
				{
					// Takes the reply from the finished dummy sequence. A reply of another type
					// becomes null through the as cast.
					__jsonResult = lastRequest.result as SimJsonRestore;
					Done(__jsonResult);
				}
				break;
			}
		}
		
		protected override int GetResCode()
		{
			// Returns -1 when there is no reply. GetResStatus uses the same fallback and
			// GetErrorMessage returns an empty string.
			if(__jsonResult == null)
			{
				return(-1);
			}
			return(__jsonResult.res);
		}
		
		protected override string GetErrorMessage()
		{
			if(__jsonResult == null)
			{
				return(String.Empty);
			}
			return(__jsonResult.msg);
		}
		
		protected override int GetResStatus()
		{
			if(__jsonResult == null)
			{
				return(-1);
			}
			return(__jsonResult.stat);
		}
	}
}
