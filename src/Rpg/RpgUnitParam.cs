/*
 * Holds a unit's runtime parameters on top of its static base parameters: life, gauges, ownership,
 * cooldown, target region, and references to weapon, attack and motion data. The constructor calls
 * InitializeParam, which sets full life and takes owner and operation type from the game-begin
 * packet. SetupParam, called later from RpgUnit.SetupComponent, looks up weapon, attack and motion
 * parameters by id. The motion and attack accessors use those lookups, so they need SetupParam to
 * have succeeded.
 */
using System;
using UnityEngine;
using Rpg;
using DRAROTEC;

namespace Rpg
{
	/// <summary>
	/// ユニットパラメータクラス.
	/// </summary>
	public class RpgUnitParam
	{
		int						currentLife_;						//現在HP
		float					burstGauge_;						//ギアバーストゲージ（[0, 1]）
		float					struggleGauge_;						//もがきゲージ（[0, 1]）
		int						lastAttackUnitId_;					//最後に攻撃したUnitId
		bool					isWeaponInitialized_;				//武器を初期化したかどうか
		int						numBiattackHits_;					//ヒット数
		RpgUnitBaseParam		baseParam_;
		RpgUnitBiattackParamArray	biattackParam_;
		RpgWeaponParam			weaponParam_;
		RpgUnitMotionParam		motionParam_;
		uint					userSpid_;
		RpgUnitOperationType	operationType_;
		RpgUnit					unit_;
		/// <summary>
		/// Starts at Body; the lockon marker reads it to decide where the marker is shown.
		/// </summary>
		RpgUnitRegion			targetRegion_ = RpgUnitRegion.Body;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="unit">Unit.</param>
		/// <param name="baseParam">Base parameter.</param>
		public RpgUnitParam(RpgUnit unit, RpgUnitBaseParam baseParam)
		{
			baseParam_ = baseParam;
			unit_ = unit;

			// Runs after unit_ is assigned, because InitializeParam reads unitId through the unit.
			InitializeParam();
		}

		/// <summary>
		/// 攻撃力.
		/// </summary>
		public int power { get { return baseParam_.power; } }

		/// <summary>
		/// 防御力.
		/// </summary>
		public int defence { get { return baseParam_.defence; } }

		/// <summary>
		/// 最大ライフ.
		/// </summary>
		public int maxLife { get { return baseParam_.maxLife; } }

		/// <summary>
		/// 現在ライフ.
		/// </summary>
		public int currentLife
		{
			get { return currentLife_; }
			set { currentLife_ = value; }
		}

		/// <summary>
		/// ギアバーストゲージ(0～1)
		/// </summary>
		public float burstGauge
		{
			get { return burstGauge_; }
			// Clamped to [0, 1]: assigning 1.3 stores 1.0 and assigning -0.2 stores 0.
			set { burstGauge_ = Mathf.Clamp(value, 0, 1.0f); }
		}
		
		/// <summary>
		/// もがきゲージ(0～1)
		/// </summary>
		public float struggleGauge
		{
			get { return struggleGauge_; }
			set { struggleGauge_ = Mathf.Clamp(value, 0, 1.0f); }
		}

		/// <summary>
		/// 種類.
		/// </summary>
		public RpgUnitType type { get { return baseParam_.type; } }

		/// <summary>
		/// 最後に攻撃したUnitId.
		/// </summary>
		public int lastAttackUnitId
		{
			get { return lastAttackUnitId_; }
			set { lastAttackUnitId_ = value; }
		}
		
		//のけ反り率
		public float damageMotionRate { get { return baseParam_.damageMotionRate; } }

		/// <summary>
		/// Weapon identifier.
		/// </summary>
		public int weaponId { get { return baseParam_.weaponId; } }
		
		/// <summary>
		/// モデル用 武器ID
		/// </summary>
		public int armorId { get { return baseParam_.armorId; } }
		
		/// <summary>
		/// Unit position.
		/// </summary>
		public int unitPosition { get { return baseParam_.unitPosition; } }
		//武器を初期化したかどうか
		public bool isWeaponInitialized
		{
			get { return isWeaponInitialized_; } 
			set { isWeaponInitialized_ = value; }
		}

		/// <summary>
		/// 指定した種類のモーションを返します.
		/// </summary>
		/// <param name="motionType">Type.</param>
		public RpgUnitMotion GetMotion(RpgUnitMotionType motionType)
		{
			return motionParam_.GetMotion(motionType);
		}

		/// <summary>
		/// モーション名称.
		/// </summary>
		/// <returns>The animation clip.</returns>
		/// <param name="motionType">Type.</param>
		public string GetMotionName(RpgUnitMotionType motionType)
		{
			return motionParam_.GetMotion(motionType).motionName;
		}

		/// <summary>
		/// 攻撃パラメータの配列.
		/// </summary>
		public RpgUnitBiattackParamArray biattackParamArray { get { return biattackParam_; } }

		public RpgUnitBiattackParam GetBiattackParam(int attackNo)
		{
			return biattackParam_.GetBiattackParam(attackNo);
		}

		public RpgWeaponBiattackParam GetWeaponBiattackParam(int attackNo)
		{
			return weaponParam_.GetWeaponBiattackParam(attackNo);
		}

		/// <summary>
		/// ウェポンパラメータ.
		/// </summary>
		public RpgWeaponParam weaponParam { get { return weaponParam_; } }

		public int numBiattackHits
		{
			get { return numBiattackHits_; }
			set { numBiattackHits_ = value; }
		}
		
		public uint userSpid
		{
			get { return userSpid_; }
			set { userSpid_ = value; }
		}

		/// <summary>
		/// 操作形態.
		/// </summary>
		public RpgUnitOperationType operationType
		{
			get { return operationType_; }
			set { operationType_ = value; }
		}

		public int unitId { get { return unit_.unitId; } }

		public RpgUnit unit { get { return unit_; } }

		public RpgUnitBaseParam baseParam { get { return baseParam_; } }

		public RpgActivityCapable stateCapable { get; set; }

		/// <summary>
		/// 能力
		/// </summary>
		public RpgActivityCapable capable
		{
			get
			{
				// Struggle removes every capability and takes precedence over Angry; Angry adds
				// TargetArmor to the state-driven flags.
				if (unit.conditionControl.IsCondition(RpgUnitConditionType.Struggle))
				{
					return RpgActivityCapable.None;
				}
				else if (unit.conditionControl.IsCondition(RpgUnitConditionType.Angry))
				{
					return stateCapable | RpgActivityCapable.TargetArmor;
				}
				else
				{
					return stateCapable;
				}
			}
		}

		/// <summary>
		/// Counted down each frame by RpgUnit.updateCooldown_; zero means ready.
		/// </summary>
		public float cooldownTime { get; set; }

		/// <summary>
		/// Set to 2 in InitializeParam; it is the denominator of the cooldown button's progress.
		/// </summary>
		public float cooldownSpan { get; set; }

		public RpgUnitRegion targetRegion
		{
			get { return targetRegion_; }
			set { targetRegion_ = value; }
		}

		/// <summary>
		/// ユニットのパラメータを初期化します.
		/// </summary>
		public bool InitializeParam()
		{
			cooldownSpan = 2f;

			// Life starts full, at the base maxLife.
			currentLife_ = baseParam_.maxLife;

			// Player-operated is the default; only the final else branch switches the unit to AI.
			operationType = RpgUnitOperationType.Operation;
			// Checks the packet's four player slots in order, and the first slot whose unit id
			// matches supplies the owning spid. A unit in no slot becomes AI owned by the host
			// player's spid.
			if (unitId == RpgParamManager.packetGameBegin.player0UnitId)
			{
				userSpid = RpgParamManager.packetGameBegin.player0Spid;
			}
			else if (unitId == RpgParamManager.packetGameBegin.player1UnitId) 
			{
				userSpid = RpgParamManager.packetGameBegin.player1Spid;
			}
			else if (unitId == RpgParamManager.packetGameBegin.player2UnitId) 
			{
				userSpid = RpgParamManager.packetGameBegin.player2Spid;
			}
			else if (unitId == RpgParamManager.packetGameBegin.player3UnitId)
			{
				userSpid = RpgParamManager.packetGameBegin.player3Spid;
			}
			else
			{
				userSpid = RpgParamManager.packetGameBegin.hostPlayerSpid;
				operationType = RpgUnitOperationType.AI;
			}

			return true;
		}

		/// <summary>
		/// The weapon is looked up first because the attack and motion ids are read from it; on a
		/// false return, whatever was found before the failing check stays assigned.
		/// </summary>
		public bool SetupParam()
		{
			// 武器パラメータ取得
			weaponParam_ = RpgParamManager.GetWeaponParam(baseParam_.weaponId);

			// 武器が見つからない
			if (!SysDebug.VerifyNotNull(weaponParam_, "WeaponId {0} not found.", baseParam_.weaponId)) return false;

			// 攻撃パラメータ取得
			biattackParam_ = RpgParamManager.GetBiattackParam(weaponParam_.biattackId);
			
			// モーション
			motionParam_ = RpgParamManager.GetMotionParam(weaponParam_.motionSetId);

			// 攻撃パラメータが見つからない
			if (!SysDebug.VerifyNotNull(biattackParam_, "BiattackId {0} not found.", weaponParam_.biattackId)) return false;

			// モーションパラメータが見つからない
			if (!SysDebug.VerifyNotNull(motionParam_, "MotionSetId {0} not found.", weaponParam_.motionSetId)) return false;

			return true;
		}
	}
}
