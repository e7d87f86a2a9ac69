/*
 * Drives a Sphingo network session from Unity IMGUI. Start hooks distributor selection, query
 * results, abort and packet receipt into the Sphingo singleton, and OnDestroy unsubscribes the
 * events. Each OnGUI pass reads m_phase, an int holding a Phase value, to pick which list to draw:
 * lobbies, rooms, or leave and send buttons. It then draws Connect, Disconnect and Abort, followed
 * by status and traffic labels. Query results from _eventReceiveQueryResult fill those lists, and
 * user picks are kept as flags and SPIDs. Test packets go out through SendData, and received ones
 * are routed by id through SamplePacketTable.
 */
using System;
using UnityEngine;
using SphingoForUnity;
using SphingoSample;

public partial class SampleSphingo : MonoBehaviour
{
	//定義--------------------------------------------------------------
	private enum Phase
	{
		/// <summary>
		/// Stages are spaced by hundreds so OnGUI can test a whole stage with a numeric range on
		/// m_phase, e.g. 310 to 319 for lobby selection.
		/// </summary>
		Offline					= 0,

		Login					= 100,

		SelectDistributor		= 200,

		InDistributor			= 290,

		InitSelectLobby			= 300,
		SelectLobby				= 310,
		SetLobbyProperty		= 320,
		SetLobbyAttr			= 330,

		InLobby					= 390,

		InitSelectRoom			= 400,
		SelectRoom				= 410,
		SetRoomProperty			= 420,
		SetRoomAttr				= 430,

		InitQueryUser			= 500,
		QueryUser				= 510,

		InRoom					= 600,

		LeaveRoom				= 1000,

		LeaveLobby				= 1100,

		Logout					= 5000,
		Terminate				= 6000,

		Error					= 9000,
	};
	private const string		c_roomPassword		= "abcdefg";
	private const ushort		c_roomUserAttr		= 0xBEEF;
	private const int			c_roomMaxUsers		= 4;
	private const float			c_cmdIntervalTime	= 1.0f;

	//メンバ変数--------------------------------------------------------------
	private int						m_phase;
	/// <summary>
	/// Refreshed by GetStatistics in every OnGUI pass just before _drawStatistics reads it.
	/// </summary>
	private SphingoStatistics		m_statistics;
	private float					m_cmdWaitTime;

	// 問い合わせ結果
	private int						m_queryResultCount;
	/// <summary>
	/// Both arrays are kept by reference from the last query result event, and null means there is
	/// nothing to list yet.
	/// </summary>
	private SPT_SPID[]				m_querySpidArray;
	private SPT_ATTRIB[]			m_queryAttrArray;

	// 入室フロー中でつくられた接続先요求
	private bool					m_createLobby;
	private bool					m_leaveLobby;
	private SPT_SPID				m_lobbySpid;
	private bool					m_createRoom;
	private bool					m_leaveRoom;
	private SPT_SPID				m_roomSpid;

	/// <summary>
	/// The send structs keep the last values sent so _drawStatus can show them next to the received
	/// ones.
	/// </summary>
	private SamplePacketTest1		m_sendPacketTest1;
	private SamplePacketTest1		m_recvPacketTest1;
	private SamplePacketTest2		m_sendPacketTest2;
	private SamplePacketTest2		m_recvPacketTest2;

	//初期化--------------------------------------------------------------
	void Start()
	{
		SphingoEventhandler eventHandler = Sphingo.instance.eventHandler;
		eventHandler.funcSelectDistributor = new SphingoForUnity.SphingoEventhandler.DelegateSelectDistributor( _funcSelectDistributor );
		// Every += here has a matching -= in OnDestroy, so the singleton stops calling into this
		// component once it is destroyed.
		eventHandler.eventReceiveQueryResult += _eventReceiveQueryResult;
		eventHandler.eventAbort += _eventOnAbort;
		eventHandler.eventReceivePacket += _eventOnReceivePacket;
		Sphingo.instance.debugSetting.funcOutputLog = new SphingoForUnity.SpDebugSetting.DelegateOutputLog( _outputLog );
		Sphingo.instance.debugSetting.funcOutputErrorLog = new SphingoForUnity.SpDebugSetting.DelegateOutputErrorLog( _outputErrorLog );

		// パケットコールバックを登録
		SamplePacketTable.RegisterCallback( SamplePacketId.Test1, _packetTest1 );
		SamplePacketTable.RegisterCallback( SamplePacketId.Test2, _packetTest2 );
	}

	void OnDestroy()
	{
		if ( Sphingo.instance != null )
		{
			SphingoEventhandler eventHandler = Sphingo.instance.eventHandler;
			eventHandler.funcSelectDistributor = null;

			eventHandler.eventReceiveQueryResult -= _eventReceiveQueryResult;
			eventHandler.eventAbort -= _eventOnAbort;
			eventHandler.eventReceivePacket -= _eventOnReceivePacket;

			Sphingo.instance.debugSetting.funcOutputLog = new SphingoForUnity.SpDebugSetting.DelegateOutputLog( _outputLog );
			Sphingo.instance.debugSetting.funcOutputErrorLog = new SphingoForUnity.SpDebugSetting.DelegateOutputErrorLog( _outputErrorLog );
		}
	}

	//メソッド--------------------------------------------------------------
	void OnGUI()
	{
		// Only while m_phase is in the lobby selection range: the list is [Create, spid0, spid1,
		// ...], so index 0 requests a new lobby and index n picks spid n-1.
		if ( (int)Phase.SelectLobby <= m_phase && m_phase < (int)Phase.SetLobbyProperty )
		{
			int selected = _onGuiSelectSpidList( true, false, false );
			if ( selected == 0 )
			{
				m_createLobby = true;
			}
			else if ( selected > 0 )
			{
				m_lobbySpid = m_querySpidArray[selected-1];
			}
		}
		else if ( (int)Phase.SelectRoom <= m_phase && m_phase < (int)Phase.SetRoomProperty )
		{
			// The room list is [Create, Leave, spid0, ...], so index 2 maps to
			// m_querySpidArray[0], which is why the offset is 2 here.
			int selected = _onGuiSelectSpidList( true, true, false );
			if ( selected == 0 )
			{
				m_createRoom = true;
			}
			else if ( selected == 1 )
			{
				m_leaveLobby = true;
			}
			else if ( selected > 0 )
			{
				m_roomSpid = m_querySpidArray[selected-2];
			}
		}
		else if ( (int)Phase.QueryUser <= m_phase && m_phase <= (int)Phase.InRoom )
		{
			// Covers QueryUser through InRoom inclusive. The list is [Leave, Send Test1, Send
			// Test2, users...], so only indices 1 and 2 send anything; higher indices build the
			// random values but match neither branch.
			int selected = _onGuiSelectSpidList( false, true, true );
			if ( selected == 0 )
			{
				m_leaveRoom = true;
			}
			else if ( selected >= 1 )
			{
				// 送信テスト
				Int16	recvTestVal_s = (Int16)( UnityEngine.Random.value * (float)UInt16.MaxValue + (float)Int16.MinValue );
				// Short example: Random.value 0 gives -32768 and 0.5 gives -0.5, which truncates
				// to 0, so the short spans roughly the full Int16 range.
				int		recvTestVal_i = (int)( UnityEngine.Random.value * ( (float)UInt32.MaxValue + 1.0f ) + (float)Int32.MinValue );
				bool	recvTestVal_b = ( UnityEngine.Random.value >= 0.5f );
				float	recvTestVal_f = UnityEngine.Random.value;

				uint datatransferId;
				if ( selected == 1 )
				{
					m_sendPacketTest1.Init();
					m_sendPacketTest1.s = recvTestVal_s;
					m_sendPacketTest1.i = recvTestVal_i;
					m_sendPacketTest1.b = recvTestVal_b;
					m_sendPacketTest1.f = recvTestVal_f;
					// Test1 goes with 0 and Test2 with 1 as the second argument, and both go to
					// the others in the session.
					Sphingo.instance.SendData( m_sendPacketTest1, 0, SPE_MULTICAST_MODE.OTHERS, 16, 0, out datatransferId );
				}
				else if ( selected == 2 )
				{
					m_sendPacketTest2.Init();
					m_sendPacketTest2.s = recvTestVal_s;
					m_sendPacketTest2.i = recvTestVal_i;
					m_sendPacketTest2.b = recvTestVal_b;
					m_sendPacketTest2.f = recvTestVal_f;
					Sphingo.instance.SendData( m_sendPacketTest2, 1, SPE_MULTICAST_MODE.OTHERS, 16, 0, out datatransferId );
				}
			}
		}

		_onGuiConnect();
		_drawStatus();

		// Statistics are fetched after _drawStatus and before _drawStatistics, so the traffic
		// labels show values read in this same pass.
		Sphingo.instance.GetStatistics( ref m_statistics );
		_drawStatistics();
	}

	/// <summary>
	/// Picks the distributor with the lowest users/maxusers ratio. minLoad = -1 makes the first
	/// entry win unconditionally. For loads 0.5, 0.2, 0.2 the result is index 1, because ties are
	/// skipped by &gt;= and the earlier entry is kept. With distCount 0 the result is -1.
	/// </summary>
	private int _funcSelectDistributor( SPS_RECV_LOGIN_DIST_RES[] distArray, int distCount )
	{
		// 負荷の低いDistributorを接続先として選択する
		int		selected = -1;
		float	minLoad = -1.0f;
		for ( int i = 0; i < distCount; ++i )
		{
			float load = (float)distArray[i].numofusers / (float)distArray[i].maxusers;
			if ( minLoad >= 0.0f && load >= minLoad )
			{
				continue;
			}
			selected = i;
			minLoad = load;
		}
		return selected;
	}
	
	private void _initQueryResult()
	{
		m_queryResultCount = 0;
		m_querySpidArray = null;
		m_queryAttrArray = null;
	}

	private void _eventReceiveQueryResult(
							SPE_SPCL_CMD cmdNo,
							ref SPS_RECV_QUERY_RES result,
							int resultCount,
							SPT_SPID[] spidArray,
							SPT_ATTRIB[] attrArray )
	{
		// resultCount, not the array length, decides how many entries _onGuiSelectSpidList shows,
		// so it must not exceed spidArray's length.
		m_queryResultCount = resultCount;
		m_querySpidArray = spidArray;
		m_queryAttrArray = attrArray;
	}
	
	private void _drawStatistics()
	{
		string text;
		int		posIndex = 0;

		// Rows are 20 px apart starting at y = 500, and each buffer value is printed as 8 hex
		// digits beside Sphingo's configured buffer size.
		text = "RecvFreeBuf : " + m_statistics.lowStatistics.RxBufInfo.wholeSize.ToString( "X8" ) + " / " + Sphingo.instance.recvBufSize.ToString( "X8" );
		GUI.Label( new Rect( 10, 500 + posIndex * 20, 300, 20 ), text );
		posIndex++;

		text = "SendFreeBuf : " + m_statistics.lowStatistics.TxBufInfo.wholeSize.ToString( "X8" ) + " / " + Sphingo.instance.sendBufSize.ToString( "X8" );
		GUI.Label( new Rect( 10, 500 + posIndex * 20, 300, 20 ), text );
		posIndex++;

		text = "RecvPacket : " + m_statistics.recvSizePerSec.ToString() + " Peak: " + m_statistics.recvPeakSizePerSec.ToString();
		GUI.Label( new Rect( 10, 500 + posIndex * 20, 300, 20 ), text );
		posIndex++;

		text = "SendPacket : " + m_statistics.sendSizePerSec.ToString() + " Peak: " + m_statistics.sendPeakSizePerSec.ToString();
		GUI.Label( new Rect( 10, 500 + posIndex * 20, 300, 20 ), text );
		posIndex++;
	}

	private void _drawStatus()
	{
		string	text;
		int		posIndex = 0;

		// Only SPIDs that are set get a row, and posIndex advances only for drawn rows, so later
		// labels close up without gaps.
		if ( !Sphingo.instance.userSpid.isNull )
		{
			text = "User SPID : " + Sphingo.instance.userSpid.ToString();
			GUI.Label( new Rect( 10, 300 + posIndex * 20, 500, 20 ), text );
			posIndex++;
		}
		if ( !Sphingo.instance.distSpid.isNull )
		{
			text = "Distributor SPID : " + Sphingo.instance.distSpid.ToString();
			GUI.Label( new Rect( 10, 300 + posIndex * 20, 500, 20 ), text );
			posIndex++;
		}
		if ( !Sphingo.instance.gsSpid.isNull )
		{
			text = "GameServer SPID : " + Sphingo.instance.gsSpid.ToString();
			GUI.Label( new Rect( 10, 300 + posIndex * 20, 500, 20 ), text );
			posIndex++;
		}
		if ( !Sphingo.instance.lobbySpid.isNull )
		{
			text = "Lobby SPID : " + Sphingo.instance.lobbySpid.ToString();
			GUI.Label( new Rect( 10, 300 + posIndex * 20, 500, 20 ), text );
			posIndex++;
		}
		if ( !Sphingo.instance.roomSpid.isNull )
		{
			text = "Room SPID : " + Sphingo.instance.roomSpid.ToString();
			GUI.Label( new Rect( 10, 300 + posIndex * 20, 500, 20 ), text );
			posIndex++;
		}
		text = "Send Packet 1: " + m_sendPacketTest1.ToString();
		GUI.Label( new Rect( 10, 300 + posIndex * 20, 500, 20 ), text );
		posIndex++;
		text = "Send Packet 2: " + m_sendPacketTest2.ToString();
		GUI.Label( new Rect( 10, 300 + posIndex * 20, 500, 20 ), text );
		posIndex++;
		text = "Receive Packet 1: " + m_recvPacketTest1.ToString();
		GUI.Label( new Rect( 10, 300 + posIndex * 20, 500, 20 ), text );
		posIndex++;
		text = "Receive Packet 2: " + m_recvPacketTest2.ToString();
		GUI.Label( new Rect( 10, 300 + posIndex * 20, 500, 20 ), text );
		posIndex++;
	}

	/// <summary>
	/// Returns -1 until a query result is stored, and also in any frame where nothing is clicked,
	/// because SelectionGrid is always given -1 as its current selection. Otherwise it returns the
	/// clicked row, with the fixed buttons first and the query SPIDs after them.
	/// </summary>
	private int _onGuiSelectSpidList( bool createBtn, bool leaveBtn, bool sendBtn )
	{
		if ( m_querySpidArray == null || m_queryAttrArray == null )
		{
			return -1;
		}

		int selected;
		float width = Screen.width;
		float height = Screen.height;

		GUILayout.BeginHorizontal();
		GUILayout.Space( width * 0.5f );
		int right = 0;
		if ( createBtn )
		{
			right++;
		}
		if ( leaveBtn )
		{
			right++;
		}
		if ( sendBtn )
		{
			// Send adds two rows, Send Test1 and Send Test2, which is why the offset grows by 2.
			right += 2;
		}

		string[] strlist = new string[m_queryResultCount + right];
		int pos = 0;
		if ( createBtn )
		{
			strlist[pos++] = "Create";
		}
		if ( leaveBtn )
		{
			strlist[pos++] = "Leave";
		}
		if ( sendBtn )
		{
			strlist[pos++] = "Send Test1";
			strlist[pos++] = "Send Test2";
		}
		for ( int i = 0; i < m_queryResultCount; ++i )
		{
			// SPIDs start after the fixed buttons, at index right, so callers subtract their own
			// button count to index m_querySpidArray.
			strlist[i+right] = m_querySpidArray[i].ToString();
		}

		selected = GUILayout.SelectionGrid(
			-1,
			strlist, 1,
			GUILayout.Width( width * 0.25f ), GUILayout.Height( height * 0.05f * (float)(m_queryResultCount + right) ) );
		GUILayout.EndHorizontal();

		return selected;
	}

	private void _onGuiConnect()
	{
		float width = Screen.width;
		float height = Screen.height;

		GUILayout.BeginVertical();
		GUILayout.Space( width * 0.7f );

		GUILayout.BeginHorizontal();
		GUILayout.Space( width * 0.5f );

		string[]		strlist = null;
		int				strCnt = 0;

		// Offline shows only Connect, Logout shows nothing, and every other phase shows Disconnect
		// and Abort.
		if ( m_phase == (int)Phase.Offline )
		{
			strCnt = 1;
			strlist = new string[strCnt];
			strlist[0] = "Connect";
		}
		else if ( m_phase != (int)Phase.Logout )
		{
			strCnt = 2;
			strlist = new string[strCnt];
			strlist[0] = "Disconnect";
			strlist[1] = "Abort";
		}
	
		if ( strCnt > 0 && strlist != null )
		{
			int selected = GUILayout.SelectionGrid(
				-1,
				strlist, 1,
				GUILayout.Width( width * 0.25f ), GUILayout.Height( height * 0.05f * (float)strCnt ) );

			if ( selected >= 0 )
			{
				if ( m_phase == (int)Phase.Offline )
				{
					if ( selected == 0 )
					{
						// 本サンプルでは、今後の処理の簡略化のため
						// 最初のConnectだけ指定できるようにしておきます
						SPT_ATTRIB userAttr = (SPT_ATTRIB)(SPD_ATTR)0x60090000u;
						Sphingo.instance.userAttr = userAttr;
						Sphingo.instance.ConnectLoginServer( string.Empty, string.Empty, string.Empty );
						// Only Connect moves the phase forward, here to Login; no other code shown
						// raises it further.
						m_phase = (int)Phase.Login;
					}
				}
				else
				{
					if ( selected == 0 )
					{
						Sphingo.instance.Disconnect();
					}
					else if ( selected == 1 )
					{
						Sphingo.instance.Abort();
					}
					// Disconnect and Abort both end in Logout, which hides these buttons on the
					// next pass.
					m_phase = (int)Phase.Logout;
				}
			}
		}

		GUILayout.EndHorizontal();

		GUILayout.EndVertical();
	}

	private void _eventOnAbort( SPE_ABORT_REASON reason )
	{
		// An abort from the library resets the phase the same way the Abort button does.
		m_phase = (int)Phase.Logout;
	}

	private void _eventOnReceivePacket( uint seqNo, SPT_SPID senderSpid, int id, IntPtr data, int dataSize )
	{
		// The raw int id is cast to SamplePacketId, and dataSize is not passed on, so each
		// callback must know its own struct's size.
		SamplePacketTable.Callback( seqNo, senderSpid, (SamplePacketId)id, data );
	}

	private void _outputLog( string text )
	{
	}

	private void _outputErrorLog( string text )
	{
	}
}
