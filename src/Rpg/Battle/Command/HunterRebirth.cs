/*
 * Revives a hunter by id. It plays a comeback effect, resets a hunter that is still in the dead
 * state back to idle control, then calls Rebirth. Unlike the resurrection command, it does not
 * require the hunter to be dead, so Rebirth also runs on a living hunter.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
	public class HunterRebirth : CommandQueue.CommandBase, IBattleCommand {
		private Packet packet = new Packet();

		public int Id {
			get { return packet.id; }
			set { packet.id = (sbyte)value; }
		}

		public void Apply(BattleMaster battleMaster) {
			var hunter = battleMaster.GetBattler(Id) as Hunter;
			if(hunter != null) {
				var data = Rpg.Battle.Data.EffectBaseData.Instance;
				var ef1  = data.GetEffectSpec(BattlerType.Hunter,  "EF_HN_COMEBACK");
				var ef2  = data.GetEffectSpec(BattlerType.Hunter,  "EF_HN_COMEBACK");
				// The comeback effect is created whether the hunter is alive or dead; only the
				// spec variable differs between the branches.
				if(hunter.Status.IsAlive) {
					battleMaster.Effector.CreateEffect(battleMaster, hunter, ef1, true);
				} else {
					battleMaster.Effector.CreateEffect(battleMaster, hunter, ef2, true);
				}

				// Only a hunter whose state is still OnDead is moved to ControlAction and OnIdle
				// and has AffectAny run against the leader monster; in every case this comes
				// before Rebirth.
				if(hunter.NowState.Equals(Hunters.State.OnDead)) {
					hunter.SetActivity(battleMaster, Hunters.Activity.ControlAction);
					hunter.SetState(battleMaster, Hunters.State.OnIdle);
					hunter.Ability.AffectAny(battleMaster, hunter, battleMaster.LeaderMonster, 0xDE);
				}

				hunter.Rebirth();
			}
		}

		public void SendPacket(BattleMaster battleMaster) {
			battleMaster.SendData(1020,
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
			return ExportPacket(1020, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
				fixed(byte* ptr = &chunkBuff[chunkSize])
					*(Packet*)ptr = packet;
			});
		}

		/// <summary>
		/// The extra byte makes the payload two bytes; no property here reads it.
		/// </summary>
		private struct Packet {
			public sbyte id;
			public byte dummy;
		}
	}
}
