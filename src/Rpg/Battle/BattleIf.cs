using System;

using Rpg.Battle;
using UnityEngine;

namespace Rpg.Battle
{
		/// <summary>
		/// Each value is a single bit, so tags can be combined. Zero means no tag at all, not
		/// Default.
		/// </summary>
		[Flags]
		public enum EffectTag
		{
				Default = 1,
				GearBurst = 2,
		}

		/// <summary>
		/// バトルの状態のやりとりに使う命令のインターフェース。
		/// </summary>
		public interface IBattleCommand
		{
				void Apply( BattleMaster battleMaster );
				void SendPacket( BattleMaster battleMaster );

				void OnReceive( BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr );

				int ExportPacketData( byte[] chunkBuff, int dataSize );
		}

		public interface IHunterAbilityAffect
		{
				/// <summary>
				/// 計算に使用する数値のリセット。
				/// </summary>
				void Reset();

				/// <summary>
				/// アビリティの発動。
				/// </summary>
				void Affect( BattleMaster battleMaster, Hunter hunter, Monster monster, int affectId, int effectValue, HunterAbilityBehaviour ability );
		}

		public interface IBattleInfo
		{
				UnityEngine.Transform FieldRoot { get; }

				Hunter MyOwnHunter { get; }

				Hunter[] HunterList { get; }

				Monster[] MonsterList { get; }

				Monster LeaderMonster { get; }

				Battler GetBattler( int id );
		}

		/// <summary>
		/// EffectNode01 to EffectNode08 take the values 1 to 8, so the number in each name equals
		/// its value.
		/// </summary>
		public enum JoinNode
		{
				Root = 0,
				EffectNode01 = 1,
				EffectNode02 = 2,
				EffectNode03 = 3,
				EffectNode04 = 4,
				EffectNode05 = 5,
				EffectNode06 = 6,
				EffectNode07 = 7,
				EffectNode08 = 8,
		}

		/// <summary>
		/// 鬼人化のInvokeTypeをGearBurstConditonに渡すよう。
		/// </summary>
		public enum GearBurstInvokeType
		{
			/// <summary>
			/// ミス。
			/// </summary>
			Miss,
			/// <summary>
			/// 単独。
			/// </summary>
			Normal,
			/// <summary>
			/// 同時。
			/// </summary>
			Combine,
			/// <summary>
			/// 連携。
			/// </summary>
			Join,
			/// <summary>
			/// モンスターの鬼人化
			/// </summary>
			Monster,
		}

		/// <summary>
		/// None is the zero default, and Unattributed is a separate value, 6, so an unset field
		/// never reads as Unattributed.
		/// </summary>
		public enum AttrDamageType {
				None = 0,
				Fire = 1,
				Water = 2,
				Wood = 3,
				Light = 4,
				Dark = 5,
				Unattributed = 6
		}
}

namespace Rpg.Battle.Condition
{
		/// <summary>
		/// ダメージに対するリアクション用インターフェース。
		/// </summary>
		public interface IDamagableCondition
		{

				/// <summary>
				/// ダメージ。
				/// </summary>
				/// <param name='damage'>
				/// Damage.
				/// </param>
				/// <param name='battler'>
				/// バトラー
				/// </param>
				void ApplyDamage( BattleMaster battleMaster, Battler battler, long damage, long rate );
		}
}

namespace Rpg
{
		/// <summary>
		/// UIのパネル展開位置を変えるためのキー。
		/// </summary>
		public enum RpgUIPanelId {
				/// <summary>
				/// Num is the count of panel ids and must stay after the last real id, so it works
				/// as an array size or loop bound.
				/// </summary>
				Main = 0,
				Above = 1,
				Num = 2,
		}

		/// <summary>
		/// プレイヤーが行う操作の種類。
		/// バトル管理クラスのRpgUIControlHandlerに渡す。
		/// </summary>
		public enum RpgOperationType {
				/// <summary>
				/// 入力無し。
				/// </summary>
				None = 0,

				/// <summary>
				/// 確定入力無し。
				/// </summary>
				NoKey,

				/// <summary>
				/// 攻撃ボタン。
				/// </summary>
				Attack,

				/// <summary>
				/// 攻撃ボタンを話す。
				/// </summary>
				Release,

				/// <summary>
				/// 鬼人化ボタン。
				/// </summary>
				GearBurst,

				/// <summary>
				/// オプション起動。
				/// </summary>
				Option,

				/// <summary>
				/// オプション操作インジケータを押す。
				/// </summary>
				OptionPress,

				/// <summary>
				/// モンスターの溢れ出す。
				/// </summary>
				MonsterBurst,

				/// <summary>
				/// 防御ボタン。
				/// </summary>
				Guard,

				/// <summary>
				/// 回避。
				/// </summary>
				Dodge,
		}

		/// <summary>
		/// デバッグフラグを立てるビットの位置。
		/// </summary>
		public enum RpgDebugFlagType {

				/// <summary>
				/// ダミー。
				/// </summary>
				Dummy = 0,

				/// <summary>
				/// ハンター最大化。
				/// </summary>
				HunterMax,

				/// <summary>
				/// ノーダメージ。
				/// </summary>
				NoDamage,

				/// <summary>
				/// モンスター無敵。
				/// </summary>
				MonsterNoDamage,

				/// <summary>
				/// デバッグボタン表示。
				/// </summary>
				ShowDebugButtons,

				/// <summary>
				/// バトルシーケンス デバッグ使用。
				/// </summary>
				DebugBattleSequence,

				/// <summary>
				/// AIハンター行動オフ。
				/// </summary>
				AIHunterActivityOff,

				/// <summary>
				/// AIモンスター行動オフ。
				/// </summary>
				AIMonsterActivityOff,

				/// <summary>
				/// オーブパーティクル無効。
				/// </summary>
				DisableOrbEffect,

				/// <summary>
				/// HP0にならない。
				/// </summary>
				HunterNoDead,

				/// <summary>
				/// 赤ゲージがMAXになっても放置しつづける。
				/// </summary>
				InfinityCounter,

				/// <summary>
				/// おこり状態に移行。
				/// </summary>
				MonsterSuddenAttack,

				/// <summary>
				/// Num is 12, one past MonsterSuddenAttack. Dummy takes bit 0, so the real flags
				/// sit at bits 1 to 11. For example, HunterNoDead is bit 9, which gives the mask 1
				/// &lt;&lt; 9 = 512.
				/// </summary>
				Num,
		}

		/// <summary>
		/// Option and MonsterBurst have no explicit value and follow on as 4 and 5, so inserting a
		/// member above them renumbers them.
		/// </summary>
		public enum RpgIfButtonType {
				None = 0,
				Guard = 1,
				Attack = 2,
				GearBurst = 3,
				Option,

				MonsterBurst,
		}

		/// <summary>
		/// Invalid is 0, so a default-initialised value means no resource kind.
		/// </summary>
		public enum RpgResourceType {
				Invalid = 0,
				Player = 1,
				Enemy = 2,
				LockonEffect = 3,
				DamageEffect = 4,
				ComboEffect = 5,
				UI = 6,
				Particle = 7,
				Background = 8,
				Gauge = 9,
				Fade = 10,
				Title = 11,
				Weapon = 12,
				GearBurst = 13,
				Result = 14,
		}

		/// <summary>
		/// Each gear-up level has an effect and its loop (Lp) at adjacent values: level n is at
		/// 2n+1 and its loop at 2n+2, so Lv3 is 7 and Lv3Lp is 8.
		/// </summary>
		public enum RpgResourceComboEffect {
				ComboSet = 0,
				ComboBonus = 1,
				ComboGearUp = 2,
				EffBtlGearUpLv1 = 3,
				EffBtlGearUpLv1Lp = 4,
				EffBtlGearUpLv2 = 5,
				EffBtlGearUpLv2Lp = 6,
				EffBtlGearUpLv3 = 7,
				EffBtlGearUpLv3Lp = 8,
				EffBtlGearUpLv4 = 9,
				EffBtlGearUpLv4Lp = 10,
				EffBtlGearUpLv5 = 11,
				EffBtlGearUpLv5Lp = 12,
				EffBtlGearUp = 13,
				EffBtlGearDown = 14,
				EffBtlGearUpLoop = 15,
		}

		public enum RpgResourceDamageEffect {
				Normal = 0,
				NormalBig = 1,
				Critical = 2,
				CriticalBig = 3,
				Guard = 4,
				JustGuard = 5,
				DamageUp = 6,
				Counter = 7,
		}

		public enum RpgResourceGauge {
				Life = 0,
				Struggle = 1,
				GearBurst = 2,
		}

		public enum RpgResourceLockonEffect {
				Lockon = 0,
				LockonBase = 1,
				LockonBaseBig = 2,
		}

		public enum RpgResourceParticle {
				None = 0,
				Reflect = 1,
				Damaged = 2,
				Charge_01 = 3,
				Charge_02 = 4,
				Charge_03 = 5,
				Guard = 6,
				PrepareCounter = 7,
				BreathFire = 8,
				DragonRush = 9,
				CloudOfDust = 10,
				GearBurst = 11,
				HitSword = 12,
				HitLance = 13,
				BreathBackfire = 14,
				Grade0 = 15,
				Grade1 = 16,
				Grade2 = 17,
		}

		public enum RpgResourceResultEffect {
				Win = 0,
				Lose = 1,
		}

		public enum RpgResourceTitle {
				Title = 0,
				ProtoLecture = 1,
		}

		public enum RpgResourceUI {
				CtrlButtons = 0,
				ResourceBar = 1,
				PlayerP = 2,
				MenuButton = 3,
				GearBurstInfo = 4,
		}
}
