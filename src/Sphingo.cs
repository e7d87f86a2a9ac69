/*
 * A Unity component that keeps a single live instance of itself and fronts a networking library
 * through a connector, which handles login and matching, and a distributor, which most public
 * calls forward to. Both objects are built in Start and are handed the same SphingoCommonWork and
 * event handler, so the logout flag, the transport and the packet-building buffer are shared
 * between them. Start runs the low-level system initialisation and allocates the packet buffer
 * before it constructs either object; OnDestroy undoes this in reverse. _initialize sizes and
 * allocates the library work memory from the expected receive traffic, then calls spInit and sets
 * the keep-alive parameters. _terminate releases that memory and forces both status values back to
 * Logout.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
public partial class Sphingo : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and cleared in OnDestroy; any later copy sees it non-null and
    /// destroys its own GameObject.
    /// </summary>
    static Sphingo s_instance = null;

    /// <summary>
    /// These inspector settings are read in Start and _initialize; the login and distributor
    /// settings are passed to the connector and distributor constructors.
    /// </summary>
    [SerializeField] public SphingoForUnity.SpLoginSetting m_loginSetting = new SphingoForUnity.SpLoginSetting();
    [SerializeField] public SphingoForUnity.SpDistributorSetting m_distSetting = new SphingoForUnity.SpDistributorSetting();
    [SerializeField] public SphingoForUnity.SpKeepAliveSetting m_keepAliveSetting = new SphingoForUnity.SpKeepAliveSetting();
    [SerializeField] public SphingoForUnity.SpDomainToIp[] m_domainToIp = new SphingoForUnity.SpDomainToIp[0];
    [SerializeField] public SphingoForUnity.SpDebugSetting m_debugSetting = new SphingoForUnity.SpDebugSetting();
    /// <summary>
    /// Start assigns this value to m_commonWork.transport, and the connector reads it from there
    /// when it builds the matching connection parameters.
    /// </summary>
    [SerializeField] public SphingoForUnity.SPD_TRANSPORT m_transport = new SphingoForUnity.SPD_TRANSPORT();
    /// <summary>
    /// Start copies this into m_commonWork; when it is true, the connector calls
    /// spSetTcpNodelayMode at the start of each login attempt.
    /// </summary>
    [SerializeField] public bool m_disableNagleAlgorithm = false;

    public static Sphingo instance { get { return s_instance; } }

    /// <summary>
    /// This property and the distributor-backed ones below dereference m_connector or
    /// m_distributor, so they throw NullReferenceException before Start creates them and after
    /// OnDestroy sets them to null.
    /// </summary>
    public SphingoForUnity.SpLoginStat loginStatus { get { return m_connector.loginStatus; } }
    public SphingoForUnity.SpDistStat distStatus { get { return m_distributor.distStatus; } }
    /// <summary>
    /// Holds the library work memory size that _initialize computes; it is zero until _initialize
    /// has run.
    /// </summary>
    public int recvBufSize { get { return m_sphingoWorkMemSize; } }
    public bool disableNagleAlgorithm { get { return m_disableNagleAlgorithm; } }

    public uint packetSendSeqNo { get { return m_distributor.packetSendSeqNo; } }
    public SphingoForUnity.SPT_SPID userSpid { get { return m_distributor.userSpid; } }
    public SphingoForUnity.SPT_SPID distSpid { get { return m_distributor.distSpid; } }
    public SphingoForUnity.SPT_SPID lobbySpid { get { return m_distributor.lobbySpid; } }
    public SphingoForUnity.SPT_SPID roomSpid { get { return m_distributor.roomSpid; } }
    public SphingoForUnity.SPT_SPID gsSpid { get { return m_distributor.gsSpid; } }
    public int sendBufSize { get { return m_distributor.sendBufSize; } }
    public bool isCreatedLobby { get { return m_distributor.isCreatedLobby; } }
    public bool isCreatedRoom { get { return m_distributor.isCreatedRoom; } }
    public SphingoForUnity.SPT_ATTRIB userAttr { get { return m_distributor.userAttr; } set { m_distributor.userAttr = value; } }

    public SphingoForUnity.SphingoEventhandler eventHandler { get { return m_eventHandler; } }
    public bool isReceivedCmdResult { get { return m_distributor.isReceivedCmdResult; } }
    public bool isCmdResultError { get { return m_distributor.isCmdResultError; } }
    public SphingoForUnity.SPD_RESULT cmdResult { get { return m_distributor.cmdResult; } }

    public SphingoForUnity.SpLoginSetting loginSetting { get { return m_loginSetting; } }
    public SphingoForUnity.SpDistributorSetting distSetting { get { return m_distSetting; } }
    public SphingoForUnity.SpKeepAliveSetting keepAliveSetting { get { return m_keepAliveSetting; } }
    public SphingoForUnity.SpDebugSetting debugSetting { get{ return m_debugSetting; }}

    enum Phase
    {
        Offline = 0,
        Login = 100,
        Distributor = 200,
        Logout = 300,
        Terminate = 1000,
        Error = 9000
    }
    /// <summary>
    /// Phase values are stored as plain ints in m_phase, and each assignment through this setter is
    /// also passed to SphingoDebugLog.
    /// </summary>
    int phase{ get { return m_phase; } set{ m_phase = value; SphingoForUnity.SphingoDebug.SphingoDebugLog( "Phase : " + m_phase ); }}

    private int m_sphingoWorkMemSize = 0;
    private int m_phase = (int)Phase.Offline;
    /// <summary>
    /// This unmanaged block is allocated in _initialize and handed to spInit; only _terminate frees
    /// it, and it calls spExit first.
    /// </summary>
    private IntPtr m_sphingoWorkMem = IntPtr.Zero;
    private SphingoForUnity.SphingoConnector m_connector = null;
    private SphingoForUnity.SphingoDistributor m_distributor = null;
    private SphingoUtil m_util = null;
    /// <summary>
    /// These three are created at field initialisation, so they exist before Start. The same
    /// commonWork and event handler instances go to both the connector and the distributor.
    /// </summary>
    private SphingoForUnity.SphingoStatisticsManager m_statisticsMan = new SphingoForUnity.SphingoStatisticsManager();
    private SphingoForUnity.SphingoEventhandler m_eventHandler = new SphingoForUnity.SphingoEventhandler();
    private SphingoForUnity.SphingoCommonWork m_commonWork = new SphingoForUnity.SphingoCommonWork();
    private SphingoForUnity.SphingoDebug m_debug = null;

    /// <summary>
    /// Only sets request flags and returns at once; leaving the room and lobby and logging out
    /// happen wherever these flags are later polled.
    /// </summary>
    public void Disconnect()
    {
        m_distributor.leaveRoom = true;
        m_distributor.leaveLobby = true;
        m_commonWork.logoutExec = true;
    }

    public void Abort()
    {
        m_distributor.Abort();
    }

    /// <summary>
    /// The distributor status and phase are reset before the connector is called, so they change
    /// even when the connector refuses because a login is already Busy or OK.
    /// </summary>
    public bool ConnectLoginServer( string loginUserName, string loginUserPass, string loginUserAttr )
    {
        m_distributor.distStatus = SphingoForUnity.SpDistStat.Logout;
        phase = (int)Phase.Login;
        return m_connector.ConnectLoginServer( loginUserName, loginUserPass, loginUserAttr );
    }

    /// <summary>
    /// The connector stores the matchingData pointer itself and uses it only when its Matching
    /// phase runs. The caller's unmanaged block must therefore stay valid until then.
    /// </summary>
    public bool ConnectMatchingServer( System.IntPtr matchingData , int matchingDataSize )
    {
        m_distributor.distStatus = SphingoForUnity.SpDistStat.Logout;
        phase = (int)Phase.Login;
        return m_connector.ConnectMatchingServer( matchingData, matchingDataSize );
    }

    /// <summary>
    /// The connector stores a clone of the array, so later changes to the caller's array do not
    /// affect it; passing null throws.
    /// </summary>
    public void EnableRsaPublicKey( byte[] rsaPublicKey )
    {
        m_connector.EnableRsaPublicKey( rsaPublicKey );
    }

    public void DisableRsaPublicKey()
    {
        m_connector.DisableRsaPublicKey();
    }

    /// <summary>
    /// From here down, each public method forwards its arguments unchanged to the distributor and
    /// returns its result; any validation happens there.
    /// </summary>
    public SphingoForUnity.SPT_CMD_TICKET RequestUserListInDistributor( SphingoForUnity.SPD_ATTR userAttrMask, SphingoForUnity.SPD_ATTR userAttrComp )
    {
        return m_distributor.RequestUserListInDistributor( userAttrMask, userAttrComp );
    }

    public bool RequestLobbyList()
    {
        return m_distributor.RequestLobbyList();
    }

    public bool CreateLobby()
    {
        return m_distributor.CreateLobby();
    }

    public bool JoinLobby( SphingoForUnity.SPT_SPID lobbySpid )
    {
        return m_distributor.JoinLobby( lobbySpid );
    }

    public bool LeaveLobby()
    {
        return m_distributor.LeaveLobby();
    }

    public bool DeleteLobby( SphingoForUnity.SPT_SPID lobbySpid )
    {
        return m_distributor.DeleteLobby( lobbySpid );
    }

    public SphingoForUnity.SPT_CMD_TICKET RequestUserListInLobby( SphingoForUnity.SPD_ATTR userAttrMask, SphingoForUnity.SPD_ATTR userAttrComp )
    {
        return m_distributor.RequestUserListInLobby( userAttrMask, userAttrComp );
    }

    public SphingoForUnity.SPT_CMD_TICKET GetLobbyProperty( SphingoForUnity.SPT_PROP_TYPE[] propTypes )
    {
        return m_distributor.GetLobbyProperty( propTypes );
    }

    public SphingoForUnity.SPT_CMD_TICKET SetLobbyProperty( SphingoForUnity.SPS_PROP_DATA[] props )
    {
        return m_distributor.SetLobbyProperty( props );
    }

    public SphingoForUnity.SPT_CMD_TICKET GetLobbyProperty()
    {
        return m_distributor.GetLobbyProperty();
    }

    public SphingoForUnity.SPT_CMD_TICKET SetLobbyAttribute( SphingoForUnity.SPT_ATTRIB attr )
    {
        return m_distributor.SetLobbyAttribute( attr );
    }

    public bool RequestRoomList( ushort roomAttrMask, ushort roomAttrComp )
    {
        return m_distributor.RequestRoomList( roomAttrMask, roomAttrComp );
    }

    public bool CreateRoom( SphingoForUnity.SPT_ATTRIB attr )
    {
        return m_distributor.CreateRoom( attr );
    }

    public bool JoinRoom( SphingoForUnity.SPT_SPID roomSpid,string roomPassword = "" )
    {
        return m_distributor.JoinRoom( roomSpid,roomPassword );
    }

    public bool LeaveRoom()
    {
        return m_distributor.LeaveRoom();
    }

    public SphingoForUnity.SPT_CMD_TICKET RequestUserListInRoom( SphingoForUnity.SPD_ATTR userAttrMask, SphingoForUnity.SPD_ATTR userAttrComp )
    {
        return m_distributor.RequestUserListInRoom( userAttrMask, userAttrComp );
    }

    public SphingoForUnity.SPT_CMD_TICKET GetRoomProperty( SphingoForUnity.SPT_PROP_TYPE[] propTypes )
    {
        return m_distributor.GetRoomProperty( propTypes );
    }

    public SphingoForUnity.SPT_CMD_TICKET SetRoomProperty( SphingoForUnity.SPS_PROP_DATA[] props )
    {
        return m_distributor.SetRoomProperty( props );
    }

    public SphingoForUnity.SPT_CMD_TICKET GetRoomProperty()
    {
        return m_distributor.GetRoomProperty();
    }

    public SphingoForUnity.SPT_CMD_TICKET SetRoomAttribute( SphingoForUnity.SPT_ATTRIB attr )
    {
        return m_distributor.SetRoomAttribute( attr );
    }

    public bool SendDataLoopback( object data, int id, int dataSize, out uint seqNo )
    {
        return m_distributor.SendDataLoopback( data, id, dataSize, out seqNo );
    }

    public bool SendData( object data, int id, SphingoForUnity.SPE_MULTICAST_MODE multicastMode, int channelNo, int dataSize, out uint seqNo )
    {
        return m_distributor.SendData( data, id, multicastMode, channelNo, dataSize, out seqNo );
    }

    public bool SendDataToUsers( object data, int id, SphingoForUnity.SPT_SPID[] userSpids, int channelNo, int dataSize, out uint seqNo )
    {
        return m_distributor.SendDataToUsers( data, id, userSpids, channelNo, dataSize, out seqNo );
    }

    public bool SendDataToGs( object data, int id, int channelNo, int dataSize, out uint seqNo )
    {
        return m_distributor.SendDataToGs( data, id, channelNo, dataSize, out seqNo );
    }

    public bool PutData( object data, int id, SphingoForUnity.SPE_MULTICAST_MODE multicastMode, int channelNo, int dataSize, out uint seqNo )
    {
        return m_distributor.PutData( data, id, multicastMode, channelNo, dataSize, out seqNo );
    }

    public bool PutDataToUsers( object data, int id, SphingoForUnity.SPT_SPID[] userSpids, int channelNo, int dataSize, out uint seqNo )
    {
        return m_distributor.PutDataToUsers( data, id, userSpids, channelNo, dataSize, out seqNo );
    }

    public bool PutDataToGs( object data, int id, int channelNo, int dataSize, out uint seqNo )
    {
        return m_distributor.PutDataToGs( data, id, channelNo, dataSize, out seqNo );
    }

    public bool GetStatistics( ref SphingoForUnity.SphingoStatistics statistics )
    {
        return m_distributor.GetStatistics( ref statistics );
    }

    public bool GetSendBufInfo( out SphingoForUnity.SPS_BUF_INFO info )
    {
        return m_distributor.GetSendBufInfo( out info );
    }

    //--------------------Unity----------------------------

    void Awake()
    {
        // すでに存在していたら自分自身を破棄する
        if( s_instance != null )
        {
            // The duplicate's own OnDestroy then returns early, because s_instance does not point
            // to it, so the shared library state is left untouched.
            Destroy( gameObject );
            return;
        }

        // 初めて作成された場合、このクラスのインスタンスをグローバル変数に格納し、直後には破棄されないようにする
        s_instance = this;
        // Keeps the single instance, and the library state it owns, alive across scene loads.
        DontDestroyOnLoad( gameObject );
    }

    void OnDestroy()
    {
        // Only the registered instance tears down the library; destroyed duplicates skip
        // everything below.
        if( s_instance != this )
        {
            return;
        }
        // This must run while m_connector and m_distributor still exist, because _terminate calls
        // into both; they are destroyed only further down.
        _terminate();

        // メッセージパス用ワークメモリの解放
        if( m_commonWork.makePacketWork != IntPtr.Zero )
        {
            // Frees the packet-building buffer that Start allocated, and zeroes the pointer so it
            // cannot be freed twice.
            System.Runtime.InteropServices.Marshal.FreeHGlobal( m_commonWork.makePacketWork );
            m_commonWork.makePacketWork = IntPtr.Zero;
        }

        // スフィンゴライブラリの終了
        SphingoForUnity.SphingoApi.spLowSystemTerminate();

        // インスタンスの解放
        if( m_debug != null ) { m_debug.Destroy(); m_debug = null; }
        // Each Destroy only drops the object's references; the unmanaged buffers were already
        // released by _terminate above.
        if( m_util != null ) { m_util.Destroy(); m_util = null; }
        if( m_connector != null ) { m_connector.Destroy(); m_connector = null; }
        if( m_distributor != null ) { m_distributor.Destroy(); m_distributor = null; }

        // Cleared last, so a Sphingo created later can register itself as the instance.
        s_instance = null;
    }
    void Start()
    {
        // インスタンスの作成
        m_debug = new SphingoForUnity.SphingoDebug(m_debugSetting);
        // The helper receives the serialized domain-to-IP table.
        m_util = new SphingoUtil( m_domainToIp );

        // This call is paired with spLowSystemTerminate in OnDestroy.
        SphingoForUnity.SphingoApi.spLowSystemInitialize();

        // パケットハンドリングワークサイズは固定
        try
        {
            // AllocHGlobal throws OutOfMemoryException, a SystemException, on failure. In that
            // case Start returns before the connector and distributor are created, and they stay
            // null.
            m_commonWork.makePacketWork = System.Runtime.InteropServices.Marshal.AllocHGlobal( m_distSetting.makePacketWorkSize );
            SphingoForUnity.SphingoDebug.Log( "Marshal.AllocHGlobal( m_makePacketWorkSize ): " + m_distSetting.makePacketWorkSize );
        }
        catch( SystemException e )
        {
            m_commonWork.makePacketWork = IntPtr.Zero;
            SphingoForUnity.SphingoDebug.LogError( "[Error] Marshal.AllocHGlobal( m_makePacketWorkSize ): " + e.Message );
            SphingoForUnity.SphingoDebug.Break();
            return;
        }

        // インスタンスの初期化
        m_commonWork.transport = m_transport;
        m_commonWork.disableNagleAlgorithm = m_disableNagleAlgorithm;
        m_connector = new SphingoForUnity.SphingoConnector( m_loginSetting, m_commonWork, m_eventHandler );
        m_distributor = new SphingoForUnity.SphingoDistributor( m_distSetting, m_commonWork, m_eventHandler, m_statisticsMan );
    }

    //--------------------スフィンゴライブラリの初期化-------------------------

    private void _initialize()
    {
        // Releasing first lets _initialize be called again without leaking the previous work
        // memory or leaving the library initialised twice.
        _terminate();

        // 受信バッファ数計律用メタ情報から、スフィンゴワークメモリを確保する

        int recvLbNum = SphingoForUnity.SphingoApi.SPM_CALC_RECV_LBNUM( m_distSetting.averageRecvBitRate, m_distSetting.averageRecvPacketSize );
        int recvHeaps = SphingoForUnity.SphingoApi.SPM_CALC_RECV_HEAPS( m_distSetting.averageRecvBitRate, m_distSetting.averageRecvPacketSize );

        m_sphingoWorkMemSize = SphingoForUnity.SphingoApi.SPM_CALC_BWORK_SIZE( recvLbNum, recvHeaps );
        try
        {
            m_sphingoWorkMem = System.Runtime.InteropServices.Marshal.AllocHGlobal( m_sphingoWorkMemSize );
            SphingoForUnity.SphingoDebug.Log( "Marshal.AllocHGlobal( m_sphingoWorkMemSize ): " + m_sphingoWorkMemSize );
        }
        catch( SystemException e )
        {
            m_sphingoWorkMem = IntPtr.Zero;
            SphingoForUnity.SphingoDebug.LogError( "[Error] Marshal.AllocHGlobal( m_sphingoWorkMemSize ): " + e.Message );
            SphingoForUnity.SphingoDebug.Break();
            return;
        }

        // スフィンゴライブラリの初期化
        SphingoForUnity.SPE_RETCODE retCode = SphingoForUnity.SphingoApi.spInit( m_sphingoWorkMem, m_sphingoWorkMemSize, recvLbNum, recvHeaps, 0 );
        // If spInit or spSetKeepAliveParam fails, the block stays allocated and m_sphingoWorkMem
        // stays non-zero. The next _terminate then calls spExit and frees it.
        if( retCode != SphingoForUnity.SPE_RETCODE.Success ) { SphingoForUnity.SphingoDebug.LogError( "spInit()" ); SphingoForUnity.SphingoDebug.Break(); return; }

        retCode = SphingoForUnity.SphingoApi.spSetKeepAliveParam(
            m_keepAliveSetting.keepAliveRetryCounter,
            m_keepAliveSetting.keepAliveSendInterval,
            m_keepAliveSetting.keepAliveRecvInterval
        );
        if( retCode != SphingoForUnity.SPE_RETCODE.Success ) { SphingoForUnity.SphingoDebug.LogError( "spSetKeepAliveParam()" ); SphingoForUnity.SphingoDebug.Break(); return; }
        // Statistics are reset only after both library calls have succeeded.
        m_statisticsMan.Init();
    }

    //--------------------スフィンゴライブラリの終了とワークメモリの解放-------------------------

    private void _terminate()
    {
        // The log call is guarded on the debug instance, which Start creates.
        if( SphingoForUnity.SphingoDebug.instance != null ){ SphingoForUnity.SphingoDebug.SphingoDebugLog( "call _terminate()" ); }

        // スフィンゴワークメモリが確保されていれば解放
        if( m_sphingoWorkMem != IntPtr.Zero )
        {
            // spExit runs before FreeHGlobal because spInit was given this block; freeing it first
            // would leave the library holding a freed pointer.
            SphingoForUnity.SphingoApi.spExit();
            System.Runtime.InteropServices.Marshal.FreeHGlobal( m_sphingoWorkMem );
            m_sphingoWorkMem = IntPtr.Zero;
        }

        // Releases the connector's and distributor's own buffers, then forces both statuses to
        // Logout regardless of their previous values.
        m_connector.ReleaseLoginWorkMem();
        m_distributor.ReleaseDistWorkMem();

        m_connector.loginStatus = SphingoForUnity.SpLoginStat.Logout;
        m_distributor.distStatus = SphingoForUnity.SpDistStat.Logout;
    }
}
