/*
 * Overlays every notice body at offset 0 of one 12-byte block, so a notice read from native memory
 * can be viewed as whichever struct matches its command number. All the views share the same
 * bytes, and only info.cmdNo tells which one holds meaningful values. ToString picks the view from
 * that number and hands off to that struct's own formatter.
 */
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
	/// <summary>
	/// A size of 12 fits the largest overlaid bodies, the join notice and SPS_EVT_CHGPROP. The
	/// 4-byte and 8-byte bodies use only the leading part of the block.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 12)]
	public struct SPS_RECV_EVT_DATA
	{
		/// <summary>
		/// Create（START）の通知内容を受け取る構造体
		/// </summary>
		[FieldOffset(0)]
		public SPS_EVT_CREATE CreateEvt;

		/// <summary>
		/// Delete（DELETE）の通知内容を受け取る構造体
		/// </summary>
		[FieldOffset(0)]
		public SPS_EVT_DELETE DeleteEvt;

		/// <summary>
		/// 「Join（入室）」に関する通知内容を受け取る構造体
		/// </summary>
		[FieldOffset(0)]
		public SPS_EVT_JOIN JoinEvt;

		/// <summary>
		/// 「Leave（LEAVE）」に関する通知内容を受け取る構造体
		/// </summary>
		[FieldOffset(0)]
		public SPS_EVT_LEAVE LeaveEvt;

		/// <summary>
		/// 「ChangeAttribute（属性変更）」に関する通知内容を受け取る構造体
		/// </summary>
		[FieldOffset(0)]
		public SPS_EVT_CHG_ATTR ChgAttrEvt;

		/// <summary>
		/// 「ChangeProperty（プロパティ値変更）」に関する通知内容を受け取る構造体
		/// </summary>
		[FieldOffset(0)]
		public SPS_EVT_CHG_PROP ChgPropEvt;

		/// <summary>
		/// 「ChangeProperty（プロパティ値変更）」に関する通知内容を受け取る構造体
		/// </summary>
		[FieldOffset(0)]
		public SPS_EVT_CHGPROP ChgPrptEvt;

		/// <summary>
		/// プレーヤ数を格納する構造体
		/// </summary>
		[FieldOffset(0)]
		public SPS_EVT_GAME_AUTO_START GameAutoStartEvt;

		/// <summary>
		/// 「Abort（アボート）」に関する通知内容を受け取る構造体
		/// </summary>
		[FieldOffset(0)]
		public SPS_EVT_ABORT AbortEvt;

		/// <summary>
		/// 構造体を文字列表現に変換する
		/// </summary>
		/// <param name="info">コールバックデータ</param>
		/// <returns>文字列</returns>
		public string ToString(ref SPS_RECV_INFO info)
		{
			// For example, cmdNo EVT_JOIN_ROOM makes the 12 bytes read as object SPID, user SPID
			// and attribute, which are then printed through JoinEvt.
			switch (info.cmdNo)
			{
				case SPE_SPCL_CMD.EVT_CREATE_LOBBY:
				case SPE_SPCL_CMD.EVT_CREATE_ROOM:
					return CreateEvt.ToString(ref info);

				case SPE_SPCL_CMD.EVT_DELETE_LOBBY:
				case SPE_SPCL_CMD.EVT_DELETE_ROOM:
					return DeleteEvt.ToString(ref info);

				case SPE_SPCL_CMD.EVT_JOIN_LOBBY:
				case SPE_SPCL_CMD.EVT_JOIN_ROOM:
					return JoinEvt.ToString(ref info);

				case SPE_SPCL_CMD.EVT_LEAVE_LOBBY:
				case SPE_SPCL_CMD.EVT_LEAVE_ROOM:
					return LeaveEvt.ToString(ref info);

				case SPE_SPCL_CMD.EVT_CHG_ATTR_DISTRIBUTOR:
				case SPE_SPCL_CMD.EVT_CHG_ATTR_LOBBY:
				case SPE_SPCL_CMD.EVT_CHG_ATTR_ROOM:
				case SPE_SPCL_CMD.EVT_CHG_ATTR_USER:
					return ChgAttrEvt.ToString(ref info);

				// All four property-change commands are formatted through ChgPrptEvt, the 12-byte
				// SPS_EVT_CHGPROP view. ChgPropEvt is not reached by this switch.
				case SPE_SPCL_CMD.EVT_CHG_PROP_DISTRIBUTOR:
				case SPE_SPCL_CMD.EVT_CHG_PROP_LOBBY:
				case SPE_SPCL_CMD.EVT_CHG_PROP_ROOM:
				case SPE_SPCL_CMD.EVT_CHG_PROP_USER:
					return ChgPrptEvt.ToString(ref info);

				case SPE_SPCL_CMD.EVT_GAME_AUTO_START:
					return GameAutoStartEvt.ToString(ref info);

				case SPE_SPCL_CMD.EVT_ABORT:
					return AbortEvt.ToString(ref info);

				default:
					break;
			}

			// Any command number not listed above yields this fixed type name instead of field
			// values.
			return "SPS_RECV_EVT_DATA";
		}
	}

}
