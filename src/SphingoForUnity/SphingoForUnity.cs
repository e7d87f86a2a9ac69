using Dorbetor.SphingoDef;

using System.Runtime.InteropServices;

namespace SphingoForUnity
{
//--------------------------------------------------------------------------------
// 定数定義
//--------------------------------------------------------------------------------
    public enum SPE_ERRCODE
	{
		/// <summary>
		/// The error codes run in one block from -399 to -378, each one above the last.
		/// </summary>
		NOT_INITIALIZED  		= -399,
		MALLOC					= -398,
		CHANNEL_SETTING	        = -397,
		NULL_POINTER			= -396,
		INVALID_VALUE			= -395,
		INVALID_SPID	        = -394,
		ALREADY_INITIALIZED     = -393,
		USER_STATUS		        = -392,
		ILLEGAL_HANDLE  		= -391,
		TICKET_FULL		        = -390,
		TCB_FULL		        = -389,
		LOGIN_CRYPTO    		= -388,
		OBJECT_IS_NULL          = -387,
		PERMISSION_DENIED	    = -386,
		ILLEGAL_PACKET          = -385,
		INTERNAL		        = -384,
		INSUFFICIENT_PORT_RANGE =  -383,
		BIND			        =  -382,
		STRING_TOO_LONG		=  -381,
		IN_LOWER_LAYER					=  -380,
		USE_OLD_IF				=  -379,
		CHANNEL_FULL			=  -378,
	};

	public enum SPE_RETCODE
	{
		ERR		=	-1,
		OK		=	0,
		Success	=	OK,
		/// <summary>
		/// AGAIN is positive, so a check for a negative result does not count it as an error.
		/// </summary>
		AGAIN	=	1	// コマンド処理の再開辞令
	};


/// <summary>
/// Cdecl lets these delegates be handed to native code as function pointers; a delegate passed that
/// way has to stay referenced for as long as native code may call it.
/// </summary>
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate void DelegateLoginCallback(SPT_SES hdl, void* userData);
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public unsafe delegate void DelegateLoginEvtCallback(SPT_SES hdl, void* userData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void DelegateCommandCallback(SPT_SES hdl, void* userData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void DelegateEvtCallback(SPT_SES hdl, void* userData);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void DelegateGamePacketCallback(SPT_SES hdl, int chNo, void* userData);



public enum SPE_SPCL_CMD
{
	CMD_LOGIN							= 0,
	CMD_MSLOGIN							= 1,
	CMD_JOIN_DISTRIBUTOR				= 2,
	CMD_JOIN_LOBBY						= 3,
	CMD_JOIN_ROOM						= 4,
	CMD_LEAVE_DISTRIBUTOR				= 5,
	CMD_LEAVE_LOBBY						= 6,
	CMD_LEAVE_ROOM						= 7,
	CMD_CREATE_LOBBY					= 8,
	CMD_CREATE_ROOM						= 9,
	CMD_DELETE_LOBBY					= 10,
	CMD_DELETE_ROOM						= 11,
	CMD_QUERY_DISTRIBUTOR				= 12,
	CMD_QUERY_LOBBY_IN_DISTRIBUTOR		= 13,
	CMD_QUERY_ROOM_IN_LOBBY				= 14,
	CMD_QUERY_USER_IN_LOBBY				= 15,
	CMD_QUERY_USER_IN_ROOM				= 16,
	CMD_QUERY_GS_IN_ROOM				= 17,
	CMD_GET_DISTRIBUTOR_ATTR			= 18,
	CMD_GET_LOBBY_ATTR					= 19,
	CMD_GET_ROOM_ATTR					= 20,
	CMD_GET_USER_ATTR					= 21,
	CMD_SET_DISTRIBUTOR_ATTR			= 22,
	CMD_SET_LOBBY_ATTR					= 23,
	CMD_SET_ROOM_ATTR					= 24,
	CMD_SET_USER_ATTR					= 25,
	CMD_GET_DISTRIBUTOR_PROP			= 26,
	CMD_GET_LOBBY_PROP					= 27,
	CMD_GET_ROOM_PROP					= 28,
	CMD_GET_USER_PROP					= 29,
	CMD_SET_LOBBY_PROP					= 30,
	CMD_SET_ROOM_PROP					= 31,
	CMD_SET_USER_PROP					= 32,
	CMD_GET_TIME						= 33,
	CMD_GET_MYSELF_INFO					= 34,
	RECIEVE_DATA_PACKET					= 35,
	RECIEVE_DATA_PACKET_RES				= 36,
	EVT_CREATE_LOBBY					= 37,
	EVT_CREATE_ROOM						= 38,
	EVT_DELETE_LOBBY					= 39,
	EVT_DELETE_ROOM						= 40,
	EVT_JOIN_LOBBY						= 41,
	EVT_JOIN_ROOM						= 42,
	EVT_LEAVE_LOBBY						= 43,
	EVT_LEAVE_ROOM						= 44,
	EVT_CHG_ATTR_DISTRIBUTOR			= 45,
	EVT_CHG_ATTR_LOBBY					= 46,
	EVT_CHG_ATTR_ROOM					= 47,
	EVT_CHG_ATTR_USER					= 48,
	EVT_CHG_PROP_DISTRIBUTOR			= 49,
	EVT_CHG_PROP_LOBBY					= 50,
	EVT_CHG_PROP_ROOM					= 51,
	EVT_CHG_PROP_USER					= 52,
	EVT_GAME_AUTO_START					= 53,
	EVT_ABORT							= 54,
	CMD_GATHER_PROP						= 55,
	CMD_CHANGE_DISTRIBUTOR				= 56,
	CMD_MATCHING						= 57,
	EVT_MATCHING						= 58,
	CMD_MSLEAVE							= 59,
	CMD_CREATEJOIN						= 60,
	CMD_APPLICATION						= 61,

	/// <summary>
	/// CMD_NUM follows CMD_APPLICATION (61), which makes it 62, the count of codes from 0; a new
	/// command has to go before it.
	/// </summary>
	CMD_NUM								// コマンド数
};

public enum SPE_SBUF_WORKTYPE
{
	OTHER = 1,
	REL = 2
};
public enum SPE_MULTICAST_MODE
{
	OTHERS = 0,
	ALL = 1,
	OTHERS_GS = 2,
	ALL_GS = 3
};

public enum SPD_OBJ
{
	USER			= 1,
	LOGINSERVER		= 2,
	DISTRIBUTOR		= 3,
	LOBBY			= 4,
	ROOM			= 5,
	GAMESERVER		= 6,
	MATCHINGSERVER	= 11
};

/// <summary>
/// A byte enum fits SPS_PROP_DATA.type; the high nibble groups entries, with 0x2x for user counts,
/// 0x3x distributor, 0x4x room and 0x5x user.
/// </summary>
public enum SPD_PROP : byte
{
	PROPERTY				= 0x10,
	MAX_USERS				= 0x20,
	NUM_OF_USERS			= 0x21,
	NUM_OF_SYSUSERS			= 0x22,
	DISTRIBUTOR_HOSTNAME	= 0x30,
	DISTRIBUTOR_IPADDRESS	= 0x31,
	DISTRIBUTOR_UDP_PORT	= 0x32,
	ROOM_MAX_WATCHERS		= 0x40,
	ROOM_NUM_OF_WATCHERS	= 0x41,
	ROOM_LOCK_PASSWORD		= 0x42,
	ROOM_AUTO_START_MAX		= 0x43,
	ROOM_AUTO_START_MIN		= 0x44,
	ROOM_AUTO_START_TIMEOUT	= 0x45,
	USER_LOCAL_IPADDR		= 0x50,
	USER_EXTERNAL_IPADDR	= 0x51,
	USER_EXTERNAL_UDP_PORT	= 0x52,

};

/// <summary>
/// Several names share a bit, such as 0x80000000 for DISTRIBUTOR_PERMIT_JOIN and USER_SYSTEM_USER,
/// so a value means something only when you know which object's attribute it is.
/// </summary>
public enum SPD_ATTR : uint
{
	NULL						= 0,

	/// <summary>
	/// Members that share a value are aliases in C#, so ToString may return any one of them.
	/// </summary>
	DISTRIBUTOR_PERMIT_JOIN		= 0x80000000,
	LOBBY_PERMIT_JOIN			= 0x80000000,
	ROOM_PERMIT_JOIN			= 0x80000000,
	ROOM_LOCKED_BY_PASSWD		= 0x40000000,
	ROOM_USE_GAMESERVER			= 0x20000000,
	ROOM_WATCHABLE				= 0x10000000,
	ROOM_AUTO_START				= 0x08000000,
	USER_SYSTEM_USER			= 0x80000000,
	USER_ROOM_MASTER			= 0x40000000,
	USER_VISIBLE				= 0x20000000,
	USER_WATCHER				= 0x10000000,
	USER_CHAT_OK				= 0x08000000,
	EVT_GS_J_L					= 0x00200000,
	EVT_J_L_LOBBY				= 0x00100000,
	EVT_J_L_ROOM				= 0x00080000,
	EVT_C_D_LOBBY_ROOM			= 0x00040000,
	EVT_USER_A_P_IN_LOBBY		= 0x00020000,
	EVT_USER_A_P_IN_ROOM		= 0x00010000
};
public enum SPD_TRANSPORT
{
	UNSET	= -1,
	TCP		=	0,
	ESCTPOU	=	1
};

public enum SPD_SPID
{
	/// <summary>
	/// The top nibble holds the object kind, for example 0x5 for ROOM, which matches SPD_OBJ.ROOM =
	/// 5.
	/// </summary>
	NULL				= 0 ,/*  xxxx xxyy yyyy yyyy ssss ssss ssss ssss */
								 /*  x : object ID. y : index. s : serial */
	USER				= 0x10000000,
	LOGINSERVER			= 0x20000000,
	DISTRIBUTOR			= 0x30000000,
	LOBBY				= 0x40000000,
	ROOM				= 0x50000000,
	GAMESERVER			= 0x60000000,
	/// <summary>
	/// unchecked is required because 0xB0000000 is too large for int; it is stored as a negative
	/// number, and that flips the sign of a signed comparison.
	/// </summary>
	MATCHINGSERVER		= unchecked((int)0xB0000000)

};

public enum SPD_RESULT
{
	SUCCESS						= 0,	/* success */
	CLOSED						= 1,   	/* this LOBBY or ROOM was going to be deleted */
	NOT_JOIN_PERMISSION			= 2,	/* not join permission */
	MAX_USERS					= 3,	/* reaches the user's MAX */
	MAX_WATCHERS				= 4,	/* reaches the watcher's MAX */
	WRONG_PASSWORD				= 5,    /* wrong password */
	NO_UNIQUE_ID				= 6,	/* not exist appointed UNIQUE_ID */
	CANNOT_WATCH				= 7,	/* cannot watch */
	NOT_PERMITED				= 8,	/* not permitted */
	NOT_JOIN_DISTRIBUTOR		= 9,	/* not join distributor */
	NOT_JOIN_LOBBY				= 10,	/* not join Lobby */
	NOT_JOIN_ROOM				= 11,	/* not join Room */
	JOIN_LOBBY					= 12,	/* appointed user joined to Lobby */
	JOIN_ROOM					= 13,	/* appointed user joined to Room */
	DISTRIBUTOR_NOT_FOUND		= 14,	/* not exist appointed distributor */
	LOBBY_NOT_FOUND				= 15,	/* not exist appointed Lobby */
	ROOM_NOT_FOUND				= 16,	/* not exist appointed Room */
	USER_NOT_FOUND				= 17,	/* not exist appointed User */
	WRONG_DISTRIBUTOR_SPID		= 18,	/* distributor's SPID invalid */
	WRONG_LOBBY_SPID			= 19,	/* Lobby's SPID invalid */
	WRONG_ROOM_SPID				= 20,	/* Room's SPID invalid */
	WRONG_GAMESERVER_SPID		= 21,	/* Gameserver's SPID invalid */
	EXIST_USER_IN_LOBBY			= 22,	/* cannot delete Lobby */
	EXIST_ROOM_IN_LOBBY			= 23,	/* cannot delete Lobby */
	GAMESERVER_NOT_FOUND		= 24,	/* GS was closed */
	GAMESERVER_NOT_JOIN		    = 25,	/* gs can't join SPS server */
	EXEC_GAMESERVER_ERR			= 26,	/* gs error */
	GSHOST_NOT_FOUND			= 27,	/* Game server host(path to GS program file) is not found */
	INVALID_COMMAND_DATA		= 28,	/* invalid command */
	WRONG_MATCHINGSERVER_SPID	= 29,	/* MatchingServer's SPID invalid */
	NOT_JOIN_MATCHINGSERVER		= 30,	/* not join MatchingServer */
	MATCHED_PLURAL_OBJECTS		= 31,	/* matched plural objects */
    APPCMD_TIMEOUT     = 32,   /* command send timeout */

	/// <summary>
	/// Login results begin at 100, which keeps them apart from the general results 0 to 32.
	/// </summary>
	LOGIN_AUTH_INFO_ERR			= 100,	/* Illigal authentication information */
	LOGIN_AUTH_ERR				= 101,	/* Authentication error */
	LOGIN_JOIN_FAIL				= 104,	/* Login-join failure */
	LOGIN_EXE_LOGIN_AGENT_ERR	= 105,	/* Login is executed and it's Agent of Login which kicked us, error */
	LOGIN_JOIN_TIMEOUT			= 106,   /* Login-join timeout */
	LOGIN_CRYPT_MODE_ERR		= 107,	/* Not agreed, Crypt Mode between User and Login */

	INTERNAL_ERR				= 254,	/* SPS internal error */
	SYSTEM_ERR					= 255	/* System call error */
};


public enum SPE_TICKET_STAT
{
	INIT 		= 0,
	SENT 		= 1,
	PEND 		= 2,
	RCVD 		= 3,
	READ 		= 4,
	DONE 		= 5
};

public enum SPE_ABORT_REASON
{
	/// <summary>
	/// The abort reasons take -200 to -194, a range that does not overlap the SPE_ERRCODE values.
	/// </summary>
	LOGIN_TIMEOUT			= -200,
	JOINDIST_TIMEOUT		= -199,
	CREATE_ASSOC			= -198,
	COMMUNICATION_LOST		= -197,  // Timed-out by keepalive
	INSUFFICIENT_PORT_RANGE	= -196,  // Port range of ESCTP run out
	PASSIVE					= -195,
	ACTIVE					= -194,
};

public enum SPE_PING_SVSTAT
{    
	UNKNOWN = 0,    // Status unknown
    ACCEPTING,       // Accepting Users.
    REFUSING,        // Refusing Users.
	DOWN             // Server Down
};
}
