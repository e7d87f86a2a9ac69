//=============================================================================
/*! @header	sphingo_common.cs
    @abstract
	Header of Sphingo SDK C# class
    @discussion
	Common header included from each header.
	Define common functions, constants etc.

	The information of this file is Sphingo System software version 1.00
*/
//=============================================================================

namespace Dorbetor
{
//=============================================================================
// definition of constant
	public class NativeConstants
	{
		// define "max string size of error report" 
		public const int	SPD_SIF_MAX_ERRMSGLEN				= 14;	/*!< @define define of max string size of error report */
	
		/// <summary>
		/// Limits for the first login format.
		/// </summary>
		public const int	SPD_MAX_LOGIN_USERNAME_LEN			= 32;
		public const int	SPD_MAX_LOGIN_PASSWORD_LEN			= 16;
		public const int	SPD_MAX_LOGIN_ATTRIBUTE_LEN			= 16;
		public const int	SPD_MAX_LOGIN_AUTHVECTOR_LEN		= 16;

		/// <summary>
		/// Limits for the second login format (LOGIN2), which allows longer fields and encrypted
		/// blocks.
		/// </summary>
		public const int	SPD_MAX_LOGIN_USERNAME_LEN2			= 48;
		public const int	SPD_MAX_LOGIN_PASSWORD_LEN2			= 48;
		public const int	SPD_MAX_LOGIN_USERDATA_LEN2			= 512;
		public const int	SPD_MAX_LOGIN_PADDING2				= 11;
		public const int	SPD_MAX_LOGIN_CRYPT_BLOCK2			= 4;
		/// <summary>
		/// For RSA1024 the encrypted block is 128 bytes. 117 bytes of plain data is 128 minus the
		/// 11-byte padding.
		/// </summary>
		public const int	SPD_MAX_LOGIN_ENCRYPT_BLK_LEN2		= 128;
		public const int	SPD_MAX_LOGIN_DECRYPT_BLK_LEN2		= 117;

		/// <summary>
		/// Sizes of native structures; they must match the native layout, or the work-size
		/// calculations go wrong.
		/// </summary>
		public const int	SPD_ORDER_NUMTBLE					= 256;
		public const int	SPD_MAX_TSN_GAPS					= 12;

		public const int	SPD_TMRMNG_WORKSIZE					= 32;
		public const int	SPD_NUM_SYS_CBKS					= 3;
		public const int	sizeofSPS_SBUF_QUE					= 24;
		public const int	sizeofUint32						= 4;
		public const int	sizeofSPS_TMROBJ					= 32;
		public const int	sizeofSPS_ESCTP_TSN_GAPMAN			= 24;
		public const int	sizeofSPS_ESCTP_TSN_GAP				= 16;

		//*Cryptographic mode definition of SCE Crypto Unit 
		//*Must be synchronised with SCE_CRYPTO_CRYPT_MODE in sce_crypt.h
		public const int	SPD_CRYPT_PLANTEXT					= 0;
		/// <summary>
		/// Values must stay the same as the native crypto mode enum.
		/// </summary>
		public const int	SPD_CRYPT_RSA512					= 1;
		public const int	SPD_CRYPT_RSA1024					= 2;
		public const int	SPD_CRYPT_BLOWFISH					= 3;
		// Security Context Format definition 
		//*Must be synchronised with SCE_CRYPTO_SECURITY_CONTEXT_FORMAT in sce_crypt.h
		public const int	SPD_CRYPT_FORM_STANDARD				= 0;
		/// <summary>
		/// Must stay in sync with the native security context format values.
		/// </summary>
		public const int	SPD_CRYPT_FORM_DER					= 1;
		// definition of encrypted data size 
		public const int	SPD_LOGIN_CRYPT_LEN					= 64;
		// size of RSA512 encrypted data 
		public const int	SPD_LOGIN_CRYPT_LEN_512				= 64;
		// size of RSA1024 encrypted data 
		public const int	SPD_LOGIN_CRYPT_LEN_1024			= 128;
		// size of cryptographic work 
		public const int	SPD_CRYPT_WORKSIZE					= 3268;

		//*size secured by port assignment management work 
		public const int	PORTMAN_WORK_SIZE					= 86;

		// Command send/receive interface bit value definition 
		public const int	SPD_BIT_OLD_IF						= 1;
		// New format 
		public const int	SPD_NEW_IF							= 0;
		// Old format 
		public const int	SPD_OLD_IF							= 2;
		// Command for bit mask 
		public const int	SPD_MASK_OLD_IF						= 2;

		//*Definition of command send/receive
		public const int	SPD_RSP								= 0x80;
		//*Command
		public const int	SPD_CMD_GAMEPACKET					= 0x00;
		/// <summary>
		/// Each response code is the command code with SPD_RSP (0x80) set. For example, LOGIN 0x01
		/// gives 0x81 and LOGIN2 0x12 gives 0x92.
		/// </summary>
		public const int	SPD_CMD_LOGIN						= 0x01;
		public const int	SPD_CMD_LOGIN2						= 0x12;
		public const int	SPD_CMD_JOIN						= 0x03;
		public const int	SPD_CMD_LEAVE						= 0x04;
		public const int	SPD_CMD_LEAVE2						= 0x14;
		public const int	SPD_CMD_CREATE						= 0x05;
		public const int	SPD_CMD_DELETE						= 0x06;
		public const int	SPD_CMD_QUERY						= 0x07;
		public const int	SPD_CMD_GETATTR						= 0x08;
		public const int	SPD_CMD_SETATTR						= 0x09;
		public const int	SPD_CMD_GETPROP						= 0x0a;
		public const int	SPD_CMD_SETPROP						= 0x0b;
		public const int	SPD_CMD_GETTIMEOFDAY				= 0x0c;
		public const int	SPD_CMD_GATHERPROP					= 0x10;
		public const int	SPD_CMD_CREATEJOIN					= 0x11;
		public const int	SPD_CMD_APPLICATION					= 0x1f;
		public const int	SPD_CMD_MATCHING					= 0x22;
		public const int	SPD_CMD_MATCHING2					= 0x23;
		//*Response
		public const int	SPD_RSP_GAMEPACKET					= 0x80;
		/// <summary>
		/// Keep this table paired with the commands above: response equals command OR 0x80.
		/// </summary>
		public const int	SPD_RSP_LOGIN						= 0x81;
		public const int	SPD_RSP_LOGIN2						= 0x92;
		public const int	SPD_RSP_JOIN						= 0x83;
		public const int	SPD_RSP_LEAVE						= 0x84;
		public const int	SPD_RSP_LEAVE2						= 0x94;
		public const int	SPD_RSP_CREATE						= 0x85;
		public const int	SPD_RSP_DELETE						= 0x86;
		public const int	SPD_RSP_QUERY						= 0x87;
		public const int	SPD_RSP_GETATTR						= 0x88;
		public const int	SPD_RSP_SETATTR						= 0x89;
		/// <summary>
		/// GATHERPROP 0x10 | 0x80 gives 0x90, which sits out of numeric order in this list.
		/// </summary>
		public const int	SPD_RSP_GATHERPROP					= 0x90;
		public const int	SPD_RSP_GETPROP						= 0x8a;
		public const int	SPD_RSP_SETPROP						= 0x8b;
		public const int	SPD_RSP_CREATEJOIN					= 0x91;
		public const int	SPD_RSP_GETTIMEOFDAY				= 0x8c;
		public const int	SPD_RSP_APPLICATION					= 0x9f;
		public const int	SPD_RSP_MATCHING					= 0xa2;
		public const int	SPD_RSP_MATCHING2					= 0xa3;

		//*Event
		public const int	SPD_EVT_CREATE						= 0xc0;
		/// <summary>
		/// Event codes occupy 0xc0 and up, above every response code, so the three kinds never
		/// collide.
		/// </summary>
		public const int	SPD_EVT_DELETE						= 0xc1;
		public const int	SPD_EVT_JOIN						= 0xc2;
		public const int	SPD_EVT_LEAVE						= 0xc3;
		public const int	SPD_EVT_CHG_ATTR					= 0xc5;
		public const int	SPD_EVT_CHG_PROP					= 0xc6;
		public const int	SPD_EVT_GAME_AUTO_START				= 0xc7;
		public const int	SPD_EVT_MATCHING					= 0xcc;
		public const int	SPD_EVT_APPLICATION					= 0xce;
		/// <summary>
		/// On this event MatchingEx drops its handle and goes to Error.
		/// </summary>
		public const int	SPD_EVT_ABORT						= 0xcf;
		
		// Definition of the response result code 
		
		
		// Normal end
		public const int	SPD_SUCCESS							= 0;

		// Room is already closed (join command) 
		public const int	SPD_CLOSED							= 1;
		
		// Join not permitted. 
		public const int	SPD_NOT_JOIN_PERMISSION				= 2;
		
		// Maximum number of user exceeded (join command) 
		public const int	SPD_MAX_USERS						= 3;
		
		// Maximum number of watcher exceeded (join command) 
		public const int	SPD_MAX_WATCHERS					= 4;
		
		// Specified room password is incorrect. (join command) 
		public const int	SPD_WRONG_PASSWORD					= 5;
		
		// Specified unique_id already exists. (create/join command) 
		public const int	SPD_NO_UNIQUE_ID					= 6;
		
		// Cannot join as watcher.(join command) 
		public const int	SPD_CANNOT_WATCH					= 7;
		
		// Operation not permitted.(command that the other player executes) 
		public const int	SPD_NOT_PERMITED					= 8;
		
		// Not joined to the distributor where the object that executed the command belongs. 
		public const int	SPD_NOT_JOIN_DISTRIBUTOR			= 9;
		
		// Not joined to the lobby where the object that executed the command belongs. 
		public const int	SPD_NOT_JOIN_LOBBY					= 10;
		
		// Not joined to the room where the object that executed the command belongs. 
		public const int	SPD_NOT_JOIN_ROOM					= 11;
		
		// Already joined to the lobby (create/join command) 
		public const int	SPD_JOIN_LOBBY						= 12;
		
		// Already joined to the room (join command) 
		public const int	SPD_JOIN_ROOM						= 13;

		// The specified distributor doesn’t exist. 
		public const int	SPD_DISTRIBUTOR_NOT_FOUND			= 14;
		
		// The specified lobby doesn’t exist. 
		public const int	SPD_LOBBY_NOT_FOUND					= 15;
		
		// The specified room doesn’t exist. 
		public const int	SPD_ROOM_NOT_FOUND					= 16;
		
		// The specified user doesn’t exist. 
		public const int	SPD_USER_NOT_FOUND					= 17;
		
		// Wrong SPID of the specified distributor. 
		public const int	SPD_WRONG_DISTRIBUTOR_SPID			= 18;
		
		// Wrong SPID of the specified lobby. 
		public const int	SPD_WRONG_LOBBY_SPID				= 19;
		
		// Wrong SPID of the specified room. 
		public const int	SPD_WRONG_ROOM_SPID					= 20;
		
		// Wrong SPID of the specified Game Server. 
		public const int	SPD_WRONG_GAMESERVER_SPID			= 21;
		
		// User other than self exists in the specified lobby.(The lobby is not empty.) 
		public const int	SPD_EXIST_USER_IN_LOBBY				= 22;
		
		// Room exists in the specified lobby.(The lobby is not empty.) 
		public const int	SPD_EXIST_ROOM_IN_LOBBY				= 23;

		// Acquisition of Game Server information has failed. (The target of the command is not a Game Server user.) 
		public const int	SPD_GAMESERVER_NOT_FOUND			= 24;
		
		// The Game Server is not joined to the room. 
		public const int	SPD_GAMESERVER_NOT_JOIN				= 25;
		
		// Execution of Game Server has failed. (The target of the command is not a Game Server user.) 
		public const int	SPD_EXEC_GAMESERVER_ERR				= 26;
		
		// Game Server host does not exist. (The target of the command is not a Game Server user.) 
		public const int	SPD_GSHOST_NOT_FOUND				= 27;
		
		// The format of the received command data is wrong. 
		public const int	SPD_INVALID_COMMAND_DATA			= 28;

		// Wrong SPID of the specified MatchingServer.(MatchingServer command 
		public const int	SPD_WRONG_MATCHINGSERVER_SPID		= 29;

		// The player is not joined to the MatchingServer. 
		public const int	SPD_NOT_JOIN_MATCHINGSERVER			= 30;

		// A search process by the client API has been interrupted by an error because the number of objects that match simultaneously exceeded the received buffer size. 
		public const int	SPD_MATCHED_PLURAL_OBJECTS			= 31;
		
		// The response to the SPD_CMD_APPLICATION command was not received within 
		// a given time after transmitting the command.
		public const int	SPD_APPCMD_TIMEOUT					= 32;
		
		// There are abnormalities in the authentication information sent by the user. 
		public const int	SPD_LOGIN_AUTH_INFO_ERR				= 100;
		
		// Errors occurred during authentication. 
		public const int	SPD_LOGIN_AUTH_ERR					= 101;
		
		// Errors occurred during connection to LobbyServer. 
		public const int	SPD_LOGIN_JOIN_FAIL					= 104;
		
		// LoginAgentProcess activation error 
		public const int	SPD_LOGIN_EXE_LOGIN_AGENT_ERR		= 105;
		
		// The response to the LOGIN or JOIN command was not received within 
		// a given time after completion of SCE manager start.
		public const int	SPD_LOGIN_JOIN_TIMEOUT				= 106;
		
		// An attempt to perform a login process with the different a mode of encryption from LPAR on which LoginAgentProcess was put started. 
		public const int	SPD_LOGIN_CRYPT_MODE_ERR			= 107;

		/// <summary>
		/// Result codes below 100 are matching errors, 100 to 107 are login errors, and 254 to 255
		/// are internal or system errors.
		/// </summary>
		public const int	SPD_INTERNAL_ERR					= 254;	// An internal error occurred. 
		public const int	SPD_SYSTEM_ERR						= 255;	// System error (OS error communication error) 

		// Attribute value 
		public const uint	SPD_ATTR_DISTRIBUTOR_PERMIT_JOIN	= 0x80000000;
		/// <summary>
		/// The same top bit means different things depending on the object kind, so interpret it by
		/// the kind of object.
		/// </summary>
		public const uint	SPD_ATTR_LOBBY_PERMIT_JOIN			= 0x80000000;
		public const uint	SPD_ATTR_ROOM_PERMIT_JOIN			= 0x80000000;
		public const uint	SPD_ATTR_ROOM_LOCKED_BY_PASSWD		= 0x40000000;
		public const uint	SPD_ATTR_ROOM_USE_GAMESERVER		= 0x20000000;
		public const uint	SPD_ATTR_ROOM_WATCHABLE				= 0x10000000;
		public const uint	SPD_ATTR_ROOM_AUTO_START			= 0x08000000;
		public const uint	SPD_ATTR_USER_SYSTEM_USER			= 0x80000000;
		public const uint	SPD_ATTR_USER_VISIBLE				= 0x20000000;
		public const uint	SPD_ATTR_USER_WATCHER				= 0x10000000;
		public const uint	SPD_ATTR_USER_CHAT_OK				= 0x08000000;

		//*Event attribute value
		public const uint	SPD_ATTR_EVT_GS_J_L					= 0x00200000;
		public const uint	SPD_ATTR_EVT_J_L_LOBBY				= 0x00100000;
		public const uint	SPD_ATTR_EVT_J_L_ROOM				= 0x00080000; //*Notified to Lobby
		public const uint	SPD_ATTR_EVT_C_D_LOBBY_ROOM			= 0x00040000; //*Notified to Distributor
		public const uint	SPD_ATTR_EVT_USER_A_P_IN_LOBBY		= 0x00020000; //*Notified to Lobby
		public const uint	SPD_ATTR_EVT_USER_A_P_IN_ROOM		= 0x00010000; //*Notified to Room

		
		//*Transport protocol definition
		//*must be synced with SPS_TPORTOPT in def.h
		public const int	SPD_TRANSPORT_UNSET					= -1;
		/// <summary>
		/// Must match the native transport option values. Unset is -1 so that it differs from TCP
		/// at 0.
		/// </summary>
		public const int	SPD_TRANSPORT_TCP					= 0;
		public const int	SPD_TRANSPORT_ESCTPOU				= 1;

		//*Definition of receive object for reference or system attribute setting
		public const int	SPD_OBJ_USER						= 1;
		public const int	SPD_OBJ_LOGINSERVER					= 2;
		public const int	SPD_OBJ_DISTRIBUTOR					= 3;
		public const int	SPD_OBJ_LOBBY						= 4;
		public const int	SPD_OBJ_ROOM						= 5;
		public const int	SPD_OBJ_GAMESERVER					= 6;
		public const int	SPD_OBJ_MATCHINGSERVER				= 11;

		//*Definition of SPID value
		public const int	SPD_NULL_SPID						= 0x00000000;
		/// <summary>
		/// The top nibble of an SPID gives the object kind. For example, 0x3000xxxx is a
		/// distributor.
		/// </summary>
		public const int	SPD_SPID_USER						= 0x10000000;
		public const int	SPD_SPID_LOGINSERVER				= 0x20000000;
		public const int	SPD_SPID_DISTRIBUTOR				= 0x30000000;
		public const int	SPD_SPID_LOBBY						= 0x40000000;
		public const int	SPD_SPID_ROOM						= 0x50000000;
		public const int	SPD_SPID_GAMESERVER					= 0x60000000;
		/// <summary>
		/// The cast is unchecked because 0xB0000000 exceeds int.MaxValue; its value is negative as
		/// an int.
		/// </summary>
		public const int	SPD_SPID_MATCHINGSERVER				= unchecked((int)0xB0000000);

		//*Property definition
		//*Length of property type and property size
		public const int	SPD_PROP_PROPERTY_TYPE_LEN			= 1;
		/// <summary>
		/// Each property is encoded as a 1-byte type, a 1-byte size, then the value.
		/// </summary>
		public const int	SPD_PROP_PROPERTY_SIZE_LEN			= 1;
		//*Property
		//*Property of common service information
		public const int	SPD_PROP_PROPERTY					= 0x10;
		//*Business server information (Distributor/Lobby/Room)
		public const int	SPD_PROP_MAX_USERS					= 0x20;
		public const int	SPD_PROP_NUM_OF_USERS				= 0x21;
		public const int	SPD_PROP_NUM_OF_SYSUSERS			= 0x22;
		public const int	SPD_PROP_DISTRIBUTOR_HOSTNAME		= 0x30;
		//*Distributor property
		public const int	SPD_PROP_DISTRIBUTOR_IPADDRESS		= 0x31;
		public const int	SPD_PROP_DISTRIBUTOR_UDP_PORT		= 0x32;
		//*Room property
		public const int	SPD_PROP_ROOM_MAX_WATCHERS			= 0x40;
		public const int	SPD_PROP_ROOM_NUM_OF_WATCHERS		= 0x41;
		public const int	SPD_PROP_ROOM_LOCK_PASSWORD			= 0x42;
		public const int	SPD_PROP_ROOM_AUTO_START_MAX		= 0x43;
		public const int	SPD_PROP_ROOM_AUTO_START_MIN		= 0x44;
		public const int	SPD_PROP_ROOM_AUTO_START_TIMEOUT	= 0x45;
		//*User property
		public const int	SPD_PROP_USER_LOCAL_IPADDR			= 0x50;
		//*Login Server property
		public const int	SPD_PROP_USER_EXTERNAL_IPADDR		= 0x51;
		public const int	SPD_PROP_USER_EXTERNAL_UDP_PORT		= 0x52;

		//*Property value byte length definition
		//*Property value byte length of common service information
		public const int	SPD_PROP_PROPERTY_MAX_SIZE			= 0xff;
		//*Business server information (Distributor/Lobby/Room)
		public const int	SPD_PROP_MAX_USERS_SIZE_U16			= 2;
		/// <summary>
		/// The same count is 2 bytes for lobby and room, but 4 bytes for distributor.
		/// </summary>
		public const int	SPD_PROP_NUM_OF_USERS_SIZE_U16		= 2;
		public const int	SPD_PROP_NUM_OF_SYSUSERS_SIZE_U16	= 2;
		public const int	SPD_PROP_DISTRIBUTOR_MAX_USERS_SIZE	= 4;
		public const int	SPD_PROP_DISTRIBUTOR_NUM_OF_USERS_SIZE	= 4;
		public const int	SPD_PROP_DISTRIBUTOR_NUM_OF_SYSUSERS_SIZE = 4;
		public const int	SPD_PROP_DISTRIBUTOR_HOSTNAME_MAX_SIZE = 64;
		//*Distributor property value byte length
		public const int	SPD_PROP_DISTRIBUTOR_IPADDRESS_SIZE	= 4;
		public const int	SPD_PROP_DISTRIBUTOR_UDP_PORT_SIZE	= 2;
		//*Lobby property value byte length
		public const int	SPD_PROP_LOBBY_MAX_USERS_SIZE		= 2;
		public const int	SPD_PROP_LOBBY_NUM_OF_USERS_SIZE	= 2;
		public const int	SPD_PROP_LOBBY_NUM_OF_SYSUSERS_SIZE	= 2;
		//*Room property value byte length
		public const int	SPD_PROP_ROOM_MAX_USERS_SIZE		= 2;
		public const int	SPD_PROP_ROOM_NUM_OF_USERS_SIZE	= 2;
		public const int	SPD_PROP_ROOM_NUM_OF_SYSUSERS_SIZE	= 2;
		public const int	SPD_PROP_ROOM_MAX_WATCHERS_SIZE	= 2;
		public const int	SPD_PROP_ROOM_NUM_OF_WATCHERS_SIZE	= 2;
		public const int	SPD_PROP_ROOM_LOCK_PASSWORD_MAX_SIZE	= 16;
		public const int	SPD_PROP_ROOM_AUTO_START_MAX_SIZE	= 2;
		public const int	SPD_PROP_ROOM_AUTO_START_MIN_SIZE	= 2;
		public const int	SPD_PROP_ROOM_AUTO_START_TIMEOUT_SIZE	= 2;
		//*User property value byte length
		public const int	SPD_PROP_USER_LOCAL_IPADDR_SIZE		= 4;

		//*Object flag
		public const int	SPD_OBJINFOFLAG_CREATEJOIN			= 0x80;
		/// <summary>
		/// Bit flags that may be combined. CREATEJOIN uses the top bit.
		/// </summary>
		public const int	SPD_OBJINFOFLAG_GSJOINED 			= 0x01;
		public const int	SPD_OBJINFOFLAG_AUTOSTARTED			= 0x02;
		public const int	SPD_OBJINFOFLAG_CREATED				= 0x04;	
		
		//*Address information specification
		public const byte	SPD_AF_INET							= 2;
		/// <summary>
		/// Address families 2 and 10 are the Linux AF_INET and AF_INET6 values.
		/// </summary>
		public const byte	SPD_AF_INET6						= 10;
		public const int	SPD_ADDR_INFO_LENGTH_IN				= 8;
		/// <summary>
		/// Address info lengths: 8 bytes for IPv4 and 20 bytes for IPv6.
		/// </summary>
		public const int	SPD_ADDR_INFO_LENGTH_IN6			= 20;		
	}
}
