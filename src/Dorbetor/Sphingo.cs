using System;
using System.Runtime.InteropServices;

namespace Dorbetor
{
	/// <summary>
	/// Static class with no instances and only one field, the library-name constant. Two methods
	/// with the same inputs therefore give results that depend only on what the native library
	/// holds, not on anything kept here.
	/// </summary>
	public static class Sphingo
	{
		/// <summary>
		/// Library name used by every DllImport in this class. It carries no file extension or
		/// prefix, so the runtime applies its platform's usual library naming and probing rules
		/// when it resolves the first call. Changing it redirects all entry points at once.
		/// </summary>
		private const string SPHINGO_DLL_NAME = "sphingo_android";

		#region 便利関数
		/// <summary>
		/// The caller owns the memory behind data and must keep it valid for size bytes during the
		/// call. ticket is passed through by reference, so whatever the native side writes lands
		/// directly in the caller's ushort variable rather than in a copy.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSendAppCmd(System.IntPtr hdl,
			System.IntPtr data,
			int size,
			ref ushort ticket){ return spSendAppCmd(hdl, data, size, ref ticket);}

		/// <summary>
		/// Same buffer rules as spcsSendAppCmd, but it has no ticket parameter. The return code is
		/// the only thing the caller gets back from this call.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSendAppEvt(System.IntPtr hdl,
			System.IntPtr data,
			int size){ return spSendAppEvt(hdl, data, size);}

		/// <summary>
		/// Forwards the handle, target id and attribute by value. Only the ticket is by reference,
		/// so the native side can write into the caller's variable but cannot change the other
		/// three arguments.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetAttribute(System.IntPtr hdl,
			uint destSPID,
			uint attr,
			ref ushort ticket){ return spSetAttribute(hdl, destSPID, attr, ref ticket);}

		/// <summary>
		/// initptr is passed by reference, so the native side receives the address of the caller's
		/// SPS_INIT_CONNECTION, not a copy taken at call time. hdl is the caller's own IntPtr
		/// variable, which lets the library store a handle there for later calls that take the
		/// handle by value.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsJoinToDistributor(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref System.IntPtr hdl,
			ref ushort ticket){ return spJoinToDistributor(ref initptr, ref hdl, ref ticket);}
		/// <summary>
		/// Counterpart of spcsJoinToDistributor that takes SPS_INIT_CONNECTION_EX. That is the
		/// struct type filled by the *Ex helpers further down, such as spcsSetDistributorInfoEx,
		/// spcsSetUserInfoEx and spcsSetWorkInfoEx.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsJoinToDistributorEx(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref System.IntPtr hdl,
			ref ushort ticket){ return spJoinToDistributorEx(ref initptr, ref hdl, ref ticket);}

		/// <summary>
		/// Takes the handle by value and the ticket by reference. A variable passed as hdl keeps
		/// its value after the call, because nothing here can overwrite it.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsLeaveFromDistributor(System.IntPtr hdl,
			ref ushort ticket){ return spLeaveFromDistributor(hdl, ref ticket);}
		/// <summary>
		/// Separate native export with the same signature as spcsLeaveFromDistributor. Choosing
		/// between the two only selects the entry point; the arguments are identical.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsLeaveFromDistributor2(System.IntPtr hdl,
			ref ushort ticket){ return spLeaveFromDistributor2(hdl, ref ticket);}
		/// <summary>
		/// timeout is a ushort, so callers can express only 0 to 65535. A larger int must be
		/// narrowed by a cast before it reaches here; for example, 70000 in an unchecked cast
		/// becomes 4464.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetJoinDistTimeout(ushort timeout){ return spSetJoinDistTimeout(timeout);}

		/// <summary>
		/// Forwards to spAbort. spcsMcAbort below calls the same native export, so both names reach
		/// one native function.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsAbort(System.IntPtr hdl){ return spAbort(hdl);}

		/// <summary>
		/// data and length describe a caller-owned buffer. mmode is an enum, so it is marshaled as
		/// its underlying integer, and a numeric value outside the defined members is still passed
		/// unchanged.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSendGameData(System.IntPtr hdl,
			uint destSPID,
			int chno,
			System.IntPtr data,
			int length,
			SphingoDef.SPE_MULTICAST_MODE mmode){ return spSendGameData(hdl, destSPID, chno, data, length, mmode);}

		/// <summary>
		/// userSPIDs is the list of target users, of which the first numUsers are read. numUsers
		/// is forwarded exactly as given.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSendGameDataToUsers(System.IntPtr hdl,
			uint destSPID,
			int chno,
			uint[] userSPIDs,
			int numUsers,
			System.IntPtr data,
			int length){ return spSendGameDataToUsers(hdl, destSPID, chno, userSPIDs, numUsers, data, length);}
		/// <summary>
		/// Takes the same arguments as spcsSendGameDataToUsers but calls the separate
		/// spPutGameDataToUsers export. userSPIDs is marshaled [In] toward native code, and
		/// numUsers is forwarded exactly as given.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsPutGameDataToUsers(System.IntPtr hdl,
			uint destSPID,
			int chno,
			uint[] userSPIDs,
			int numUsers,
			System.IntPtr data,
			int length){ return spPutGameDataToUsers(hdl, destSPID, chno, userSPIDs, numUsers, data, length);}

		/// <summary>
		/// LobbyAttr is passed by value as a uint. The ticket follows the same by-reference
		/// pass-through used by the other command calls.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsCreateLobby(System.IntPtr hdl,
			uint LobbyAttr,
			ref ushort ticket){ return spCreateLobby(hdl, LobbyAttr, ref ticket);}
		/// <summary>
		/// argment is marshaled as a null-terminated ANSI string copy, and a null string passes a
		/// null pointer. arg_size is a byte, so it can only hold 0 to 255, and it is not computed
		/// from argment. A 10-character argment therefore goes out with whatever arg_size the
		/// caller supplies.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsCreateRoom(System.IntPtr hdl,
			uint RoomAttr,
			byte GStype,
			string argment,
			byte arg_size,
			ref ushort ticket){ return spCreateRoom(hdl, RoomAttr, GStype, argment, arg_size, ref ticket);}

		/// <summary>
		/// destSPID selects the target by value. The handle is not written back, because only the
		/// ticket is passed by reference.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsJoinToLobby(System.IntPtr hdl,
			uint destSPID,
			ref ushort ticket){ return spJoinToLobby(hdl, destSPID, ref ticket);}
		/// <summary>
		/// passwd is converted to a temporary null-terminated ANSI string for the duration of the
		/// call, and a null passwd passes a null pointer. Characters outside the ANSI code page may
		/// not survive that conversion.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsJoinToRoom(System.IntPtr hdl,
			uint destSPID,
			string passwd,
			ref ushort ticket){ return spJoinToRoom(hdl, destSPID, passwd, ref ticket);}

		/// <summary>
		/// Lobby-leave counterpart of spcsLeaveFromDistributor, with the same handle-by-value and
		/// ticket-by-reference shape.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsLeaveFromLobby(System.IntPtr hdl,
			ref ushort ticket){ return spLeaveFromLobby(hdl, ref ticket);}
		/// <summary>
		/// Calls the separate spLeaveFromLobby2 export with the same arguments as
		/// spcsLeaveFromLobby.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsLeaveFromLobby2(System.IntPtr hdl,
			ref ushort ticket){ return spLeaveFromLobby2(hdl, ref ticket);}
		/// <summary>
		/// Room-leave call with the same argument shape as the lobby and distributor leave
		/// wrappers.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsLeaveFromRoom(System.IntPtr hdl,
			ref ushort ticket){ return spLeaveFromRoom(hdl, ref ticket);}
		/// <summary>
		/// Calls the separate spLeaveFromRoom2 export with the same arguments as spcsLeaveFromRoom.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsLeaveFromRoom2(System.IntPtr hdl,
			ref ushort ticket){ return spLeaveFromRoom2(hdl, ref ticket);}

		/// <summary>
		/// Both the query parameters and the create parameters are passed by reference. The native
		/// side therefore sees the caller's own SPS_QUERYPARAM and SPS_CREATEPARAM variables for
		/// the length of the call.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsCreateJoinRoom(System.IntPtr hdl,
			ref SphingoDef.SPS_QUERYPARAM qparam,
			ref SphingoDef.SPS_CREATEPARAM cparam,
			ref ushort ticket){ return spCreateJoinRoom(hdl, ref qparam, ref cparam, ref ticket);}

		/// <summary>
		/// items is a ref to a single byte, so the native side receives only that byte's address.
		/// To hand over a buffer, pass the first element of a byte array; the marshaler pins the
		/// array during the call. numItem is not checked against the buffer's size here.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsGetProperty(System.IntPtr hdl,
			uint destSPID,
			int numItem,
			ref byte items,
			ref ushort ticket){ return spGetProperty(hdl, destSPID, numItem, ref items, ref ticket);}
		/// <summary>
		/// fixed pins the items array so its elements stay in place while spSetProperty reads
		/// through the pointer; the pin ends when the block exits. A null or empty array yields a
		/// null pointer. numItem is forwarded unchanged and is not compared with items.Length.
		/// </summary>
		public static unsafe SphingoDef.SPE_RETCODE spcsSetProperty32(System.IntPtr hdl,
			uint destSPID,
			int numItem,
			ref SphingoDef.SPS_PROP_DATA32[] items,
			ref ushort ticket){ fixed(SphingoDef.SPS_PROP_DATA32* p = items){ return spSetProperty(hdl, destSPID, numItem, p, ref ticket);}}
		/// <summary>
		/// Calls the same spSetProperty export as spcsSetProperty32, through its void* parameter.
		/// Nothing in the call itself marks whether the pointer addresses SPS_PROP_DATA32 or
		/// SPS_PROP_DATA64 elements.
		/// </summary>
		public static unsafe SphingoDef.SPE_RETCODE spcsSetProperty64(System.IntPtr hdl,
			uint destSPID,
			int numItem,
			ref SphingoDef.SPS_PROP_DATA64[] items,
			ref ushort ticket){ fixed(SphingoDef.SPS_PROP_DATA64* p = items){ return spSetProperty(hdl, destSPID, numItem, p, ref ticket);}}
		/// <summary>
		/// Pins spidList for the duration of the call and passes a pointer to its first uint. A
		/// null or empty list becomes a null pointer. numSpid is forwarded as given, so the caller
		/// must keep it within the list length.
		/// </summary>
		public static unsafe SphingoDef.SPE_RETCODE spcsGatherProperty(System.IntPtr hdl,
			int propType,
			ref uint[] spidList,
			int numSpid,
			ref ushort ticket){ fixed(uint* p = spidList){ return spGatherProperty(hdl, propType, p, numSpid, ref ticket);}}

		/// <summary>
		/// All six filter and target values are forwarded by value. The two uint attribute
		/// arguments reach the native side unchanged, and the ticket returns through the caller's
		/// variable.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsQuery(System.IntPtr hdl,
			int objtype,
			uint depSPID,
			int MaxDimands,
			uint attr_mask,
			uint attr_cmp,
			ref ushort ticket){ return spQuery(hdl, objtype, depSPID, MaxDimands, attr_mask, attr_cmp, ref ticket);}
		/// <summary>
		/// Same handle, target and ticket shape as spcsJoinToLobby, routed to spQueryGameServer.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsQueryGameServer(System.IntPtr hdl,
			uint destSPID,
			ref ushort ticket){ return spQueryGameServer(hdl, destSPID, ref ticket);}

		/// <summary>
		/// info is the caller's SPS_RECV_INFO passed by reference, so anything the native side
		/// stores in it is visible in the caller's variable after the call.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsGetCmdInfo(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_INFO info){ return spGetCmdInfo(hdl, ref info);}
		/// <summary>
		/// Same by-reference SPS_RECV_INFO pattern as spcsGetCmdInfo, but calls spGetEvtInfo.
		/// spcsMcGetEvtInfo below reaches the same export.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsGetEvtInfo(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_INFO info){ return spGetEvtInfo(hdl, ref info);}
		/// <summary>
		/// Adds a channel number before the SPS_RECV_INFO reference. spcsMcGetGameDataInfo forwards
		/// to the same native function.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsGetGameDataInfo(System.IntPtr hdl,
			int chno,
			ref SphingoDef.SPS_RECV_INFO info){ return spGetGameDataInfo(hdl, chno, ref info);}

		/// <summary>
		/// Returns the native int directly, not an SPE_RETCODE. A result from this call cannot be
		/// compared with the enum without a cast. buf must point to at least size bytes that the
		/// caller owns.
		/// </summary>
		public static int spcsRecvCmdRsp(System.IntPtr hdl,
			int size,
			System.IntPtr buf){ return spRecvCmdRsp(hdl, size, buf);}
		/// <summary>
		/// Same int-returning buffer pattern as spcsRecvCmdRsp, routed to spRecvEvent.
		/// spcsMcRecvEvent calls the same export.
		/// </summary>
		public static int spcsRecvEvent(System.IntPtr hdl,
			int size,
			System.IntPtr buf){ return spRecvEvent(hdl, size, buf);}
		/// <summary>
		/// Channel-based counterpart of spcsRecvEvent: bufsize and buf describe a caller-owned
		/// buffer, and the raw int result is passed back unchanged.
		/// </summary>
		public static int spcsRecvGameData(System.IntPtr hdl,
			int chno,
			int bufsize,
			System.IntPtr buf){ return spRecvGameData(hdl, chno, bufsize, buf);}

		/// <summary>
		/// SPCSM_* methods forward to native exports named SPCM_*. Their results come entirely from
		/// the library, so sizes calculated here must be taken from a library that matches the one
		/// loaded at run time.
		/// </summary>
		public static int SPCSM_CALC_CHWORK(int numStr){ return SPCM_CALC_CHWORK(numStr);}
		/// <summary>
		/// Forwards all three sizing inputs unchanged to SPCM_CALC_AWORK_SIZE and returns its int
		/// result.
		/// </summary>
		public static int SPCSM_CALC_AWORK_SIZE(int RLBNUM,
			int HEAPS,
			int numUch){ return SPCM_CALC_AWORK_SIZE(RLBNUM, HEAPS, numUch);}
		/// <summary>
		/// Two-argument sizing call; it takes the same first two inputs as SPCSM_CALC_AWORK_SIZE
		/// but has no numUch.
		/// </summary>
		public static int SPCSM_CALC_BWORK_SIZE(int RLBNUM,
			int HEAPS){ return SPCM_CALC_BWORK_SIZE(RLBNUM, HEAPS);}
		/// <summary>
		/// Forwards num to SPCM_CALC_REGISTCBK_SIZE. Its int result is available for sizing the
		/// Work buffer passed to spcsSetUsrCallback.
		/// </summary>
		public static int SPCSM_CALC_REGISTCBK_SIZE(int num){ return SPCM_CALC_REGISTCBK_SIZE(num);}

		//! PING用ワークサイズ算出API
		public static int SPCSM_CALC_PINGWORKSIZE(int num){ return SPCM_CALC_PINGWORKSIZE(num);}

		//! User Callback
		public static SphingoDef.SPE_RETCODE spcsSetCallback(int chno,
			Sphingo.SpCallBackFunctionDelegate p,
			System.IntPtr userdata){ return spSetCallback(chno, p, userdata);}
		/// <summary>
		/// The marshaler turns the delegate into a Cdecl function pointer. The caller must keep a
		/// managed reference to the delegate for as long as native code may call it. Otherwise the
		/// garbage collector can reclaim it, and later native calls would go through a stale
		/// pointer.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetCmdCallback(Sphingo.SpCallBackFunctionDelegate p,
			System.IntPtr userdata){ return spSetCmdCallback(p, userdata);}
		/// <summary>
		/// Same delegate-lifetime rule as spcsSetCmdCallback. userdata is an IntPtr handed to the
		/// native side by value.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetEvtCallback(Sphingo.SpCallBackFunctionDelegate p,
			System.IntPtr userdata){ return spSetEvtCallback(p, userdata);}
		/// <summary>
		/// The wrapper takes the array by ref but passes the array itself to spSetUsrCallback,
		/// where it is marshaled [In] as a pointer to its first element. num is forwarded unchanged
		/// alongside it.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetUsrCallback(System.IntPtr Work,
			int num,
			ref SphingoDef.SPS_REGIST_USR_CALLBACK[] cbks){ return spSetUsrCallback(Work, num, cbks);}

		/// <summary>
		/// Returns SPE_ERRCODE, a different enum from the SPE_RETCODE most calls return. The two
		/// kinds of value are not interchangeable without a cast.
		/// </summary>
		public static SphingoDef.SPE_ERRCODE spcsGetLastErr(){ return spGetLastErr();}
		/// <summary>
		/// pout's elements are filled by the native side, and histnum is forwarded unchanged.
		/// </summary>
		public static void spcsGetLastErrHist(ref int[] pout,
			int histnum){ spGetLastErrHist(pout, histnum);}
		//##////////////////////////////////////////////////////
		//! SPHINGO-N初期化
		public static SphingoDef.SPE_RETCODE spcsInit(System.IntPtr work,
			int worksize,
			int LBufNum,
			int Heapsize,
			int fundamental){ return spInit(work, worksize, LBufNum, Heapsize, fundamental);}
		//! SPHINGO-N終了
		public static void spcsExit(){ spExit();}

		//! 受信サーバスタート
		public static void spcsExecRecvServer(){ spExecRecvServer();}
		//! 送信サーバスタート
		public static void spcsExecSendServer(){ spExecSendServer();}

		//##////////////////////////////////////////////////////
		//! キープアライブ設定
		public static SphingoDef.SPE_RETCODE spcsSetKeepAliveParam(int RetryCounter,
			int SendInterval,
			int RecvInterval){ return spSetKeepAliveParam(RetryCounter, SendInterval, RecvInterval);}
		//! TCP Socketで使われるNagleアルゴリズムの抑制設定
		public static SphingoDef.SPE_RETCODE spcsSetTcpNodelayMode(){ return spSetTcpNodelayMode();}

		//##////////////////////////////////////////////////////
		//! PblicKey登録定義
		public static SphingoDef.SPE_RETCODE spcsSetRsaPublicKey(System.IntPtr work,
			int worksize,
			[In]byte[] pubkey){ unsafe { fixed(byte* p = pubkey) { return spSetRsaPublicKey(work, worksize, p);} } }
		/// <summary>
		/// fixed pins pubkey and passes only its address. No length travels with it, so the bytes
		/// the native side reads must already be in the array. A null or empty array becomes a null
		/// pointer.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetRsaPublicKey2(System.IntPtr work,
			int worksize,
			[In]byte[] pubkey){ unsafe { fixed(byte* p = pubkey) { return spSetRsaPublicKey2(work, worksize, p);} } }
		/// <summary>
		/// Same pinning as spcsSetRsaPublicKey2, but pubkey_size goes out with the pointer. That
		/// count is not compared with pubkey.Length here.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetRsaPublicKey2DerForm(System.IntPtr work,
			int worksize,
			[In]byte[] pubkey,
			uint pubkey_size){ unsafe { fixed(byte* p = pubkey) { return spSetRsaPublicKey2DerForm(work, worksize, p, pubkey_size);} } }

		//##////////////////////////////////////////////////////
		//! 接続時で使うusspコマンドのログイン応答コマンドの待ち時間（タイムアウト時間）設定
		public static SphingoDef.SPE_RETCODE spcsSetLoginTimeout(ushort timeout){ return spSetLoginTimeout(timeout);}
		//! 接続時で使うusspコマンドのログイン応答コマンドのコールバック
		public static SphingoDef.SPE_RETCODE spcsSetLoginCallback(Sphingo.SpLoginCallBackFunctionDelegate p,
			System.IntPtr userdata){ return spSetLoginCallback(p, userdata);}
		//! 通知イベントのコールバック
		public static SphingoDef.SPE_RETCODE spcsSetLoginEvtCallback(Sphingo.SpLoginCallBackFunctionDelegate p,
			System.IntPtr userdata){ return spSetLoginEvtCallback(p, userdata);}

		//##///////////////////////////////////////////////////
		//! ログイン要求
		public static SphingoDef.SPE_RETCODE spcsLogin(ref SphingoDef.SPS_LOGIN_INFO infoptr,
			ref System.IntPtr hdl,
			ref System.IntPtr ticket){ return spLogin(ref infoptr, ref hdl, ref ticket);}
		/// <summary>
		/// Unlike the command calls, the login family takes ticket as a ref IntPtr rather than a
		/// ref ushort. A ticket variable from these calls therefore cannot be reused where a ushort
		/// ticket is expected without a conversion.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsLoginEx(ref SphingoDef.SPS_LOGIN_INFO_EX infoptr,
			ref System.IntPtr hdl,
			ref System.IntPtr ticket){ return spLoginEx(ref infoptr, ref hdl, ref ticket);}
		/// <summary>
		/// Uses SPS_LOGIN_INFO2, which is filled by spcsSetLoginInfo2. The hdl and ticket variables
		/// are passed by reference, as in spcsLogin.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsLogin2(ref SphingoDef.SPS_LOGIN_INFO2 infoptr,
			ref System.IntPtr hdl,
			ref System.IntPtr ticket){ return spLogin2(ref infoptr, ref hdl, ref ticket);}
		/// <summary>
		/// The _EX form of spcsLogin2, taking SPS_LOGIN_INFO2_EX; that struct is filled by
		/// spcsSetLoginInfo2Ex.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsLogin2Ex(ref SphingoDef.SPS_LOGIN_INFO2_EX infoptr,
			ref System.IntPtr hdl,
			ref System.IntPtr ticket){ return spLogin2Ex(ref infoptr, ref hdl, ref ticket);}
		//! ログイン結果取得
		public static SphingoDef.SPE_RETCODE spcsGetLoginResponse(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LOGIN_RES destptr){ return spGetLoginResponse(hdl, ref destptr);}
		/// <summary>
		/// Calls spGetLoginResponse2 with the same handle and SPS_RECV_LOGIN_RES reference as
		/// spcsGetLoginResponse.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsGetLoginResponse2(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LOGIN_RES destptr){ return spGetLoginResponse2(hdl, ref destptr);}
		//! 配送サーバ情報取得
		public static SphingoDef.SPE_RETCODE spcsGetLoginDistInfo(System.IntPtr hdl,
			int distNo,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES data){ return spGetLoginDistInfo(hdl, distNo, ref data);}
		/// <summary>
		/// distNo selects an entry by index. The result is written into the caller's
		/// SPS_RECV_LOGIN_DIST_RES_EX through the ref, rather than the SPS_RECV_LOGIN_DIST_RES used
		/// by spcsGetLoginDistInfo.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsGetLoginDistInfoEx(System.IntPtr hdl,
			int distNo,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES_EX data){ return spGetLoginDistInfoEx(hdl, distNo, ref data);}
		/// <summary>
		/// Calls spGetLoginDistInfo2 with the non-EX result struct. The arguments are the same as
		/// spcsGetLoginDistInfo.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsGetLoginDistInfo2(System.IntPtr hdl,
			int distNo,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES data){ return spGetLoginDistInfo2(hdl, distNo, ref data);}
		/// <summary>
		/// Calls spGetLoginDistInfo2Ex and writes into an SPS_RECV_LOGIN_DIST_RES_EX through the
		/// ref.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsGetLoginDistInfo2Ex(System.IntPtr hdl,
			int distNo,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES_EX data){ return spGetLoginDistInfo2Ex(hdl, distNo, ref data);}
		//! ログイン結果開放
		public static SphingoDef.SPE_RETCODE spcsFreeLoginResponse(System.IntPtr hdl){ return spFreeLoginResponse(hdl);}

		//##///////////////////////////////////////////////////
		//! ログイン初期化用ヘルパ関数
		public static SphingoDef.SPE_RETCODE spcsSetLoginInfo(uint RemoteAddr,
			ushort RemotePortNo,
			uint LocalAddr,
			System.IntPtr UserAttr,
			int attrlen,
			string username,
			string passwd,
			ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref SphingoDef.SPS_LOGIN_INFO infoptr){ return spSetLoginInfo(RemoteAddr, RemotePortNo, LocalAddr, UserAttr, attrlen, username, passwd, ref initptr, ref infoptr);}
		/// <summary>
		/// Takes the remote and local addresses as SPS_ADDR_INFO_EX structs by reference instead of
		/// as uint address and port values. It fills the _EX connection and login structs that
		/// spcsJoinToDistributorEx and spcsLoginEx accept. username and passwd are sent as ANSI
		/// strings.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetLoginInfoEx(ref SphingoDef.SPS_ADDR_INFO_EX pRemoteAddr,
			ref SphingoDef.SPS_ADDR_INFO_EX pLocalAddr,
			System.IntPtr UserAttr,
			int attrlen,
			string username,
			string passwd,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref SphingoDef.SPS_LOGIN_INFO_EX infoptr){ return spSetLoginInfoEx(ref pRemoteAddr, ref pLocalAddr, UserAttr, attrlen, username, passwd, ref initptr, ref infoptr);}
		/// <summary>
		/// Same argument layout as spcsSetLoginInfo, but the fourth parameter is named UserData and
		/// the output is SPS_LOGIN_INFO2 for use with spcsLogin2. attrlen is forwarded
		/// independently of the memory behind UserData.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetLoginInfo2(uint RemoteAddr,
			ushort RemotePortNo,
			uint LocalAddr,
			System.IntPtr UserData,
			int attrlen,
			string username,
			string passwd,
			ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref SphingoDef.SPS_LOGIN_INFO2 infoptr){ return spSetLoginInfo2(RemoteAddr, RemotePortNo, LocalAddr, UserData, attrlen, username, passwd, ref initptr, ref infoptr);}
		/// <summary>
		/// _EX counterpart of spcsSetLoginInfo2. It fills SPS_INIT_CONNECTION_EX and
		/// SPS_LOGIN_INFO2_EX, which spcsLogin2Ex accepts.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetLoginInfo2Ex(ref SphingoDef.SPS_ADDR_INFO_EX pRemoteAddr,
			ref SphingoDef.SPS_ADDR_INFO_EX pLocalAddr,
			System.IntPtr UserData,
			int attrlen,
			string username,
			string passwd,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref SphingoDef.SPS_LOGIN_INFO2_EX infoptr){ return spSetLoginInfo2Ex(ref pRemoteAddr, ref pLocalAddr, UserData, attrlen, username, passwd, ref initptr, ref infoptr);}

		//##/////////////////////////////////////////////////////
		//! PING終了処理
		public static SphingoDef.SPE_RETCODE spcsPingExit(){ return spPingExit();}
		//! PING実行開始
		public static int spcsPingStart(){ return spPingStart();}
		//! PING終了
		public static SphingoDef.SPE_RETCODE spcsPingStop(){ return spPingStop();}

		//ここからマクロ
		public static int SPCSM_MAX(int a,
			int b){ return SPCM_MAX(a, b);}
		/// <summary>
		/// Like SPCSM_MAX, this is a native call and not a managed comparison, so every use crosses
		/// into the library.
		/// </summary>
		public static int SPCSM_MIN(int a,
			int b){ return SPCM_MIN(a, b);}
		/// <summary>
		/// br and ps are forwarded unchanged. The returned int comes from the native
		/// SPCM_CALC_RECV_LBNUM export.
		/// </summary>
		public static int SPCSM_CALC_RECV_LBNUM(int br,
			int ps){ return SPCM_CALC_RECV_LBNUM(br, ps);}
		/// <summary>
		/// Pairs with SPCSM_CALC_RECV_LBNUM and takes the same two inputs.
		/// </summary>
		public static int SPCSM_CALC_RECV_HEAPS(int br,
			int ps){ return SPCM_CALC_RECV_HEAPS(br, ps);}
		/// <summary>
		/// Send-side counterpart of SPCSM_CALC_RECV_LBNUM with the same inputs.
		/// </summary>
		public static int SPCSM_CALC_SEND_LBNUM(int br,
			int ps){ return SPCM_CALC_SEND_LBNUM(br, ps);}
		/// <summary>
		/// Send-side counterpart of SPCSM_CALC_RECV_HEAPS with the same inputs.
		/// </summary>
		public static int SPCSM_CALC_SEND_HEAPS(int br,
			int ps){ return SPCM_CALC_SEND_HEAPS(br, ps);}

		//##///////////////////////////////////////////////////
		//! 構成情報初期化用ヘルパ関数
		public static SphingoDef.SPE_RETCODE spcsSetDistributorInfo(uint addr,
			ushort portNo,
			uint destSPID,
			ref SphingoDef.SPS_INIT_CONNECTION initptr){ return spSetDistributorInfo(addr, portNo, destSPID, ref initptr);}
		/// <summary>
		/// Takes the address as an SPS_ADDR_INFO_EX by reference, where spcsSetDistributorInfo
		/// takes a uint and a port. It fills an SPS_INIT_CONNECTION_EX, the struct type that the Ex
		/// join, login and matching calls accept.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetDistributorInfoEx(ref SphingoDef.SPS_ADDR_INFO_EX addr,
			uint destSPID,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr){ return spSetDistributorInfoEx(ref addr, destSPID, ref initptr);}
		/// <summary>
		/// Forwards three uint values and the connection struct by reference. Any values the native
		/// side stores end up in the caller's SPS_INIT_CONNECTION, which can then be passed to
		/// spcsJoinToDistributor, spcsMcMatching or spcsMcLogin.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetUserInfo(uint addr,
			uint userSPID,
			uint userAttr,
			ref SphingoDef.SPS_INIT_CONNECTION initptr){ return spSetUserInfo(addr, userSPID, userAttr, ref initptr);}
		/// <summary>
		/// _EX counterpart of spcsSetUserInfo, taking the address by reference and filling an
		/// SPS_INIT_CONNECTION_EX.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetUserInfoEx(ref SphingoDef.SPS_ADDR_INFO_EX addr,
			uint userSPID,
			uint userAttr,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr){ return spSetUserInfoEx(ref addr, userSPID, userAttr, ref initptr);}

		//##//////////
		//! 内部バッファ情報初期化用ヘルパ関数
		public static SphingoDef.SPE_RETCODE spcsSetWorkInfo(System.IntPtr Work,
			int Worksize,
			int LBufNum,
			int Heapsize,
			ref SphingoDef.SPS_INIT_CONNECTION initptr){ return spSetWorkInfo(Work, Worksize, LBufNum, Heapsize, ref initptr);}
		/// <summary>
		/// Same as spcsSetWorkInfo but targets SPS_INIT_CONNECTION_EX. Work is only an address, so
		/// the memory it points to must stay allocated for as long as the native side may use it.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsSetWorkInfoEx(System.IntPtr Work,
			int Worksize,
			int LBufNum,
			int Heapsize,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr){ return spSetWorkInfoEx(Work, Worksize, LBufNum, Heapsize, ref initptr);}

		//##//////////
		//! ポートマネージャ作業領域算出API
		public static int SPCSM_CALC_PORTMAN_WORK(int range){ return SPCM_CALC_PORTMAN_WORK(range);}

		//! 送信バッファ作業領域算出API
		public static int SPCSM_SBUF_CALCWORK(int a,
			int b,
			int c){ return SPCM_SBUF_CALCWORK(a, b, c);}

		//! Order作業領域算出API
		public static int SPCSM_ORDER_WORKSIZE(int numStr){ return SPCM_ORDER_WORKSIZE(numStr);}

		//##//////////
		public static SphingoDef.SPE_RETCODE spcsMcGetEvtInfo(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_INFO info){ return spGetEvtInfo(hdl, ref info);}
		/// <summary>
		/// Calls the same spRecvEvent export as spcsRecvEvent. The two names are interchangeable.
		/// </summary>
		public static int spcsMcRecvEvent(System.IntPtr hdl,
			int size,
			System.IntPtr buf){ return spRecvEvent(hdl, size, buf);}
		/// <summary>
		/// Calls the same spAbort export as spcsAbort.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcAbort(System.IntPtr hdl){ return spAbort(hdl);}
		//##///////////////////////////////////////////////////
		//! ゲーム同期データ受信キューからデータ取得
		public static SphingoDef.SPE_RETCODE spcsMcGetGameDataInfo(System.IntPtr hdl,
			int chno,
			ref SphingoDef.SPS_RECV_INFO info){ return spGetGameDataInfo(hdl, chno, ref info);}
		/// <summary>
		/// Calls the same spRecvGameData export as spcsRecvGameData and returns its raw int result.
		/// </summary>
		public static int spcsMcRecvGameData(System.IntPtr hdl,
			int chno,
			int bufsize,
			System.IntPtr buf){ return spRecvGameData(hdl, chno, bufsize, buf);}

		//##///////////////////////////////////////////////////
		//! タイムアウト設定
		public static SphingoDef.SPE_RETCODE spcsMcSetTimeout(ushort timeout){ return spMcSetTimeout(timeout);}
		//! システムコールバックを登録
		public static SphingoDef.SPE_RETCODE spcsMcSetSysCallback(ref SphingoDef.SPS_MCCALLBACKS cbks){ return spMcSetSysCallback(ref cbks);}
		//! ユーザコールバック関数登録
		public static SphingoDef.SPE_RETCODE spcsMcSetUsrCallback(System.IntPtr Work,
			int num,
			ref SphingoDef.SPS_REGIST_USR_CALLBACK cbks){ return spMcSetUsrCallback(Work, num, ref cbks);}
		//! 応答コマンド取得
		public static SphingoDef.SPE_RETCODE spcsMcGetCmdInfo(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_INFO info){ return spMcGetCmdInfo(hdl, ref info);}
		/// <summary>
		/// Calls spMcGetCmdInfoEx with the same handle and SPS_RECV_INFO reference as
		/// spcsMcGetCmdInfo. It is a separate native export from spGetCmdInfo.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcGetCmdInfoEx(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_INFO info){ return spMcGetCmdInfoEx(hdl, ref info);}
		//! ゲーム同期データ送信
		public static SphingoDef.SPE_RETCODE spcsMcSendGameData(System.IntPtr hdl,
			int chno,
			System.IntPtr data,
			int length){ return spMcSendGameData(hdl, chno, data, length);}
		//! ルームからの離脱要求
		public static SphingoDef.SPE_RETCODE spcsMcLeave(System.IntPtr hdl){ return spMcLeave(hdl);}
		/// <summary>
		/// Calls spMcLeave2, taking only the handle as spcsMcLeave does. Neither wrapper has a
		/// ticket.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcLeave2(System.IntPtr hdl){ return spMcLeave2(hdl);}
		//! ルームからの離脱要求結果の取得
		public static SphingoDef.SPE_RETCODE spcsMcGetLeaveRsp(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LEAVE_RES pOut){ return spMcGetLeaveRsp(hdl, ref pOut);}
		/// <summary>
		/// Reads into the caller's SPS_RECV_LEAVE_RES through the ref, using the spMcGetLeaveRsp2
		/// export.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcGetLeaveRsp2(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LEAVE_RES pOut){ return spMcGetLeaveRsp2(hdl, ref pOut);}
		//! マッチング要求
		public static SphingoDef.SPE_RETCODE spcsMcMatching(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			System.IntPtr data,
			int datasize,
			ref System.IntPtr hdl){ return spMcMatching(ref initptr, data, datasize, ref hdl);}
		/// <summary>
		/// _EX counterpart of spcsMcMatching, taking SPS_INIT_CONNECTION_EX. data and datasize
		/// describe a caller-owned buffer, and hdl is the caller's own handle variable.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcMatchingEx(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			System.IntPtr data,
			int datasize,
			ref System.IntPtr hdl){ return spMcMatchingEx(ref initptr, data, datasize, ref hdl);}
		/// <summary>
		/// Adds a second caller-owned buffer, userdata with userdatasize, to the spcsMcMatching
		/// arguments. Each pointer and size pair is forwarded unchanged.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcMatching2(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			System.IntPtr data,
			int datasize,
			System.IntPtr userdata,
			int userdatasize,
			ref System.IntPtr hdl){ return spMcMatching2(ref initptr, data, datasize, userdata, userdatasize, ref hdl);}
		/// <summary>
		/// _EX form of spcsMcMatching2 with SPS_INIT_CONNECTION_EX. The rest of the arguments are
		/// the same.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcMatching2Ex(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			System.IntPtr data,
			int datasize,
			System.IntPtr userdata,
			int userdatasize,
			ref System.IntPtr hdl){ return spMcMatching2Ex(ref initptr, data, datasize, userdata, userdatasize, ref hdl);}
		//! マッチング要求結果の取得
		public static SphingoDef.SPE_RETCODE spcsMcGetMatchingRsp(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_MATCHING_RES pOut){ return spMcGetMatchingRsp(hdl, ref pOut);}
		/// <summary>
		/// Calls spMcGetMatchingRsp2 and reads into the caller's SPS_RECV_MATCHING_RES through the
		/// ref.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcGetMatchingRsp2(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_MATCHING_RES pOut){ return spMcGetMatchingRsp2(hdl, ref pOut);}
		//! マッチングの最終的な結果（ユーザ、ルームの情報）の取得
		public static SphingoDef.SPE_RETCODE spcsMcGetMatchingResult(System.IntPtr hdl,
			int size,
			System.IntPtr pOut){ return spMcGetMatchingResult(hdl, size, pOut);}
		/// <summary>
		/// pOut is a raw address paired with size, so the caller allocates the buffer and decides
		/// how to interpret the bytes. The Ex export is otherwise called with the same arguments as
		/// spcsMcGetMatchingResult.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcGetMatchingResultEx(System.IntPtr hdl,
			int size,
			System.IntPtr pOut){ return spMcGetMatchingResultEx(hdl, size, pOut);}
		//! ログイン要求
		public static SphingoDef.SPE_RETCODE spcsMcLogin(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref System.IntPtr hdl){ return spMcLogin(ref initptr, ref hdl);}
		/// <summary>
		/// _EX counterpart of spcsMcLogin. Unlike spcsLogin, the Mc login calls take no ticket,
		/// only the connection struct and the handle variable.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcLoginEx(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref System.IntPtr hdl){ return spMcLoginEx(ref initptr, ref hdl);}
		/// <summary>
		/// Calls spMcLogin2 with the non-EX connection struct and the caller's handle variable.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcLogin2(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref System.IntPtr hdl){ return spMcLogin2(ref initptr, ref hdl);}
		/// <summary>
		/// Calls spMcLogin2Ex with SPS_INIT_CONNECTION_EX and the caller's handle variable.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcLogin2Ex(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref System.IntPtr hdl){ return spMcLogin2Ex(ref initptr, ref hdl);}
		//! ログイン結果取得
		public static SphingoDef.SPE_RETCODE spcsMcGetLoginRsp(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LOGIN_RES pOut){ return spMcGetLoginRsp(hdl, ref pOut);}
		/// <summary>
		/// Calls spMcGetLoginRsp2 and fills the same SPS_RECV_LOGIN_RES type as spcsMcGetLoginRsp.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcGetLoginRsp2(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LOGIN_RES pOut){ return spMcGetLoginRsp2(hdl, ref pOut);}
		//! 配送サーバ情報取得
		public static SphingoDef.SPE_RETCODE spcsMcGetDistInfo(System.IntPtr hdl,
			int number,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES pOut){ return spMcGetDistInfo(hdl, number, ref pOut);}
		/// <summary>
		/// number selects the entry. The result goes into an SPS_RECV_LOGIN_DIST_RES_EX through the
		/// ref.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcGetDistInfoEx(System.IntPtr hdl,
			int number,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES_EX pOut){ return spMcGetDistInfoEx(hdl, number, ref pOut);}
		/// <summary>
		/// Calls spMcGetDistInfo2 with the non-EX result struct.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcGetDistInfo2(System.IntPtr hdl,
			int number,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES pOut){ return spMcGetDistInfo2(hdl, number, ref pOut);}
		/// <summary>
		/// Calls spMcGetDistInfo2Ex with the EX result struct.
		/// </summary>
		public static SphingoDef.SPE_RETCODE spcsMcGetDistInfo2Ex(System.IntPtr hdl,
			int number,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES_EX pOut){ return spMcGetDistInfo2Ex(hdl, number, ref pOut);}
		//! ログイン結果開放
		public static SphingoDef.SPE_RETCODE spcsMcFreeLoginRsp(System.IntPtr hdl){ return spMcFreeLoginRsp(hdl);}

		/// <summary>
		/// Cdecl marks how native code calls into managed code through this delegate, which has to
		/// match the convention the library uses. userdata arrives as a ref IntPtr, so the handler
		/// receives a reference to a pointer-sized value rather than the value itself.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SpCallBackFunctionDelegate(System.IntPtr ses,
			ref System.IntPtr userdata);
		/// <summary>
		/// Second argument is a ref IntPtr named data. The delegate type is shared by
		/// spcsSetLoginCallback and spcsSetLoginEvtCallback, and the same rule applies: keep the
		/// delegate instance reachable while it is registered.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SpLoginCallBackFunctionDelegate(System.IntPtr ses,
			ref System.IntPtr data);
		#endregion これから使うもの

		#region _swig_wrapper.cpp
		/// <summary>
		/// Every import below uses Cdecl with an explicit EntryPoint that matches the method name,
		/// so renaming a C# method does not change the native symbol it binds to. Binding happens
		/// on first call, so a missing export shows up then as an EntryPointNotFoundException.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSendAppCmd")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSendAppCmd(System.IntPtr hdl,
			System.IntPtr data,
			int size,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSendAppEvt")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSendAppEvt(System.IntPtr hdl,
			System.IntPtr data,
			int size);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetAttribute")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetAttribute(System.IntPtr hdl,
			uint destSPID,
			uint attr,
			ref ushort ticket);

		/// <summary>
		/// Public import with no spcs* forwarder. It takes only the handle, target and ticket, with
		/// no attribute value, unlike spSetAttribute.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetAttribute")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetAttribute(System.IntPtr hdl,
			uint destSPID,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spJoinToDistributor")]
		public static extern unsafe SphingoDef.SPE_RETCODE spJoinToDistributor(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref System.IntPtr hdl,
			ref ushort ticket);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spJoinToDistributorEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spJoinToDistributorEx(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref System.IntPtr hdl,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLeaveFromDistributor")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLeaveFromDistributor(System.IntPtr hdl,
			ref ushort ticket);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLeaveFromDistributor2")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLeaveFromDistributor2(System.IntPtr hdl,
			ref ushort ticket);

		/// <summary>
		/// Takes an SPS_ADDR_INFO by reference; this is a different struct from the
		/// SPS_ADDR_INFO_EX used by the _EX variants. protocol and dstSPID are plain values.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spChangeDistributor")]
		public static extern unsafe SphingoDef.SPE_RETCODE spChangeDistributor(System.IntPtr hdl,
			ref SphingoDef.SPS_ADDR_INFO addrinfo,
			int protocol,
			uint dstSPID,
			ref ushort ticket);
		/// <summary>
		/// Same signature as spChangeDistributor, bound to the spChangeDistributor2 export.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spChangeDistributor2")]
		public static extern unsafe SphingoDef.SPE_RETCODE spChangeDistributor2(System.IntPtr hdl,
			ref SphingoDef.SPS_ADDR_INFO addrinfo,
			int protocol,
			uint dstSPID,
			ref ushort ticket);
		/// <summary>
		/// _EX variant taking SPS_ADDR_INFO_EX by reference. The other arguments match
		/// spChangeDistributor.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spChangeDistributorEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spChangeDistributorEx(System.IntPtr hdl,
			ref SphingoDef.SPS_ADDR_INFO_EX addrinfo,
			int protocol,
			uint dstSPID,
			ref ushort ticket);
		/// <summary>
		/// _EX form of spChangeDistributor2, with the same argument list as spChangeDistributorEx.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spChangeDistributor2Ex")]
		public static extern unsafe SphingoDef.SPE_RETCODE spChangeDistributor2Ex(System.IntPtr hdl,
			ref SphingoDef.SPS_ADDR_INFO_EX addrinfo,
			int protocol,
			uint dstSPID,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetJoinDistTimeout")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetJoinDistTimeout(ushort timeout);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spAbort")]
		public static extern unsafe SphingoDef.SPE_RETCODE spAbort(System.IntPtr hdl);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetTimeOfDay")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetTimeOfDay(System.IntPtr hdl,
			int time_sec,
			int time_usec,
			ref ushort ticket);

		/// <summary>
		/// mmode is declared as the enum type, so the marshaler passes its underlying integer
		/// value.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSendGameData")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSendGameData(System.IntPtr hdl,
			uint destSPID,
			int chno,
			System.IntPtr data,
			int length,
			SphingoDef.SPE_MULTICAST_MODE mmode);

		/// <summary>
		/// Same argument list as spSendGameData, bound to spPutGameData.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPutGameData")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPutGameData(System.IntPtr hdl,
			uint destSPID,
			int chno,
			System.IntPtr data,
			int length,
			SphingoDef.SPE_MULTICAST_MODE mmode);

		/// <summary>
		/// userSPIDs is marked [In], so it is marshaled only toward native code. A null array is
		/// passed as a null pointer.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSendGameDataToUsers")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSendGameDataToUsers(System.IntPtr hdl,
			uint destSPID,
			int chno,
			[In]uint[] userSPIDs,
			int numUsers,
			System.IntPtr data,
			int length);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPutGameDataToUsers")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPutGameDataToUsers(System.IntPtr hdl,
			uint destSPID,
			int chno,
			[In]uint[] userSPIDs,
			int numUsers,
			System.IntPtr data,
			int length);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spCreateLobby")]
		public static extern unsafe SphingoDef.SPE_RETCODE spCreateLobby(System.IntPtr hdl,
			uint LobbyAttr,
			ref ushort ticket);

		/// <summary>
		/// LPStr makes the marshaler allocate a null-terminated ANSI copy of argment for the call
		/// and release it afterward. Native code must not keep that pointer after returning.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spCreateRoom")]
		public static extern unsafe SphingoDef.SPE_RETCODE spCreateRoom(System.IntPtr hdl,
			uint RoomAttr,
			byte GStype,
			[MarshalAs(UnmanagedType.LPStr)]string argment,
			byte arg_size,
			ref ushort ticket);

		/// <summary>
		/// Public import with no spcs* forwarder. It takes a target and a ticket like
		/// spJoinToLobby.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spDeleteLobby")]
		public static extern unsafe SphingoDef.SPE_RETCODE spDeleteLobby(System.IntPtr hdl,
			uint destSPID,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spJoinToLobby")]
		public static extern unsafe SphingoDef.SPE_RETCODE spJoinToLobby(System.IntPtr hdl,
			uint destSPID,
			ref ushort ticket);

		/// <summary>
		/// passwd gets the same temporary ANSI copy treatment as argment in spCreateRoom.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spJoinToRoom")]
		public static extern unsafe SphingoDef.SPE_RETCODE spJoinToRoom(System.IntPtr hdl,
			uint destSPID,
			[MarshalAs(UnmanagedType.LPStr)]string passwd,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLeaveFromLobby")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLeaveFromLobby(System.IntPtr hdl,
			ref ushort ticket);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLeaveFromLobby2")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLeaveFromLobby2(System.IntPtr hdl,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLeaveFromRoom")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLeaveFromRoom(System.IntPtr hdl,
			ref ushort ticket);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLeaveFromRoom2")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLeaveFromRoom2(System.IntPtr hdl,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spCreateJoinRoom")]
		public static extern unsafe SphingoDef.SPE_RETCODE spCreateJoinRoom(System.IntPtr hdl,
			ref SphingoDef.SPS_QUERYPARAM qparam,
			ref SphingoDef.SPS_CREATEPARAM cparam,
			ref ushort ticket);

		/// <summary>
		/// The return is read as a 4-byte integer and surfaced as SPE_RETCODE. Because C# enums
		/// accept any value of their underlying type, an undefined code still arrives as a number.
		/// items is an untyped void*, which lets both property widths share this import.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetProperty")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetProperty(System.IntPtr hdl,
			uint destSPID,
			int numItem,
			void* items,
			ref ushort ticket);

		/// <summary>
		/// ref byte makes the marshaler pass the address of the referenced byte. When it is an
		/// array element, that array is pinned for the call.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetProperty")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetProperty(System.IntPtr hdl,
			uint destSPID,
			int numItem,
			ref byte items,
			ref ushort ticket);

		/// <summary>
		/// Raw uint* parameter, so the caller or the wrapper must supply a pinned or native
		/// address. spcsGatherProperty does this with fixed.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGatherProperty")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spGatherProperty(System.IntPtr hdl,
			int propType,
			uint* spidList,
			int numSpid,
			ref ushort ticket);

		/// <summary>
		/// Same 4-byte return marshaling as spSetProperty. All filter values are passed by value.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spQuery")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spQuery(System.IntPtr hdl,
			int objtype,
			uint depSPID,
			int MaxDimands,
			uint attr_mask,
			uint attr_cmp,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spQueryGameServer")]
		public static extern unsafe SphingoDef.SPE_RETCODE spQueryGameServer(System.IntPtr hdl,
			uint destSPID,
			ref ushort ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetCmdInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetCmdInfo(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_INFO info);

		/// <summary>
		/// ticketNo is a ushort, the same type that the command calls write through their ref
		/// ticket parameters.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetCmdInfoByTicket")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetCmdInfoByTicket(System.IntPtr hdl,
			ushort ticketNo,
			ref SphingoDef.SPS_RECV_INFO info);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetEvtInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetEvtInfo(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_INFO info);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetGameDataInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetGameDataInfo(System.IntPtr hdl,
			int chno,
			ref SphingoDef.SPS_RECV_INFO info);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spRecvCmdRsp")]
		public static extern unsafe int spRecvCmdRsp(System.IntPtr hdl,
			int size,
			System.IntPtr buf);

		/// <summary>
		/// Unlike spRecvCmdRsp, buf is a ref IntPtr. The native side receives the address of the
		/// caller's IntPtr variable, not the buffer address held in it.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spRecvCmdRspByTicket")]
		public static extern unsafe int spRecvCmdRspByTicket(System.IntPtr hdl,
			ushort ticketNo,
			int size,
			ref System.IntPtr buf);

		/// <summary>
		/// Returns a raw int, as do spRecvCmdRsp and spRecvGameData.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spRecvEvent")]
		public static extern unsafe int spRecvEvent(System.IntPtr hdl,
			int size,
			System.IntPtr buf);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spRecvGameData")]
		public static extern unsafe int spRecvGameData(System.IntPtr hdl,
			int chno,
			int bufsize,
			System.IntPtr buf);

		/// <summary>
		/// SPCM_* imports bind to native exports named in macro style. The managed side does no
		/// arithmetic, so each result is whatever the loaded library computes.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_CHWORK")]
		public static extern unsafe int SPCM_CALC_CHWORK(int numStr);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_AWORK_SIZE")]
		public static extern unsafe int SPCM_CALC_AWORK_SIZE(int RLBNUM,
			int HEAPS,
			int numUch);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_BWORK_SIZE")]
		public static extern unsafe int SPCM_CALC_BWORK_SIZE(int RLBNUM,
			int HEAPS);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_REGISTCBK_SIZE")]
		public static extern unsafe int SPCM_CALC_REGISTCBK_SIZE(int num);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_PINGWORKSIZE")]
		public static extern unsafe int SPCM_CALC_PINGWORKSIZE(int num);

		/// <summary>
		/// A delegate parameter is marshaled as a Cdecl function pointer, as declared on
		/// SpCallBackFunctionDelegate. The thunk is valid only while the delegate object is alive.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetCallback")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetCallback(int chno,
			Sphingo.SpCallBackFunctionDelegate p,
			System.IntPtr userdata);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetCmdCallback")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetCmdCallback(Sphingo.SpCallBackFunctionDelegate p,
			System.IntPtr userdata);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetEvtCallback")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetEvtCallback(Sphingo.SpCallBackFunctionDelegate p,
			System.IntPtr userdata);

		/// <summary>
		/// LPArray with [In] passes the array as a pointer to its first element and marshals it
		/// only in the inward direction. num travels separately, so nothing here ties it to
		/// cbks.Length.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetUsrCallback")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetUsrCallback(System.IntPtr Work,
			int num,
			[MarshalAs(UnmanagedType.LPArray), In]SphingoDef.SPS_REGIST_USR_CALLBACK[] cbks);

		/// <summary>
		/// Takes no handle, so the last error it returns is not tied to a particular session.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetLastErr")]
		public static extern unsafe SphingoDef.SPE_ERRCODE spGetLastErr();

		/// <summary>
		/// The array is passed as a pointer to its first element, and the codes written are copied back.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetLastErrHist")]
		public static extern unsafe void spGetLastErrHist([MarshalAs(UnmanagedType.LPArray), Out]int[] pout,
			int histnum);

		/// <summary>
		/// All five arguments are values. work is only an address, so the caller keeps ownership
		/// and must keep that memory allocated while the library may use it.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spInit")]
		public static extern unsafe SphingoDef.SPE_RETCODE spInit(System.IntPtr work,
			int worksize,
			int LBufNum,
			int Heapsize,
			int fundamental);

		/// <summary>
		/// Takes no arguments and returns nothing, so no failure can be reported to the caller
		/// through this call.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spExit")]
		public static extern unsafe void spExit();

		/// <summary>
		/// No arguments and no return value, like spExit. Its effect is visible only through later
		/// calls.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spExecRecvServer")]
		public static extern unsafe void spExecRecvServer();

		/// <summary>
		/// Send-side counterpart of spExecRecvServer with the same empty signature.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spExecSendServer")]
		public static extern unsafe void spExecSendServer();

		/// <summary>
		/// Three int values are forwarded as given, with no range checks on the managed side.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetKeepAliveParam")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetKeepAliveParam(int RetryCounter,
			int SendInterval,
			int RecvInterval);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetTcpNodelayMode")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetTcpNodelayMode();

		/// <summary>
		/// work is a ref IntPtr, so the native side gets the address of the caller's variable
		/// rather than the memory address stored in it. startport and endport are ushort, which
		/// limits each to 0 to 65535.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetPortInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetPortInfo(ref System.IntPtr work,
			int worksize,
			ushort startport,
			ushort endport);

		/// <summary>
		/// Raw byte* with no length. Wrappers pin a managed array with fixed before calling.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetRsaPublicKey")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetRsaPublicKey(System.IntPtr work,
			int worksize,
			byte* pubkey);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetRsaPublicKey2")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetRsaPublicKey2(System.IntPtr work,
			int worksize,
			byte* pubkey);
		/// <summary>
		/// Takes a byte* plus an explicit uint size, unlike spSetRsaPublicKey and
		/// spSetRsaPublicKey2.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetRsaPublicKey2DerForm")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetRsaPublicKey2DerForm(System.IntPtr work,
			int worksize,
			byte* pubkey,
			uint pubkey_size);

		/// <summary>
		/// Same pointer and size shape as spSetRsaPublicKey2DerForm. It has no spcs* forwarder, so
		/// callers pin cert themselves.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetCertificate")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetCertificate(System.IntPtr work,
			int worksize,
			byte* cert,
			uint certsize);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetLoginTimeout")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetLoginTimeout(ushort timeout);

		/// <summary>
		/// The login callback delegate is marshaled to a Cdecl function pointer, so it falls under
		/// the same lifetime rule as the other callbacks.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetLoginCallback")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetLoginCallback(Sphingo.SpLoginCallBackFunctionDelegate p,
			System.IntPtr userdata);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetLoginEvtCallback")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetLoginEvtCallback(Sphingo.SpLoginCallBackFunctionDelegate p,
			System.IntPtr userdata);

		/// <summary>
		/// The native entry point receives the addresses of three caller variables: the login info
		/// struct, the handle, and an IntPtr-sized ticket.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLogin")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLogin(ref SphingoDef.SPS_LOGIN_INFO infoptr,
			ref System.IntPtr hdl,
			ref System.IntPtr ticket);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLoginEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLoginEx(ref SphingoDef.SPS_LOGIN_INFO_EX infoptr,
			ref System.IntPtr hdl,
			ref System.IntPtr ticket);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLogin2")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLogin2(ref SphingoDef.SPS_LOGIN_INFO2 infoptr,
			ref System.IntPtr hdl,
			ref System.IntPtr ticket);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spLogin2Ex")]
		public static extern unsafe SphingoDef.SPE_RETCODE spLogin2Ex(ref SphingoDef.SPS_LOGIN_INFO2_EX infoptr,
			ref System.IntPtr hdl,
			ref System.IntPtr ticket);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetLoginResponse")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetLoginResponse(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LOGIN_RES destptr);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetLoginResponse2")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetLoginResponse2(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LOGIN_RES destptr);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetLoginDistInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetLoginDistInfo(System.IntPtr hdl,
			int distNo,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES data);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetLoginDistInfoEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetLoginDistInfoEx(System.IntPtr hdl,
			int distNo,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES_EX data);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetLoginDistInfo2")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetLoginDistInfo2(System.IntPtr hdl,
			int distNo,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES data);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetLoginDistInfo2Ex")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetLoginDistInfo2Ex(System.IntPtr hdl,
			int distNo,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES_EX data);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spFreeLoginResponse")]
		public static extern unsafe SphingoDef.SPE_RETCODE spFreeLoginResponse(System.IntPtr hdl);

		/// <summary>
		/// username and passwd are each marshaled to temporary ANSI strings. UserAttr is a raw
		/// address whose byte count is given separately by attrlen.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetLoginInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetLoginInfo(uint RemoteAddr,
			ushort RemotePortNo,
			uint LocalAddr,
			System.IntPtr UserAttr,
			int attrlen,
			[MarshalAs(UnmanagedType.LPStr)]string username,
			[MarshalAs(UnmanagedType.LPStr)]string passwd,
			ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref SphingoDef.SPS_LOGIN_INFO infoptr);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetLoginInfoEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetLoginInfoEx(ref SphingoDef.SPS_ADDR_INFO_EX pRemoteAddr,
			ref SphingoDef.SPS_ADDR_INFO_EX pLocalAddr,
			System.IntPtr UserAttr,
			int attrlen,
			[MarshalAs(UnmanagedType.LPStr)]string username,
			[MarshalAs(UnmanagedType.LPStr)]string passwd,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref SphingoDef.SPS_LOGIN_INFO_EX infoptr);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetLoginInfo2")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetLoginInfo2(uint RemoteAddr,
			ushort RemotePortNo,
			uint LocalAddr,
			System.IntPtr UserData,
			int attrlen,
			[MarshalAs(UnmanagedType.LPStr)]string username,
			[MarshalAs(UnmanagedType.LPStr)]string passwd,
			ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref SphingoDef.SPS_LOGIN_INFO2 infoptr);
		/// <summary>
		/// The fourth parameter is named UserAttr here but UserData in the spcsSetLoginInfo2Ex
		/// wrapper. It is the same IntPtr position, forwarded unchanged.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetLoginInfo2Ex")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetLoginInfo2Ex(ref SphingoDef.SPS_ADDR_INFO_EX pRemoteAddr,
			ref SphingoDef.SPS_ADDR_INFO_EX pLocalAddr,
			System.IntPtr UserAttr,
			int attrlen,
			[MarshalAs(UnmanagedType.LPStr)]string username,
			[MarshalAs(UnmanagedType.LPStr)]string passwd,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref SphingoDef.SPS_LOGIN_INFO2_EX infoptr);

		/// <summary>
		/// Takes an SPS_PING_PARAM by reference and has no spcs* forwarder, so callers invoke it
		/// directly.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPingInit")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPingInit(ref SphingoDef.SPS_PING_PARAM param);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPingInitEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPingInitEx(ref SphingoDef.SPS_PING_PARAM_EX param);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPingExit")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPingExit();

		/// <summary>
		/// The ping target handle is a UIntPtr, not the IntPtr used for session handles, so the two
		/// kinds cannot be mixed without conversion. It is passed by reference so the native side
		/// can store into the caller's variable.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPingSetTarget")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPingSetTarget(ref SphingoDef.SPS_SETPINGTARGET targ,
			ref System.UIntPtr hdl);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPingSetTargetEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPingSetTargetEx(ref SphingoDef.SPS_SETPINGTARGET_EX targ,
			ref System.UIntPtr hdl);

		/// <summary>
		/// Returns a raw int rather than SPE_RETCODE.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPingStart")]
		public static extern unsafe int spPingStart();

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPingStop")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPingStop();

		/// <summary>
		/// Takes the ping handle by value and two ref outputs. The status enum and the uint are
		/// written through the caller's variables.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPingGetResult")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPingGetResult(System.UIntPtr hdl,
			ref SphingoDef.SPE_PING_SVSTAT pStat,
			ref uint pRtt);

		/// <summary>
		/// plen and pdata are references to caller variables, so native code can store a length and
		/// an address in them. Any bytes behind pdata have to be copied out with Marshal methods,
		/// using plen.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spPingGetReplyData")]
		public static extern unsafe SphingoDef.SPE_RETCODE spPingGetReplyData(System.UIntPtr hdl,
			ref int plen,
			ref System.IntPtr pdata);

		/// <summary>
		/// Forwards both ints to a native export. Nothing is computed in managed code.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_MAX")]
		public static extern unsafe int SPCM_MAX(int a,
			int b);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_MIN")]
		public static extern unsafe int SPCM_MIN(int a,
			int b);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_RECV_LBNUM")]
		public static extern unsafe int SPCM_CALC_RECV_LBNUM(int br,
			int ps);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_RECV_HEAPS")]
		public static extern unsafe int SPCM_CALC_RECV_HEAPS(int br,
			int ps);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_SEND_LBNUM")]
		public static extern unsafe int SPCM_CALC_SEND_LBNUM(int br,
			int ps);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_SEND_HEAPS")]
		public static extern unsafe int SPCM_CALC_SEND_HEAPS(int br,
			int ps);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetDistributorInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetDistributorInfo(uint addr,
			ushort portNo,
			uint destSPID,
			ref SphingoDef.SPS_INIT_CONNECTION initptr);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetDistributorInfoEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetDistributorInfoEx(ref SphingoDef.SPS_ADDR_INFO_EX addr,
			uint destSPID,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetUserInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetUserInfo(uint addr,
			uint userSPID,
			uint userAttr,
			ref SphingoDef.SPS_INIT_CONNECTION initptr);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetUserInfoEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetUserInfoEx(ref SphingoDef.SPS_ADDR_INFO_EX addr,
			uint userSPID,
			uint userAttr,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr);

		/// <summary>
		/// SPIDptr is a ref uint, so the id is written into the caller's variable. spGetLobbySPID,
		/// spGetRoomSPID and spGetUserSPID share this shape.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetDistributorSPID")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetDistributorSPID(System.IntPtr hdl,
			ref uint SPIDptr);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetLobbySPID")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetLobbySPID(System.IntPtr hdl,
			ref uint SPIDptr);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetRoomSPID")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetRoomSPID(System.IntPtr hdl,
			ref uint SPIDptr);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetUserSPID")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetUserSPID(System.IntPtr hdl,
			ref uint SPIDptr);

		/// <summary>
		/// Takes no handle, whereas spGetSendBufInfo below takes one. Both fill an SPS_BUF_INFO
		/// through the ref.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetRecvBufInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetRecvBufInfo(ref SphingoDef.SPS_BUF_INFO dst);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetSendBufInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetSendBufInfo(System.IntPtr hdl,
			ref SphingoDef.SPS_BUF_INFO dst);

		/// <summary>
		/// flag is a plain int passed by value. The SPS_STATISTICS result is written into the
		/// caller's variable.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetStatistics")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetStatistics(System.IntPtr hdl,
			int flag,
			ref SphingoDef.SPS_STATISTICS pout);

		/// <summary>
		/// Work is an address and Worksize a separate int. The LBufNum and Heapsize arguments have
		/// the same names as those of spInit.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetWorkInfo")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetWorkInfo(System.IntPtr Work,
			int Worksize,
			int LBufNum,
			int Heapsize,
			ref SphingoDef.SPS_INIT_CONNECTION initptr);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spSetWorkInfoEx")]
		public static extern unsafe SphingoDef.SPE_RETCODE spSetWorkInfoEx(System.IntPtr Work,
			int Worksize,
			int LBufNum,
			int Heapsize,
			ref SphingoDef.SPS_INIT_CONNECTION_EX initptr);

		/// <summary>
		/// The status comes back as a plain int through the ref, not as an enum, so any value can
		/// appear.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetConnectionStatus")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetConnectionStatus(System.IntPtr hdl,
			ref int status);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetUserStatus")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetUserStatus(System.IntPtr hdl,
			ref int status);

		/// <summary>
		/// Takes a ushort ticketNo like spGetCmdInfoByTicket and writes an int status into the
		/// caller's variable.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spGetCommandStatus")]
		public static extern unsafe SphingoDef.SPE_RETCODE spGetCommandStatus(System.IntPtr hdl,
			ushort ticketNo,
			ref int status);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_CALC_PORTMAN_WORK")]
		public static extern unsafe int SPCM_CALC_PORTMAN_WORK(int range);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_SBUF_CALCWORK")]
		public static extern unsafe int SPCM_SBUF_CALCWORK(int a,
			int b,
			int c);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "SPCM_ORDER_WORKSIZE")]
		public static extern unsafe int SPCM_ORDER_WORKSIZE(int numStr);

		/// <summary>
		/// The Mc imports all declare a 4-byte integer return mapped to SPE_RETCODE, like
		/// spSetProperty.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcSetTimeout")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcSetTimeout(ushort timeout);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcSetSysCallback")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcSetSysCallback(ref SphingoDef.SPS_MCCALLBACKS cbks);

		/// <summary>
		/// cbks is a reference to a single SPS_REGIST_USR_CALLBACK, not an array. num is forwarded
		/// alongside that address unchanged.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcSetUsrCallback")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcSetUsrCallback(System.IntPtr Work,
			int num,
			ref SphingoDef.SPS_REGIST_USR_CALLBACK cbks);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetCmdInfo")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetCmdInfo(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_INFO info);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetCmdInfoEx")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetCmdInfoEx(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_INFO info);

		/// <summary>
		/// Has no destination id or multicast mode, unlike spSendGameData. Only the handle, channel
		/// and caller-owned buffer are passed.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcSendGameData")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcSendGameData(System.IntPtr hdl,
			int chno,
			System.IntPtr data,
			int length);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcLeave")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcLeave(System.IntPtr hdl);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcLeave2")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcLeave2(System.IntPtr hdl);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetLeaveRsp")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetLeaveRsp(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LEAVE_RES pOut);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetLeaveRsp2")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetLeaveRsp2(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LEAVE_RES pOut);

		/// <summary>
		/// The caller's handle variable is passed by reference, as in the Mc login calls. data and
		/// datasize describe a caller-owned buffer.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcMatching")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcMatching(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			System.IntPtr data,
			int datasize,
			ref System.IntPtr hdl);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcMatchingEx")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcMatchingEx(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			System.IntPtr data,
			int datasize,
			ref System.IntPtr hdl);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcMatching2")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcMatching2(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			System.IntPtr data,
			int datasize,
			System.IntPtr userdata,
			int userdatasize,
			ref System.IntPtr hdl);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcMatching2Ex")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcMatching2Ex(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			System.IntPtr data,
			int datasize,
			System.IntPtr userdata,
			int userdatasize,
			ref System.IntPtr hdl);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetMatchingRsp")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetMatchingRsp(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_MATCHING_RES pOut);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetMatchingRsp2")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetMatchingRsp2(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_MATCHING_RES pOut);

		/// <summary>
		/// pOut is a raw address with a separate size, so the caller provides the buffer memory and
		/// keeps ownership of it.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetMatchingResult")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetMatchingResult(System.IntPtr hdl,
			int size,
			System.IntPtr pOut);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetMatchingResultEx")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetMatchingResultEx(System.IntPtr hdl,
			int size,
			System.IntPtr pOut);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcLogin")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcLogin(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref System.IntPtr hdl);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcLoginEx")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcLoginEx(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref System.IntPtr hdl);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcLogin2")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcLogin2(ref SphingoDef.SPS_INIT_CONNECTION initptr,
			ref System.IntPtr hdl);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcLogin2Ex")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcLogin2Ex(ref SphingoDef.SPS_INIT_CONNECTION_EX initptr,
			ref System.IntPtr hdl);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetLoginRsp")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetLoginRsp(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LOGIN_RES pOut);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetLoginRsp2")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetLoginRsp2(System.IntPtr hdl,
			ref SphingoDef.SPS_RECV_LOGIN_RES pOut);

		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetDistInfo")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetDistInfo(System.IntPtr hdl,
			int number,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES pOut);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetDistInfoEx")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetDistInfoEx(System.IntPtr hdl,
			int number,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES_EX pOut);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetDistInfo2")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetDistInfo2(System.IntPtr hdl,
			int number,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES pOut);
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcGetDistInfo2Ex")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcGetDistInfo2Ex(System.IntPtr hdl,
			int number,
			ref SphingoDef.SPS_RECV_LOGIN_DIST_RES_EX pOut);

		/// <summary>
		/// Takes only the handle and returns the 4-byte SPE_RETCODE, like spFreeLoginResponse,
		/// which is used by the non-Mc login path.
		/// </summary>
		[DllImport(SPHINGO_DLL_NAME, CallingConvention = CallingConvention.Cdecl, EntryPoint = "spMcFreeLoginRsp")]
		[return: MarshalAs(UnmanagedType.I4)]
		public static extern unsafe SphingoDef.SPE_RETCODE spMcFreeLoginRsp(System.IntPtr hdl);

		#endregion
	}
}
