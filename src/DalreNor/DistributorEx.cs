/*
 * Wraps a native client library to run one session with a distributor server. Initialize allocates
 * native send, receive, work and channel-callback buffers, applies connection settings and starts
 * an asynchronous address lookup; after that, Execute must be called repeatedly to drive the
 * session. Each Execute call polls events, then command responses, then game data on each
 * configured channel, and moves a Phase value from AsyncWait through Start and Connection to
 * Terminate or Error. Request methods such as JoinLobby or CreateRoom only send a request and
 * return a ticket; the result arrives later through PollingResponse, which updates the cached
 * SPIDs and calls onCmdResponse. Send methods place a header and payload in the shared send
 * buffer, and Dispose frees the native buffers.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Dorbetor;

namespace DalreNor
{
	using Sphingo = Dorbetor.Sphingo;
	using SphingoDef = Dorbetor.SphingoDef;
	public class DistributorEx : IDisposable, IDistributor
	{
		#region ClassDefs
		/// <summary>
		/// Values are spaced ten apart, and Execute uses Start + 1 (11) as an unnamed waiting state
		/// after the join request is sent. No switch case matches 11, so the phase stays there
		/// until a poll result replaces it.
		/// </summary>
		public enum Phase : int
		{
			AsyncWait	= 0,
			Start		= 10,
			Connection	= 20,
			Terminate	= 30,
			Error		= 40,
		}
		#endregion

		public const int systemPacketVersion = 1;	// システムパケットヘッダーバージョン

		IntPtr	workPtr;							// ワークバッファポインター
		IntPtr	sendPtr;							// 送信バッファポインター
		IntPtr	recvPtr;							// 受信バッファポインター
		IntPtr	chCbPtr;							// コールバック登録情報ポインター

		SphingoDef.SPS_ADDR_INFO_EX		dsAddr;			// ディストリビュータアドレス
		/// <summary>
		/// The array length comes from Context.appUseChList at construction, so that list must
		/// already be filled when a DistributorEx is created; Initialize writes one entry per
		/// channel.
		/// </summary>
		SphingoDef.SPS_REGIST_USR_CALLBACK[]	chCbList	= new SphingoDef.SPS_REGIST_USR_CALLBACK[Context.appUseChList.Length];	// コールバック登録情報

		uint	distSPID;							// ディストリビュータSPID
		uint	lobbySPID;							// ロビーSPID
		uint	roomSPID;							// ルームSPID
		uint	userSPID;							// ユーザーSPID
		uint	gsSPID;								// ゲームサーバーSPID

		/// <summary>
		/// Channel used for system packets. PollingGameData decodes packets on this channel with
		/// SystemPacketHeader instead of PacketHeader, and SendSystemData always sends on it.
		/// </summary>
		int		systemDataCh		= 18;			// システムデータ使用チャンネル
		/// <summary>
		/// One ticket field is shared by every request method: each call overwrites it, so a caller
		/// must keep the returned value to match it against the ticketNo later passed to
		/// onCmdResponse.
		/// </summary>
		ushort	ticket;								// チケット番号
		bool	initialized			= false;		// 初期化済みフラグ

		/// <summary>
		/// The same structure is filled step by step by spcsSetWorkInfoEx, spcsSetUserInfoEx and
		/// spcsSetDistributorInfoEx, then passed to spcsJoinToDistributorEx, so those calls must
		/// run in that order before the join.
		/// </summary>
		SphingoDef.SPS_INIT_CONNECTION_EX		param			= new SphingoDef.SPS_INIT_CONNECTION_EX();	// 初期化(実行中)情報
		/// <summary>
		/// Shared by all three polling methods. Each poll overwrites it, so LastSender reports the
		/// sender of whatever was received most recently, whether that was an event, a response or
		/// game data.
		/// </summary>
		SphingoDef.SPS_RECV_INFO				recvInfo		= new SphingoDef.SPS_RECV_INFO();			// 受信情報

		/// <summary>
		/// Stays zero until JoinDistributor succeeds. Every polling method returns the current
		/// phase without reading while it is zero.
		/// </summary>
		IntPtr	handle 				= System.IntPtr.Zero;		// ディストリビュータハンドル
		/// <summary>
		/// Starts at Error, so a caller polling before Initialize sees an error state. Execute also
		/// checks the initialized flag separately.
		/// </summary>
		Phase	phase				= Phase.Error;				// 動作フェーズ

		public	DistributorEx(){
			// Default user attribute passed to spcsSetUserInfoEx; callers can change UserAttr
			// before Initialize to use a different value.
			UserAttr = 0x20400400;
		}

		public int LastResCode {get; private set;}			// 最後にレスポンスの来たコマンドの結果コード
		public Phase NowPhase{get{return phase;}}			// 現在の動作フェーズ
		public uint DistSPID {get{return distSPID;}}		// ディストリビュータのSPID
		public uint LobbySPID {get{return lobbySPID;}}		// ロビーのSPID
		public uint RoomSPID {get{return roomSPID;}}		// ルームのSPID
		public uint UserSPID {get{return userSPID;}}		// ユーザーのSPID
		public uint GsSPID {get{return gsSPID;} set{gsSPID = value;}}		// ゲームサーバーのSPID
		public int SystemDataCh {get{return systemDataCh;}}		// 通信に使用しているシステムデータ送信チャンネル
		public uint LastSender {get {return recvInfo.srcSPID;}}	// 送信者SPID

		public uint LobbyAttr {get; set;}					// ロビー作成時に指定する属性情報
		public uint UserAttr {get; set;}					// ユーザー作成時に指定する属性情報

		public DistributorDef.CmdResponseDelegate onCmdResponse {get; set;}		// コマンドレスポンス受信時コールバック
		public DistributorDef.EvtResponseDelegate onEvtResponse {get; set;}		// イベント受信時コールバック
		public DistributorDef.DataResponseDelegate onDataResponse {get; set;}	// ゲームデータ受信時コールバック
		public DistributorDef.SystemDataResponseDelegate onSystemDataResponse {get; set;}	// システムデータ受信時コールバック
		public DistributorDef.PingResponseDelegate onPingResponse {get; set;}	// PING受信時コールバック
		
		// 最大ユーザー数に余裕のあるディストリビュータに接続開始する
		public bool Initialize(uint userSPID, ref SphingoDef.SPS_RECV_LOGIN_DIST_RES_EX distInfo){
			// A repeated call after a successful initialization does nothing and returns true.
			// Each failure path returns false without setting initialized, and Dispose still frees
			// any buffers allocated up to that point.
			if(initialized == false){
				LastResCode = 0;
				this.userSPID = userSPID;

				Utils.Log(string.Format("UserSPID : {0:X8}", userSPID));

				sendPtr = Utils.Malloc(Context.appSendSize);
				recvPtr = Utils.Malloc(Context.appRecvSize);

//				チケット通知メソッドのコールバックを登録する
//					ディストリビュータ
//					ディストリビュータ自身の返信だけど一応セットしておく
//					アプリケーションからのコールバックが無ければ何もしない
				SphingoDef.SPE_RETCODE	rc = Sphingo.spcsSetCmdCallback (null, IntPtr.Zero);
				// The command and event callbacks are registered as null, so responses and events
				// are not pushed by the library. They are pulled by PollingResponse and
				// PollingEvent from Execute instead.
				if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
					Utils.Log ("Error : spcsSetCmdCallback() " + Sphingo.spcsGetLastErr());
					return false;
				}
				Utils.Log ("spcsSetCmdCallback()");
				rc = Sphingo.spcsSetEvtCallback (null, IntPtr.Zero);
				if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
					Utils.Log ("Error : spcsSetEvtCallback() " + Sphingo.spcsGetLastErr());
					return false;
				}
				Utils.Log ("spcsSetEvtCallback()");

//				DataCh登録
				int	chNum	= chCbList.Length;
				// Native block sized for chNum callback entries. Each entry gets only a channel
				// number, with null function and user data, so game data on those channels is also
				// collected by polling.
				chCbPtr = Utils.Malloc(Sphingo.SPCSM_CALC_REGISTCBK_SIZE(chNum));
				
				for(int i =0; i < chNum; i++){
					chCbList[i].func 		= IntPtr.Zero;
					chCbList[i].chno		= Context.appUseChList[i];
					chCbList[i].userdata 	= IntPtr.Zero;
				}
				// The result of this registration is not checked before rc is reused by the next
				// call.
				rc = Sphingo.spcsSetUsrCallback (chCbPtr, chNum, ref chCbList);

				// 初期化情報の設定
				int	lbNum 	= Sphingo.SPCSM_CALC_SEND_LBNUM(Context.averageSBR, Context.averageSPS);	// SendLB数
				// The send line-buffer count and heap size both come from the average send rate
				// settings, and the work area size is computed from them plus the channel count.
				// The same lbNum and heaps values must be passed to spcsSetWorkInfoEx to match the
				// allocation.
				int heaps	= Sphingo.SPCSM_CALC_SEND_HEAPS(Context.averageSBR, Context.averageSPS);	// SendLBヒープサイズ
				int workSize = Sphingo.SPCSM_CALC_AWORK_SIZE (lbNum, heaps, Context.appUseChList.Length);
				workPtr = Utils.Malloc(workSize);
				rc = Sphingo.spcsSetWorkInfoEx(workPtr, workSize, lbNum, heaps, ref this.param);
				if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
					Utils.Log ("Error : spcsSetWorkInfoEx() " + Sphingo.spcsGetLastErr());
					return false;
				}
				Utils.Log ("spcsSetWorkInfoEx()");

				// ユーザー情報設定
				rc = Sphingo.spcsSetUserInfoEx(ref IPv6Context.localAddr, UserSPID, UserAttr, ref param);
				if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
					Utils.Log ("Error : spcsSetUserInfoEx() " + Sphingo.spcsGetLastErr());
					return false;
				}
				Utils.Log ("spcsSetUserInfoEx()");

				// キープアライブパラメータ設定
				rc = Sphingo.spcsSetKeepAliveParam(Context.keepAliveRetryCount, Context.keepAliveSendInterval, Context.keepAliveRecvInterval);
				if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
					Utils.Log ("Error : spcsSetKeepAliveParam() " + Sphingo.spcsGetLastErr());
					return false;
				}
				Utils.Log ("spcsSetKeepAliveParam()");

				// 参加タイムアウト設定
				rc = Sphingo.spcsSetJoinDistTimeout(Context.joinTimeOut);
				if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
					Utils.Log ("Error : spcsSetJoinDistTimeout() " + Sphingo.spcsGetLastErr());
					return false;
				}
				Utils.Log ("spcsSetJoinDistTimeout()");

				// The protocol is set before the lookup starts because the callback reads
				// param.protocol to choose between the TCP and UDP port from distInfo.
				param.protocol = Context.useTransport;
				string 	host	= distInfo.hostname;
				ushort 	udpPort	= distInfo.udpPort;
				ushort 	tcpPort	= distInfo.tcpPort;
				// Host, ports and SPID are copied into locals, and the lambda captures these
				// copies instead of the by-ref distInfo.
				uint 	spid	= distInfo.spid;

				// 通信プロトコルごとに初期化処理を行う
				phase = Phase.AsyncWait;
				// Phase is set to AsyncWait just before the lookup, so Execute keeps reporting
				// Processing until the callback sets Start or Error. Initialize returns true
				// before the lookup's result is known.
				IPv6Context.ResolveServerAddr(host, (IPAddress ipaddr) => {
					// A failed lookup (null address) ends in Error, and Execute then reports
					// DistributorStatus.Error.
					if (ipaddr == null) { phase = Phase.Error; return; }
					IPv6Context.GetServerAddr(ref dsAddr, ipaddr, 0);
					// GetServerAddr is given port 0, and the real port is written afterwards. For
					// example, with TCP transport, tcpPort from distInfo is used and udpPort is
					// ignored.
					dsAddr.aiPort = (this.param.protocol == NativeConstants.SPD_TRANSPORT_TCP) ? tcpPort : udpPort; 

					// ディストリビュータ情報設定
					rc = Sphingo.spcsSetDistributorInfoEx (ref dsAddr, spid, ref param);
					if (rc == SphingoDef.SPE_RETCODE.SPE_OK) {
						// Start tells the next Execute call to issue the distributor join request.
						phase = Phase.Start;
					} else {
						Utils.Log ("Error : spcsSetDistributorInfoEx() " + Sphingo.spcsGetLastErr());
						phase = Phase.Error;
					}
				});
				Utils.Log ("IPv6Context.ResolveServerAddr");

				// Set only after the lookup has started. Execute refuses to run until this flag is
				// true.
				initialized	= true;
			}
			return true;
		}

		public bool Initialize(IConnector connector, uint matchSPID){
			// Chooses an entry of IPv6Context.distInfos (an exact SPID match, or else the least
			// loaded entry) and initializes with the connector's user SPID. It returns false
			// without allocating anything when no entry is available.
			int index = GetSuitableDistributor(matchSPID);
			if (index < 0) return false;

			return Initialize(connector.UserSPID, ref IPv6Context.distInfos[index]);
		}
		
		// ソケットの監視を行いコールバック関数をキックする
		public DistributorDef.DistributorStatus Execute(){
			if(initialized == false){
				return DistributorDef.DistributorStatus.Error;
			}

			// イベント受信処理
			Phase	retp = PollingEvent ();

			// コマンドレスポンス受信処理
			if(phase == retp){
				// Each later stage runs only if the earlier stage left the phase unchanged. A
				// phase change from an event, such as an abort, delays response and data polling
				// until the next call.
				retp = PollingResponse ();
			}
			
			// ゲームデータ受信処理
			foreach(int chno in Context.appUseChList){
				// Stops reading channels as soon as one channel's poll changes the phase, so later
				// channels wait for the next Execute call.
				if(phase != retp) break;
				retp = PollingGameData (chno);
			}

			// The poll result is stored before the switch, so a Start phase set by the lookup
			// callback triggers the join on this same call.
			phase = retp;

			switch(phase){
		    /////////// 非同期初期化処理中 //////////
			case Phase.AsyncWait:
				break;
			/////////// ディストリビュータ接続時(TCP接続完了時) //////////
			case Phase.Start:
				// JoinDistributor returns 0 on failure. Any other ticket moves the phase to the
				// unnamed value Start + 1 (11), which waits until the join response sets
				// Connection or Error.
				phase = (JoinDistributor () == 0) ? Phase.Error : Phase.Start + 1;
				break;
			/////////// ディストリビュータ接続時(ディストリビュータへの参加完了時) //////////
			case Phase.Connection:
		    	break;
			/////////// ディストリビュータ切断時 //////////
			case Phase.Terminate:
				break;
			/////////// エラー終了 //////////
			case Phase.Error:
				break;
			}

			// 終了ステータスを返す
			return (phase == Phase.Error) ? DistributorDef.DistributorStatus.Error : 
				((phase == Phase.Terminate) ? DistributorDef.DistributorStatus.Terminate : DistributorDef.DistributorStatus.Processing);
		}

		// リソースを解放する
		public void Dispose(){
			// Each pointer is set back to zero after freeing, so a second Dispose call does not
			// free the same block twice.
			if(workPtr != IntPtr.Zero){
				Utils.Free(workPtr);
				workPtr = IntPtr.Zero;
			}
			if(sendPtr != IntPtr.Zero){
				Utils.Free(sendPtr);
				sendPtr = IntPtr.Zero;
			}
			if(recvPtr != IntPtr.Zero){
				Utils.Free(recvPtr);
				recvPtr = IntPtr.Zero;
			}
			if(chCbPtr != IntPtr.Zero){
				Utils.Free(chCbPtr);
				chCbPtr = IntPtr.Zero;
			}

			// Cached SPIDs and the initialized flag are reset. The handle and phase fields keep
			// their values.
			distSPID = 0;
			lobbySPID = 0;
			roomSPID = 0;
			userSPID = 0;
			gsSPID	 = 0;
			initialized	= false;
		}

		// ディストリビュータ参加要求を発行
		// 呼び出し説明
		// 	@return	ticket	ティケット番号
		public ushort JoinDistributor(){
			// On success the library fills handle and ticket; handle is what the polling methods
			// need before they read anything.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsJoinToDistributorEx(ref param, ref handle, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsJoinToDistributorEx() " + Sphingo.spcsGetLastErr());
				// A ticket of 0 signals failure to callers such as Execute. The ticket field is
				// left as the library set it.
				return 0;
			}
			return ticket;
		}

		// ディストリビュータ離脱要求を発行
		// 呼び出し説明
		// 	@return	ticket	ティケット番号
		public ushort LeaveDistributor(){
			// This and the other request methods below all follow one pattern: call the library
			// with the current handle, log and return 0 on a non-OK code, or return the ticket the
			// library wrote. The result arrives later in PollingResponse.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsLeaveFromDistributor(handle, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsLeaveFromDistributor() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ロビー作成要求を発行
		// 呼び出し説明
		// 	@return	ticket	ティケット番号
		public ushort CreateLobby()
		{
			// The lobby attribute comes from the LobbyAttr property, so set it before calling
			// this.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsCreateLobby(handle, LobbyAttr, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsCreateLobby() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}
		
		// ロビー参加要求を発行
		// 呼び出し説明
		// 	@return	ticket	ティケット番号
		public ushort JoinLobby(uint lobbySPID)
		{
			// On a successful response, PollingResponse reads the lobby SPID back from the
			// library, not from this argument.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsJoinToLobby(handle, lobbySPID, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsJoinToLobby() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ロビー離脱要求を発行
		// 呼び出し説明
		// 	@return	ticket	ティケット番号
		public ushort LeaveLobby()
		{
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsLeaveFromLobby(handle, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsLeaveFromLobby() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}
		
	
		// ルーム作成要求を発行
		// 呼び出し説明
		// 	roomAttr	:ルーム属性情報
		// 	gsType		:ルーム作成時に起動するゲームサーバータイプ
		// 	@return		ticket	ティケット番号
		public ushort CreateRoom(uint roomAttr, byte gsType)
		{
			// Passes null and 0 for the two arguments after gsType, so no extra creation data is
			// sent.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsCreateRoom(handle, roomAttr, gsType, null, 0, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsCreateRoom() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ルーム参加要求を発行
		// 呼び出し説明
		// 	roomSPID	:参加先ルームのSPID
		// 	password	:参加ルームのパスワード
		// 	@return		ticket	ティケット番号
		public ushort JoinRoom(uint roomSPID, string password)
		{
			// The room SPID cached by this class is updated only when the join response arrives,
			// from the library's state.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsJoinToRoom(handle, roomSPID, password, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsJoinToRoom() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}
		
		// ルーム離脱要求を発行
		// 呼び出し説明
		// 	@return	ticket	ティケット番号
		public ushort LeaveRoom(){
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsLeaveFromRoom(handle, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsLeaveFromRoom() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ルーム作成参加要求を送信する
		// 呼び出し説明
		// 	qparam	:	クエリーパラメータ
		// 	cparam	:	クリエイトパラメータ
		// 	@return		ticket	ティケット番号
		public ushort CreateJoinRoom(ref SphingoDef.SPS_QUERYPARAM qparam, ref SphingoDef.SPS_CREATEPARAM cparam)
		{
			// The response to this request carries both the lobby and room SPIDs, which
			// PollingResponse copies into the cached fields.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsCreateJoinRoom(handle, ref qparam, ref cparam, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK)
			{
				Utils.Log ("Error : spcsCreateJoinRoom() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ルーム、ロビー、ユーザー情報を問い合わせる
		// 呼び出し説明
		// 	@return	ticket	ティケット番号
		public ushort Query(int objType, uint depSPID, int maxNum, uint maskAttr, uint compAttr){
			// The request is sent with the raw filter values. Matching results come back through
			// onCmdResponse with this ticket.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsQuery(handle, objType, depSPID, maxNum, maskAttr, compAttr, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsQuery() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ルームに参加するゲームサーバーの負荷情報を問い合わせる
		// 呼び出し説明
		//	roomSPID	:	問い合わせるルームのSPID
		// 	@return		ticket	ティケット番号
		public ushort QueryGameServer(uint roomSPID){
			// Returns immediately with a ticket; load information arrives with the response
			// callback.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsQueryGameServer(handle, roomSPID, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsQueryGameServer() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}
		
		// ディストリビュータ、ロビー、ルーム、ユーザーの属性を変更する
		// アプリケーションの場合は自分のロビー、ルームの属性しか変更できません
		// 管理ツールの場合はどのユーザー、ロビー、ルームも変更でき、ディストリビュータも変更可能です
		// 呼び出し説明
		//	destSPID	:	変更するSPID(ディストリビュータ、ロビー、ルーム、ユーザーのいずれか)
		//	attr		:	変更後の属性
		// 	@return		ticket	ティケット番号
		public ushort SetAttribute(uint destSPID, uint attr){
			// Success here only means the request was sent. Whether the change is permitted is
			// shown by the response result, which PollingResponse stores in LastResCode.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsSetAttribute(handle, destSPID, attr, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsSetAttribute() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}
		
		// ディストリビュータ、ロビー、ルーム、ユーザーの属性を取得する
		// アプリケーションの場合は自分のロビー、ルームの属性を取得できます
		// 管理ツールの場合はどのユーザー属性も取得でき、ディストリビュータ、ロビー、ルームの場合は
		// 自分が所属しているSPIDかを確認又は見学者扱いで取得できます
		// 呼び出し説明
		//	destSPID	:	取得するSPID(ディストリビュータ、ロビー、ルーム、ユーザーのいずれか)
		// 	@return		ticket	ティケット番号
		public ushort GetAttribute(uint destSPID){
			// Uses spGetAttribute, while the error log names spcsGetAttribute.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spGetAttribute(handle, destSPID, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsGetAttribute() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ディストリビュータ、ロビー、ルーム、ユーザーのプロパティ情報を設定する
		// 呼び出し説明
		// 	destSPID	:	プロパティを設定するSPID
		// 	items		:	プロパティ設定情報
		// 	count		:	プロパティ設定情報の下限
		// 	@return		ticket	ティケット番号
		public ushort SetProperty32(uint destSPID, ref SphingoDef.SPS_PROP_DATA32[] items, int count){
			// count is passed separately from the array, so the library reads count entries from
			// items.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsSetProperty32(handle, destSPID, count, ref items, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsSetProperty32() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ディストリビュータ、ロビー、ルーム、ユーザーのプロパティ情報を設定する
		// 呼び出し説明
		// 	destSPID	:	プロパティを設定するSPID
		// 	items		:	プロパティ設定情報
		// 	count		:	プロパティ設定情報の下限
		// 	@return		ticket	ティケット番号
		public ushort SetProperty64(uint destSPID, ref SphingoDef.SPS_PROP_DATA64[] items, int count){
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsSetProperty64(handle, destSPID, count, ref items, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsSetProperty64() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}
		
		// ディストリビュータ、ロビー、ルーム、ユーザーのプロパティ情報を取得する
		// 呼び出し説明
		// 	destSPID	:	プロパティを取得するSPID
		// 	items		:	プロパティ取得情報
		// 	count		:	プロパティ取得情報の下限
		// 	@return		ticket	ティケット番号
		public ushort GetProperty(uint destSPID, ref byte items, int count){
			// items is passed by ref as a single byte, so the library receives the address of that
			// byte.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsGetProperty(handle, destSPID, count, ref items, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsGetProperty() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ユーザーのプロパティ情報を一括取得する
		// 呼び出し説明
		// 	propType	:	プロパティのタイプ
		// 	spidList	:	SPID取得先(この配列の長さ分プロパティ情報を取得する)
		// 	@return		ticket	ティケット番号
		public ushort GatherProperty(int propType, ref uint[] spidList){
			// The whole array length is passed as the SPID count, so every element of spidList is
			// queried.
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsGatherProperty(handle, propType, ref spidList, spidList.Length, ref ticket);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsGatherProperty() " + Sphingo.spcsGetLastErr());
				return 0;
			}
			return ticket;
		}

		// ゲームデータ送信要求を発行
		public bool SendBuff (uint destSPID, int chno, int id, byte[] buff, int buffSize, SphingoDef.SPE_MULTICAST_MODE mmode)
		{
			// パケットを作成
			buffSize = MakeSendPacket(id, buffSize, buff);

			// A zero size means the packet was not built, so nothing is sent.
			if(buffSize == 0){
				return false;
			}
			
			// パケット送信
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsSendGameData(handle, destSPID, chno, 
																sendPtr, buffSize, mmode);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsSendGameData() " + Sphingo.spcsGetLastErr());
				return false;
			}
			return true;
		}

		// ゲームデータ送信要求を発行
		public bool SendData(uint destSPID, int chno, int id, object data, int dataSize, SphingoDef.SPE_MULTICAST_MODE mmode){

			// パケットを作成
			dataSize = MakeSendPacket(id, data, dataSize);
			
			if(dataSize == 0){
				return false;
			}

			// パケット送信
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsSendGameData(handle, destSPID, chno, 
																sendPtr, dataSize, mmode);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsSendGameData() " + Sphingo.spcsGetLastErr());
				return false;
			}
			return true;
		}

		// ゲームデータユーザー送信要求を発行
		public bool SendDataToUser (uint destSPID, uint targetSPID, int chno, int id, object data, int dataSize){
			
			// パケットを作成
			dataSize = MakeSendPacket(id, data, dataSize);
			
			if(dataSize == 0){
				return false;
			}

			// パケット送信
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsSendGameDataToUsers(handle, destSPID, chno, new uint[] { targetSPID }, 1,
																		sendPtr, dataSize);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsSendGameDataToUsers() " + Sphingo.spcsGetLastErr());
				return false;
			}
			return true;
		}

		// システムコマンド送信要求を発行します
		public bool SendSystemData(uint destSPID, uint cmdId, object data, int dataSize, SphingoDef.SPE_MULTICAST_MODE mmode){
			
			// パケットを作成
			dataSize = MakeSendSystemPacket(cmdId, data, dataSize);
			
			if(dataSize == 0){
				return false;
			}

			// パケット送信
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsSendGameData(handle, destSPID, SystemDataCh, 
																sendPtr, dataSize, mmode);
			if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
				Utils.Log ("Error : spcsSendGameData() " + Sphingo.spcsGetLastErr());
				return false;
			}
			return true;
		}

		// pingを発行
		public bool StartPing(){
			// Always returns false; no ping request is sent and onPingResponse is never called
			// here.
			return false;
		}

		/// <summary>
		/// Returns the index of the entry whose spid equals matchSPID as soon as one is found.
		/// Otherwise it returns the entry with the lowest numofusers/maxusers ratio, or -1 when
		/// numDistInfo is 0. For example, 30/100 = 0.3 at index 0 and 10/50 = 0.2 at index 1 give
		/// index 1.
		/// </summary>
		public int GetSuitableDistributor(uint matchSPID)
		{
			var offset = -1;
			float suitedRate = 1.0f;

			for (int i = 0; i < IPv6Context.numDistInfo; i++) {
				if (IPv6Context.distInfos [i].spid == matchSPID) return i;
				
				float rate = (float)IPv6Context.distInfos [i].numofusers / (float)IPv6Context.distInfos [i].maxusers;
				// The offset < 0 test makes the first entry win even if its ratio is not below
				// 1.0. A zero maxusers gives infinity, or NaN when there are also zero users; such
				// an entry is chosen only as the first entry, because NaN and infinity never
				// compare smaller.
				if (offset < 0 || rate < suitedRate){
					suitedRate = rate;
					offset = i;
				}
			}

			return offset;
		}
		#region PrivateMethod

		// ゲームデータの送信バッファを作成
		private int MakeSendPacket(int id, int buffSize, byte[] buff){
			// A null array sends a header only, with dataSize 0.
			if(buff == null) buffSize = 0;
		
			// ゲーム用パケットで独自使用しているSPS情報
			int		sendHeaderSize = Marshal.SizeOf(typeof(DistributorDef.PacketHeader));
		
			// 送信できるペイロードの最大サイズを超えていないかチェック
			if(sendHeaderSize + buffSize > Context.appSendSize) {
				Utils.Log ("Error : PacketSize is overflow!");
				return 0;
			}

			DistributorDef.PacketHeader	packetHeader;
			packetHeader = new DistributorDef.PacketHeader();
			packetHeader.id 	    = id;			// packet identifier
			packetHeader.dataSize   = buffSize;		// packet size

			// 送信バッファにヘッダを書き込む
			IntPtr		dataPtr = sendPtr;
			// The header always starts at offset 0 of the send buffer, and the payload follows
			// right after it.
			Marshal.StructureToPtr(packetHeader, dataPtr, false);

			// アプリケーション定義のデータをバイト配列からポインタに書き込み、送信バッファにセット
			if(buff != null){
				// The address arithmetic uses the pointer width, so the offset is added as 64-bit
				// or 32-bit to match IntPtr.Size.
				if(IntPtr.Size == 8){
					dataPtr = new IntPtr (dataPtr.ToInt64() + (Int64)sendHeaderSize);
				}else{
					dataPtr = new IntPtr (dataPtr.ToInt32() + sendHeaderSize);
				}
				Marshal.Copy(buff, 0, dataPtr, buffSize);
			}
			
			// The returned size is the header plus the payload, for example 12 + 100 = 112 bytes,
			// and it becomes the length argument of the send call.
			return sendHeaderSize + buffSize;
		}

		// ゲームデータの送信
		private int MakeSendPacket(int id, object data, int dataSize){
			if(data == null) dataSize = 0;
		
			// ゲーム用パケットで独自使用しているSPS情報
			int		sendHeaderSize = Marshal.SizeOf(typeof(DistributorDef.PacketHeader));
		
			// 送信できるペイロードの最大サイズを超えていないかチェック
			if(sendHeaderSize + dataSize > Context.appSendSize) {
				Utils.Log ("Error : PacketSize is overflow!");
				return 0;
			}

			DistributorDef.PacketHeader	packetHeader;
			packetHeader = new DistributorDef.PacketHeader();
			packetHeader.id 	    = id;			// packet identifier
			packetHeader.dataSize   = dataSize;		// packet size

			// 送信バッファにヘッダを書き込む
			IntPtr		dataPtr = sendPtr;
			Marshal.StructureToPtr(packetHeader, dataPtr, false);

			// アプリケーション定義のデータをバイト配列からポインタに書き込み、送信バッファにセット
			if(data != null){
				if(IntPtr.Size == 8){
					dataPtr = new IntPtr (dataPtr.ToInt64() + (Int64)sendHeaderSize);
				}else{
					dataPtr = new IntPtr (dataPtr.ToInt32() + sendHeaderSize);
				}
				
				// The object is marshalled as a structure directly after the header. The size
				// check used the caller's dataSize, not the marshalled size of data.
				Marshal.StructureToPtr(data, dataPtr, false);
			}
						
			return sendHeaderSize + dataSize;
		}

		// ゲームデータの送信
		private int MakeSendSystemPacket(uint cmdId, object data, int dataSize){
			if(data == null) dataSize = 0;
			
			// ゲーム用パケットで独自使用しているSPS情報
			int		sendHeaderSize = Marshal.SizeOf(typeof(DistributorDef.SystemPacketHeader));
			
			// 送信できるペイロードの最大サイズを超えていないかチェック
			if(sendHeaderSize + dataSize > Context.appSendSize) {
				Utils.Log ("Error : SystemPacketSize is overflow!");
				return 0;
			}
			
			DistributorDef.SystemPacketHeader	packetHeader;
			packetHeader = new DistributorDef.SystemPacketHeader();
			packetHeader.cmdId 	    = cmdId;				// command id
			// This header carries a command id and systemPacketVersion but no payload length. The
			// receiver has to know the payload layout from cmdId.
			packetHeader.version    = systemPacketVersion;	// version
			
			// 送信バッファにヘッダを書き込む
			IntPtr		dataPtr = sendPtr;
			Marshal.StructureToPtr(packetHeader, dataPtr, false);
			
			// アプリケーション定義のデータをバイト配列からポインタに書き込み、送信バッファにセット
			if(data != null){
				if(IntPtr.Size == 8){
					dataPtr = new IntPtr (dataPtr.ToInt64() + (Int64)sendHeaderSize);
				}else{
					dataPtr = new IntPtr (dataPtr.ToInt32() + sendHeaderSize);
				}
				
				Marshal.StructureToPtr(data, dataPtr, false);
			}
			
			return sendHeaderSize + dataSize;
		}

		// ディストリビュータからのレスポンスを処理する
		private Phase PollingResponse(){
			// Before the join there is no handle, so the phase passes through unchanged and
			// Execute's other stages still run.
			if(handle == System.IntPtr.Zero) return phase;			// ディストリビュータと未接続
			
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsGetCmdInfo(handle, ref recvInfo);
			// SPE_DATA_NOT_RECEIVED ends the session in Error, while SPE_AGAIN means nothing is
			// waiting and leaves the phase unchanged. Any other code goes on to read the response.
			if(rc == SphingoDef.SPE_RETCODE.SPE_DATA_NOT_RECEIVED){
				Utils.Log ("Error : spcsGetCmdInfo() " + Sphingo.spcsGetLastErr());
				return Phase.Error;
			}else if(rc == SphingoDef.SPE_RETCODE.SPE_AGAIN)return phase;

			// The response is read into recvPtr using the size just reported in recvInfo.
			int		ret = Sphingo.spcsRecvCmdRsp(handle, recvInfo.datasize, recvPtr);
			if(ret < 0){
				Utils.Log ("Error : spcsRecvCmdRsp() " + Sphingo.spcsGetLastErr());
				return Phase.Error;
			}

			Phase 						retp = phase;		// 次の処理フェーズ

			SphingoDef.SPS_RECV_RES_UNION	resInfo = (SphingoDef.SPS_RECV_RES_UNION)Marshal.PtrToStructure(recvPtr, typeof(SphingoDef.SPS_RECV_RES_UNION));		// 受信データ
			ushort	ticketNo = 0;
			// Read for every response before the command is identified, using the AppCmdRes view
			// of the union. A failed command also sets Error below, which ends the session.
			LastResCode = resInfo.AppCmdRes.result;

			// コマンドごとの処理
			switch(recvInfo.cmdNo){
			// ディストリビュータに参加
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_JOIN_DISTRIBUTOR:
				if(resInfo.JoinCmdRes.result == 0){
					ticketNo = resInfo.JoinCmdRes.ticketNo;
					distSPID = recvInfo.srcSPID;
					// Only a successful distributor join moves the session to Connection, and the
					// responding server's SPID becomes DistSPID.
					retp = Phase.Connection;
				}else{
					retp = Phase.Error;
				}
				break;
			// ディストリビュータを離脱
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_LEAVE_DISTRIBUTOR:
				if(resInfo.LeaveCmdRes.result == 0){
					ticketNo = resInfo.LeaveCmdRes.ticketNo;
					distSPID = 0;
					// A successful leave moves to Terminate, so Execute then reports
					// DistributorStatus.Terminate.
					retp  = Phase.Terminate;
				}else{
					retp = Phase.Error;
				}
				break;
			// ロビーを作成
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_CREATE_LOBBY:
				if(resInfo.CreateCmdRes.result == 0){
					ticketNo = resInfo.CreateCmdRes.ticketNo;
					lobbySPID	= recvInfo.srcSPID;
				}else{
					retp = Phase.Error;
				}
				break;
			// ロビーに参加
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_JOIN_LOBBY:
				if(resInfo.JoinCmdRes.result == 0){
					ticketNo = resInfo.JoinCmdRes.ticketNo;
					// The join response does not supply the lobby SPID here, so it is read from
					// the library's current state.
					rc = Sphingo.spGetLobbySPID(handle, ref lobbySPID);
					if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
						retp = Phase.Error;
					}
				}else{
					retp = Phase.Error;
				}
				break;
			// ロビーに退出
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_LEAVE_LOBBY:
				if(resInfo.LeaveCmdRes.result == 0){
					ticketNo = resInfo.LeaveCmdRes.ticketNo;
					lobbySPID = 0;
				}else{
					retp = Phase.Error;
				}
				break;
			// ルームを作成
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_CREATE_ROOM:
				if(resInfo.CreateCmdRes.result == 0){
					ticketNo = resInfo.CreateCmdRes.ticketNo;
					roomSPID = recvInfo.srcSPID;
				}else{
					retp = Phase.Error;
				}
				break;
			// ルームに参加
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_JOIN_ROOM:
				if(resInfo.JoinCmdRes.result == 0){
					ticketNo = resInfo.JoinCmdRes.ticketNo;
					rc = Sphingo.spGetRoomSPID(handle, ref roomSPID);
					if(rc != SphingoDef.SPE_RETCODE.SPE_OK){
						retp = Phase.Error;
					}
				}else{
					retp = Phase.Error;
				}
				break;
			// ルームから退出
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_LEAVE_ROOM:
				if(resInfo.LeaveCmdRes.result == 0){
					ticketNo = resInfo.LeaveCmdRes.ticketNo;
					roomSPID = 0;
				}else{
					retp = Phase.Error;
				}
				break;
			// ルームを作成して参加
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_CREATEJOIN:
				if(resInfo.CreateJoinCmdRes.result == 0){
					ticketNo = resInfo.CreateJoinCmdRes.ticketNo;
					// Both SPIDs come straight from the response, because this one request creates
					// or finds a room and joins it.
					lobbySPID = resInfo.CreateJoinCmdRes.lobbySPID;
					roomSPID = resInfo.CreateJoinCmdRes.roomSPID;
				}else{
					retp = Phase.Error;
				}
				break;
			// ディストリビュータ属性取得
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_GET_DISTRIBUTOR_ATTR:
			// ロビー属性取得
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_GET_LOBBY_ATTR:
			// ルーム属性取得
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_GET_ROOM_ATTR:
			// ユーザー属性取得
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_GET_USER_ATTR:
				if(resInfo.GetAttrCmdRes.result == 0){
					ticketNo = resInfo.GetAttrCmdRes.ticketNo;
				}else{
					retp = Phase.Error;
				}
				break;
			// ディストリビュータ属性設定
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_SET_DISTRIBUTOR_ATTR:
			// ロビー属性設定
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_SET_LOBBY_ATTR:
			// ルーム属性設定
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_SET_ROOM_ATTR:
			// ユーザー属性設定
			case SphingoDef.SPE_SPCL_CMD.SPE_CMD_SET_USER_ATTR:
				if(resInfo.SetAttrCmdRes.result == 0){
					ticketNo = resInfo.SetAttrCmdRes.ticketNo;
				}else{
					retp = Phase.Error;
				}
				break;
			// Any other command uses the generic AppCmdRes view for its result and ticket.
			default:
				if(resInfo.AppCmdRes.result == 0) {
					ticketNo = resInfo.AppCmdRes.ticketNo;
				}else{
					retp = Phase.Error;
				}
				break;
			}

			if(retp != Phase.Error){
				// コマンドレスポンス受信時のコールバック処理
				IntPtr recvDataPtr;
				if(IntPtr.Size == 8) {
					// The callback gets a pointer 8 bytes past the start of the received response,
					// along with the decoded union.
					recvDataPtr = new IntPtr(recvPtr.ToInt64() + 8);
				} else {
					recvDataPtr = new IntPtr(recvPtr.ToInt32() + 8);
				}
				
				// The callback's return value is not used; only successful responses reach it.
				if(onCmdResponse != null && !onCmdResponse (ticketNo, recvInfo.cmdNo, ref resInfo, ref recvDataPtr)){}
			}else{
				Utils.Log ("CmdRecv Error :" + recvInfo.cmdNo + "," + Sphingo.spcsGetLastErr());
				// On failure the cached SPIDs are logged with the command number for diagnosis.
				// The returned Error phase then stops Execute's remaining stages.
				Utils.Log (string.Format("UserSPID :{0:X8}", UserSPID));
				Utils.Log (string.Format("RoomSPID :{0:X8}", RoomSPID));
				Utils.Log (string.Format("LobbySPID :{0:X8}", LobbySPID));
			}

			return retp;
		}

		// ディストリビュータからのイベント通知を処理する
		private Phase PollingEvent(){
			if(handle == System.IntPtr.Zero) return phase;			// ディストリビュータと未接続
			
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsGetEvtInfo(handle, ref recvInfo);
			if(rc == SphingoDef.SPE_RETCODE.SPE_DATA_NOT_RECEIVED){
				Utils.Log ("Error : spcsGetEvtInfo() " + Sphingo.spcsGetLastErr());
				return Phase.Error;
			}else if(rc == SphingoDef.SPE_RETCODE.SPE_AGAIN)return phase;

			int		ret = Sphingo.spcsRecvEvent(handle, recvInfo.datasize, recvPtr);
			if(ret < 0){
				Utils.Log ("Error : spcsRecvEvent() " + Sphingo.spcsGetLastErr());
				return Phase.Error;
			}

			Phase 						retp = phase;		// 次の処理フェーズ

			SphingoDef.SPS_RECV_EVT_DATA	evtData = (SphingoDef.SPS_RECV_EVT_DATA)Marshal.PtrToStructure(recvPtr, typeof(SphingoDef.SPS_RECV_EVT_DATA));		// 受信データ

			// コマンドごとの処理
			switch(recvInfo.cmdNo){
			// 異常終了の場合は相手の接続が切れた
			case SphingoDef.SPE_SPCL_CMD.SPE_EVT_ABORT:
				// Only an abort event changes the phase. All other events leave it as it was and
				// are passed to onEvtResponse.
				retp = Phase.Error;
				break;
			}
			// Every received event is logged, including the abort.
			Utils.Log ("[Event] " + recvInfo.cmdNo.ToString());

			if(retp != Phase.Error){
				// イベント受信時のコールバック処理
				if(onEvtResponse != null && !onEvtResponse (recvInfo.cmdNo, ref evtData)){}
			}else{
				Utils.Log ("EvtRecv Error :" + recvInfo.cmdNo + "," + Sphingo.spcsGetLastErr());
			}

			return retp;
		}

		// ユーザーからのデータを処理する
		private Phase PollingGameData(int chno){
			if(handle == System.IntPtr.Zero) return phase;			// ディストリビュータと未接続
			
			SphingoDef.SPE_RETCODE	rc = Sphingo.spcsGetGameDataInfo(handle, chno, ref recvInfo);
			if(rc == SphingoDef.SPE_RETCODE.SPE_DATA_NOT_RECEIVED){
				Utils.Log ("Error : spcsGetGameDataInfo() " + Sphingo.spcsGetLastErr());
				return Phase.Error;
			}else if(rc == SphingoDef.SPE_RETCODE.SPE_AGAIN)return phase;

			// Set before the receive so that a failed receive can be marked as Error and skip the
			// decoding below.
			Phase 	retp = phase;		// 次の処理フェーズ

			int		ret = Sphingo.spcsRecvGameData(handle, chno, recvInfo.datasize, recvPtr);
			if(ret < 0){
				Utils.Log ("Error : spcsRecvGameData() " + Sphingo.spcsGetLastErr());
				retp  = Phase.Error;
			}
			
			if(retp != Phase.Error){
				
				///////////////ゲームデータ受信処理 //////////////////
				if(chno == SystemDataCh){
					IntPtr	dataPtr = recvPtr;
					DistributorDef.SystemPacketHeader	packetHeader = (DistributorDef.SystemPacketHeader)Marshal.PtrToStructure(dataPtr, typeof(DistributorDef.SystemPacketHeader));
					
					if(IntPtr.Size == 8) {
						dataPtr = new IntPtr(dataPtr.ToInt64() + Marshal.SizeOf(typeof(DistributorDef.SystemPacketHeader)));
					} else {
						dataPtr = new IntPtr(dataPtr.ToInt32() + Marshal.SizeOf(typeof(DistributorDef.SystemPacketHeader)));
					}
					
					switch(packetHeader.cmdId){
					// レスポンス受信時のコールバック処理
					case 0:
						// For command id 0, the first four payload bytes are read as the game
						// server SPID, which replaces GsSPID before the callback runs.
						gsSPID = (uint)Marshal.PtrToStructure(dataPtr, typeof(uint));
						Utils.Log ("Start GameServer : {0:X8}", gsSPID);
						break;
					}

					// レスポンス受信時のコールバック処理
					if(onSystemDataResponse != null && !onSystemDataResponse (ref packetHeader, ref dataPtr)){}
				}else{
				
					IntPtr	dataPtr = recvPtr;
					DistributorDef.PacketHeader	packetHeader = (DistributorDef.PacketHeader)Marshal.PtrToStructure(dataPtr, typeof(DistributorDef.PacketHeader));
					
					if(IntPtr.Size == 8) {
						dataPtr = new IntPtr(dataPtr.ToInt64() + Marshal.SizeOf(typeof(DistributorDef.PacketHeader)));
					} else {
						dataPtr = new IntPtr(dataPtr.ToInt32() + Marshal.SizeOf(typeof(DistributorDef.PacketHeader)));
					}
					// レスポンス受信時のコールバック処理
					if(onDataResponse != null && !onDataResponse (ref packetHeader, ref dataPtr)){}
				}
				///////////////////////////////////////////////
			}

			return retp;
		}
		
		#endregion
	}
}
