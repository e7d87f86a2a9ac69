/*
 * Wraps the Sphingo native networking library in one object that the game's main loop drives.
 * Initialize sizes and allocates a work buffer, starts the library, builds a connector (matching
 * or login, per Context.useMatchSrv) and a distributor, and hooks four distributor response
 * events. Each Dispatch call runs the library's receive step and then advances a phase machine:
 * Start, Connect, Distribution, Logout, Offline, or Error. Command and send methods act only once
 * the distributor reports a nonzero DistSPID. They store caller callbacks in four pools, keyed by
 * ticket, event number, data id or system command id, and the private handlers look these up and
 * fire them. Dispose leaves the distributor, exits the library and frees everything, and it must
 * come before a fresh Initialize.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DalreNor
{
	/// <summary>
	/// C#スフィンゴ 窓口クラス
	/// </summary>
	/// <remarks>
	/// このファイルは触らないでください。サンプルと混ぜてコンパイルする場合はサンプルに同梱して下さい。<br/>
	/// </remarks>
	///
	public class Client : IDisposable
	{
		//----------------------------------------------------------------------------
		//
		// パブリック宣言
		//
		//----------------------------------------------------------------------------

		//! デリゲート定義
		//! コマンド応答まとめラッパー
		public delegate void CbCmdResponse(Dorbetor.SphingoDef.SPE_SPCL_CMD cmdNo, ref Dorbetor.SphingoDef.SPS_RECV_RES_UNION response, ref IntPtr dataPtr);
		//! データ応答
		public delegate void CbDataResponse(int dataSize, ref IntPtr dataPtr);
		//! 割り込みコマンド応答
		public delegate void CbEvtResponse(Dorbetor.SphingoDef.SPE_SPCL_CMD cmdNo, ref Dorbetor.SphingoDef.SPS_RECV_EVT_DATA response);
		//! システムデータ応答
		public delegate void CbSystemDataResponse(uint version, ref IntPtr dataPtr);

		/// <summary>
		/// 処理フェーズ<br/>
		/// Connect：接続フェーズ<br/>
		/// Distribution：最上位ディストリビューターに入るフェーズ<br/>
		/// Offline：ディストのハンドルはとっていないが、スフィンゴは初期化できている。<br/>
		/// ゲーム終了時は、Logoutに遷移してから次のフレームでOfflineになるが、<br/>
		/// draw処理があるアプリケーションはOfflineの処理に相当する処理も必要。<br/>
		/// 詳しくはSample_sphingo_ufの「PhaseOffLine」を参照すると良い。<br/>
		/// </summary>
		///
		public enum Phase
		{
			/// <summary>
			/// Start is set by Initialize; the next Dispatch initializes the connector and moves on
			/// to Connect, or to Error if that fails.
			/// </summary>
			Start,
			Connect,
			Distribution,
			/// <summary>
			/// Logout lasts for exactly one Dispatch call, which then switches to Offline.
			/// </summary>
			Logout,
			Offline,
			/// <summary>
			/// Error is also the phase field's starting value, so NowPhase reports Error before the
			/// first Initialize. Dispatch never leaves Error or Offline; only Dispose followed by
			/// Initialize sets the phase back to Start.
			/// </summary>
			Error,
		}

		/// <summary>
		/// 処理フェーズを返します
		/// </summary>
		/// <returns>処理フェーズが返ります</returns>
		///
		public Phase NowPhase
		{
			// Returns the stored field, which Dispatch leaves alone while uninitialized, so after
			// Dispose NowPhase can differ from the Offline that Dispatch returns.
			get { return phase; }
		}

		/// <summary>
		/// 参加しているディスト情報が返ります
		/// </summary>
		/// <returns>ディスト情報demux</returns>
		///
		public uint DistSPID
		{
			// Each SPID property returns 0 while there is no distributor, that is before
			// Initialize and after Dispose, so callers need no null check to read them.
			get { return distributor != null ? distributor.DistSPID : 0; }
		}

		/// <summary>
		/// 参加しているロビー情報が返ります
		/// </summary>
		/// <returns>ロビー情報</returns>
		///
		public uint LobbySPID
		{
			get { return distributor != null ? distributor.LobbySPID : 0; }
		}

		/// <summary>
		/// 参加しているルーム情報が返ります
		/// </summary>
		/// <returns>ルーム情報</returns>
		///
		public uint RoomSPID
		{
			get { return distributor != null ? distributor.RoomSPID : 0; }
		}

		/// <summary>
		/// 参加しているユーザー情報が返ります
		/// </summary>
		/// <returns>ユーザー情報</returns>
		///
		public uint UserSPID
		{
			get { return distributor != null ? distributor.UserSPID : 0; }
		}

		/// <summary>
		/// 直近のエラーコードが返ります。
		/// </summary>
		/// <return>直近のエラーコード</return>
		///
		public Dorbetor.SphingoDef.SPE_ERRCODE LastError
		{
			// Reads the error straight from the library rather than through the distributor, so it
			// does not depend on Initialize having created one.
			get { return Dorbetor.Sphingo.spcsGetLastErr(); }
		}

		/// <summary>
		/// 直前のレスポンスの送信者情報が返ります。
		/// </summary>
		/// <return>送信者情報</return>
		///
		public uint LastSender
		{
			get { return distributor != null ? distributor.LastSender : 0; }
		}

		/// <summary>
		/// 直近のレスポンスコードが返ります。
		/// </summary>
		/// <return>レスポンスコード</return>
		///
		public int LastResCode
		{
			get { return distributor != null ? distributor.LastResCode : 0; }
		}

		/// <summary>
		/// 接続クラスのインスタンスが返ります。<br/>
		/// 殆どの場合、"Distributor"を使用してください。
		/// </summary>
		/// <return>接続クラスのインスタンス</return>
		///
		public IConnector Connector
		{
			// Null before Initialize and after Dispose.
			get { return connector; }
		}

		/// <summary>
		/// ディストリビューションクラスのインスタンスが返ります。<br/>
		/// 殆どの場合、このインスタンスを使用してください。
		/// </summary>
		/// <return>ディストリビューションクラスのインスタンス</return>
		///
		public IDistributor Distributor
		{
			get { return distributor; }
		}

		/// <summary>
		/// ディストリビューターに参加しているかどうかが返ります。
		/// </summary>
		/// <return>true:参加している</return>
		///
		public bool IsJoinedDistributor
		{
			// A nonzero DistSPID is the only joined test here; the command and send methods below
			// check it and return false while it is 0.
			get { return DistSPID != 0; }
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="distSPID">最上位ディストのデフォルトspid<br/>ほとんどの場合0でいい。</param>
		/// <returns>true:成功</returns>
		/// <remarks>
		/// クライアントの起動時に接続する最上位ディストを指定できます。
		/// </remarks>
		///
		public bool Initialize(uint distSPID = 0)
		{
			// Calls made while already initialized return true at once and ignore the new
			// distSPID, so a different distSPID only takes effect after Dispose.
			if (!initialized)
			{
				// The library exit call comes before sizing and spcsInit, so every initialization
				// sequence starts with an exit.
				Dorbetor.Sphingo.spcsExit();

				// Buffer and heap counts are derived from Context.averageRBR and
				// Context.averageRPS, and the work size from those two counts, so changing either
				// Context value changes all three.
				int bufferCount = Dorbetor.Sphingo.SPCSM_CALC_RECV_LBNUM(Context.averageRBR, Context.averageRPS);
				int heapCount = Dorbetor.Sphingo.SPCSM_CALC_RECV_HEAPS(Context.averageRBR, Context.averageRPS);
				int workSize = Dorbetor.Sphingo.SPCSM_CALC_BWORK_SIZE(bufferCount, heapCount);
				// This block is handed to spcsInit and stays in workPtr until Dispose frees it
				// after spcsExit.
				this.workPtr = Utils.Malloc(workSize);
				if (this.workPtr == IntPtr.Zero)
				{
					// On each failure path initialized stays false, so the next Initialize call
					// runs the whole sequence again.
					phase = Phase.Error;
					return false;
				}

				//ディスト初期化
				Dorbetor.SphingoDef.SPE_RETCODE ret = Dorbetor.Sphingo.spcsInit(this.workPtr, workSize, bufferCount, heapCount, 0);
				if (ret != 0)
				{
					Utils.Log("Error : spcsInit() " + Dorbetor.Sphingo.spcsGetLastErr());
					phase = Phase.Error;
					return false;
				}

				// Nodelay mode is requested only when Context.useNagle is false; with useNagle
				// true the && skips the call and its result is never checked.
				if (!Context.useNagle && Dorbetor.Sphingo.spcsSetTcpNodelayMode() != 0)
				{
					Utils.Log("Error : spcsSetTcpNodelayMode() " + Dorbetor.Sphingo.spcsGetLastErr());
					phase = Phase.Error;
					return false;
				}

				//接続クラスのインスタンス生成
				if(Context.useMatchSrv)
				{
					// The connector type is fixed at Initialize time; a later change to
					// Context.useMatchSrv has no effect until Dispose and a new Initialize.
					connector = new MatchingEx();
				}
				else
				{
					connector = new LoginEx();
				}

				//Distributorのインスタンス生成
				distributor = new DistributorEx();
				// These four handlers are the only path from distributor responses to the callback
				// pools; each looks up its pool by key and returns whether a callback ran.
				distributor.onCmdResponse += OnCmdResponse;
				distributor.onEvtResponse += OnEvtResponse;
				distributor.onDataResponse += OnDataResponse;
				distributor.onSystemDataResponse += OnSystemDataResponse;

				// matchSPID keeps distSPID until the Connect phase passes it to the distributor's
				// Initialize.
				phase = Phase.Start;
				matchSPID = distSPID;
				initialized = true;
			}
			return true;
		}

		/// <summary>
		/// サーバーと通信します。
		/// </summary>
		/// <returns>処理フェーズが返ります</returns>
		/// <remarks>
		/// ゲームメインループの中で呼び出してください。
		/// </remarks>
		///
		public Phase Dispatch()
		{
			// Before Initialize or after Dispose the phase field is left untouched and Offline is
			// returned, whatever phase was stored.
			if (!initialized) return Phase.Offline;

			// The library receive step runs on every call, before the phase switch and in every
			// phase, including Offline and Error.
			Dorbetor.Sphingo.spcsExecRecvServer();
			switch(phase)
			{
			case Phase.Start:
				// The connector is disposed before every Initialize, so the same instance starts
				// from a disposed state each time Start runs.
				connector.Dispose();
				if(!connector.Initialize())
				{
					phase = Phase.Error;
				}
				else
				{
					phase = Phase.Connect;
				}
				break;

			case Phase.Connect:
				// Execute returns an int that is compared with the Connector.Status values. Any
				// value other than Error or Ok leaves the phase at Connect, so the connector is
				// polled again on the next Dispatch. For example, three calls returning neither
				// keep Connect, and Ok on the fourth moves to Distribution.
				switch(connector.Execute())
				{
				case (int)DalreNor.Connector.Status.Error:
					phase = Phase.Error;
					break;

				case (int)DalreNor.Connector.Status.Ok:
					// The distributor is reinitialized with the connector that just finished and
					// with the SPID saved by Initialize.
					distributor.Dispose();
					if(!distributor.Initialize(connector, matchSPID))
					{
						phase = Phase.Error;
					}
					else
					{
						phase = Phase.Distribution;
					}
					break;
				}
				break;

			case Phase.Distribution:
				// As in Connect, only Error and Ok change the phase; any other status keeps
				// Distribution, and the distributor is executed again on later calls.
				switch(distributor.Execute())
				{
				case DistributorDef.DistributorStatus.Error:
					phase = Phase.Error;
					break;

				case DistributorDef.DistributorStatus.Ok:
					// The full path is: Initialize sets Start; Dispatch 1 gives Connect; the
					// Dispatch where the connector returns Ok gives Distribution; the one where
					// the distributor returns Ok gives Logout; the next gives Offline.
					phase = Phase.Logout;
					break;
				}
				break;

			case Phase.Logout:
				phase = Phase.Offline;
				break;

			// Offline and Error do no work; to reconnect, the caller must call Dispose and then
			// Initialize.
			case Phase.Offline:
				break;

			case Phase.Error:
				break;
			}

			return phase;
		}

		/// <summary>
		/// 解放
		/// </summary>
		/// <remarks>
		/// 本プロセスの終了時か、スフィンゴの利用を終了したい時に呼び出して下さい。
		/// </remarks>
		///
		public void Dispose()
		{
			// The distributor is left only when joined, and before spcsExit while the library is
			// still running.
			if (DistSPID != 0)
			{
				distributor.LeaveDistributor();
			}
			Dorbetor.Sphingo.spcsExit();

			// Clearing keeps each pool's entries for reuse but drops every callback reference and
			// resets the used count to 0, so no callback registered before Dispose can fire later.
			cbCmdPool.Clear();
			cbEvtPool.Clear();
			cbDataPool.Clear();
			cbSystemDataPool.Clear();

			// Freed only after spcsExit, since spcsInit was given this block; resetting to
			// IntPtr.Zero stops a second Dispose from freeing it again.
			if (this.workPtr != IntPtr.Zero)
			{
				Utils.Free(this.workPtr);
				this.workPtr = IntPtr.Zero;
			}

			// Both objects are disposed and set to null, which is what makes the SPID properties
			// return 0 afterwards.
			if (connector != null)
			{
				connector.Dispose();
				connector = null;
			}

			if (distributor != null)
			{
				distributor.Dispose();
				distributor = null;
			}

			// Phase is not reset here; Dispatch reports Offline from now on because initialized is
			// false, and the next Initialize sets Start.
			initialized = false;
		}

		/// <summary>
		/// イベントコマンドのコールバック設定
		/// </summary>
		/// <param name="cmdNo">割り込みコマンド番号</param>
		/// <param name="cbResponse">コールバック</param>
		/// <param name="isOnce">1回で消えるような設定をする</param>
		///
		public void SetEvtResponse(Dorbetor.SphingoDef.SPE_SPCL_CMD cmdNo, CbEvtResponse cbResponse, bool isOnce = true)
		{
			// Set overwrites an existing entry with the same cmdNo instead of adding one, and
			// nothing else adds to this pool, so each event number has at most one callback.
			cbEvtPool.Set(cmdNo, cbResponse, isOnce);
		}

		/// <summary>
		/// 任意データのコールバック設定
		/// </summary>
		/// <param name="id">任意ID</param>
		/// <param name="cbResponse">コールバック</param>
		/// <param name="isOnce">1回で消えるような設定をする</param>
		///
		public void SetDataResponse(int id, CbDataResponse cbResponse, bool isOnce = true)
		{
			// Set replaces the callback of the first live entry with this id, but the send methods
			// use Add, so the same id can still hold several entries.
			cbDataPool.Set(id, cbResponse, isOnce);
		}

		/// <summary>
		/// システムデータのコールバック設定
		/// </summary>
		/// <param name="cmdId">システムデータ番号インデックス(eSYSTEM_CMD_DISC_REQUESTDATA)</param>
		/// <param name="cbResponse">コールバック</param>
		/// <param name="isOnce">1回で消えるような設定をする</param>
		///
		public void SetSystemDataResponse(uint cmdId, CbSystemDataResponse cbResponse, bool isOnce = true)
		{
			cbSystemDataPool.Set(cmdId, cbResponse, isOnce);
		}

		/// <summary>
		/// ロビー作成コマンド
		/// </summary>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool CreateLobby(CbCmdResponse cbResponse = null)
		{
			// ディストリビューターに参加している場合のみ
			if (IsJoinedDistributor)
			{
				// A zero ticket means the distributor issued no command; then false is returned
				// and no callback is stored. Otherwise the callback is stored under the ticket as
				// a one-shot entry that OnCmdResponse removes when it runs it. The ticket-based
				// commands below follow the same pattern.
				ushort ticket = distributor.CreateLobby();
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ロビー参加コマンド
		/// </summary>
		/// <param name="lobbySPID">ロビーのSPID</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool JoinLobby(uint lobbySPID, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.JoinLobby(lobbySPID);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ロビー脱退コマンド
		/// </summary>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool LeaveLobby(CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.LeaveLobby();
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ルーム作成コマンド
		/// </summary>
		/// <param name="roomAttr">ルーム属性</param>
		/// <param name="gsType">ゲームサーバー仕様</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool CreateRoom(uint roomAttr, byte gsType, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.CreateRoom(roomAttr, gsType);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ルーム参加コマンド
		/// </summary>
		/// <param name="roomSPID">ルームのSPID</param>
		/// <param name="password">パスワード。パスワードが無いならnullにして下さい</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool JoinRoom(uint roomSPID, string password, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.JoinRoom(roomSPID, password);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ルーム脱退コマンド
		/// </summary>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool LeaveRoom(CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.LeaveRoom();
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ルーム作成して参加コマンド
		/// </summary>
		/// <param name="qparam">ロビー検索条件</param>
		/// <param name="cparam">ルーム作成条件</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool CreateJoinRoom(ref Dorbetor.SphingoDef.SPS_QUERYPARAM qparam, ref Dorbetor.SphingoDef.SPS_CREATEPARAM cparam, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.CreateJoinRoom(ref qparam, ref cparam);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 最上位ディストのロビー一覧応答取得コマンド
		/// </summary>
		/// <param name="maskAttr">検索条件用ビットマスク</param>
		/// <param name="compAttr">検索条件用ビット比較値</param>
		/// <param name="maxNum">最大情報個数。0で全部。</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool QueryDistributorLobbies(uint maskAttr, uint compAttr, int maxNum, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				// Same call shape as QueryRoomUsers, differing only in the first argument and in
				// targeting DistSPID.
				ushort ticket = distributor.Query(4, DistSPID, maxNum, maskAttr, compAttr);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ルーム内ユーザー一覧応答取得コマンド
		/// </summary>
		/// <param name="maskAttr">検索条件用ビットマスク</param>
		/// <param name="compAttr">検索条件用ビット比較値</param>
		/// <param name="maxNum">最大情報個数。0:全て</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool QueryRoomUsers(uint maskAttr, uint compAttr, int maxNum, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				// Targets RoomSPID, so the query goes to whatever room the distributor currently
				// reports.
				ushort ticket = distributor.Query(1, RoomSPID, maxNum, maskAttr, compAttr);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ゲームサーバー取得コマンド
		/// </summary>
		/// <param name="roomSPID">入室するルームのSPID</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool QueryGameServer(uint roomSPID, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.QueryGameServer(roomSPID);
				if (ticket != 0)
				{
					// A wrapper is registered even when the caller passed no callback, so every
					// response updates the game server SPID. When objnum is 0, GsSPID keeps its
					// previous value and the caller's callback still fires.
					cbCmdPool.Add(ticket, (Dorbetor.SphingoDef.SPE_SPCL_CMD cmdNo, ref Dorbetor.SphingoDef.SPS_RECV_RES_UNION response, ref IntPtr dataPtr) =>
					{
						// 内部専用
						if (response.QueryCmdRes.objnum >= 1)
						{
							// Only the first object's SPID is read; the short SendSystemData
							// overload sends to this value.
							distributor.GsSPID = response.QueryCmdRes.data.objSPID;
						}

						// ユーザーのコールバックを発火させる
						if (cbResponse != null) cbResponse(cmdNo, ref response, ref dataPtr);
					});
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 属性情報設定コマンド
		/// </summary>
		/// <param name="destSPID">送信先ID</param>
		/// <param name="attr">属性情報</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SetAttribute(uint destSPID, uint attr, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.SetAttribute(destSPID, attr);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 属性情報取得コマンド
		/// </summary>
		/// <param name="destSPID">送信先ID</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool GetAttribute(uint destSPID, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.GetAttribute(destSPID);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ディストプロパティデータ32[bit]の設定コマンド
		/// </summary>
		/// <param name="destSPID">送信先ID</param>
		/// <param name="items">設定するプロパティ情報</param>
		/// <param name="count">items.Length</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SetProperty32(uint destSPID, ref Dorbetor.SphingoDef.SPS_PROP_DATA32[] items, int count, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				// count goes through with items by ref as given; Client does not compare it with
				// items.Length.
				ushort ticket = distributor.SetProperty32(destSPID, ref items, count);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ディストプロパティデータ64[bit]の設定コマンド
		/// </summary>
		/// <param name="destSPID">送信先ID</param>
		/// <param name="items">設定するプロパティ情報</param>
		/// <param name="count">items.Length</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SetProperty64(uint destSPID, ref Dorbetor.SphingoDef.SPS_PROP_DATA64[] items, int count, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.SetProperty64(destSPID, ref items, count);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// プロパティ情報取得コマンド
		/// </summary>
		/// <param name="destSPID">送信先ID</param>
		/// <param name="items">プロパティ情報</param>
		/// <param name="count">items.Length</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool GetProperty(uint destSPID, ref byte items, int count, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.GetProperty(destSPID, ref items, count);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// プロパティ情報収集コマンド
		/// </summary>
		/// <param name="propType">収集するプロパティ情報の種類(SPE_PROP_INDEX)</param>
		/// <param name="spidList">対象のSPIDリスト。nullの場合は、自分の子供のSPIDリスト</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool GatherProperty(int propType, ref uint[] spidList, CbCmdResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				ushort ticket = distributor.GatherProperty(propType, ref spidList);
				if (ticket != 0)
				{
					if (cbResponse != null) cbCmdPool.Add(ticket, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// バイナリデータ送信コマンド
		/// </summary>
		/// <param name="destSPID">送信先ID</param>
		/// <param name="chno">使用するデータ系列の番号(0 ～ n-1)<br/>※ 一般チャネルは10以降が指定可能</param>
		/// <param name="id">任意のID。コールバック登録用</param>
		/// <param name="buff">データアドレス</param>
		/// <param name="buffSize">データサイズ</param>
		/// <param name="mmode">パケットの送信先</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SendBuff(uint destSPID, int chno, int id, byte[] buff, int buffSize, Dorbetor.SphingoDef.SPE_MULTICAST_MODE mmode, CbDataResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				// Data sends return a bool, not a ticket, so the callback is keyed by the caller's
				// id and matched against header.id in OnDataResponse. Because Add is used, two
				// sends with the same id and callbacks store two entries.
				if (distributor.SendBuff(destSPID, chno, id, buff, buffSize, mmode))
				{
					if (cbResponse != null) cbDataPool.Add(id, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// クラスデータ送信コマンド
		/// </summary>
		/// <param name="destSPID">送信先ID</param>
		/// <param name="chno">使用するデータ系列の番号(0 ～ n-1)<br/>※ 一般チャネルは10以降が指定可能</param>
		/// <param name="id">任意のID。コールバック登録用</param>
		/// <param name="data">送信データ</param>
		/// <param name="dataSize">送信データサイズ</param>
		/// <param name="mmode">パケットの送信先</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SendData(uint destSPID, int chno, int id, object data, int dataSize, Dorbetor.SphingoDef.SPE_MULTICAST_MODE mmode, CbDataResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				if (distributor.SendData(destSPID, chno, id, data, dataSize, mmode))
				{
					if (cbResponse != null) cbDataPool.Add(id, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// ロビーにUint8[3840]の任意データ送信
		/// </summary>
		/// <param name="chno">使用するデータ系列の番号(0 ～ 9)</param>
		/// <param name="id">任意のID。コールバック登録用</param>
		/// <param name="buff">データアドレス</param>
		/// <param name="buffSize">データサイズ</param>
		/// <param name="mmode">パケットの送信先</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SendBuffInLobby(int chno, int id, byte[] buff, int buffSize, Dorbetor.SphingoDef.SPE_MULTICAST_MODE mmode, CbDataResponse cbResponse = null)
		{
			// The lobby and room variants only fill in LobbySPID or RoomSPID as destSPID and
			// otherwise behave like SendBuff or SendData.
			return SendBuff(LobbySPID, chno, id, buff, buffSize, mmode, cbResponse);
		}

		/// <summary>
		/// ロビーにクラスデータ送信
		/// </summary>
		/// <param name="chno">使用するデータ系列の番号(0 ～ 9)</param>
		/// <param name="id">任意のID。コールバック登録用</param>
		/// <param name="data">データアドレス</param>
		/// <param name="dataSize">データサイズ</param>
		/// <param name="mmode">パケットの送信先</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SendDataInLobby(int chno, int id, object data, int dataSize, Dorbetor.SphingoDef.SPE_MULTICAST_MODE mmode, CbDataResponse cbResponse = null)
		{
			return SendData(LobbySPID, chno, id, data, dataSize, mmode, cbResponse);
		}

		/// <summary>
		/// ルームにUint8[3844]の任意データ送信
		/// </summary>
		/// <param name="chno">使用するデータ系列の番号(0 ～ 9)</param>
		/// <param name="id">任意のID。コールバック登録用</param>
		/// <param name="buff">データアドレス</param>
		/// <param name="buffSize">データサイズ</param>
		/// <param name="mmode">パケットの送信先</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SendBuffInRoom(int chno, int id, byte[] buff, int buffSize, Dorbetor.SphingoDef.SPE_MULTICAST_MODE mmode, CbDataResponse cbResponse = null)
		{
			return SendBuff(RoomSPID, chno, id, buff, buffSize, mmode, cbResponse);
		}

		/// <summary>
		/// ルームにクラスデータ送信
		/// </summary>
		/// <param name="chno">使用するデータ系列の番号(0 ～ 9)</param>
		/// <param name="id">任意のID。コールバック登録用</param>
		/// <param name="data">データアドレス</param>
		/// <param name="dataSize">データサイズ</param>
		/// <param name="mmode">パケットの送信先</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SendDataInRoom(int chno, int id, object data, int dataSize, Dorbetor.SphingoDef.SPE_MULTICAST_MODE mmode, CbDataResponse cbResponse = null)
		{
			return SendData(RoomSPID, chno, id, data, dataSize, mmode, cbResponse);
		}

		/// <summary>
		/// 指定のユーザーにデータ送信
		/// </summary>
		/// <param name="targetSPID">送信先のユーザーのSPID</param>
		/// <param name="chno">使用するデータ系列の番号(0 ～ 9)</param>
		/// <param name="id">任意のID。コールバック登録用</param>
		/// <param name="data">送信データ</param>
		/// <param name="dataSize">送信データサイズ</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>
		/// ロビー内のユーザーのみ指定できます。<br/>
		/// 所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。
		/// </remarks>
		///
		public bool SendDataToLobbyUser(uint targetSPID, int chno, int id, object data, int dataSize, CbDataResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				// LobbySPID goes in as the scope and targetSPID as the recipient; user sends take
				// no multicast mode.
				if (distributor.SendDataToUser(LobbySPID, targetSPID, chno, id, data, dataSize))
				{
					if (cbResponse != null) cbDataPool.Add(id, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 指定のユーザーにデータ送信
		/// </summary>
		/// <param name="targetSPID">送信先のユーザーのSPID</param>
		/// <param name="chno">使用するデータ系列の番号(0 ～ 9)</param>
		/// <param name="id">任意のID。コールバック登録用</param>
		/// <param name="data">送信データ</param>
		/// <param name="dataSize">送信データサイズ</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>
		/// ルーム内のユーザーのみ指定できます。<br/>
		/// 所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。
		/// </remarks>
		///
		public bool SendDataToRoomUser(uint targetSPID, int chno, int id, object data, int dataSize, CbDataResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				if (distributor.SendDataToUser(RoomSPID, targetSPID, chno, id, data, dataSize))
				{
					if (cbResponse != null) cbDataPool.Add(id, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// システムデータ送信コマンド
		/// </summary>
		/// <param name="cmdId">システムデータ番号インデックス</param>
		/// <param name="data">送信データ</param>
		/// <param name="dataSize">送信データサイズ</param>
		/// <param name="mmode">パケットの送信先</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。</remarks>
		///
		public bool SendSystemData(uint cmdId, object data, int dataSize, Dorbetor.SphingoDef.SPE_MULTICAST_MODE mmode, CbSystemDataResponse cbResponse = null)
		{
			// Sends to distributor.GsSPID, which this class sets only in the QueryGameServer
			// response wrapper.
			return SendSystemData(distributor.GsSPID, cmdId, data, dataSize, mmode, cbResponse);
		}

		/// <summary>
		/// システムデータ送信コマンド
		/// </summary>
		/// <param name="destSPID">送信先ID</param>
		/// <param name="cmdId">システムデータ番号インデックス</param>
		/// <param name="data">送信データ</param>
		/// <param name="dataSize">送信データサイズ</param>
		/// <param name="mmode">パケットの送信先</param>
		/// <param name="cbResponse">レスポンスを受け取る場合に指定</param>
		/// <returns>true:成功</returns>
		/// <remarks>
		/// */SPCS_POOLITEM_GENが指定した特殊ディストのプロセスのみ送信できます。<br/>
		/// 所定のレスポンスを受け取りたい場合は、引数でコールバックを指定してください。
		/// </remarks>
		///
		public bool SendSystemData(uint destSPID, uint cmdId, object data, int dataSize, Dorbetor.SphingoDef.SPE_MULTICAST_MODE mmode, CbSystemDataResponse cbResponse = null)
		{
			if (IsJoinedDistributor)
			{
				if (distributor.SendSystemData(destSPID, cmdId, data, dataSize, mmode))
				{
					// The callback is keyed by cmdId, matched against header.cmdId in
					// OnSystemDataResponse, and receives header.version.
					if (cbResponse != null) cbSystemDataPool.Add(cmdId, cbResponse);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 接続先サーバーにおいて、均等な待ち時間を実現するために、ピング機能を実現
		/// </summary>
		/// <returns>true:実行</returns>
		/// <remarks>
		/// tureで返ってもピング送信は行われません。<br/>
		/// 所定のタイミング(ピングが送信される周期)でなかった場合はfalseとなります。<br/>
		/// 応答は"ResponseCommon.CmdDiscPing"で返ります。<br/>
		/// pingの送信を行うかは、*SPS_OPTIONALPARAM0の重要CSD版オプションを参照して下さい。<br/>
		/// 有効の場合は自動で送信されます。
		/// </remarks>
		///
		public bool StartPing()
		{
			if (IsJoinedDistributor)
			{
				// Returns the distributor's result unchanged, and false whenever not joined.
				return distributor.StartPing();
			}
			return false;
		}

		//----------------------------------------------------------------------------
		//
		// プライベート宣言
		//
		//----------------------------------------------------------------------------

		/// <summary>
		/// コマンド応答受け取りプールクラス
		/// </summary>
		///
		private class CbPool<S, T>
			where S : struct
			where T : class
		{
			// 各要素を入れていくリスト
			public class CbInfo
			{
				/// <summary>
				/// The key that Find compares: a ticket, event command number, data id or system
				/// command id, depending on the pool.
				/// </summary>
				public S id;
				public T action;
				public bool isOnce;

				public CbInfo(S id, T action, bool isOnce)
				{
					this.id = id;
					this.action = action;
					this.isOnce = isOnce;
				}
			}

			// 使用中数
			int useCount = 0;
			// リスト本体
			List<CbInfo> queue = new List<CbInfo>();

			// 参照のみ
			public CbInfo this[int index]
			{
				// The index is a list position that stays valid only until the next Back, which
				// moves entries around.
				get { return queue[index]; }
			}

			// 追加
			public void Add(S id, T action, bool isOnce = true)
			{
				// Entries from 0 to useCount-1 are live, and those from useCount to Count are
				// freed ones kept for reuse. A new CbInfo is appended only when no freed entry
				// exists; otherwise the first freed one is overwritten, so an Add after a Back
				// allocates nothing.
				if (queue.Count == useCount)
				{
					queue.Add(new CbInfo(id, action, isOnce));
				}
				else
				{
					CbInfo info = queue[useCount];
					info.id = id;
					info.action = action;
					info.isOnce = isOnce;
				}
				++useCount;
			}

			// 設定
			public void Set(S id, T action, bool isOnce = true)
			{
				// Only live entries are searched; an existing key keeps its slot and has its
				// action and isOnce overwritten.
				int index = Find(id);
				if (index >= 0)
				{
					CbInfo info = queue[index];
					info.action = action;
					info.isOnce = isOnce;
				}
				else
				{
					Add(id, action, isOnce);
				}
			}

			// 使用中から返す
			public void Back(int index)
			{
				// Swap-remove: the freed entry trades places with the last live one in constant
				// time, which changes the order. Example: live [A, B, C] and Back(0) give [C, B]
				// live with A parked at index 2 and useCount 2, so a later Find for a key shared
				// by A and C now reaches C at index 0.
				CbInfo info = queue[index];
				// Nulling the action lets the delegate be collected while the CbInfo object stays
				// for reuse.
				info.action = null;
				--useCount;

				queue[index] = queue[useCount];
				queue[useCount] = info;
			}

			// クリア
			public void Clear()
			{
				// Every entry, freed ones included, loses its action; the list and its CbInfo
				// objects are kept.
				for (int i = 0; i < queue.Count; ++i)
				{
					queue[i].action = null;
				}
				useCount = 0;
			}

			// 検索
			public int Find(S id)
			{
				// FindIndex covers only the first useCount items, so freed entries with stale ids
				// never match. It returns the lowest live index with an equal key, or -1.
				return queue.FindIndex(0, useCount, (CbInfo _info) =>
				{
					return id.Equals(_info.id);
				});
			}
		}

		// フェーズ
		Phase phase = Phase.Error;
		// 処理フラグ
		bool initialized = false;
		// ワーク領域
		IntPtr workPtr;
		// 接続クラスのインスタンス
		IConnector connector;
		// ディストリビューターのインスタンス
		IDistributor distributor;
		// マッチングサーバーから受け取ったディストIDを格納
		uint matchSPID;

		/// <summary>
		/// Command callbacks are keyed by ticket, event callbacks by command number, data callbacks
		/// by the caller's id, and system data callbacks by command id.
		/// </summary>
		CbPool<ushort, CbCmdResponse> cbCmdPool = new CbPool<ushort, CbCmdResponse>();
		CbPool<Dorbetor.SphingoDef.SPE_SPCL_CMD, CbEvtResponse> cbEvtPool = new CbPool<Dorbetor.SphingoDef.SPE_SPCL_CMD, CbEvtResponse>();
		CbPool<int, CbDataResponse> cbDataPool = new CbPool<int, CbDataResponse>();
		CbPool<uint, CbSystemDataResponse> cbSystemDataPool = new CbPool<uint, CbSystemDataResponse>();

		// コマンド応答受け取り
		private bool OnCmdResponse(ushort ticket, Dorbetor.SphingoDef.SPE_SPCL_CMD cmdNo, ref Dorbetor.SphingoDef.SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
		{
			// The callback and isOnce are read before Back, because Back nulls the action and
			// moves another entry into this index. The callback runs only after the pool is
			// updated, and true is returned only when a callback ran.
			int index = cbCmdPool.Find(ticket);
			if (index >= 0)
			{
				CbCmdResponse cb = cbCmdPool[index].action;
				if (cbCmdPool[index].isOnce) cbCmdPool.Back(index);
				cb(cmdNo, ref response, ref dataPtr);
				return true;
			}
			return false;
		}

		// 割り込みコマンド応答受け取り
		private bool OnEvtResponse(Dorbetor.SphingoDef.SPE_SPCL_CMD cmdNo, ref Dorbetor.SphingoDef.SPS_RECV_EVT_DATA response)
		{
			// Same lookup as OnCmdResponse, keyed by event command number; since only Set fills
			// this pool, at most one entry matches.
			int index = cbEvtPool.Find(cmdNo);
			if (index >= 0)
			{
				CbEvtResponse cb = cbEvtPool[index].action;
				if (cbEvtPool[index].isOnce) cbEvtPool.Back(index);
				cb(cmdNo, ref response);
				return true;
			}
			return false;
		}

		// 任意データ応答受け取り
		private bool OnDataResponse(ref DistributorDef.PacketHeader header, ref IntPtr dataPtr)
		{
			// Matches on the id carried in the packet header and passes the header's dataSize to
			// the callback.
			int index = cbDataPool.Find(header.id);
			if (index >= 0)
			{
				CbDataResponse cb = cbDataPool[index].action;
				if (cbDataPool[index].isOnce) cbDataPool.Back(index);
				cb(header.dataSize, ref dataPtr);
				return true;
			}
			return false;
		}

		// システムデータ応答受け取り
		private bool OnSystemDataResponse(ref DistributorDef.SystemPacketHeader header, ref IntPtr dataPtr)
		{
			// Matches on header.cmdId and passes header.version to the callback.
			int index = cbSystemDataPool.Find(header.cmdId);
			if (index >= 0)
			{
				CbSystemDataResponse cb = cbSystemDataPool[index].action;
				if (cbSystemDataPool[index].isOnce) cbSystemDataPool.Back(index);
				cb(header.version, ref dataPtr);
				return true;
			}
			return false;
		}
	}
}
