/*
 * Runs a login to either a login server or a matching server as a state machine that advances one
 * step per LoginExec call. The two Connect methods store the credentials or the matching data
 * pointer, record which server to use and, through _connect, mark the status Busy. Each later
 * LoginExec call moves loginPhase from Start through the chosen branch's request and reply-polling
 * steps to Success or Error. Both outcomes end in Terminate, which frees the login buffers and
 * clears the session handle. Logout goes through the shared commonWork flag: LogoutInit raises it,
 * and LogoutExec finishes only once the session handle is null.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	[Serializable]
	public partial class SphingoConnector
	{
		//---------------Static Data---------------------

		enum LoginPhase
		{
			Start = 0,
			Login = 100,
			Matching = 200,
			Success = 1000,
			Logout = 2000,
			Terminate = 5000,
			Error = 9000
		}
		/// <summary>
		/// The setter passes each new value to SphingoDebugLog.
		/// </summary>
		int loginPhase
		{
			get { return m_loginPhase; }
			set	{ m_loginPhase = value; SphingoDebug.SphingoDebugLog( "loginPhase : " + m_loginPhase ); }
		}
		public SpLoginStat loginStatus
		{
			get		{ return m_loginStat;		}
			set		{ m_loginStat = value;		}
		}
		public bool				useCrypt			{ get { return m_useCrypt;			} }
		public string			loginAddrStr		{ get { return m_loginSetting.loginAddrStr; } set { m_loginSetting.loginAddrStr = value; } }
		public SPT_ADDR			loginAddr			{ get { return m_loginAddr;			} }
		public SpConnectionServer	connectServer		{ get { return m_connectServer;		} }

		public SPS_RECV_LOGIN_RES			loginResp		{ get { return m_loginResp;			} }
		public SPS_RECV_MATCHING_RES		matchingResp	{ get { return m_matchingResp;		} }
		public SPS_RECV_LOGIN_DIST_RES[]	distInfos		{ get { return m_distInfos;			} }

		//---------------Public Function---------------------

		public SphingoConnector( SpLoginSetting loginSetting, SphingoCommonWork commonWork, SphingoEventhandler eventHandler )
		{
			m_loginSetting = loginSetting;
			m_commonWork = commonWork;
			m_eventHandler = eventHandler;
		}

		public void Destroy()
		{
			// Only drops references; the unmanaged login buffers are released separately through
			// ReleaseLoginWorkMem.
			m_loginSetting = null;
			m_commonWork = null;
			m_eventHandler = null;
		}

		public bool ConnectLoginServer( string loginUserName, string loginUserPass, string loginUserAttr )
		{
			// string.Copy creates new string instances and throws ArgumentNullException if any
			// argument is null.
			m_loginUserName = string.Copy( loginUserName );
			m_loginUserPass = string.Copy( loginUserPass );
			m_loginUserAttr = string.Copy( loginUserAttr );
			m_connectServer = SpConnectionServer.Login;

			return _connect();
		}

		public bool ConnectMatchingServer( IntPtr matchingData, int matchingDataSize )
		{
			// The pointer is stored as given, not copied; it is read later when _loginExec reaches
			// the Matching phase.
			m_matchingData = matchingData;
			m_matchingDataSize = matchingDataSize;
			m_connectServer = SpConnectionServer.Matching;

			return _connect();
		}

		public void EnableRsaPublicKey( byte[] rsaPublicKey )
		{
			m_useCrypt = true;
			// DisableRsaPublicKey clears only the flag, so the cloned key stays stored here.
			m_rsaPublicKey = (byte[])rsaPublicKey.Clone();
		}

		public void DisableRsaPublicKey()
		{
			m_useCrypt = false;
		}

		//internal functions

		public void ReleaseLoginWorkMem()
		{
			_releaseLoginWorkMem();
		}
		public void LoginExec()
		{
			_loginExec();
		}
		public bool LoginRequest()
		{
			return _loginRequest();
		}
		public void LogoutInit()
		{
			_logoutInit();
		}
		public bool LogoutExec()
		{
			return _logoutExec();
		}

		//---------------Private Function---------------------

		private bool _connect()
		{
			// A login is refused while one is in progress or already succeeded; Fail and Logout
			// allow a new attempt.
			if( m_loginStat == SpLoginStat.Busy || m_loginStat == SpLoginStat.OK )
			{
				SphingoDebug.Break();
				SphingoDebug.LogError( "_connect(): Already loging in." );
				return false;
			}

			// Frees any buffers left over from an earlier attempt before the new one starts.
			_releaseLoginWorkMem();

			// Clears any pending logout request so the new session is not immediately logged out.
			m_commonWork.logoutExec = false;
			m_loginStat = SpLoginStat.Busy;

			return true;
		}

		private void _releaseLoginWorkMem()
		{
			if( SphingoDebug.instance != null ){ SphingoDebug.SphingoDebugLog( "call _releaseLoginWorkMem()" ); }

			if( m_evtBuf != IntPtr.Zero )
			{
				Marshal.FreeHGlobal( m_evtBuf );
				m_evtBuf = IntPtr.Zero;
			}

			if( m_workBuf != IntPtr.Zero )
			{
				Marshal.FreeHGlobal( m_workBuf );
				m_workBuf = IntPtr.Zero;
			}

			if( m_cryptWork != IntPtr.Zero )
			{
				Marshal.FreeHGlobal( m_cryptWork );
				m_cryptWork = IntPtr.Zero;
			}
		}

		private void _loginExec()
		{
			SPE_RETCODE retCode;

			// Each call handles one state. A goto case continues into the next state within the
			// same call, while a break waits for the next call.
			switch( loginPhase )
			{
				// 開始

				case (int)LoginPhase.Start:
					// The configured address string is converted to a host-byte-order 32-bit
					// value, which the Matching branch later converts to network order.
					m_loginAddr = (SPT_ADDR)SphingoUtil.ConvertIPAddressStringToHboUInt32( m_loginSetting.loginAddrStr );
					if( m_commonWork.disableNagleAlgorithm == true ) {SphingoApi.spSetTcpNodelayMode();}
					// m_connectServer defaults to Matching until ConnectLoginServer sets it to
					// Login.
					if( m_connectServer == SpConnectionServer.Matching )
					{
						loginPhase = (int)LoginPhase.Matching;
						goto case (int)LoginPhase.Matching;
					}
					else
					{
						loginPhase = (int)LoginPhase.Login;
						goto case (int)LoginPhase.Login;
					}

				// ログイン
				case (int)LoginPhase.Login:

					retCode = SphingoApi.spSetLoginTimeout( (ushort)m_loginSetting.loginTimeOut );
					if( retCode != SPE_RETCODE.Success ){ SphingoDebug.LogError( "spSetLoginTimeout()" ); SphingoDebug.Break(); goto case (int)LoginPhase.Error; }

					SPS_LOGIN_INFO loginInfo;
					retCode = _setLoginInfo( out loginInfo );
					if( retCode != SPE_RETCODE.Success ){ goto case (int)LoginPhase.Error; }

					// The reply flag is cleared before each request so that only a reply to this
					// request can move the polling step forward.
					m_reachedReply = false;
					retCode = SphingoApi.spLogin( ref loginInfo, out m_loginHdl, IntPtr.Zero );

					if( retCode != SPE_RETCODE.Success ){ SphingoDebug.LogError( "spLogin()" ); SphingoDebug.Break(); goto case (int)LoginPhase.Error; }

					SphingoDebug.Log( "Login process start." );

					// The phase moves to Login + 1, that is 101, and later calls poll there.
					loginPhase++;
					break;

				case (int)LoginPhase.Login + 1:

					// Stays at 101 until a reply arrives; a failure to read the event or the
					// response sends the machine to Error on the next call.
					if( _getLoginEvent() == false ){ loginPhase = (int)LoginPhase.Error; break; }
					if( _getLoginResponse() == false ){ loginPhase = (int)LoginPhase.Error; break; }
					if( m_reachedReply == true )
					{
						loginPhase = (int)LoginPhase.Success;
						goto case (int)LoginPhase.Success;
					}
					break;

				// マッチング
				case (int)LoginPhase.Matching:

					// セッティング
					SPE_RETCODE mcRetCode = SphingoApi.spMcSetTimeout( (ushort)m_loginSetting.loginTimeOut );
					if( mcRetCode != SPE_RETCODE.Success ){ SphingoDebug.LogError( "spMcSetTimeout()" ); SphingoDebug.Break(); goto case (int)LoginPhase.Error; }

					// The transport is narrowed to short for the protocol field. Both addresses
					// and the port are converted from host to network byte order before they are
					// given to spMcMatching.
					m_connectionParam.protocol = (short)m_commonWork.transport;
					m_connectionParam.LocalAddr = (SPT_ADDR)SphingoUtil.ConvertHostToNetworkOrderUInt32( (uint)m_commonWork.ownIpAddr );
					m_connectionParam.RemoteAddr.TranspAddr = (SPT_ADDR)SphingoUtil.ConvertHostToNetworkOrderUInt32( (uint)m_loginAddr );
					m_connectionParam.RemoteAddr.portNo = SphingoUtil.ConvertHostToNetworkOrderUInt16( (ushort)m_loginSetting.loginPortNo );

					SphingoDebug.Log( "call spMcMatching()\nProtocol: " + m_commonWork.transport +
					"\nLocalIPAddr: " + SphingoUtil.ConvertIPAddressHboUInt32ToString( (uint)m_commonWork.ownIpAddr ) +
					"\nLoginServerIPAddr: " + SphingoUtil.ConvertIPAddressHboUInt32ToString( (uint)m_loginAddr ) +
					"\nPortNo: " + m_loginSetting.loginPortNo );

					m_reachedReply = false;
					mcRetCode = SphingoApi.spMcMatching( ref m_connectionParam, m_matchingData, m_matchingDataSize, out m_loginHdl );
					if( mcRetCode != SPE_RETCODE.Success ){ SphingoDebug.LogError( "spMcMatching()" ); SphingoDebug.Break(); goto case (int)LoginPhase.Error; }

					SphingoDebug.Log( "Matching process start." );

					loginPhase++;
					break;

				// At Matching + 1 (201), the first reply only advances the phase to 202.
				case (int)LoginPhase.Matching + 1:

					if( _getLoginEvent() == false ){ loginPhase = (int)LoginPhase.Error; break; }
					if( _getMatchingResponse() == false ){ loginPhase = (int)LoginPhase.Error; break; }
					if( m_reachedReply == true )
					{
						m_reachedReply = false;
						loginPhase++;
					}
					break;

				// At 202, the second reply triggers spMcLeave and moves to 203. Until that reply
				// arrives, the elapsed Time.time since m_matchingStartTime is compared with
				// loginTimeOut, and exceeding it ends in Error.
				case (int)LoginPhase.Matching + 2:

					if( _getLoginEvent() == false ){ loginPhase = (int)LoginPhase.Error; break; }
					if( _getMatchingResponse() == false ){ loginPhase = (int)LoginPhase.Error; break; }
					if( m_reachedReply == true )
					{
						m_reachedReply = false;

						mcRetCode = SphingoApi.spMcLeave( m_loginHdl );
						if( mcRetCode != SPE_RETCODE.Success ){ SphingoDebug.LogError( "spMcLeave()" ); SphingoDebug.Break(); goto case (int)LoginPhase.Error; }

						loginPhase++;
					}
					else
					{
						if( Time.time - m_matchingStartTime > m_loginSetting.loginTimeOut )
						{
							SphingoDebug.LogError( "Matching request timeout." );
							loginPhase = (int)LoginPhase.Error;
						}
					}
					break;

				// At 203, the third reply completes the matching and the machine goes straight on
				// to Success in the same call.
				case (int)LoginPhase.Matching + 3:

					if( _getLoginEvent() == false ){ loginPhase = (int)LoginPhase.Error; break; }
					if( _getMatchingResponse() == false ){ loginPhase = (int)LoginPhase.Error; break; }
					if( m_reachedReply == true )
					{
						m_reachedReply = false;
						loginPhase = (int)LoginPhase.Success;
						goto case (int)LoginPhase.Success;
					}
					break;

				// The OK status is set before the cleanup in Terminate, which does not change it.
				case (int)LoginPhase.Success:
					m_loginStat = SpLoginStat.OK;
					loginPhase = (int)LoginPhase.Terminate;
					goto case (int)LoginPhase.Terminate;

				// 終了
				case (int)LoginPhase.Terminate:
					// After the cleanup, ++ sets the phase to Terminate + 1 (5001). No case
					// matches that value, so later LoginExec calls do nothing.
					loginPhase = (int)LoginPhase.Terminate;

					_releaseLoginWorkMem();

					m_loginHdl = SPT_SES.NULL;
					loginPhase++;
					break;

				// 異常停止
				case (int)LoginPhase.Error:
					// Marks the attempt as Fail, then goes through the same Terminate cleanup as a
					// success.
					loginPhase = (int)LoginPhase.Error;
					m_loginStat = SpLoginStat.Fail;
					loginPhase = (int)LoginPhase.Terminate;
					goto case (int)LoginPhase.Terminate;
			}
		}

		private void _logoutInit()
		{
			m_commonWork.logoutExec = true;
		}

		private bool _logoutExec()
		{
			// Returns false while the login session handle is still set. Once Terminate has
			// cleared it, the logout flag is cleared and the status becomes Logout.
			if( m_loginHdl.isNull == false ){ return false; }
			m_commonWork.logoutExec = false;
			m_loginStat = SpLoginStat.Logout;
			return true;
		}

		//---------Private Data---------------

		private SpLoginSetting			m_loginSetting;
		private SphingoCommonWork		m_commonWork;
		private SphingoEventhandler		m_eventHandler;

		private bool		m_useCrypt = false;
		private byte[]		m_rsaPublicKey = null;

		private	string				m_loginUserName = null;
		private string				m_loginUserPass = null;
		private string				m_loginUserAttr = null;
		private SpLoginStat			m_loginStat = SpLoginStat.Logout;
		private float				m_matchingStartTime;
		private SpConnectionServer	m_connectServer = SpConnectionServer.Matching;
		private int					m_matchingDataSize = 0;
		private SPT_ADDR			m_loginAddr = new SPT_ADDR();

		private IntPtr				m_cryptWork = IntPtr.Zero;
		private IntPtr				m_matchingData = IntPtr.Zero;

		private bool				m_reachedReply = false;
		private int					m_loginPhase = (int)LoginPhase.Start; //処理状況管理
		private IntPtr				m_evtBuf = IntPtr.Zero;
		private IntPtr				m_workBuf = IntPtr.Zero;
		private SPS_INIT_CONNECTION	m_connectionParam = new SPS_INIT_CONNECTION();

		private int m_workBufSize = 0;

		private SPT_SES m_loginHdl = SPT_SES.NULL;

		private SPS_RECV_LOGIN_RES			m_loginResp = new SPS_RECV_LOGIN_RES();
		private SPS_RECV_MATCHING_RES		m_matchingResp = new SPS_RECV_MATCHING_RES();
		private SPS_RECV_MATCHING_RESULT	m_matchingResult = new SPS_RECV_MATCHING_RESULT();

		/// <summary>
		/// There are fixed slots for up to 64 distributor entries from the login response.
		/// </summary>
		private SPS_RECV_LOGIN_DIST_RES[] m_distInfos = new SPS_RECV_LOGIN_DIST_RES[64];
	};
}
