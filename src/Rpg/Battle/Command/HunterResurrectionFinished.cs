/*
 * Ends a hunter's post-resurrection invincibility by zeroing its invincible time and deactivating
 * the Invincible condition. There is no alive check, so it also clears these on a dead hunter. The
 * one-byte id is the whole payload.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
	public class HunterResurrectionFinished : CommandQueue.CommandBase, IBattleCommand {
		private Packet packet = new Packet();

		public int Id {
			get { return packet.id; }
			set { packet.id = (sbyte)value; }
		}

		public void Apply(BattleMaster battleMaster) {
			var hunter = battleMaster.GetBattler(Id) as Hunter;
			if(hunter != null) {
				// Clears the timer and the condition together; clearing only one would leave the
				// other still set.
				hunter.Status.InvincibleTime = 0;
				hunter.Condition.Deactivate(Hunter.ConditionFactor.Invincible);
			}
		}

		public void Execute(BattleMaster battleMaster) {
			// IsApplied is raised before Apply, so this instance clears invincibility at most
			// once.
			if(!IsApplied) {
				IsApplied = true;
				Apply(battleMaster);
			}
		}

		public void SendPacket(BattleMaster battleMaster) {
			battleMaster.SendData(2025,
				packet, Marshal.SizeOf(packet));
		}

		public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr) {
			if(dataSize < Marshal.SizeOf(typeof(Packet)))
				return;
			var receivePacket = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));

			packet = receivePacket;
			IsDirty = true;
		}

		public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize) {
			return ExportPacket(2025, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
				fixed(byte* ptr = &chunkBuff[chunkSize])
					*(Packet*)ptr = packet;
			});
		}

		private struct Packet {
			public sbyte id;
		}
	}
}
