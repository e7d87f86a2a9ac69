using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// Answer of a command as the library gives it: all members share offset 0, the command number
	/// of the SPS_RECV_INFO tells which one holds the answer.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct SPS_RECV_RES_UNION
	{
		[FieldOffset(0)] public SPS_RECV_JOIN_RES JoinCmdRes;
		[FieldOffset(0)] public SPS_RECV_LEAVE_RES LeaveCmdRes;
		[FieldOffset(0)] public SPS_RECV_CREATE_RES CreateCmdRes;
		[FieldOffset(0)] public SPS_RECV_DELETE_RES DeleteCmdRes;
		[FieldOffset(0)] public SPS_RECV_QUERY_RES QueryCmdRes;
		[FieldOffset(0)] public SPS_RECV_GET_ATTR_RES GetAttrCmdRes;
		[FieldOffset(0)] public SPS_RECV_SET_ATTR_RES SetAttrCmdRes;
		[FieldOffset(0)] public SPS_RECV_GETSET_PROP_RES GetSetPropCmdRes;
		[FieldOffset(0)] public SPS_RECV_GET_TIME_OF_DAY_RES GetTimeOfDayCmdRes;
		[FieldOffset(0)] public SPS_RECV_GATHER_PROP_RES GatherPropCmdRes;
		[FieldOffset(0)] public SPS_RECV_CHANGEDIST_RES ChangeDistCmdRes;
		[FieldOffset(0)] public SPS_RECV_CREATEJOIN_RES CreateJoinCmdRes;
		[FieldOffset(0)] public SPS_RECV_APP_RES AppCmdRes;
	}
}
