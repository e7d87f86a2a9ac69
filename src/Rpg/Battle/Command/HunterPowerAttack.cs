/*
 * Puts a living hunter into the power-attack state unless its current action policy forbids
 * cancelling. The hunter id is the whole one-byte network payload. Execute guards Apply with
 * IsApplied, so repeated calls on one instance act once.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
	public class HunterPowerAttack : CommandQueue.CommandBase, IBattleCommand {
		private Packet packet = new Packet();

		public int Id {
			get { return packet.id; }
			set { packet.id = (sbyte)value; }
		}

		public void Apply(BattleMaster battleMaster) {
			var hunter = battleMaster.GetBattler(Id) as Hunter;
			// The NoCancelAction bit must be clear; when it is set the request is dropped, not
			// queued.
			if(hunter != null && hunter.Status.IsAlive && (hunter.Status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0) {
				hunter.SetState(battleMaster, Hunters.State.OnPowerAttack);
			}
		}

		public void Execute(BattleMaster battleMaster) {
			// The flag is set before Apply runs, so even if Apply throws, a later Execute on this
			// instance will not retry.
			if(!IsApplied) {
				IsApplied = true;
				Apply(battleMaster);
			}
		}

		public void SendPacket(BattleMaster battleMaster) {
			battleMaster.SendData(2026,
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
			return ExportPacket(2026, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
				fixed(byte* ptr = &chunkBuff[chunkSize])
					*(Packet*)ptr = packet;
			});
		}

		private struct Packet {
			public sbyte id;
		}
	}
}
