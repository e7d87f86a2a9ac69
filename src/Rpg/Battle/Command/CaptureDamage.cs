/*
 * Carries one hit of monster damage on a hunter as a fixed-size packet that a receiver can replay.
 * The properties write straight into the packet struct. SendPacket and ExportPacketData ship it
 * out, and OnReceive fills it from raw memory and marks the command dirty. Execute runs Apply only
 * the first time it is called. Apply either drains the hunter's damage shield or takes the normal
 * hunter-damage path.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// ハンター捕獲しきりダメージ
    /// </summary>
    public class CaptureDamage : CommandQueue.CommandBase, IBattleCommand
    {
		/// <summary>
		/// With Pack=4 the longs align to 4 bytes, giving 8+8+1+1+1+1 = 20 bytes, and the dummy
		/// byte keeps the size a multiple of 4. Sender and receiver must agree on this size, since
		/// OnReceive rejects shorter data.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=4)]
        private struct Packet
        {
            public long life;
            public long damage;
            public sbyte attackerId;
            public sbyte targetId;
            public byte isDamageShield;
            public byte dummy;
        }

        private Packet packet = new Packet();

        public CaptureDamage()
            : base()
		{}

        public long Life
        {
            get { return packet.life; }
            set { packet.life = value; }
        }

        public long Damage
        {
            get { return packet.damage; }
            set { packet.damage = value; }
        }

        public int AttackerId
        {
            get { return (int)packet.attackerId; }
            // Only -128..127 survives the cast to sbyte, so an id of 200 wraps to -56.
            set { packet.attackerId = (sbyte)value; }
        }

        public int TargetId
        {
            get { return (int)packet.targetId; }
            set { packet.targetId = (sbyte)value; }
        }

        public bool IsDamageShield
        {
            get { return packet.isDamageShield != 0; }
            set { packet.isDamageShield = value ? (byte)1 : (byte)0; }
        }

        public void Apply(BattleMaster battleMaster)
        {
            Hunter target = battleMaster.GetBattler(TargetId) as Hunter;
            if ( target == null || !target.Status.IsAlive )
            {
                return;
            }
            // The attacker must resolve to a Monster or the hit is dropped, even on the shield
            // path, which does not use the attacker.
            Monster attacker = battleMaster.GetBattler(AttackerId) as Monster;
            if ( attacker == null )
            {
                return;
            }

			if ( IsDamageShield )
			{
				//	ダメージシールド
				target.ApplyDamageShieldDamage( battleMaster, Damage );
			}
			else
			{
	            battleMaster.ApplyHunterDamage(attacker, target, Life, Damage, false, false);
	            // Quake is cleared only when the hunter survives, but the damage effect below
	            // plays whether or not the hunter died.
	            if ( target.Status.IsAlive )
	            {
	                target.Condition.Deactivate(Hunter.ConditionFactor.Quake);
	            }
				target.Effector.EffDamaged(battleMaster, target, Damage);
			}
        }

        public void Execute(BattleMaster battleMaster)
        {
            if (IsApplied)
            {
                return;
            }
            // IsApplied is set before Apply runs, so a second Execute does nothing even when the
            // first Apply returned early on a missing battler.
            IsApplied = true;
            Apply(battleMaster);
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.CaptureDamage, packet, Marshal.SizeOf(packet));
        }

        public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
        {
            // On a null pointer or short data, the old packet and IsDirty stay as they were; bytes
            // past the packet size are ignored.
            if ( dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(Packet)) )
            {
                return;
            }
            Packet receivedPacket = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
            packet = receivedPacket;
            IsDirty = true;
        }

        public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            int packetSize = Marshal.SizeOf(packet);
            return ExportPacket((int)BattleMaster.CommandId.CaptureDamage, chunkBuff, dataSize, packetSize,
                (chunkSize) =>
                {
                    fixed (byte* pBuff = &chunkBuff[chunkSize])
                    {
                        Packet* pPacket = (Packet*)pBuff; *pPacket = packet;
                    }
                });
        }

    }
}
