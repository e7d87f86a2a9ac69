/*
 * Drives the connection to the login server and then to the matching server through native Sphingo
 * calls, polled one step at a time. _loginRequest rewinds loginPhase, and _setLoginInfo allocates
 * the unmanaged buffers and fills the connection parameters. The _get methods are polled on each
 * step: they return true while the library still answers AGAIN, and set m_reachedReply when the
 * awaited answer arrives so the phase logic can move on. A false return means the login or
 * matching failed or the connection ended.
 */
using UnityEngine;
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	public partial class SphingoConnector
	{
		//---------------Private Function---------------------

		/// <summary>
		/// Starts the login steps of _loginExec again from the beginning for the connect accepted
		/// by _connect.
		/// </summary>
		private bool _loginRequest()
		{
			// Only a connect already marked Busy can be restarted; any other state refuses the
			// request and logs an error.
			if( m_loginStat != SpLoginStat.Busy )
			{
				SphingoDebug.Break();
				SphingoDebug.LogError( "_loginRequest(): Not connecting." );
				return false;
			}
			loginPhase = (int)LoginPhase.Start;
			return true;
		}

		/// <summary>
		/// Allocates the login work buffers and fills the login information from the connect's
		/// user name, password and attribute (addresses in network order).
		/// </summary>
		private unsafe SPE_RETCODE _setLoginInfo( out SPS_LOGIN_INFO loginInfo )
		{
			SPE_RETCODE retCode;
			loginInfo = new SPS_LOGIN_INFO();

			// These unmanaged buffers are kept in fields and not freed here; _getLoginEvent later
			// reads into the event buffer, and its size check uses the same loginEvtBufSize.
			m_evtBuf = Marshal.AllocHGlobal( m_loginSetting.loginEvtBufSize );
			// The work size comes from the buffer count and heap size, with 0 as the last argument
			// (no channels).
			m_workBufSize = SphingoApi.SPM_CALC_AWORK_SIZE( m_loginSetting.loginLBufNum, m_loginSetting.loginHeapSize, 0 );
			m_workBuf = Marshal.AllocHGlobal( m_workBufSize );

			retCode = SphingoApi.spSetWorkInfo( m_workBuf, m_workBufSize, m_loginSetting.loginLBufNum, m_loginSetting.loginHeapSize, out m_connectionParam );
			if( retCode != SPE_RETCODE.Success ){ SphingoDebug.LogError( "spSetWorkInfo()" ); SphingoDebug.Break(); return retCode; }

			// With encryption on, the RSA public key is pinned and set into its own work area
			// before the login info is set.
			if( m_useCrypt == true )
			{
				m_cryptWork = Marshal.AllocHGlobal( SphingoApi.SPD_CRYPT_WORKSIZE );
				fixed( byte* pubKey = m_rsaPublicKey )
				{
					retCode = SphingoApi.spSetRsaPublicKey( m_cryptWork, SphingoApi.SPD_CRYPT_WORKSIZE, pubKey );
				}
				if( retCode != SPE_RETCODE.Success ){ SphingoDebug.LogError( "spSetRsaPublicKey()" ); SphingoDebug.Break(); return retCode; }
			}

			// This is set after spSetWorkInfo, which writes m_connectionParam through its out
			// parameter and would otherwise replace the transport.
			m_connectionParam.protocol = (short)m_commonWork.transport;

			// The name and password get a terminating zero byte for the native side, while the
			// attribute is passed with an explicit length instead.
			byte[] userName = Encoding.ASCII.GetBytes( m_loginUserName + "\0" );
			byte[] userPass = Encoding.ASCII.GetBytes( m_loginUserPass + "\0" );
			byte[] userAttr = Encoding.ASCII.GetBytes( m_loginUserAttr );
			fixed( byte* pName = userName, pPass = userPass, pAttr = userAttr )
			{
				// The login address, the port and this side's own address are all converted to
				// network byte order before they go to the library.
				retCode = SphingoApi.spSetLoginInfo(
					(SPT_ADDR)SphingoUtil.ConvertHostToNetworkOrderUInt32( (uint)m_loginAddr ),
					SphingoUtil.ConvertHostToNetworkOrderUInt16( (ushort)m_loginSetting.loginPortNo ),
					(SPT_ADDR)SphingoUtil.ConvertHostToNetworkOrderUInt32( (uint)m_commonWork.ownIpAddr ),
					pAttr, userAttr.Length, pName, pPass, out m_connectionParam, out loginInfo );
			}
			if( retCode != SPE_RETCODE.Success ){ SphingoDebug.LogError( "spSetLoginInfo() : " + SphingoApi.spGetLastErr() ); SphingoDebug.Break(); }

			return retCode;
		}

		/// <summary>
		/// Reads the events of the login or matching connection; false when the connection was
		/// aborted or can no longer be read.
		/// </summary>
		private unsafe bool _getLoginEvent()
		{
			// With no login handle there is nothing to read, and that counts as success.
			if( m_loginHdl.isNull ){ return true; }

			// Drains every queued event in one call until the library answers AGAIN.
			while( true )
			{
				SPS_RECV_INFO info;
				SPE_RETCODE retCode = SphingoApi.spGetEvtInfo( m_loginHdl, out info );
				if( retCode == SPE_RETCODE.AGAIN ){ return true; }
				if( retCode != SPE_RETCODE.Success ){ SphingoUtil.PrintSphingoLastError( "spGetEvtInfo()" ); return false; }

				// An event larger than the event buffer cannot be received, so reading stops with
				// failure.
				if( info.datasize > m_loginSetting.loginEvtBufSize )
				{
					SphingoDebug.LogError( "Login event buffer is overflow." );
					SphingoDebug.Break();
					return false;
				}
				if( SphingoApi.spRecvEvent( m_loginHdl, m_loginSetting.loginEvtBufSize, m_evtBuf ) < 0 ){ SphingoUtil.PrintSphingoLastError( "spRecvEvent()" ); return false; }

				// The raw bytes in the event buffer are copied into a managed struct before they
				// are logged and passed on.
				SPS_RECV_EVT_DATA evtData = (SPS_RECV_EVT_DATA)Marshal.PtrToStructure( m_evtBuf, typeof(SPS_RECV_EVT_DATA) );
				SphingoDebug.Log( evtData.ToString( ref info ) );
				if( m_eventHandler.eventReceive != null ){ m_eventHandler.eventReceive( ref info, ref evtData ); }

				// An abort is reported with its reason and ends polling with false.
				if( info.cmdNo == SPE_SPCL_CMD.EVT_ABORT )
				{
					if( m_eventHandler.eventAbort != null ){ m_eventHandler.eventAbort( evtData.AbortEvt.reason ); }
					return false;
				}
			}
		}

		/// <summary>
		/// Reads the login server's answer and the distributors it offers; sets m_reachedReply
		/// once it has arrived, false when the login was refused.
		/// </summary>
		private unsafe bool _getLoginResponse()
		{
			SPE_RETCODE retCode = SphingoApi.spGetLoginResponse( m_loginHdl, out m_loginResp );
			if( retCode == SPE_RETCODE.AGAIN ){ return true; }
			if( retCode != SPE_RETCODE.Success ){ SphingoUtil.PrintSphingoLastError( "spGetLoginResponse()" ); return false; }

			if( m_loginResp.result != SPD_RESULT.SUCCESS )
			{
				// The reason text is UTF-8 bytes with their own length, converted to a string for
				// the log.
				fixed( sbyte* reason = m_loginResp.reason_string )
				{
					SphingoDebug.LogError( "Login failed : " + m_loginResp.result + " " + SphingoUtil.ConvertUtf8SBytesToString( reason, m_loginResp.reason_len ) );
				}
				SphingoApi.spFreeLoginResponse( m_loginHdl );
				return false;
			}

			// Reads only as many distributors as m_distInfos can hold; for example, 5 offered with
			// room for 3 stores the first 3.
			int numDist = Math.Min( m_loginResp.numDistributor, m_distInfos.Length );
			for( int i = 0; i < numDist; i++ )
			{
				retCode = SphingoApi.spGetLoginDistInfo( m_loginHdl, i, out m_distInfos[i] );
				if( retCode != SPE_RETCODE.Success ){ SphingoUtil.PrintSphingoLastError( "spGetLoginDistInfo()" ); return false; }
				SphingoDebug.Log( m_distInfos[i].ToString() );
			}
			// The response is freed only after the distributor entries have been copied out of it.
			SphingoApi.spFreeLoginResponse( m_loginHdl );

			SphingoDebug.Log( "Login success. User SPID: " + m_loginResp.userSPID.ToString( "X8" ) );
			m_reachedReply = true;
			return true;
		}

		/// <summary>
		/// Reads the matching server's answer for the step in loginPhase: the matching response,
		/// then the matching result (the distributor to go to), then the answer to spMcLeave.
		/// </summary>
		private bool _getMatchingResponse()
		{
			SPE_RETCODE retCode;
			switch( loginPhase )
			{
				case (int)LoginPhase.Matching + 1:
					retCode = SphingoApi.spMcGetMatchingRsp( m_loginHdl, out m_matchingResp );
					if( retCode == SPE_RETCODE.AGAIN ){ return true; }
					if( retCode != SPE_RETCODE.Success ){ SphingoUtil.PrintSphingoLastError( "spMcGetMatchingRsp()" ); return false; }
					if( m_matchingResp.result != SPD_RESULT.SUCCESS ){ SphingoDebug.LogError( "Matching failed : " + m_matchingResp.result ); return false; }
					// Records the time at which the matching was accepted.
					m_matchingStartTime = Time.time;
					m_reachedReply = true;
					return true;

				case (int)LoginPhase.Matching + 2:
					retCode = SphingoApi.spMcGetMatchingResult( m_loginHdl, Marshal.SizeOf( typeof(SPS_RECV_MATCHING_RESULT) ), out m_matchingResult );
					if( retCode == SPE_RETCODE.AGAIN ){ return true; }
					if( retCode != SPE_RETCODE.Success ){ SphingoUtil.PrintSphingoLastError( "spMcGetMatchingResult()" ); return false; }
					// The matched distributor is stored in slot 0, the same array that holds the
					// distributors from the login answer.
					m_distInfos[0] = m_matchingResult.distinfo;
					SphingoDebug.Log( m_distInfos[0].ToString() );
					if( m_eventHandler.eventReceiveMatchingResult != null ){ m_eventHandler.eventReceiveMatchingResult( ref m_matchingResult ); }
					m_reachedReply = true;
					return true;

				case (int)LoginPhase.Matching + 3:
					SPS_RECV_LEAVE_RES leaveRes;
					retCode = SphingoApi.spMcGetLeaveRsp( m_loginHdl, out leaveRes );
					if( retCode == SPE_RETCODE.AGAIN ){ return true; }
					if( retCode != SPE_RETCODE.Success ){ SphingoUtil.PrintSphingoLastError( "spMcGetLeaveRsp()" ); return false; }
					// The matching connection ends with this answer.
					m_loginHdl = SPT_SES.NULL;
					m_reachedReply = true;
					return true;
			}
			// Other phases have nothing to read here and count as still running.
			return true;
		}
	}
}
