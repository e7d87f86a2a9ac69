/*
 * Holds cannon weapon tuning. Timing, cannon timing and gatling charge entries are read by clamped
 * index, and gatling shot entries are matched by shot type. Option, mode-change guide and NPC cool
 * time data sit beside them. Each getter returns null only when its list is null or empty, so
 * callers must handle a missing table but never an out-of-range index.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Rpg.Battle.Data
{
	[Serializable]
	public class CannonCustomData
	{
		public TimingInfo[] timingList;
		public CannonTimingInfo[] cannonTimingList;
		public GatlingChargeInfo[] gatlingChargeList;
		public GatlingShotInfo[] gatlingShotList;
		public OptionInfo optionInfo;
		public ModeChangeGuide[] guideList;
		public NpcModeChangeCoolTime coolTime;

		/// <summary>
		/// The counts treat a null list as empty, so they are 0 whenever the matching getter would
		/// return null.
		/// </summary>
		public int TimingInfoNum
		{ get { return this.timingList != null ? this.timingList.Length : 0; } }
		public int CannonTimingInfoNum
		{ get { return this.cannonTimingList != null ? this.cannonTimingList.Length : 0; } }
		public int GatlingChargeInfoNum
		{ get { return this.gatlingChargeList != null ? this.gatlingChargeList.Length : 0; } }

		public TimingInfo GetTimingInfo(int index)
		{
			if(this.timingList == null || this.timingList.Length == 0)
			{
				return null;	
			}	

			// The index clamps into range: with three entries, 5 reads the last one and -1 reads
			// the first.
			return this.timingList[Mathf.Clamp(index, 0, this.timingList.Length-1)];
		}

		public CannonTimingInfo GetCannonTimingInfo(int index)
		{
			if(this.cannonTimingList == null || this.cannonTimingList.Length == 0)
			{
				return null;	
			}	

			return this.cannonTimingList[Mathf.Clamp(index, 0, this.cannonTimingList.Length-1)];
		}

		public GatlingChargeInfo GetGatlingChargeInfo(int index)
		{
			if(this.gatlingChargeList == null || this.gatlingChargeList.Length == 0)
			{
				return null;	
			}	

			return this.gatlingChargeList[Mathf.Clamp(index, 0, this.gatlingChargeList.Length-1)];
		}

		public GatlingShotInfo GetGatlingShotInfo(GatlingChargeInfo info)
		{
			if(this.gatlingShotList == null || this.gatlingShotList.Length == 0)
			{
				return null;	
			}	

			// Returns the first shot entry whose shotType equals the charge entry's shotType, or
			// null if none match.
			return this.gatlingShotList.FirstOrDefault(a => a.shotType == info.shotType);
		}

		[Serializable]
		public class TimingInfo
		{
			public float scale = 1f;
			public float velocity;
			public float acceleration;
			public int affectRate;
			public float normal;
			public int normalRate;
			public float success;
			public int successRate;
			public float critical;
			public int criticalRate;
			public int npcNormalRate;
			public int npcSuccessRate;
			public int npcCriticalRate;
		}

		[Serializable]
		public class CannonTimingInfo
		{
			public float cursorScale;
			public float sightScale;
			public int affectRate;
			public float bad;
			public int badDamageRate;
			public float good;
			public int goodDamageRate;
			public float perfect;
			public int perfectDamageRate;
			public int npcBadRate;
			public int npcGoodRate;
			public int npcPerfectRate;
		    public int damageCap;
		}

		[Serializable]
		public class GatlingChargeInfo
		{
			public float chargeWaitTime;
			public float chargeTime;
			/// <summary>
			/// Links this charge entry to its GatlingShotInfo through GetGatlingShotInfo, so the
			/// two lists must share shotType strings.
			/// </summary>
			public string shotType;
			public string effectName;
			public string soundName;
		}

		[Serializable]
		public class GatlingShotInfo
		{
			public string shotType;
			public float shotTime;
			public int hitCount;
			public int maxDamageViewCount;
			public int affectRate;
			public int damageRate;
			public string effectName;
			public string soundName;
		    public int damageCap;
		}

		[Serializable]
		public class OptionInfo
		{
			public string modeChangeName;
			public float modeChangeSpeed;
		}

        [Serializable]
        public class ModeChangeGuide
        {
            public ModeChangeCondId condId;
            public int attackCannonRate;
            public int attackGatlingRate;
            public int balanceCannonRate;
            public int balanceGatlingRate;
            public int defenceCannonRate;
            public int defenceGatlingRate;
        }

        /// <summary>
        /// Values for ModeChangeGuide.condId. ScreenOut is fixed at 0 and the rest follow in order,
        /// so reordering them changes stored data.
        /// </summary>
        public enum ModeChangeCondId
        {
            ScreenOut = 0,
            Ignore,
            Limit,
            AntiCombo,
            WaveStart,
            BossWaveStart,
        }

        [Serializable]
        public class NpcModeChangeCoolTime
        {
            public float attackCoolTime;
            public float balanceCoolTime;
            public float defenceCoolTime;
        }
    }
}
