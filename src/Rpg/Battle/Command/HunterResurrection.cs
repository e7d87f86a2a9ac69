/*
 * Brings a dead hunter back with a temporary invincibility and a life rate, both sent as shorts
 * beside the hunter id. Apply does nothing to a hunter that is alive, so a duplicate or late
 * command cannot re-run the effect or reset state. For a dead hunter it plays the comeback effect,
 * returns a hunter still in OnDead to idle control, then calls Resurrection.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command {
	public class HunterResurrection : CommandQueue.CommandBase, IBattleCommand {
		private Packet packet = new Packet();

		public int Id {
			get { return packet.id; }
			set { packet.id = (sbyte)value; }
		}

		public int InvincibleTime {
			get { return packet.invincibleTime; }
			// Held in hundredths: Apply divides by 100, so 250 becomes 2.5f, and the short caps
			// the time at 327.67.
			set { packet.invincibleTime = (short)value; }
		}

		public int LifeRate {
			get { return packet.lifeRate; }
			set { packet.lifeRate = (short)value; }
		}

		public void Apply(BattleMaster battleMaster) {
			var hunter = battleMaster.GetBattler(Id) as Hunter;
			if(hunter != null) {
				var data = Rpg.Battle.Data.EffectBaseData.Instance;
				var ef1  = data.GetEffectSpec(BattlerType.Hunter,  "EF_HN_COMEBACK");

				if(!hunter.Status.IsAlive) {
					battleMaster.Effector.CreateEffect(battleMaster, hunter, ef1, true);

					// The reset to ControlAction and OnIdle happens before Resurrection, and only
					// when the state is still OnDead.
					if(hunter.NowState.Equals(Hunters.State.OnDead)) {
						hunter.SetActivity(battleMaster, Hunters.Activity.ControlAction);
						hunter.SetState(battleMaster, Hunters.State.OnIdle);
						hunter.Ability.AffectAny(battleMaster, hunter, battleMaster.LeaderMonster, 0xDF);
					}

					// LifeRate is passed through unchanged; only the time is scaled.
					hunter.Resurrection(battleMaster, hunter, InvincibleTime/100f, LifeRate);
				}
			}
		}

		public void Execute(BattleMaster battleMaster) {
			if(!IsApplied) {
				IsApplied = true;
				Apply(battleMaster);
			}
		}

		public void SendPacket(BattleMaster battleMaster) {
			battleMaster.SendData(2024,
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
			return ExportPacket(2024, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
				fixed(byte* ptr = &chunkBuff[chunkSize])
					*(Packet*)ptr = packet;
			});
		}

		/// <summary>
		/// With default sequential layout, the short after the sbyte is aligned to offset 2, so the
		/// payload is six bytes.
		/// </summary>
		private struct Packet {
			public sbyte id;
			public short invincibleTime;
			public short lifeRate;
		}
	}
}
