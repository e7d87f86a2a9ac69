/*
 * Tells every peer to make one monster run an attack action or go down. Accessors pack the action
 * number and monster id into the Packet struct. SendPacket and ExportPacketData copy that struct
 * out, and OnReceive overwrites it and marks the command dirty. Apply resolves the id to a living
 * Monster and then either runs the given action or forces the "OnDown" state.
 */
using System;
using System.Runtime.InteropServices;
using Rpg.Battle.Command;
using Rpg.Battle.Data;
using Rpg.Battle.State;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// モンスターのダウン攻撃指示.
    /// </summary>
    public class MonsterDownAttack : CommandQueue.CommandBase, IBattleCommand
    {
        #region Types

        /// <summary>
        /// 通信パケット.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct Packet
        {
            /// <summary>
            /// 動作番号.
            /// </summary>
            public int action;

            /// <summary>
            /// モンスターの番号.
            /// </summary>
            public sbyte id;

            /// <summary>
            /// ダミー.
            /// </summary>
            public byte dummy;
        }
        #endregion


        #region Variables

        /// <summary>
        /// 通信パケット.
        /// </summary>
        Packet packet = new Packet();

        #endregion


        #region Accessor

        /// <summary>
        /// 動作番号.
        /// </summary>
        public int Action
        {
            get { return packet.action; }
            set { packet.action = value; }
        }

        /// <summary>
        /// モンスターの番号.
        /// </summary>
        public int Id
        {
            get { return packet.id; }
            // Stored as sbyte, so ids outside -128..127 do not round-trip.
            set { packet.id = (sbyte)value; }
        }

        #endregion

        #region Methods

        #region IBattleCommand members

        /// <summary>
        /// 適用.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void Apply(BattleMaster battleMaster)
        {
            // モンスター.
            Monster monster = battleMaster.GetBattler(this.Id) as Monster;
            // The id may name any battler. A non-Monster or missing battler makes Apply do
            // nothing.
            if (monster == null)
            {
                return;
            }

            if (!monster.Status.IsAlive)
            {
                // 生きてない.
                return;
            }

            // A nonzero Action runs that attack action. Zero forces "OnDown" through SetStateSuper
            // with the Normal attack type.
            if (Action != 0)
            {
                monster.ExecAttackAction(battleMaster, Action);
            }
            else
            {
                MonsterState state = monster.GetComponent<MonsterState>();
                // When the monster has no MonsterState component, a zero Action leaves it
                // untouched.
                if (state != null)
                {
                    monster.SetStateSuper(battleMaster, "OnDown", state, MonsterStatus.AttackType.Normal);
                }
            }
        }

        /// <summary>
        /// データ送信.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void SendPacket(BattleMaster battleMaster)
        {
            // 送信.
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterDownAttack, this.packet, Marshal.SizeOf(this.packet));
        }

        /// <summary>
        /// データ受信.
        /// </summary>
        /// <param name="battleMaster"></param>
        /// <param name="dataSize"></param>
        /// <param name="dataPtr"></param>
        public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
        {
            // Marshals a whole Packet from dataPtr, replacing both fields at once, and sets
            // IsDirty.
            var packet = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));

            this.packet = packet;
            this.IsDirty = true;
        }
        /// <summary>
        /// チャンクパケットデータの変換.
        /// </summary>
        /// <param name="chunkBuff"></param>
        /// <param name="dataSize"></param>
        public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            // The callback copies the raw struct into chunkBuff at the offset ExportPacket passes.
            return ExportPacket((int)BattleMaster.CommandId.MonsterDownAttack, chunkBuff, dataSize, Marshal.SizeOf(this.packet),
                (int chunkSize) =>
                {
                    fixed (byte* p = &chunkBuff[chunkSize])
                    {
                        *(Packet*)p = packet;
                    }
                });
        }
        #endregion

        #endregion
    }
}
