/*
 * Stand-in for the native online-play library (built as libsphingo_android.so for
 * Dorbetor.Sphingo and as libsphingo.so for SphingoForUnity.SphingoApi) together with its
 * login server, matching server and distributor server. The real library and servers can't
 * be had here, so this file plays all of them inside the calling process: no socket is
 * opened, a server address handed in is only recorded, and the clients of one process meet
 * each other through the in-process server below.
 *
 * Written from the C# callers (src/DalreNor, src/Dorbetor, src/SphingoForUnity and the
 * classes over them): only the exports they reach, with the argument and struct layouts
 * their DllImport signatures and [StructLayout] structs give (natural 64-bit C layout, as
 * the Sequential structs of Dorbetor.SphingoDef marshal).
 *
 * How it works: every request is answered at once by the server part and the answer is put
 * in the requesting connection's command queue (spGetCmdInfo / spRecvCmdRsp); what the
 * server tells other users (join, leave, create, attribute and property changes) goes to
 * their event queues (spGetEvtInfo / spRecvEvent); game data goes to the per-channel data
 * queues of the members of the room or lobby it was sent to (spGetGameDataInfo /
 * spRecvGameData). spExecRecvServer calls the registered callbacks for what has arrived.
 * Several clients of one process may use it at once (each spInit/spExit pair is one client):
 * spExit closes the connections its client has left, and the server ends with the last one.
 * A room made with the game-server attribute gets a game server (gs_* below) that answers the
 * system data of the callers' game (Rpg.RpgNegotiator.CmdType) from what its users send.
 */
#include <stddef.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

#define SP_API __attribute__((visibility("default")))

/* ---- return and error codes (Dorbetor.SphingoDef.SPE_RETCODE / SPE_ERRCODE) ---- */
#define SPE_ERR   (-1)
#define SPE_OK    0
#define SPE_AGAIN 1

#define ERR_NOT_INITIALIZED     (-399)
#define ERR_NULL_POINTER        (-396)
#define ERR_INVALID_VALUE       (-395)
#define ERR_INVALID_SPID        (-394)
#define ERR_ALREADY_INITIALIZED (-393)
#define ERR_USER_STATUS         (-392)
#define ERR_ILLEGAL_HANDLE      (-391)
#define ERR_TCB_FULL            (-389)
#define ERR_OBJECT_IS_NULL      (-387)
#define ERR_PERMISSION_DENIED   (-386)
#define ERR_STRING_TOO_LONG     (-381)
#define ERR_CHANNEL_SETTING     (-397)

/* ---- command numbers (SPE_SPCL_CMD) ---- */
enum {
	CMD_JOIN_DISTRIBUTOR = 2, CMD_JOIN_LOBBY = 3, CMD_JOIN_ROOM = 4,
	CMD_LEAVE_DISTRIBUTOR = 5, CMD_LEAVE_LOBBY = 6, CMD_LEAVE_ROOM = 7,
	CMD_CREATE_LOBBY = 8, CMD_CREATE_ROOM = 9, CMD_DELETE_LOBBY = 10,
	CMD_QUERY_DISTRIBUTOR = 12, CMD_QUERY_LOBBY_IN_DISTRIBUTOR = 13, CMD_QUERY_ROOM_IN_LOBBY = 14,
	CMD_QUERY_USER_IN_LOBBY = 15, CMD_QUERY_USER_IN_ROOM = 16, CMD_QUERY_GS_IN_ROOM = 17,
	CMD_GET_DISTRIBUTOR_ATTR = 18, CMD_SET_DISTRIBUTOR_ATTR = 22,
	CMD_GET_DISTRIBUTOR_PROP = 26, CMD_SET_LOBBY_PROP = 30,
	RECIEVE_DATA_PACKET = 35,
	EVT_CREATE_LOBBY = 37, EVT_CREATE_ROOM = 38, EVT_DELETE_LOBBY = 39, EVT_DELETE_ROOM = 40,
	EVT_JOIN_LOBBY = 41, EVT_JOIN_ROOM = 42, EVT_LEAVE_LOBBY = 43, EVT_LEAVE_ROOM = 44,
	EVT_CHG_ATTR_DISTRIBUTOR = 45, EVT_CHG_PROP_DISTRIBUTOR = 49,
	CMD_GATHER_PROP = 55, CMD_MATCHING = 57, EVT_MATCHING = 58, CMD_MSLEAVE = 59, CMD_CREATEJOIN = 60
};

/* ---- server result codes (NativeConstants.SPD_*) ---- */
enum {
	RES_SUCCESS = 0, RES_NOT_JOIN_PERMISSION = 2, RES_MAX_USERS = 3, RES_WRONG_PASSWORD = 5,
	RES_NOT_PERMITED = 8, RES_NOT_JOIN_DISTRIBUTOR = 9, RES_NOT_JOIN_LOBBY = 10,
	RES_NOT_JOIN_ROOM = 11, RES_JOIN_LOBBY = 12, RES_JOIN_ROOM = 13, RES_DISTRIBUTOR_NOT_FOUND = 14,
	RES_LOBBY_NOT_FOUND = 15, RES_ROOM_NOT_FOUND = 16, RES_USER_NOT_FOUND = 17,
	RES_EXIST_USER_IN_LOBBY = 22, RES_EXIST_ROOM_IN_LOBBY = 23, RES_GSHOST_NOT_FOUND = 27,
	RES_INVALID_COMMAND_DATA = 28, RES_LOGIN_AUTH_INFO_ERR = 100
};

/* SPID kinds (top nibble), attributes, object types and properties (NativeConstants) */
#define SPID_USER        0x10000000u
#define SPID_DISTRIBUTOR 0x30000000u
#define SPID_LOBBY       0x40000000u
#define SPID_ROOM        0x50000000u
#define SPID_GAMESERVER  0x60000000u
#define SPID_KIND(s)     ((s) & 0xF0000000u)
#define ATTR_PERMIT_JOIN      0x80000000u
#define ATTR_ROOM_LOCKED      0x40000000u
#define ATTR_ROOM_USE_GS      0x20000000u
#define OBJ_USER 1
#define OBJ_DISTRIBUTOR 3
#define OBJ_LOBBY 4
#define OBJ_ROOM 5
#define PROP_PROPERTY      0x10
#define PROP_MAX_USERS     0x20
#define PROP_NUM_OF_USERS  0x21
#define PROP_LOCK_PASSWORD 0x42
#define OBJINFOFLAG_CREATED 0x04
#define MULTICAST_ALL_BIT  0x1
#define MULTICAST_GS_BIT   0x2

/* ---- structs passed by the callers (Dorbetor.SphingoDef layouts) ---- */
typedef struct { uint32_t TranspAddr; uint16_t portNo; int16_t reserved; } SPS_ADDR_INFO;
typedef struct { uint8_t aiLength, aiFamily; uint16_t aiPort; union { uint32_t in4; uint8_t in6[16]; } aiAddr; } SPS_ADDR_INFO_EX;
typedef struct {
	void *Work; int32_t Worksize, LBufNum, Heapsize; uint8_t NumUserCh, NumSysCh; int16_t protocol;
	uint32_t LocalAddr, destSPID, userSPID, userAttr; void *pChSetting, *pSysChSetting; SPS_ADDR_INFO RemoteAddr;
} SPS_INIT_CONNECTION;
typedef struct {
	void *Work; int32_t Worksize, LBufNum, Heapsize; uint8_t NumUserCh, NumSysCh; int16_t protocol;
	uint32_t reserved0, destSPID, userSPID, userAttr; void *pChSetting, *pSysChSetting;
	SPS_ADDR_INFO_EX LocalAddr, RemoteAddr;
} SPS_INIT_CONNECTION_EX;
typedef struct { char username[32]; char password[16]; uint8_t attribute[16]; int32_t attrlen; void *initptr; } SPS_LOGIN_INFO;
typedef struct {
	int32_t result; int16_t reasoncode; int8_t reserved1; uint8_t reason_len; uint32_t userSPID;
	int16_t MinKeepAlive, MaxKeepAlive, numDistributor, reserved2; char reason_string[256];
} SPS_RECV_LOGIN_RES;
typedef struct {
	uint32_t distributorSPID, distributorIPAddr, distributorAttr; uint16_t udpPort, tcpPort, numofusers, maxusers;
	uint8_t proplen, loadValue; int16_t userdatalen; char property_string[256];
} SPS_RECV_LOGIN_DIST_RES;
typedef struct {
	uint32_t spid; union { uint32_t in4; uint8_t in6[16]; } ipAddress; uint32_t attribute;
	uint16_t udpPort, tcpPort, numofusers, maxusers; uint8_t proplen, loadValue, hostnameLen, saFamily;
	int16_t userdatalen; uint16_t reserved; char hostname[256]; char property_string[256];
} SPS_RECV_LOGIN_DIST_RES_EX;
typedef struct { int32_t result; int16_t MinKeepAlive, MaxKeepAlive; uint32_t userSPID; } SPS_RECV_MATCHING_RES;
typedef struct { SPS_RECV_LOGIN_DIST_RES distinfo; uint32_t udatatop; } SPS_RECV_MATCHING_RESULT;
typedef struct { int32_t cmdNo, minimumbufsize, datasize; uint32_t srcSPID; } SPS_RECV_INFO;
typedef struct { int32_t result; uint16_t ticketNo; int16_t reserved; } SPS_RECV_LEAVE_RES;
typedef struct { uint32_t LobbyAttr, RoomAttr; int32_t LobbyPropLen, RoomPropLen; const void *LobbyProperty, *RoomProperty; } SPS_QUERYPARAM;
typedef struct {
	int32_t LobbyMaxUser, RoomMaxUser, MaxWatcher, AutoStartMin, AutoStartMax, AutoStartTmout, GSType, GSArgLen;
	const char *GSArg, *RoomPasswd;
} SPS_CREATEPARAM;
typedef struct { uint8_t type, reserved; int16_t length; union { const void *ptr; uint16_t u16; } data; } SPS_PROP_DATA;
typedef struct { void *func; void *userdata; int32_t chno; } SPS_REGIST_USR_CALLBACK;
typedef struct { int32_t freeLbuf, wholeSize, biggestSize; } SPS_BUF_INFO;
typedef struct { int32_t SplErrHistry[8]; SPS_BUF_INFO RxBufInfo, TxBufInfo; } SPS_STATISTICS_HEAD;
typedef void (*ping_cb_t)(uint32_t hdl, int32_t status, uint32_t rtt, void *usrarg);
typedef struct {
	int32_t targ_num; void *work; int32_t work_size; uint32_t local_addr; uint16_t local_port;
	int32_t retry_max; ping_cb_t cbkfunc; void *usrarg;
} SPS_PING_PARAM;
typedef struct { uint32_t remote_addr; uint16_t remote_port, reserved; uint32_t signature; int32_t timeout; } SPS_SETPINGTARGET;

/* Sizes as the C# structs marshal on a 64-bit process. */
_Static_assert(sizeof(SPS_INIT_CONNECTION) == 64 && sizeof(SPS_INIT_CONNECTION_EX) == 96, "init connection layout");
_Static_assert(sizeof(SPS_LOGIN_INFO) == 80 && sizeof(SPS_RECV_LOGIN_RES) == 276, "login layout");
_Static_assert(sizeof(SPS_RECV_LOGIN_DIST_RES) == 280 && sizeof(SPS_RECV_LOGIN_DIST_RES_EX) == 552, "distributor info layout");
_Static_assert(sizeof(SPS_QUERYPARAM) == 32 && sizeof(SPS_CREATEPARAM) == 48 && sizeof(SPS_PROP_DATA) == 16, "request layout");
_Static_assert(sizeof(SPS_REGIST_USR_CALLBACK) == 24 && sizeof(SPS_RECV_INFO) == 16, "callback and info layout");

typedef void (*ses_cb_t)(void *ses, void **userdata);
typedef void (*ch_cb_t)(void *ses, int32_t chno, void **userdata);

/* ---- library and server state ---- */
#define MAX_CONN   256
#define MAX_OBJ    4096
#define MAX_CH     64
#define MAX_PROP   8
#define QUEUE_MAX  1024
#define MAX_DATA   4096
#define MAX_PINGS  16
#define MIN_CRYPT_WORK 3264

typedef struct msg { struct msg *next; int32_t cmd; uint32_t src; int32_t size; int notified; uint8_t data[]; } msg_t;
typedef struct { msg_t *head, *tail; int count; } queue_t;
typedef struct { uint8_t type, len; uint8_t val[255]; } prop_t;
typedef struct { int used; uint32_t spid, parent, attr, owner; int nprop; prop_t prop[MAX_PROP]; } obj_t;   /* owner: the user who created it */

enum { CONN_LOGIN = 1, CONN_MATCH, CONN_DIST };
typedef struct {
	int used, kind, closing;
	uint16_t gen, next_ticket;
	uint32_t user, dist, lobby, room;
	int32_t txHeap;
	SPS_ADDR_INFO_EX remote;                 /* recorded only */
	int login_state, login_notified;         /* 0 none, 1 ready, 2 freed */
	SPS_RECV_LOGIN_RES login_res;
	int leave_state;                         /* matching leave: 0 none, 1 ready */
	queue_t cmdq, evtq, dataq[MAX_CH];
} conn_t;

static struct {
	int initialized, recvHeap, crypt;
	int32_t lasterr, errhist[8];
	uint16_t loginTimeout, mcTimeout, joinTimeout;
	int keepRetry, keepSend, keepRecv, nodelay;
	ses_cb_t cmdcb, evtcb, logincb, loginevtcb;
	void *cmdud, *evtud, *loginud, *loginevtud;
	SPS_REGIST_USR_CALLBACK chcb[MAX_CH];
	uint16_t gen;
	conn_t conn[MAX_CONN];
	obj_t obj[MAX_OBJ];
	uint32_t nextUser, nextLobby, nextRoom;
	int pingInit, npings; SPS_PING_PARAM ping; SPS_SETPINGTARGET pingTarg[MAX_PINGS]; int pingStat[MAX_PINGS];
} G;

/* The distributor this server runs: one, on this machine. */
#define DIST_SPID      (SPID_DISTRIBUTOR | 1u)
#define DIST_MAX_USERS 1000
#define DIST_PORT      5000

static pthread_mutex_t g_lock;
static pthread_once_t g_once = PTHREAD_ONCE_INIT;
static void lock_init(void) {
	pthread_mutexattr_t a; pthread_mutexattr_init(&a);
	pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
	pthread_mutex_init(&g_lock, &a);
}
#define LOCK() (pthread_once(&g_once, lock_init), pthread_mutex_lock(&g_lock))
#define UNLOCK() pthread_mutex_unlock(&g_lock)
#define RET(v) do { int r_ = (v); UNLOCK(); return r_; } while (0)

static int fail(int err) {
	G.lasterr = err;
	memmove(G.errhist + 1, G.errhist, sizeof(G.errhist) - sizeof(G.errhist[0]));
	G.errhist[0] = err;
	return SPE_ERR;
}

/* ---- queues ---- */
static int q_push(queue_t *q, int32_t cmd, uint32_t src, const void *data, int size) {
	if (q->count >= QUEUE_MAX) return 0;     /* receive buffer full: dropped */
	msg_t *m = malloc(sizeof(msg_t) + (size_t)size);
	if (!m) return 0;
	m->next = NULL; m->cmd = cmd; m->src = src; m->size = size; m->notified = 0;
	if (size) memcpy(m->data, data, (size_t)size);
	if (q->tail) q->tail->next = m; else q->head = m;
	q->tail = m; q->count++;
	return 1;
}
static void q_pop(queue_t *q) {
	msg_t *m = q->head;
	if (!m) return;
	q->head = m->next;
	if (!q->head) q->tail = NULL;
	q->count--;
	free(m);
}
static void q_clear(queue_t *q) { while (q->head) q_pop(q); }
static int q_bytes(const queue_t *q) { int n = 0; for (msg_t *m = q->head; m; m = m->next) n += m->size; return n; }

/* ---- objects (distributor, lobbies, rooms, users) ---- */
static obj_t *obj_find(uint32_t spid) {
	if (!spid) return NULL;
	for (int i = 0; i < MAX_OBJ; i++) if (G.obj[i].used && G.obj[i].spid == spid) return &G.obj[i];
	return NULL;
}
static obj_t *obj_new(uint32_t spid, uint32_t parent, uint32_t attr) {
	for (int i = 0; i < MAX_OBJ; i++) if (!G.obj[i].used) {
		obj_t *o = &G.obj[i];
		memset(o, 0, sizeof(*o));
		o->used = 1; o->spid = spid; o->parent = parent; o->attr = attr;
		return o;
	}
	return NULL;
}
static prop_t *prop_get(obj_t *o, int type) {
	for (int i = 0; i < o->nprop; i++) if (o->prop[i].type == type) return &o->prop[i];
	return NULL;
}
static int prop_set(obj_t *o, int type, const void *val, int len) {
	prop_t *p = prop_get(o, type);
	if (!p) { if (o->nprop >= MAX_PROP) return 0; p = &o->prop[o->nprop++]; p->type = (uint8_t)type; }
	p->len = (uint8_t)len;
	if (len) memcpy(p->val, val, (size_t)len);
	return 1;
}
static int prop_u16(obj_t *o, int type) {
	prop_t *p = prop_get(o, type);
	return (p && p->len == 2) ? (int)(p->val[0] | (p->val[1] << 8)) : 0;
}

/* ---- connections and handles ---- */
static void *conn_handle(conn_t *c) { return (void *)(uintptr_t)(((uintptr_t)c->gen << 12) | (uintptr_t)(c - G.conn + 1)); }
static conn_t *conn_get(void *hdl) {
	uintptr_t v = (uintptr_t)hdl, slot = (v & 0xFFF);
	if (!slot || slot > MAX_CONN) return NULL;
	conn_t *c = &G.conn[slot - 1];
	return (c->used && c->gen == (uint16_t)(v >> 12)) ? c : NULL;
}
static conn_t *conn_new(int kind) {
	for (int i = 0; i < MAX_CONN; i++) if (!G.conn[i].used) {
		conn_t *c = &G.conn[i];
		memset(c, 0, sizeof(*c));
		c->used = 1; c->kind = kind; c->next_ticket = 1;
		c->gen = ++G.gen ? G.gen : ++G.gen;
		return c;
	}
	return NULL;
}
static void conn_free(conn_t *c) {
	q_clear(&c->cmdq); q_clear(&c->evtq);
	for (int i = 0; i < MAX_CH; i++) q_clear(&c->dataq[i]);
	c->used = 0;
}
static uint16_t ticket_next(conn_t *c) {
	uint16_t t = c->next_ticket++;
	if (!c->next_ticket) c->next_ticket = 1;
	return t;
}
static conn_t *conn_of_user(uint32_t user) {
	for (int i = 0; i < MAX_CONN; i++) if (G.conn[i].used && G.conn[i].kind == CONN_DIST && G.conn[i].dist && G.conn[i].user == user) return &G.conn[i];
	return NULL;
}
/* Is this connection's user in the object (distributor, lobby, room)? */
static int member_of(const conn_t *c, uint32_t spid) {
	return c->used && c->kind == CONN_DIST && c->dist && (c->dist == spid || c->lobby == spid || c->room == spid);
}
static int count_members(uint32_t spid) {
	int n = 0;
	for (int i = 0; i < MAX_CONN; i++) if (member_of(&G.conn[i], spid)) n++;
	return n;
}
static int count_children(uint32_t spid) {
	int n = 0;
	for (int i = 0; i < MAX_OBJ; i++) if (G.obj[i].used && G.obj[i].parent == spid && SPID_KIND(G.obj[i].spid) != SPID_USER) n++;
	return n;
}
static uint32_t user_attr(uint32_t user) { obj_t *o = obj_find(user); return o ? o->attr : 0; }

/* Server -> members: an event to every member of spid except `except`. */
static void notify(uint32_t spid, const conn_t *except, int32_t cmd, uint32_t src, const void *data, int size) {
	for (int i = 0; i < MAX_CONN; i++) {
		conn_t *c = &G.conn[i];
		if (c != except && member_of(c, spid)) q_push(&c->evtq, cmd, src, data, size);
	}
}
/* Event number by the kind of object: base + 0 distributor, 1 lobby, 2 room, 3 user. */
static int kind_offset(uint32_t spid) {
	switch (SPID_KIND(spid)) { case SPID_LOBBY: return 1; case SPID_ROOM: return 2; case SPID_USER: return 3; default: return 0; }
}

/* Server answer to the requester. */
static void reply(conn_t *c, int32_t cmd, uint32_t src, const void *data, int size) { q_push(&c->cmdq, cmd, src, data, size); }
static void reply_basic(conn_t *c, int32_t cmd, uint32_t src, int32_t result, uint16_t ticket) {
	struct { int32_t result; uint16_t ticketNo; int16_t reserved; } r = { result, ticket, 0 };
	reply(c, cmd, src, &r, sizeof(r));
}

/* ======================================================================= */
/*  Game server: one per room made with the game-server attribute          */
/* ======================================================================= */
/* It speaks the callers' system data on one channel (DalreNor's DistributorEx.systemDataCh):
 * a header {cmdId, version} then the packet of Rpg.RpgNegotiator for that command. */
#define GS_CH    18
#define GS_USERS 4                     /* RpgNegotiator.maxRoomUserCount: slots of the user list */
enum {
	GS_EVT_EXEC = 0, GS_EVT_USER_LIST, GS_CMD_ROOM_CREATE, GS_RSP_ROOM_CREATE, GS_EVT_ROOM_DESTROY,
	GS_CMD_ROOM_JOIN, GS_RSP_ROOM_JOIN, GS_EVT_ROOM_LEAVE, GS_EVT_ROOM_EXIT, GS_CMD_ACT_DISPATCH,
	GS_RSP_ACT_DISPATCH, GS_EVT_ACT_ROUND_RESULT, GS_CMD_ACT_END, GS_RSP_ACT_END, GS_CMD_CONTINUE, GS_EVT_CONTINUE
};
typedef struct { uint32_t cmdId, version; } gs_head_t;
/* RpgNegotiator.PacketUserProperty: what the server knows of a user is its ids; the rest stays blank. */
typedef struct { int32_t userId; uint32_t userSPID; char name[40]; uint16_t nameLen; uint8_t gender, face; uint16_t hunterRank, status; uint8_t rest[440]; } gs_user_prop_t;
_Static_assert(sizeof(gs_user_prop_t) == 496, "PacketUserProperty layout");
typedef struct { uint32_t user; int32_t userId; uint32_t deck; } gs_member_t;
typedef struct {
	int used, dispatched, rounds, lastRound, serial;
	uint32_t spid, room, host, continuer;
	gs_member_t m[GS_USERS];
} gs_t;
static gs_t g_gs[MAX_CONN];
static uint32_t g_nextGs;

static gs_t *gs_of_room(uint32_t room) {
	for (int i = 0; i < MAX_CONN; i++) if (g_gs[i].used && g_gs[i].room == room) return &g_gs[i];
	return NULL;
}
static gs_t *gs_find(uint32_t spid) {
	for (int i = 0; i < MAX_CONN; i++) if (g_gs[i].used && g_gs[i].spid == spid) return &g_gs[i];
	return NULL;
}
/* A system packet from the game server to one user (to: a connection) or to every member of its room. */
static void gs_send(gs_t *g, conn_t *to, uint32_t cmdId, const void *data, int size) {
	uint8_t buf[sizeof(gs_head_t) + GS_USERS * sizeof(gs_user_prop_t)];
	gs_head_t h = { cmdId, 1 };
	memcpy(buf, &h, sizeof(h));
	if (size) memcpy(buf + sizeof(h), data, (size_t)size);
	for (int i = 0; i < MAX_CONN; i++) {
		conn_t *c = &G.conn[i];
		if (to ? c == to : member_of(c, g->room)) q_push(&c->dataq[GS_CH], RECIEVE_DATA_PACKET, g->spid, buf, (int)sizeof(h) + size);
	}
}
static gs_member_t *gs_member(gs_t *g, uint32_t user) {
	for (int i = 0; i < GS_USERS; i++) if (g->m[i].user == user) return &g->m[i];
	return NULL;
}
static void gs_user_list(gs_t *g) {
	gs_user_prop_t list[GS_USERS];
	memset(list, 0, sizeof(list));
	for (int i = 0; i < GS_USERS; i++) { list[i].userId = g->m[i].userId; list[i].userSPID = g->m[i].user; }
	gs_send(g, NULL, GS_EVT_USER_LIST, list, sizeof(list));
}
/* The room-create exec event: the game server is up, its SPID for the creator to talk to. */
static void gs_start(conn_t *c, obj_t *room) {
	for (int i = 0; i < MAX_CONN; i++) if (!g_gs[i].used) {
		gs_t *g = &g_gs[i];
		memset(g, 0, sizeof(*g));
		g->used = 1; g->spid = SPID_GAMESERVER | ++g_nextGs; g->room = room->spid; g->host = c->user;
		gs_send(g, c, GS_EVT_EXEC, &g->spid, sizeof(g->spid));
		return;
	}
}
static void gs_leave(gs_t *g, uint32_t user) {
	gs_member_t *m = gs_member(g, user);
	if (!m) return;
	memset(m, 0, sizeof(*m));
	gs_user_list(g);
}
/* What the game server does with one system packet of a user of its room. */
static void gs_receive(gs_t *g, conn_t *c, int chno, const uint8_t *data, int size) {
	gs_head_t h;
	if (chno != GS_CH || size < (int)sizeof(h) || c->room != g->room) return;
	memcpy(&h, data, sizeof(h));
	data += sizeof(h); size -= (int)sizeof(h);
	struct { uint32_t resCode, dummy; } res = { 0, 0 };
	gs_member_t *m = gs_member(g, c->user);
	switch (h.cmdId) {
	case GS_CMD_ROOM_CREATE:                   /* PacketRoomCreate {userId, questId, needPassword, roomType, deckNo} */
	case GS_CMD_ROOM_JOIN: {                   /* PacketRoomJoin {userId, deckNo} */
		int create = h.cmdId == GS_CMD_ROOM_CREATE, need = create ? 16 : 8;
		if (!m) m = gs_member(g, 0);
		if (size < need) res.resCode = RES_INVALID_COMMAND_DATA;
		else if (create != (c->user == g->host)) res.resCode = RES_NOT_PERMITED;
		else if (!m) res.resCode = RES_MAX_USERS;
		else { m->user = c->user; memcpy(&m->userId, data, 4); memcpy(&m->deck, data + need - 4, 4); }
		if (create) {
			struct { uint32_t resCode, dummy; int64_t roomId; } r = { res.resCode, 0, g->room & 0x0FFFFFFFu };
			gs_send(g, c, GS_RSP_ROOM_CREATE, &r, sizeof(r));
		} else gs_send(g, c, GS_RSP_ROOM_JOIN, &res, sizeof(res));
		if (!res.resCode) gs_user_list(g);
		break;
	}
	case GS_EVT_ROOM_LEAVE:
		gs_leave(g, c->user);
		break;
	case GS_EVT_ROOM_DESTROY:                  /* the host closes the room; its members are told by the host's multicast */
		if (c->user == g->host) g->used = 0;
		break;
	case GS_CMD_ACT_DISPATCH:                  /* the host starts the battle: every member is told */
		res.resCode = c->user != g->host ? RES_NOT_PERMITED : 0;
		g->dispatched |= !res.resCode;
		gs_send(g, res.resCode ? c : NULL, GS_RSP_ACT_DISPATCH, &res, sizeof(res));
		break;
	case GS_EVT_ACT_ROUND_RESULT:              /* PacketRoundResult {roundNo, result, startTime, endTime} */
		if (size >= 8 && m && g->dispatched) { uint16_t no; memcpy(&no, data, 2); g->rounds++; g->lastRound = no; }
		break;
	case GS_CMD_ACT_END:                       /* PacketResult {result, clearTime, score} */
		res.resCode = size < 16 ? RES_INVALID_COMMAND_DATA : !m ? RES_USER_NOT_FOUND : !g->dispatched ? RES_NOT_PERMITED : 0;
		gs_send(g, c, GS_RSP_ACT_END, &res, sizeof(res));
		break;
	case GS_CMD_CONTINUE: {                    /* PacketContinue {serialId}: the first to ask for the next one gets it */
		int32_t serial = 0;
		if (size >= 4) memcpy(&serial, data, 4);
		int taken = m && g->dispatched && serial == g->serial + 1;
		if (taken) { g->serial = serial; g->continuer = c->user; }
		struct { int32_t serialId; uint32_t userSpid; } r = { g->serial, g->continuer };
		gs_send(g, taken ? NULL : c, GS_EVT_CONTINUE, &r, sizeof(r));
		break;
	}
	}
}

static void room_leave(conn_t *c) {
	uint32_t room = c->room;
	if (!room) return;
	c->room = 0;
	struct { uint32_t obj, user; } ev = { room, c->user };
	notify(room, c, EVT_LEAVE_ROOM, room, &ev, sizeof(ev));
	obj_t *o = obj_find(room);
	gs_t *g = gs_of_room(room);
	if (g) gs_leave(g, c->user);
	if (o && count_members(room) == 0) {       /* the last one out closes the room, and its game server ends */
		uint32_t lobby = o->parent;
		o->used = 0;
		if (g) g->used = 0;
		notify(lobby, NULL, EVT_DELETE_ROOM, lobby, &room, sizeof(room));
	}
}
static void lobby_leave(conn_t *c) {
	uint32_t lobby = c->lobby;
	if (!lobby) return;
	room_leave(c);
	c->lobby = 0;
	struct { uint32_t obj, user; } ev = { lobby, c->user };
	notify(lobby, c, EVT_LEAVE_LOBBY, lobby, &ev, sizeof(ev));
}
static void lobby_join(conn_t *c, uint32_t lobby) {
	c->lobby = lobby;
	struct { uint32_t obj, user, attr; } ev = { lobby, c->user, user_attr(c->user) };
	notify(lobby, c, EVT_JOIN_LOBBY, lobby, &ev, sizeof(ev));
}
static void room_join(conn_t *c, uint32_t room) {
	c->room = room;
	struct { uint32_t obj, user, attr; } ev = { room, c->user, user_attr(c->user) };
	notify(room, c, EVT_JOIN_ROOM, room, &ev, sizeof(ev));
}
static obj_t *lobby_create(conn_t *c, uint32_t attr) {
	obj_t *o = obj_new(SPID_LOBBY | ++G.nextLobby, c->dist, attr);
	if (!o) return NULL;
	o->owner = c->user;
	struct { uint32_t obj, attr; } ev = { o->spid, attr };
	notify(c->dist, c, EVT_CREATE_LOBBY, c->dist, &ev, sizeof(ev));
	return o;
}
static obj_t *room_create(conn_t *c, uint32_t attr) {
	obj_t *o = obj_new(SPID_ROOM | ++G.nextRoom, c->lobby, attr);
	if (!o) return NULL;
	o->owner = c->user;
	struct { uint32_t obj, attr; } ev = { o->spid, attr };
	notify(c->lobby, c, EVT_CREATE_ROOM, c->lobby, &ev, sizeof(ev));
	return o;
}
/* Join checks of the server; 0 when the user may join. Its creator may join before joining is permitted. */
static int check_join(const conn_t *c, obj_t *o, const char *passwd) {
	if (!(o->attr & ATTR_PERMIT_JOIN) && o->owner != c->user) return RES_NOT_JOIN_PERMISSION;
	if (SPID_KIND(o->spid) == SPID_ROOM && (o->attr & ATTR_ROOM_LOCKED)) {
		prop_t *p = prop_get(o, PROP_LOCK_PASSWORD);
		size_t n = passwd ? strlen(passwd) : 0;
		if ((p ? p->len : 0) != n || (n && memcmp(p->val, passwd, n) != 0)) return RES_WRONG_PASSWORD;   /* no password set: none is asked */
	}
	int max = prop_u16(o, PROP_MAX_USERS);
	if (max && count_members(o->spid) >= max) return RES_MAX_USERS;
	return RES_SUCCESS;
}
static void abort_conn(conn_t *c) {
	if (c->kind == CONN_DIST) lobby_leave(c);
	conn_free(c);
}

/* The one distributor, as the login and matching servers describe it. */
static void dist_info(SPS_RECV_LOGIN_DIST_RES *d) {
	memset(d, 0, sizeof(*d));
	obj_t *o = obj_find(DIST_SPID);
	d->distributorSPID = DIST_SPID;
	d->distributorIPAddr = 0x0100007Fu;                  /* 127.0.0.1, network order */
	d->distributorAttr = o ? o->attr : 0;
	d->udpPort = d->tcpPort = (uint16_t)((DIST_PORT >> 8) | ((DIST_PORT & 0xFF) << 8));
	d->numofusers = (uint16_t)count_members(DIST_SPID);
	d->maxusers = DIST_MAX_USERS;
	d->loadValue = (uint8_t)(d->numofusers * 100 / DIST_MAX_USERS);
}
static void dist_info_ex(SPS_RECV_LOGIN_DIST_RES_EX *e) {
	SPS_RECV_LOGIN_DIST_RES d; dist_info(&d);
	memset(e, 0, sizeof(*e));
	e->spid = d.distributorSPID; e->ipAddress.in4 = d.distributorIPAddr; e->attribute = d.distributorAttr;
	e->udpPort = d.udpPort; e->tcpPort = d.tcpPort; e->numofusers = d.numofusers; e->maxusers = d.maxusers;
	e->loadValue = d.loadValue; e->saFamily = 2;
	strcpy(e->hostname, "127.0.0.1");
	e->hostnameLen = (uint8_t)strlen(e->hostname);
}

/* Login and matching servers: a new user for whoever logs in. */
static conn_t *login_start(int kind, const char *username) {
	conn_t *c = conn_new(kind);
	if (!c) return NULL;
	SPS_RECV_LOGIN_RES *r = &c->login_res;
	(void)username;                             /* any name (the callers log in with none) */
	obj_t *u = obj_new(SPID_USER | ++G.nextUser, 0, 0);
	if (!u) { conn_free(c); return NULL; }
	r->userSPID = u->spid;
	r->MinKeepAlive = 1; r->MaxKeepAlive = 60;
	r->numDistributor = 1;
	c->user = r->userSPID;
	c->login_state = 1;
	return c;
}

static void server_reset(void) {
	for (int i = 0; i < MAX_CONN; i++) if (G.conn[i].used) conn_free(&G.conn[i]);
	memset(G.obj, 0, sizeof(G.obj));
	G.nextUser = G.nextLobby = G.nextRoom = 0;
	G.cmdcb = G.evtcb = G.logincb = G.loginevtcb = NULL;
	memset(G.chcb, 0, sizeof(G.chcb));
	G.pingInit = G.npings = 0;
	memset(g_gs, 0, sizeof(g_gs));
	g_nextGs = 0;
}

/* ======================================================================= */
/*  Work-size helpers (SPCM_*): sizes of the work areas the callers allocate */
/* ======================================================================= */
static int max_i(int a, int b) { return a > b ? a : b; }
SP_API int SPCM_CALC_RECV_LBNUM(int br, int ps) { return ps > 0 ? max_i(br / (0x1e0 * ps), 5) * 5 + 5 : 0; }
SP_API int SPCM_CALC_RECV_HEAPS(int br, int ps) { return SPCM_CALC_RECV_LBNUM(br, ps) * ps; }
SP_API int SPCM_CALC_SEND_LBNUM(int br, int ps) { return ps > 0 ? max_i(br / (0x1e0 * ps), 5) * 5 : 0; }
SP_API int SPCM_CALC_SEND_HEAPS(int br, int ps) { return SPCM_CALC_SEND_LBNUM(br, ps) * ps + 1500; }
static int sbuf_work(int a, int b, int c) { return 64 + 128 * a * c + 1472 * a + b + 64; }
SP_API int SPCM_CALC_AWORK_SIZE(int RLBNUM, int HEAPS, int numUch) { return 1024 + (numUch + 8) * 64 + sbuf_work(RLBNUM, HEAPS, 2); }
SP_API int SPCM_CALC_BWORK_SIZE(int RLBNUM, int HEAPS) { return 1024 + (16 + 4 * 16 + 4) + sbuf_work(RLBNUM, HEAPS, 1); }
SP_API int SPCM_CALC_REGISTCBK_SIZE(int num) { return 4 + (int)sizeof(SPS_REGIST_USR_CALLBACK) * num + 4; }

/* ======================================================================= */
/*  Library start and end, settings                                        */
/* ======================================================================= */
SP_API int spInit(void *work, int worksize, int LBufNum, int Heapsize, int fundamental) {
	(void)fundamental;
	LOCK();
	if (!work) RET(fail(ERR_NULL_POINTER));
	/* at least the receive buffers: the callers size the rest of the work by their own structs */
	if (LBufNum <= 0 || Heapsize <= 0 || worksize < sbuf_work(LBufNum, Heapsize, 1)) RET(fail(ERR_INVALID_VALUE));
	if (G.initialized) RET(SPE_OK);             /* another client of this process: the server runs on */
	server_reset();
	G.recvHeap = Heapsize;
	obj_new(DIST_SPID, 0, ATTR_PERMIT_JOIN);     /* the distributor server starts */
	G.initialized = 1;
	RET(SPE_OK);
}
/* A client's end: its connections that have left their distributor close now. The server stops,
 * as a real process would end, only when no client of this process holds a connection. */
SP_API void spExit(void) {
	LOCK();
	int live = 0;
	for (int i = 0; i < MAX_CONN; i++) {
		if (G.conn[i].used && (G.conn[i].closing || G.conn[i].login_state == 2)) conn_free(&G.conn[i]);
		live |= G.conn[i].used;
	}
	if (!live) { server_reset(); G.initialized = 0; }
	UNLOCK();
}
SP_API int spSetTcpNodelayMode(void) { LOCK(); G.nodelay = 1; RET(SPE_OK); }
SP_API int spSetKeepAliveParam(int RetryCounter, int SendInterval, int RecvInterval) {
	LOCK();
	if (RetryCounter < 0 || SendInterval <= 0 || RecvInterval <= 0) RET(fail(ERR_INVALID_VALUE));
	G.keepRetry = RetryCounter; G.keepSend = SendInterval; G.keepRecv = RecvInterval;
	RET(SPE_OK);
}
SP_API int spSetJoinDistTimeout(uint16_t timeout) { LOCK(); if (!timeout) RET(fail(ERR_INVALID_VALUE)); G.joinTimeout = timeout; RET(SPE_OK); }
SP_API int spSetLoginTimeout(uint16_t timeout) { LOCK(); if (!timeout) RET(fail(ERR_INVALID_VALUE)); G.loginTimeout = timeout; RET(SPE_OK); }
SP_API int spMcSetTimeout(uint16_t timeout) { LOCK(); if (!timeout) RET(fail(ERR_INVALID_VALUE)); G.mcTimeout = timeout; RET(SPE_OK); }
SP_API int spSetRsaPublicKey(void *work, int worksize, const uint8_t *pubkey) {
	LOCK();
	if (!work || !pubkey) RET(fail(ERR_NULL_POINTER));
	if (worksize < MIN_CRYPT_WORK) RET(fail(ERR_INVALID_VALUE));
	G.crypt = 1;
	RET(SPE_OK);
}
SP_API int spGetLastErr(void) { LOCK(); RET(G.lasterr); }
/* The last histnum error codes, latest first (8 are kept). */
SP_API void spGetLastErrHist(int32_t *pOut, int histnum) {
	LOCK();
	for (int i = 0; pOut && i < histnum && i < 8; i++) pOut[i] = G.errhist[i];
	UNLOCK();
}

/* ---- helpers that fill the connection parameters ---- */
SP_API int spSetWorkInfo(void *Work, int Worksize, int LBufNum, int Heapsize, SPS_INIT_CONNECTION *p) {
	LOCK();
	if (!Work || !p) RET(fail(ERR_NULL_POINTER));
	if (LBufNum <= 0 || Heapsize <= 0 || Worksize < SPCM_CALC_AWORK_SIZE(LBufNum, Heapsize, 0)) RET(fail(ERR_INVALID_VALUE));
	p->Work = Work; p->Worksize = Worksize; p->LBufNum = LBufNum; p->Heapsize = Heapsize;
	RET(SPE_OK);
}
SP_API int spSetWorkInfoEx(void *Work, int Worksize, int LBufNum, int Heapsize, SPS_INIT_CONNECTION_EX *p) {
	/* the Ex record has the same leading fields */
	return spSetWorkInfo(Work, Worksize, LBufNum, Heapsize, (SPS_INIT_CONNECTION *)p);
}
SP_API int spSetUserInfo(uint32_t addr, uint32_t userSPID, uint32_t userAttr, SPS_INIT_CONNECTION *p) {
	LOCK();
	if (!p) RET(fail(ERR_NULL_POINTER));
	if (SPID_KIND(userSPID) != SPID_USER) RET(fail(ERR_INVALID_SPID));
	p->LocalAddr = addr; p->userSPID = userSPID; p->userAttr = userAttr;
	RET(SPE_OK);
}
SP_API int spSetUserInfoEx(const SPS_ADDR_INFO_EX *addr, uint32_t userSPID, uint32_t userAttr, SPS_INIT_CONNECTION_EX *p) {
	LOCK();
	if (!addr || !p) RET(fail(ERR_NULL_POINTER));
	if (SPID_KIND(userSPID) != SPID_USER) RET(fail(ERR_INVALID_SPID));
	p->LocalAddr = *addr; p->userSPID = userSPID; p->userAttr = userAttr;
	RET(SPE_OK);
}
SP_API int spSetDistributorInfo(uint32_t addr, uint16_t portNo, uint32_t destSPID, SPS_INIT_CONNECTION *p) {
	LOCK();
	if (!p) RET(fail(ERR_NULL_POINTER));
	if (SPID_KIND(destSPID) != SPID_DISTRIBUTOR) RET(fail(ERR_INVALID_SPID));
	p->RemoteAddr.TranspAddr = addr; p->RemoteAddr.portNo = portNo; p->destSPID = destSPID;
	RET(SPE_OK);
}
SP_API int spSetDistributorInfoEx(const SPS_ADDR_INFO_EX *addr, uint32_t destSPID, SPS_INIT_CONNECTION_EX *p) {
	LOCK();
	if (!addr || !p) RET(fail(ERR_NULL_POINTER));
	if (SPID_KIND(destSPID) != SPID_DISTRIBUTOR) RET(fail(ERR_INVALID_SPID));
	p->RemoteAddr = *addr; p->destSPID = destSPID;
	RET(SPE_OK);
}
static int set_login_info(const char *username, const char *passwd, const void *attr, int attrlen, SPS_LOGIN_INFO *info) {
	if (!username || !passwd || !info || (attrlen > 0 && !attr)) return fail(ERR_NULL_POINTER);
	if (strlen(username) >= sizeof(info->username) || strlen(passwd) >= sizeof(info->password)) return fail(ERR_STRING_TOO_LONG);
	if (attrlen < 0 || attrlen > (int)sizeof(info->attribute)) return fail(ERR_INVALID_VALUE);
	memset(info, 0, sizeof(*info));
	strcpy(info->username, username);
	strcpy(info->password, passwd);
	if (attrlen) memcpy(info->attribute, attr, (size_t)attrlen);
	info->attrlen = attrlen;
	return SPE_OK;
}
SP_API int spSetLoginInfo(uint32_t RemoteAddr, uint16_t RemotePortNo, uint32_t LocalAddr, const void *UserAttr, int attrlen,
		const char *username, const char *passwd, SPS_INIT_CONNECTION *init, SPS_LOGIN_INFO *info) {
	LOCK();
	if (!init) RET(fail(ERR_NULL_POINTER));
	int r = set_login_info(username, passwd, UserAttr, attrlen, info);
	if (r != SPE_OK) RET(r);
	init->RemoteAddr.TranspAddr = RemoteAddr; init->RemoteAddr.portNo = RemotePortNo; init->LocalAddr = LocalAddr;
	info->initptr = init;
	RET(SPE_OK);
}
SP_API int spSetLoginInfoEx(const SPS_ADDR_INFO_EX *pRemoteAddr, const SPS_ADDR_INFO_EX *pLocalAddr, const void *UserAttr, int attrlen,
		const char *username, const char *passwd, SPS_INIT_CONNECTION_EX *init, SPS_LOGIN_INFO *info) {
	LOCK();
	if (!init || !pRemoteAddr || !pLocalAddr) RET(fail(ERR_NULL_POINTER));
	int r = set_login_info(username, passwd, UserAttr, attrlen, info);
	if (r != SPE_OK) RET(r);
	init->RemoteAddr = *pRemoteAddr; init->LocalAddr = *pLocalAddr;
	info->initptr = init;
	RET(SPE_OK);
}

/* ======================================================================= */
/*  Login server                                                           */
/* ======================================================================= */
/* The record behind info->initptr is not read: the caller's copy may have moved since. */
static int login(const SPS_LOGIN_INFO *info, void **hdl, uint16_t *ticket) {
	if (!G.initialized) return fail(ERR_NOT_INITIALIZED);
	if (!info || !hdl) return fail(ERR_NULL_POINTER);
	char name[33]; memcpy(name, info->username, 32); name[32] = 0;
	conn_t *c = login_start(CONN_LOGIN, name);
	if (!c) return fail(ERR_TCB_FULL);
	*hdl = conn_handle(c);
	if (ticket) *ticket = ticket_next(c);
	return SPE_OK;
}
SP_API int spLogin(const SPS_LOGIN_INFO *info, void **hdl, uint16_t *ticket) { LOCK(); RET(login(info, hdl, ticket)); }
SP_API int spLoginEx(const SPS_LOGIN_INFO *info, void **hdl, uint16_t *ticket) { LOCK(); RET(login(info, hdl, ticket)); }

static int get_login_res(void *hdl, SPS_RECV_LOGIN_RES *out) {
	conn_t *c = conn_get(hdl);
	if (!c || c->kind == CONN_DIST) return fail(ERR_ILLEGAL_HANDLE);
	if (!out) return fail(ERR_NULL_POINTER);
	if (c->login_state == 0) return SPE_AGAIN;
	if (c->login_state == 2) return fail(ERR_OBJECT_IS_NULL);
	*out = c->login_res;
	return SPE_OK;
}
static conn_t *login_dist(void *hdl, int n, int *err) {
	conn_t *c = conn_get(hdl);
	*err = 0;
	if (!c || c->kind == CONN_DIST) { *err = fail(ERR_ILLEGAL_HANDLE); return NULL; }
	if (c->login_state != 1) { *err = fail(ERR_OBJECT_IS_NULL); return NULL; }
	if (n < 0 || n >= c->login_res.numDistributor) { *err = fail(ERR_INVALID_VALUE); return NULL; }
	return c;
}
static int get_dist(void *hdl, int n, SPS_RECV_LOGIN_DIST_RES *out) {
	int err;
	if (!out) return fail(ERR_NULL_POINTER);
	if (!login_dist(hdl, n, &err)) return err;
	dist_info(out);
	return SPE_OK;
}
static int get_dist_ex(void *hdl, int n, SPS_RECV_LOGIN_DIST_RES_EX *out) {
	int err;
	if (!out) return fail(ERR_NULL_POINTER);
	if (!login_dist(hdl, n, &err)) return err;
	dist_info_ex(out);
	return SPE_OK;
}
static int free_login(void *hdl) {
	conn_t *c = conn_get(hdl);
	if (!c || c->kind == CONN_DIST) return fail(ERR_ILLEGAL_HANDLE);
	if (c->login_state == 1) c->login_state = 2;
	return SPE_OK;
}
SP_API int spGetLoginResponse(void *hdl, SPS_RECV_LOGIN_RES *out) { LOCK(); RET(get_login_res(hdl, out)); }
SP_API int spGetLoginDistInfo(void *hdl, int n, SPS_RECV_LOGIN_DIST_RES *out) { LOCK(); RET(get_dist(hdl, n, out)); }
SP_API int spGetLoginDistInfoEx(void *hdl, int n, SPS_RECV_LOGIN_DIST_RES_EX *out) { LOCK(); RET(get_dist_ex(hdl, n, out)); }
SP_API int spFreeLoginResponse(void *hdl) { LOCK(); RET(free_login(hdl)); }
SP_API int spSetLoginCallback(ses_cb_t p, void *ud) { LOCK(); G.logincb = p; G.loginud = ud; RET(SPE_OK); }
SP_API int spSetLoginEvtCallback(ses_cb_t p, void *ud) { LOCK(); G.loginevtcb = p; G.loginevtud = ud; RET(SPE_OK); }

/* ======================================================================= */
/*  Matching server                                                        */
/* ======================================================================= */
static int mc_login(const void *init, void **hdl) {
	if (!G.initialized) return fail(ERR_NOT_INITIALIZED);
	if (!init || !hdl) return fail(ERR_NULL_POINTER);
	conn_t *c = login_start(CONN_MATCH, NULL);
	if (!c) return fail(ERR_TCB_FULL);
	*hdl = conn_handle(c);
	return SPE_OK;
}
SP_API int spMcLogin(const SPS_INIT_CONNECTION *init, void **hdl) {
	LOCK(); int r = mc_login(init, hdl);
	if (r == SPE_OK) { conn_t *c = conn_get(*hdl); c->remote.aiFamily = 2; c->remote.aiPort = init->RemoteAddr.portNo; c->remote.aiAddr.in4 = init->RemoteAddr.TranspAddr; }
	RET(r);
}
SP_API int spMcLoginEx(const SPS_INIT_CONNECTION_EX *init, void **hdl) {
	LOCK(); int r = mc_login(init, hdl);
	if (r == SPE_OK) conn_get(*hdl)->remote = init->RemoteAddr;
	RET(r);
}
/* A matching request: the server takes the user in and hands back the distributor to go to
 * (the least loaded one); the players then meet in a room there (spCreateJoinRoom). */
SP_API int spMcMatching(const SPS_INIT_CONNECTION *init, const void *data, int datasize, void **hdl) {
	LOCK();
	if (datasize < 0 || (datasize > 0 && !data)) RET(fail(ERR_INVALID_VALUE));
	int r = mc_login(init, hdl);
	if (r != SPE_OK) RET(r);
	conn_t *c = conn_get(*hdl);
	SPS_RECV_MATCHING_RES res = { c->login_res.result, c->login_res.MinKeepAlive, c->login_res.MaxKeepAlive, c->user };
	reply(c, CMD_MATCHING, 0, &res, sizeof(res));
	SPS_RECV_MATCHING_RESULT mr; memset(&mr, 0, sizeof(mr));
	dist_info(&mr.distinfo);
	reply(c, EVT_MATCHING, DIST_SPID, &mr, sizeof(mr));
	RET(SPE_OK);
}
static conn_t *mc_conn(void *hdl) {
	conn_t *c = conn_get(hdl);
	if (!c || c->kind != CONN_MATCH) { fail(ERR_ILLEGAL_HANDLE); return NULL; }
	return c;
}
SP_API int spMcGetLoginRsp(void *hdl, SPS_RECV_LOGIN_RES *out) { LOCK(); if (!mc_conn(hdl)) RET(SPE_ERR); RET(get_login_res(hdl, out)); }
SP_API int spMcGetDistInfo(void *hdl, int n, SPS_RECV_LOGIN_DIST_RES *out) { LOCK(); if (!mc_conn(hdl)) RET(SPE_ERR); RET(get_dist(hdl, n, out)); }
SP_API int spMcGetDistInfoEx(void *hdl, int n, SPS_RECV_LOGIN_DIST_RES_EX *out) { LOCK(); if (!mc_conn(hdl)) RET(SPE_ERR); RET(get_dist_ex(hdl, n, out)); }
SP_API int spMcFreeLoginRsp(void *hdl) { LOCK(); if (!mc_conn(hdl)) RET(SPE_ERR); RET(free_login(hdl)); }
SP_API int spMcGetMatchingRsp(void *hdl, SPS_RECV_MATCHING_RES *out) {
	LOCK();
	conn_t *c = mc_conn(hdl);
	if (!c) RET(SPE_ERR);
	if (!out) RET(fail(ERR_NULL_POINTER));
	if (c->login_state != 1) RET(c->login_state ? fail(ERR_OBJECT_IS_NULL) : SPE_AGAIN);
	out->result = c->login_res.result; out->MinKeepAlive = c->login_res.MinKeepAlive;
	out->MaxKeepAlive = c->login_res.MaxKeepAlive; out->userSPID = c->user;
	RET(SPE_OK);
}
SP_API int spMcGetMatchingResult(void *hdl, int size, SPS_RECV_MATCHING_RESULT *out) {
	LOCK();
	conn_t *c = mc_conn(hdl);
	if (!c) RET(SPE_ERR);
	if (!out) RET(fail(ERR_NULL_POINTER));
	if (size < (int)sizeof(*out)) RET(fail(ERR_INVALID_VALUE));
	if (c->login_state != 1) RET(c->login_state ? fail(ERR_OBJECT_IS_NULL) : SPE_AGAIN);
	memset(out, 0, sizeof(*out));
	dist_info(&out->distinfo);
	RET(SPE_OK);
}
SP_API int spMcLeave(void *hdl) {
	LOCK();
	conn_t *c = mc_conn(hdl);
	if (!c) RET(SPE_ERR);
	if (c->leave_state) RET(fail(ERR_USER_STATUS));
	c->leave_state = 1;
	SPS_RECV_LEAVE_RES r = { RES_SUCCESS, 0, 0 };
	reply(c, CMD_MSLEAVE, 0, &r, sizeof(r));
	RET(SPE_OK);
}
/* The leave answer ends the matching session: the handle is closed once it is read. */
SP_API int spMcGetLeaveRsp(void *hdl, SPS_RECV_LEAVE_RES *out) {
	LOCK();
	conn_t *c = mc_conn(hdl);
	if (!c) RET(SPE_ERR);
	if (!out) RET(fail(ERR_NULL_POINTER));
	if (!c->leave_state) RET(SPE_AGAIN);
	out->result = RES_SUCCESS; out->ticketNo = 0; out->reserved = 0;
	conn_free(c);
	RET(SPE_OK);
}

/* ======================================================================= */
/*  Distributor server                                                     */
/* ======================================================================= */
static int join_dist(const SPS_INIT_CONNECTION *p, const SPS_ADDR_INFO_EX *remote, void **hdl, uint16_t *ticket) {
	if (!G.initialized) return fail(ERR_NOT_INITIALIZED);
	if (!p || !hdl || !ticket) return fail(ERR_NULL_POINTER);
	if (!p->Work || p->Worksize <= 0) return fail(ERR_INVALID_VALUE);
	conn_t *c = conn_new(CONN_DIST);
	if (!c) return fail(ERR_TCB_FULL);
	c->remote = *remote;
	c->txHeap = p->Heapsize;
	c->user = p->userSPID;
	*hdl = conn_handle(c);
	*ticket = ticket_next(c);
	int32_t res = RES_SUCCESS;
	obj_t *u = obj_find(p->userSPID);
	if (!obj_find(p->destSPID) || SPID_KIND(p->destSPID) != SPID_DISTRIBUTOR) res = RES_DISTRIBUTOR_NOT_FOUND;
	else if (!u || SPID_KIND(u->spid) != SPID_USER) res = RES_USER_NOT_FOUND;
	else if (conn_of_user(p->userSPID)) res = RES_NOT_PERMITED;   /* already in with another connection */
	else { u->attr = p->userAttr; c->dist = p->destSPID; }
	reply_basic(c, CMD_JOIN_DISTRIBUTOR, p->destSPID, res, *ticket);
	return SPE_OK;
}
SP_API int spJoinToDistributor(const SPS_INIT_CONNECTION *p, void **hdl, uint16_t *ticket) {
	LOCK();
	SPS_ADDR_INFO_EX r; memset(&r, 0, sizeof(r));
	if (p) { r.aiLength = 8; r.aiFamily = 2; r.aiPort = p->RemoteAddr.portNo; r.aiAddr.in4 = p->RemoteAddr.TranspAddr; }
	RET(join_dist(p, &r, hdl, ticket));
}
SP_API int spJoinToDistributorEx(const SPS_INIT_CONNECTION_EX *p, void **hdl, uint16_t *ticket) {
	LOCK();
	SPS_INIT_CONNECTION q; memset(&q, 0, sizeof(q));
	if (p) { memcpy(&q, p, offsetof(SPS_INIT_CONNECTION, RemoteAddr)); }
	RET(join_dist(p ? &q : NULL, p ? &p->RemoteAddr : NULL, hdl, ticket));
}

/* Common start of a distributor request: a live connection and a ticket place. */
static conn_t *request(void *hdl, uint16_t *ticket, int *err) {
	conn_t *c = conn_get(hdl);
	if (!c || c->kind != CONN_DIST || c->closing) { *err = fail(ERR_ILLEGAL_HANDLE); return NULL; }
	if (!ticket) { *err = fail(ERR_NULL_POINTER); return NULL; }
	*ticket = ticket_next(c);
	return c;
}
#define REQUEST(c) int err_; conn_t *c; LOCK(); if (!(c = request(hdl, ticket, &err_))) RET(err_)

static int leave_dist(void *hdl, uint16_t *ticket) {
	REQUEST(c);
	uint32_t dist = c->dist;
	if (!dist) { reply_basic(c, CMD_LEAVE_DISTRIBUTOR, 0, RES_NOT_JOIN_DISTRIBUTOR, *ticket); RET(SPE_OK); }
	lobby_leave(c);
	c->dist = 0;
	c->closing = 1;          /* the connection ends once this answer has been read */
	reply_basic(c, CMD_LEAVE_DISTRIBUTOR, dist, RES_SUCCESS, *ticket);
	RET(SPE_OK);
}
SP_API int spLeaveFromDistributor(void *hdl, uint16_t *ticket) { return leave_dist(hdl, ticket); }
SP_API int spLeaveFromDistributor2(void *hdl, uint16_t *ticket) { return leave_dist(hdl, ticket); }
SP_API int spAbort(void *hdl) {
	LOCK();
	conn_t *c = conn_get(hdl);
	if (!c) RET(fail(ERR_ILLEGAL_HANDLE));
	abort_conn(c);
	RET(SPE_OK);
}

SP_API int spCreateLobby(void *hdl, uint32_t attr, uint16_t *ticket) {
	REQUEST(c);
	int32_t res = !c->dist ? RES_NOT_JOIN_DISTRIBUTOR : c->lobby ? RES_JOIN_LOBBY : RES_SUCCESS;
	uint32_t src = 0;
	if (!res) {
		obj_t *o = lobby_create(c, attr);
		if (!o) RET(fail(ERR_TCB_FULL));
		src = o->spid;                       /* the creator joins it with spJoinToLobby */
	}
	reply_basic(c, CMD_CREATE_LOBBY, src, res, *ticket);
	RET(SPE_OK);
}
SP_API int spDeleteLobby(void *hdl, uint32_t lobby, uint16_t *ticket) {
	REQUEST(c);
	obj_t *o = obj_find(lobby);
	int32_t res = RES_SUCCESS;
	if (!c->dist) res = RES_NOT_JOIN_DISTRIBUTOR;
	else if (!o || SPID_KIND(lobby) != SPID_LOBBY) res = RES_LOBBY_NOT_FOUND;
	else if (count_members(lobby) > (c->lobby == lobby ? 1 : 0)) res = RES_EXIST_USER_IN_LOBBY;
	else if (count_children(lobby)) res = RES_EXIST_ROOM_IN_LOBBY;
	else {
		if (c->lobby == lobby) c->lobby = 0;
		o->used = 0;
		notify(c->dist, c, EVT_DELETE_LOBBY, c->dist, &lobby, sizeof(lobby));
	}
	reply_basic(c, CMD_DELETE_LOBBY, lobby, res, *ticket);
	RET(SPE_OK);
}
SP_API int spJoinToLobby(void *hdl, uint32_t lobby, uint16_t *ticket) {
	REQUEST(c);
	obj_t *o = obj_find(lobby);
	int32_t res;
	if (!c->dist) res = RES_NOT_JOIN_DISTRIBUTOR;
	else if (!o || SPID_KIND(lobby) != SPID_LOBBY || o->parent != c->dist) res = RES_LOBBY_NOT_FOUND;
	else if (c->lobby) res = RES_JOIN_LOBBY;
	else if (!(res = check_join(c, o, NULL))) lobby_join(c, lobby);
	reply_basic(c, CMD_JOIN_LOBBY, lobby, res, *ticket);
	RET(SPE_OK);
}
static int leave_lobby(void *hdl, uint16_t *ticket) {
	REQUEST(c);
	uint32_t lobby = c->lobby;
	if (lobby) lobby_leave(c);
	reply_basic(c, CMD_LEAVE_LOBBY, lobby, lobby ? RES_SUCCESS : RES_NOT_JOIN_LOBBY, *ticket);
	RET(SPE_OK);
}
SP_API int spLeaveFromLobby(void *hdl, uint16_t *ticket) { return leave_lobby(hdl, ticket); }
SP_API int spLeaveFromLobby2(void *hdl, uint16_t *ticket) { return leave_lobby(hdl, ticket); }

/* A room with the game-server attribute starts its game server (of any type) once made. */
SP_API int spCreateRoom(void *hdl, uint32_t attr, uint8_t GStype, const char *arg, uint8_t arg_size, uint16_t *ticket) {
	(void)GStype; (void)arg; (void)arg_size;
	REQUEST(c);
	int32_t res = !c->dist ? RES_NOT_JOIN_DISTRIBUTOR : !c->lobby ? RES_NOT_JOIN_LOBBY : c->room ? RES_JOIN_ROOM : RES_SUCCESS;
	uint32_t src = 0;
	if (!res) {
		obj_t *o = room_create(c, attr);
		if (!o) RET(fail(ERR_TCB_FULL));
		src = o->spid;
		room_join(c, o->spid);
		if (attr & ATTR_ROOM_USE_GS) gs_start(c, o);
	}
	reply_basic(c, CMD_CREATE_ROOM, src, res, *ticket);
	RET(SPE_OK);
}
SP_API int spJoinToRoom(void *hdl, uint32_t room, const char *passwd, uint16_t *ticket) {
	REQUEST(c);
	obj_t *o = obj_find(room);
	int32_t res;
	if (!c->dist) res = RES_NOT_JOIN_DISTRIBUTOR;
	else if (!o || SPID_KIND(room) != SPID_ROOM) res = RES_ROOM_NOT_FOUND;
	else if (c->lobby != o->parent) res = RES_NOT_JOIN_LOBBY;
	else if (c->room) res = RES_JOIN_ROOM;
	else if (!(res = check_join(c, o, passwd))) room_join(c, room);
	reply_basic(c, CMD_JOIN_ROOM, room, res, *ticket);
	RET(SPE_OK);
}
static int leave_room(void *hdl, uint16_t *ticket) {
	REQUEST(c);
	uint32_t room = c->room;
	if (room) room_leave(c);
	reply_basic(c, CMD_LEAVE_ROOM, room, room ? RES_SUCCESS : RES_NOT_JOIN_ROOM, *ticket);
	RET(SPE_OK);
}
SP_API int spLeaveFromRoom(void *hdl, uint16_t *ticket) { return leave_room(hdl, ticket); }
SP_API int spLeaveFromRoom2(void *hdl, uint16_t *ticket) { return leave_room(hdl, ticket); }

/* Property 0x10 of o equals the given bytes (no bytes: any). */
static int prop_matches(obj_t *o, const void *val, int len) {
	if (len <= 0) return 1;
	prop_t *p = prop_get(o, PROP_PROPERTY);
	return p && p->len == len && memcmp(p->val, val, (size_t)len) == 0;
}
/* Find a lobby, then a room in it, that fit the query, with space; else make them; join both. */
SP_API int spCreateJoinRoom(void *hdl, const SPS_QUERYPARAM *q, const SPS_CREATEPARAM *cp, uint16_t *ticket) {
	if (!q || !cp) { LOCK(); RET(fail(ERR_NULL_POINTER)); }
	REQUEST(c);
	struct { int32_t result; uint16_t ticketNo; uint8_t flag, pad; uint32_t lobby, room, gs; } r;
	memset(&r, 0, sizeof(r));
	r.ticketNo = *ticket;
	int lplen = q->LobbyPropLen > 255 ? 255 : q->LobbyPropLen, rplen = q->RoomPropLen > 255 ? 255 : q->RoomPropLen;
	if (!c->dist) r.result = RES_NOT_JOIN_DISTRIBUTOR;
	else if (c->lobby) r.result = RES_JOIN_LOBBY;
	else if ((lplen > 0 && !q->LobbyProperty) || (rplen > 0 && !q->RoomProperty)) r.result = RES_INVALID_COMMAND_DATA;
	if (r.result) { reply(c, CMD_CREATEJOIN, 0, &r, sizeof(r)); RET(SPE_OK); }
	obj_t *lobby = NULL, *room = NULL;
	for (int i = 0; i < MAX_OBJ && !lobby; i++) {
		obj_t *o = &G.obj[i];
		if (o->used && SPID_KIND(o->spid) == SPID_LOBBY && o->parent == c->dist && (o->attr & ~ATTR_PERMIT_JOIN) == (q->LobbyAttr & ~ATTR_PERMIT_JOIN)
				&& prop_matches(o, q->LobbyProperty, lplen) && !check_join(c, o, NULL)) lobby = o;
	}
	if (!lobby) {
		if (!(lobby = lobby_create(c, q->LobbyAttr | ATTR_PERMIT_JOIN))) RET(fail(ERR_TCB_FULL));
		if (lplen > 0) prop_set(lobby, PROP_PROPERTY, q->LobbyProperty, lplen);
		if (cp->LobbyMaxUser > 0) { uint16_t m = (uint16_t)cp->LobbyMaxUser; prop_set(lobby, PROP_MAX_USERS, &m, 2); }
	}
	lobby_join(c, lobby->spid);
	for (int i = 0; i < MAX_OBJ && !room; i++) {
		obj_t *o = &G.obj[i];
		if (o->used && SPID_KIND(o->spid) == SPID_ROOM && o->parent == lobby->spid && (o->attr & ~(ATTR_PERMIT_JOIN | ATTR_ROOM_LOCKED)) == (q->RoomAttr & ~(ATTR_PERMIT_JOIN | ATTR_ROOM_LOCKED))
				&& prop_matches(o, q->RoomProperty, rplen) && !check_join(c, o, cp->RoomPasswd)) room = o;
	}
	if (!room) {
		size_t pwlen = cp->RoomPasswd ? strlen(cp->RoomPasswd) : 0;
		if (pwlen > 16) pwlen = 16;
		if (!(room = room_create(c, q->RoomAttr | ATTR_PERMIT_JOIN | (pwlen ? ATTR_ROOM_LOCKED : 0)))) RET(fail(ERR_TCB_FULL));
		if (rplen > 0) prop_set(room, PROP_PROPERTY, q->RoomProperty, rplen);
		if (cp->RoomMaxUser > 0) { uint16_t m = (uint16_t)cp->RoomMaxUser; prop_set(room, PROP_MAX_USERS, &m, 2); }
		if (pwlen) prop_set(room, PROP_LOCK_PASSWORD, cp->RoomPasswd, (int)pwlen);
		r.flag = OBJINFOFLAG_CREATED;
		if (room->attr & ATTR_ROOM_USE_GS) gs_start(c, room);
	}
	room_join(c, room->spid);
	r.lobby = lobby->spid; r.room = room->spid;
	reply(c, CMD_CREATEJOIN, room->spid, &r, sizeof(r));
	RET(SPE_OK);
}

/* Who may change an object: a user itself, or a member of the lobby or room. */
static int32_t may_change(conn_t *c, obj_t *o, uint32_t spid) {
	switch (SPID_KIND(spid)) {
	case SPID_USER:  return !o ? RES_USER_NOT_FOUND : spid == c->user ? 0 : RES_NOT_PERMITED;
	case SPID_LOBBY: return !o ? RES_LOBBY_NOT_FOUND : c->lobby == spid ? 0 : RES_NOT_JOIN_LOBBY;
	case SPID_ROOM:  return !o ? RES_ROOM_NOT_FOUND : c->room == spid ? 0 : RES_NOT_JOIN_ROOM;
	case SPID_DISTRIBUTOR: return !o ? RES_DISTRIBUTOR_NOT_FOUND : RES_NOT_PERMITED;
	default: return RES_INVALID_COMMAND_DATA;
	}
}
/* Where a change of spid is told: the lobby or room itself, a user's room (else lobby). */
static uint32_t audience(conn_t *c, uint32_t spid) {
	if (SPID_KIND(spid) != SPID_USER) return spid;
	return c->room ? c->room : c->lobby;
}
SP_API int spSetAttribute(void *hdl, uint32_t dest, uint32_t attr, uint16_t *ticket) {
	REQUEST(c);
	obj_t *o = obj_find(dest);
	int32_t res = c->dist ? may_change(c, o, dest) : RES_NOT_JOIN_DISTRIBUTOR;
	if (!res) {
		o->attr = attr;
		uint32_t to = audience(c, dest);
		if (to) notify(to, c, EVT_CHG_ATTR_DISTRIBUTOR + kind_offset(dest), dest, &attr, sizeof(attr));
	}
	struct { int32_t result; uint32_t attr; uint16_t ticketNo; int16_t reserved; } r = { res, o ? o->attr : 0, *ticket, 0 };
	reply(c, CMD_SET_DISTRIBUTOR_ATTR + kind_offset(dest), dest, &r, sizeof(r));
	RET(SPE_OK);
}
SP_API int spGetAttribute(void *hdl, uint32_t dest, uint16_t *ticket) {
	REQUEST(c);
	obj_t *o = obj_find(dest);
	int32_t res = !c->dist ? RES_NOT_JOIN_DISTRIBUTOR : o ? RES_SUCCESS
		: SPID_KIND(dest) == SPID_LOBBY ? RES_LOBBY_NOT_FOUND : SPID_KIND(dest) == SPID_ROOM ? RES_ROOM_NOT_FOUND
		: SPID_KIND(dest) == SPID_USER ? RES_USER_NOT_FOUND : RES_DISTRIBUTOR_NOT_FOUND;
	struct { int32_t result; uint32_t attr; uint16_t ticketNo; int16_t reserved; } r = { res, o ? o->attr : 0, *ticket, 0 };
	reply(c, CMD_GET_DISTRIBUTOR_ATTR + kind_offset(dest), dest, &r, sizeof(r));
	RET(SPE_OK);
}

/* Properties carried by a pointer and a length; the others are 16-bit values. */
static int prop_is_bytes(int type) { return type == PROP_PROPERTY || type == PROP_LOCK_PASSWORD; }
static int prop_is_u16(int type) { return type == PROP_MAX_USERS || type == 0x40 || (type >= 0x43 && type <= 0x45); }

SP_API int spSetProperty(void *hdl, uint32_t dest, int numItem, const SPS_PROP_DATA *items, uint16_t *ticket) {
	if (numItem <= 0 || numItem > MAX_PROP) { LOCK(); RET(fail(ERR_INVALID_VALUE)); }
	if (!items) { LOCK(); RET(fail(ERR_NULL_POINTER)); }
	for (int i = 0; i < numItem; i++)
		if (prop_is_bytes(items[i].type) && items[i].length > 0 && !items[i].data.ptr) { LOCK(); RET(fail(ERR_NULL_POINTER)); }
	REQUEST(c);
	obj_t *o = obj_find(dest);
	int32_t res = c->dist ? may_change(c, o, dest) : RES_NOT_JOIN_DISTRIBUTOR;
	if (SPID_KIND(dest) == SPID_DISTRIBUTOR) res = RES_NOT_PERMITED;
	for (int i = 0; i < numItem && !res; i++) {
		int t = items[i].type, len = items[i].length;
		if (prop_is_bytes(t) ? (len < 0 || len > (t == PROP_LOCK_PASSWORD ? 16 : 255)) : !prop_is_u16(t)) res = RES_INVALID_COMMAND_DATA;
	}
	for (int i = 0; i < numItem && !res; i++) {
		int t = items[i].type;
		struct { int32_t propNum, data; } ev = { t, 0 };
		if (prop_is_bytes(t)) { prop_set(o, t, items[i].data.ptr, items[i].length); ev.data = items[i].length; }
		else { uint16_t v = items[i].data.u16; prop_set(o, t, &v, 2); ev.data = v; }
		uint32_t to = audience(c, dest);
		if (to) notify(to, c, EVT_CHG_PROP_DISTRIBUTOR + kind_offset(dest), dest, &ev, sizeof(ev));
	}
	struct { int32_t result; uint16_t ticketNo; int16_t propnum; int32_t data; } r = { res, *ticket, (int16_t)numItem, 0 };
	reply(c, CMD_SET_LOBBY_PROP + (kind_offset(dest) ? kind_offset(dest) - 1 : 0), dest, &r, sizeof(r));
	RET(SPE_OK);
}
/* The value of a property as the server knows it; the count of users is worked out. */
static int prop_value(obj_t *o, int type, uint8_t *val) {
	if (type == PROP_NUM_OF_USERS) {
		int n = count_members(o->spid);
		val[0] = (uint8_t)n; val[1] = (uint8_t)(n >> 8);
		return 2;
	}
	prop_t *p = prop_get(o, type);
	if (!p) return 0;
	memcpy(val, p->val, p->len);
	return p->len;
}
/* Answer: the 8-byte header, then [type][length][value] for each property asked for. */
SP_API int spGetProperty(void *hdl, uint32_t dest, int numItem, const uint8_t *items, uint16_t *ticket) {
	if (numItem <= 0 || numItem > MAX_PROP) { LOCK(); RET(fail(ERR_INVALID_VALUE)); }
	if (!items) { LOCK(); RET(fail(ERR_NULL_POINTER)); }
	REQUEST(c);
	obj_t *o = obj_find(dest);
	uint8_t buf[8 + MAX_PROP * 257];
	int32_t res = !c->dist ? RES_NOT_JOIN_DISTRIBUTOR : o ? RES_SUCCESS
		: SPID_KIND(dest) == SPID_LOBBY ? RES_LOBBY_NOT_FOUND : SPID_KIND(dest) == SPID_ROOM ? RES_ROOM_NOT_FOUND : RES_USER_NOT_FOUND;
	int size = 8;
	for (int i = 0; i < numItem && !res; i++) {
		buf[size] = items[i];
		buf[size + 1] = (uint8_t)(items[i] == PROP_LOCK_PASSWORD ? 0 : prop_value(o, items[i], buf + size + 2)); /* a password is not given out */
		size += 2 + buf[size + 1];
	}
	struct { int32_t result; uint16_t ticketNo; int16_t propnum; } h = { res, *ticket, (int16_t)(res ? 0 : numItem) };
	memcpy(buf, &h, sizeof(h));
	reply(c, CMD_GET_DISTRIBUTOR_PROP + kind_offset(dest), dest, buf, size);
	RET(SPE_OK);
}
/* Answer: result, ticket, count, then {spid, {len, type, 0, value}} for each object found. */
SP_API int spGatherProperty(void *hdl, int propType, const uint32_t *spids, int numSpid, uint16_t *ticket) {
	if (numSpid <= 0 || numSpid > 256) { LOCK(); RET(fail(ERR_INVALID_VALUE)); }
	if (!spids) { LOCK(); RET(fail(ERR_NULL_POINTER)); }
	REQUEST(c);
	struct body { uint32_t spid; uint8_t len, type; uint16_t reserved; uint32_t val; };
	uint8_t buf[8 + 256 * sizeof(struct body)];
	int n = 0;
	for (int i = 0; i < numSpid && c->dist; i++) {
		obj_t *o = obj_find(spids[i]);
		if (!o) continue;
		uint8_t v[255]; int len = prop_value(o, propType, v);
		struct body b = { o->spid, 0, (uint8_t)propType, 0, 0 };
		if (len <= 4 && propType != PROP_LOCK_PASSWORD) { b.len = (uint8_t)len; memcpy(&b.val, v, (size_t)len); }
		memcpy(buf + 8 + n++ * sizeof(b), &b, sizeof(b));
	}
	struct { int32_t result; uint16_t ticketNo; uint16_t objnum; } h = { c->dist ? RES_SUCCESS : RES_NOT_JOIN_DISTRIBUTOR, *ticket, (uint16_t)n };
	memcpy(buf, &h, sizeof(h));
	reply(c, CMD_GATHER_PROP, 0, buf, 8 + n * (int)sizeof(struct body));
	RET(SPE_OK);
}

/* Answer: result, ticket, count, then {spid, attr} of each object with (attr & mask) == cmp. */
SP_API int spQuery(void *hdl, int objtype, uint32_t dep, int maxNum, uint32_t mask, uint32_t cmp, uint16_t *ticket) {
	REQUEST(c);
	enum { MAXQ = (MAX_DATA - 8) / 8 };
	uint32_t buf[2 + 2 * MAXQ];
	int n = 0, cmd = CMD_QUERY_DISTRIBUTOR, limit = (maxNum <= 0 || maxNum > MAXQ) ? MAXQ : maxNum;
	obj_t *d = obj_find(dep);
	int32_t res = RES_SUCCESS;
	if (!c->dist) res = RES_NOT_JOIN_DISTRIBUTOR;
	else if (objtype == OBJ_LOBBY) { cmd = CMD_QUERY_LOBBY_IN_DISTRIBUTOR; if (!d || SPID_KIND(dep) != SPID_DISTRIBUTOR) res = RES_DISTRIBUTOR_NOT_FOUND; }
	else if (objtype == OBJ_ROOM) { cmd = CMD_QUERY_ROOM_IN_LOBBY; if (!d || SPID_KIND(dep) != SPID_LOBBY) res = RES_LOBBY_NOT_FOUND; }
	else if (objtype == OBJ_USER) {
		cmd = SPID_KIND(dep) == SPID_ROOM ? CMD_QUERY_USER_IN_ROOM : SPID_KIND(dep) == SPID_LOBBY ? CMD_QUERY_USER_IN_LOBBY : CMD_QUERY_DISTRIBUTOR;
		if (!d) res = SPID_KIND(dep) == SPID_ROOM ? RES_ROOM_NOT_FOUND : SPID_KIND(dep) == SPID_LOBBY ? RES_LOBBY_NOT_FOUND : RES_DISTRIBUTOR_NOT_FOUND;
	}
	else if (objtype != OBJ_DISTRIBUTOR) res = RES_INVALID_COMMAND_DATA;
	if (!res && objtype == OBJ_USER) {
		for (int i = 0; i < MAX_CONN && n < limit; i++) {
			conn_t *m = &G.conn[i];
			uint32_t a = user_attr(m->user);
			if (member_of(m, dep) && (a & mask) == cmp) { buf[2 + 2 * n] = m->user; buf[3 + 2 * n] = a; n++; }
		}
	} else if (!res) {
		uint32_t kind = objtype == OBJ_LOBBY ? SPID_LOBBY : objtype == OBJ_ROOM ? SPID_ROOM : SPID_DISTRIBUTOR;
		for (int i = 0; i < MAX_OBJ && n < limit; i++) {
			obj_t *o = &G.obj[i];
			if (o->used && SPID_KIND(o->spid) == kind && (kind == SPID_DISTRIBUTOR || o->parent == dep) && (o->attr & mask) == cmp) {
				buf[2 + 2 * n] = o->spid; buf[3 + 2 * n] = o->attr; n++;
			}
		}
	}
	struct { int32_t result; uint16_t ticketNo; int16_t objnum; } h = { res, *ticket, (int16_t)n };
	memcpy(buf, &h, sizeof(h));
	reply(c, cmd, dep, buf, 8 + 8 * n);
	RET(SPE_OK);
}
/* Answer: the room's game server {spid, attr}, if it has one. */
SP_API int spQueryGameServer(void *hdl, uint32_t room, uint16_t *ticket) {
	REQUEST(c);
	obj_t *o = obj_find(room);
	gs_t *g = gs_of_room(room);
	int32_t res = !c->dist ? RES_NOT_JOIN_DISTRIBUTOR : (o && SPID_KIND(room) == SPID_ROOM) ? RES_SUCCESS : RES_ROOM_NOT_FOUND;
	struct { int32_t result; uint16_t ticketNo; int16_t objnum; uint32_t spid, attr; } h = { res, *ticket, (int16_t)(!res && g), g ? g->spid : 0, 0 };
	reply(c, CMD_QUERY_GS_IN_ROOM, room, &h, h.objnum ? (int)sizeof(h) : 8);
	RET(SPE_OK);
}

/* ---- game data: to the members of a room or lobby, or to one user ---- */
static int send_data(void *hdl, uint32_t dest, int chno, const void *data, int length, int mmode, const uint32_t *users, int numUsers) {
	LOCK();
	conn_t *c = conn_get(hdl);
	if (!c || c->kind != CONN_DIST || c->closing) RET(fail(ERR_ILLEGAL_HANDLE));
	if (!c->dist) RET(fail(ERR_USER_STATUS));
	if (chno < 0 || chno >= MAX_CH) RET(fail(ERR_CHANNEL_SETTING));
	if (length < 0 || length > MAX_DATA || (length && !data)) RET(fail(length && !data ? ERR_NULL_POINTER : ERR_INVALID_VALUE));
	uint32_t kind = SPID_KIND(dest);
	gs_t *g = kind == SPID_GAMESERVER ? gs_find(dest) : gs_of_room(dest);
	if (kind == SPID_GAMESERVER) {            /* to the game server of the sender's room */
		if (!g || g->room != c->room) RET(fail(ERR_INVALID_SPID));
		gs_receive(g, c, chno, data, length);
		RET(SPE_OK);
	}
	if (!obj_find(dest) || (kind != SPID_LOBBY && kind != SPID_ROOM && kind != SPID_USER)) RET(fail(ERR_INVALID_SPID));
	if (kind == SPID_USER) {                  /* straight to one user in this distributor */
		conn_t *to = conn_of_user(dest);
		if (!to || to->dist != c->dist) RET(fail(ERR_INVALID_SPID));
		q_push(&to->dataq[chno], RECIEVE_DATA_PACKET, c->user, data, length);
		RET(SPE_OK);
	}
	if (c->lobby != dest && c->room != dest) RET(fail(ERR_PERMISSION_DENIED));
	for (int i = 0; i < MAX_CONN; i++) {
		conn_t *to = &G.conn[i];
		if (!member_of(to, dest) || (to == c && !(mmode & MULTICAST_ALL_BIT))) continue;
		if (users) {
			int found = 0;
			for (int k = 0; k < numUsers; k++) if (users[k] == to->user) found = 1;
			if (!found) continue;
		}
		q_push(&to->dataq[chno], RECIEVE_DATA_PACKET, c->user, data, length);
	}
	if (g && (mmode & MULTICAST_GS_BIT) && !users) gs_receive(g, c, chno, data, length);   /* the room's game server hears it too */
	RET(SPE_OK);
}
SP_API int spSendGameData(void *hdl, uint32_t dest, int chno, const void *data, int length, int mmode) {
	return send_data(hdl, dest, chno, data, length, mmode, NULL, 0);
}
SP_API int spPutGameData(void *hdl, uint32_t dest, int chno, const void *data, int length, int mmode) {
	return send_data(hdl, dest, chno, data, length, mmode, NULL, 0);
}
/* The target users are a list of numUsers SPIDs. */
SP_API int spSendGameDataToUsers(void *hdl, uint32_t dest, int chno, const uint32_t *userSPIDs, int numUsers, const void *data, int length) {
	if (numUsers < 1 || !userSPIDs) { LOCK(); RET(fail(!userSPIDs ? ERR_NULL_POINTER : ERR_INVALID_VALUE)); }
	return send_data(hdl, dest, chno, data, length, 1, userSPIDs, numUsers);
}

/* ---- what the callers poll ---- */
static queue_t *poll_queue(void *hdl, int which, int chno, int *err) {
	conn_t *c = conn_get(hdl);
	*err = 0;
	if (!c) { *err = fail(ERR_ILLEGAL_HANDLE); return NULL; }
	if (which == 2 && (chno < 0 || chno >= MAX_CH)) { *err = fail(ERR_CHANNEL_SETTING); return NULL; }
	return which == 0 ? &c->cmdq : which == 1 ? &c->evtq : &c->dataq[chno];
}
static int get_info(void *hdl, int which, int chno, SPS_RECV_INFO *info) {
	int err;
	queue_t *q = poll_queue(hdl, which, chno, &err);
	if (!q) return err;
	if (!info) return fail(ERR_NULL_POINTER);
	if (!q->head) return SPE_AGAIN;
	info->cmdNo = q->head->cmd; info->minimumbufsize = info->datasize = q->head->size; info->srcSPID = q->head->src;
	return SPE_OK;
}
static int recv_msg(void *hdl, int which, int chno, int size, void *buf) {
	int err;
	queue_t *q = poll_queue(hdl, which, chno, &err);
	if (!q) return err;
	if (!q->head) return 0;
	if (!buf) return fail(ERR_NULL_POINTER);
	if (size < q->head->size) return fail(ERR_INVALID_VALUE);
	int n = q->head->size;
	memcpy(buf, q->head->data, (size_t)n);
	q_pop(q);
	conn_t *c = conn_get(hdl);
	if (which == 0 && c->closing && !c->cmdq.head) conn_free(c);   /* the leave answer was the last */
	return n;
}
SP_API int spGetCmdInfo(void *hdl, SPS_RECV_INFO *info) { LOCK(); RET(get_info(hdl, 0, 0, info)); }
SP_API int spMcGetCmdInfo(void *hdl, SPS_RECV_INFO *info) { LOCK(); if (!mc_conn(hdl)) RET(SPE_ERR); RET(get_info(hdl, 0, 0, info)); }
SP_API int spGetEvtInfo(void *hdl, SPS_RECV_INFO *info) { LOCK(); RET(get_info(hdl, 1, 0, info)); }
SP_API int spGetGameDataInfo(void *hdl, int chno, SPS_RECV_INFO *info) { LOCK(); RET(get_info(hdl, 2, chno, info)); }
SP_API int spRecvCmdRsp(void *hdl, int size, void *buf) { LOCK(); RET(recv_msg(hdl, 0, 0, size, buf)); }
SP_API int spRecvEvent(void *hdl, int size, void *buf) { LOCK(); RET(recv_msg(hdl, 1, 0, size, buf)); }
SP_API int spRecvGameData(void *hdl, int chno, int bufsize, void *buf) { LOCK(); RET(recv_msg(hdl, 2, chno, bufsize, buf)); }

SP_API int spGetLobbySPID(void *hdl, uint32_t *out) {
	LOCK();
	conn_t *c = conn_get(hdl);
	if (!c || c->kind != CONN_DIST) RET(fail(ERR_ILLEGAL_HANDLE));
	if (!out) RET(fail(ERR_NULL_POINTER));
	*out = c->lobby;
	RET(SPE_OK);
}
SP_API int spGetRoomSPID(void *hdl, uint32_t *out) {
	LOCK();
	conn_t *c = conn_get(hdl);
	if (!c || c->kind != CONN_DIST) RET(fail(ERR_ILLEGAL_HANDLE));
	if (!out) RET(fail(ERR_NULL_POINTER));
	*out = c->room;
	RET(SPE_OK);
}

/* ---- buffers in use ---- */
static void tx_info(conn_t *c, SPS_BUF_INFO *b) { b->wholeSize = b->biggestSize = c->txHeap; b->freeLbuf = c->txHeap > 0; }
SP_API int spGetSendBufInfo(void *hdl, SPS_BUF_INFO *out) {
	LOCK();
	conn_t *c = conn_get(hdl);
	if (!c || c->kind != CONN_DIST) RET(fail(ERR_ILLEGAL_HANDLE));
	if (!out) RET(fail(ERR_NULL_POINTER));
	tx_info(c, out);
	RET(SPE_OK);
}
SP_API int spGetStatistics(void *hdl, int flag, SPS_STATISTICS_HEAD *out) {
	(void)flag;
	LOCK();
	conn_t *c = conn_get(hdl);
	if (!c || c->kind != CONN_DIST) RET(fail(ERR_ILLEGAL_HANDLE));
	if (!out) RET(fail(ERR_NULL_POINTER));
	memcpy(out->SplErrHistry, G.errhist, sizeof(G.errhist));
	int used = 0;
	for (int i = 0; i < MAX_CONN; i++) if (G.conn[i].used) {
		conn_t *k = &G.conn[i];
		used += q_bytes(&k->cmdq) + q_bytes(&k->evtq);
		for (int ch = 0; ch < MAX_CH; ch++) used += q_bytes(&k->dataq[ch]);
	}
	int free_ = G.recvHeap > used ? G.recvHeap - used : 0;
	out->RxBufInfo.wholeSize = out->RxBufInfo.biggestSize = free_;
	out->RxBufInfo.freeLbuf = free_ > 0;
	tx_info(c, &out->TxBufInfo);
	RET(SPE_OK);
}

/* ---- callbacks: called from spExecRecvServer for what has arrived ---- */
SP_API int spSetCmdCallback(ses_cb_t p, void *ud) { LOCK(); G.cmdcb = p; G.cmdud = ud; RET(SPE_OK); }
SP_API int spSetEvtCallback(ses_cb_t p, void *ud) { LOCK(); G.evtcb = p; G.evtud = ud; RET(SPE_OK); }
SP_API int spSetUsrCallback(void *Work, int num, const SPS_REGIST_USR_CALLBACK *cbks) {
	LOCK();
	if (!Work || (num > 0 && !cbks)) RET(fail(ERR_NULL_POINTER));
	if (num < 0 || num > MAX_CH) RET(fail(ERR_INVALID_VALUE));
	for (int i = 0; i < num; i++) if (cbks[i].chno < 0 || cbks[i].chno >= MAX_CH) RET(fail(ERR_CHANNEL_SETTING));
	for (int i = 0; i < num; i++) G.chcb[cbks[i].chno] = cbks[i];
	RET(SPE_OK);
}
static int take_new(queue_t *q) {
	int n = 0;
	for (msg_t *m = q->head; m; m = m->next) if (!m->notified) { m->notified = 1; n++; }
	return n;
}
SP_API void spExecRecvServer(void) {
	LOCK();
	for (int i = 0; i < MAX_CONN; i++) {
		conn_t *c = &G.conn[i];
		if (!c->used) continue;
		void *h = conn_handle(c);
		if (c->kind != CONN_DIST && c->login_state == 1 && !c->login_notified) {
			c->login_notified = 1;
			if (G.logincb) { void *ud = G.loginud; G.logincb(h, &ud); }
		}
		for (int n = take_new(&c->cmdq); n > 0 && G.cmdcb && c->used; n--) { void *ud = G.cmdud; G.cmdcb(h, &ud); }
		for (int n = take_new(&c->evtq); n > 0 && G.evtcb && c->used; n--) { void *ud = G.evtud; G.evtcb(h, &ud); }
		for (int ch = 0; ch < MAX_CH && c->used; ch++) {
			for (int n = take_new(&c->dataq[ch]); n > 0 && G.chcb[ch].func && c->used; n--) {
				void *ud = G.chcb[ch].userdata;
				((ch_cb_t)G.chcb[ch].func)(h, ch, &ud);
			}
		}
	}
	UNLOCK();
}

/* ---- ping: only this machine answers; any other address is down (no network here) ---- */
SP_API int spPingInit(const SPS_PING_PARAM *param) {
	LOCK();
	if (!param || !param->work) RET(fail(ERR_NULL_POINTER));
	if (param->targ_num <= 0 || param->targ_num > MAX_PINGS) RET(fail(ERR_INVALID_VALUE));
	G.ping = *param; G.pingInit = 1; G.npings = 0;
	RET(SPE_OK);
}
SP_API int spPingSetTarget(const SPS_SETPINGTARGET *targ, uintptr_t *hdl) {
	LOCK();
	if (!G.pingInit) RET(fail(ERR_NOT_INITIALIZED));
	if (!targ || !hdl) RET(fail(ERR_NULL_POINTER));
	if (G.npings >= G.ping.targ_num) RET(fail(ERR_TCB_FULL));
	G.pingTarg[G.npings] = *targ; G.pingStat[G.npings] = 0;
	*hdl = (uintptr_t)++G.npings;
	RET(SPE_OK);
}
SP_API int spPingStart(void) {
	LOCK();
	if (!G.pingInit) RET(fail(ERR_NOT_INITIALIZED));
	for (int i = 0; i < G.npings; i++) {
		int local = (G.pingTarg[i].remote_addr & 0xFF) == 127;   /* 127.x.x.x in network order */
		G.pingStat[i] = local ? (G.initialized && obj_find(DIST_SPID) ? 1 : 2) : 3;  /* accepting / refusing / down */
		if (G.ping.cbkfunc) G.ping.cbkfunc((uint32_t)(i + 1), G.pingStat[i], 0, G.ping.usrarg);
	}
	RET(G.npings);
}
SP_API int spPingGetResult(uintptr_t hdl, int32_t *stat, uint32_t *rtt) {
	LOCK();
	if (!G.pingInit || hdl == 0 || hdl > (uintptr_t)G.npings) RET(fail(ERR_ILLEGAL_HANDLE));
	if (!stat || !rtt) RET(fail(ERR_NULL_POINTER));
	*stat = G.pingStat[hdl - 1]; *rtt = 0;
	RET(SPE_OK);
}
SP_API int spPingStop(void) { LOCK(); RET(SPE_OK); }
SP_API int spPingExit(void) { LOCK(); G.pingInit = 0; G.npings = 0; RET(SPE_OK); }
