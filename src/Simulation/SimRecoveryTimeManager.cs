/*
 * Counts down the game's timed values (stamina and license regeneration, badge invasion and free
 * timers, the support item's limit, guild heat, PvP stamina, and explore return times) in real
 * time between server refreshes. Each static Reset method copies a value from the matching
 * SimParamManager JSON object into a float field on the singleton instance. Update then takes the
 * real time elapsed since the last frame and subtracts it from every counter. Each counter is
 * written back to its JSON object as truncated whole seconds, and some are also pushed to
 * SimUIManager.resources. A timer whose JSON object is still null is skipped, so each Reset should
 * run once its data has arrived.
 */
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Simulation
{
	public class SimRecoveryTimeManager : SysSingletonBase<SimRecoveryTimeManager>
	{
		/// <summary>
		/// Counters hold seconds remaining as floats so that sub-second frame deltas are not lost;
		/// the JSON fields they mirror only hold whole seconds.
		/// </summary>
		private float staminaNextTime_;
		private float licenseNextTime_;
		private float invasionTime_;
		private float freeTime_;
		private float itemLimitTime_;
		/// <summary>
		/// When nonzero, the support item is limited by a use count, and its time limit is not
		/// counted down.
		/// </summary>
		private int itemLimitNum_;
		private float heatTime_;

		/// <summary>
		/// Real time of the previous Update; Start sets it so that the first frame's delta does not
		/// include the whole time since startup.
		/// </summary>
		private float prevRealTime_;
		private float deltaTime_;
		private float staminaPvPNextTime_;
		/// <summary>
		/// Indexed in parallel with jsonExploreList.list, one countdown per entry.
		/// </summary>
		private float[] exploreReturnTimes_;
		private float exploreReturnTime_;

		public float staminaPvPNextTime {
			get {
				return staminaPvPNextTime_;
			}
			set {
				// Adds 0.999 so that the truncated integer keeps showing the server's value for
				// almost a full second before it drops.
				staminaPvPNextTime_ = value + 0.999f;
			}
		}

		/// <summary>
		/// For example, a server staminaNextTime of 5 becomes 5.999, so (int) gives 5 until 0.999 s
		/// pass, and the counter goes negative only after about 6 s.
		/// </summary>
		public static void Reset()
		{
			if (SimParamManager.jsonHome != null) {
				instance.staminaNextTime_ = SimParamManager.jsonHome.userParam.staminaNextTime + 0.999f;
				instance.licenseNextTime_ = SimParamManager.jsonHome.userParam.licenseNextTime + 0.999f;
				// The server gives limitTime in milliseconds; 90000 becomes 90 seconds.
				instance.itemLimitTime_ = SimParamManager.jsonHome.userParam.activeSupportItem.limitTime / 1000.0f;
				instance.itemLimitNum_ = SimParamManager.jsonHome.userParam.activeSupportItem.limitNum;
			}
		}

		public static void ResetBadge()
		{
			if (SimParamManager.jsonBadgeData != null) {
				if (SimParamManager.jsonBadgeData.isInvasion) {
					// A timer that is not running is stored as 0, so the positive-to-nonpositive
					// transition in the update methods cannot fire for it.
					instance.invasionTime_ = SimParamManager.jsonBadgeData.invasionTime + 0.999f;
				} else {
					instance.invasionTime_ = 0.0f;
				}

				if (SimParamManager.jsonBadgeData.isFree) {
					instance.freeTime_ = 0.0f;
				} else {
					instance.freeTime_ = SimParamManager.jsonBadgeData.freeTime + 0.999f;
				}
			}
		}

		public static void ResetGuild()
		{
			if (SimParamManager.jsonGuildHome != null) {
				if (0 < SimParamManager.jsonGuildHome.gvgOpen.heatTime) {
					instance.heatTime_ = SimParamManager.jsonGuildHome.gvgOpen.heatTime + 0.999f;
				} else {
					instance.heatTime_ = 0.0f;
				}
			}
		}

		public static void ResetPvP()
		{
			if (SimParamManager.jsonPvPHome != null) {
				if (0 < SimParamManager.jsonPvPHome.pvpData.staminaNextTime) {
					instance.staminaPvPNextTime_ = SimParamManager.jsonPvPHome.pvpData.staminaNextTime + 0.999f;
				} else {
					instance.staminaPvPNextTime_ = 0.0f;
				}
			}
		}

		public static void ResetExploreReturnTimes()
		{
			if (SimParamManager.jsonExploreList != null) {
				// The array is only reallocated when the list length changes; otherwise the
				// existing array is overwritten in place.
				if (instance.exploreReturnTimes_ == null || SimParamManager.jsonExploreList.list.Length != instance.exploreReturnTimes_.Length) {
					instance.exploreReturnTimes_ = new float[SimParamManager.jsonExploreList.list.Length];
				}
				int count = 0;
				foreach (SimJsonExploreListData listData in SimParamManager.jsonExploreList.list) {
					if (0 < listData.returnTime) {
						instance.exploreReturnTimes_[count] = SimParamManager.jsonExploreList.list[count].returnTime + 0.999f;
					} else {
						instance.exploreReturnTimes_[count] = 0.0f;
					}
					
					count++;
				}
			}
		}

		public static void ResetExploreReturn()
		{
			if (SimParamManager.jsonExploreData != null) {
				if (0 < SimParamManager.jsonExploreData.returnTime) {
					instance.exploreReturnTime_ = SimParamManager.jsonExploreData.returnTime + 0.999f;
				} else {
					instance.exploreReturnTime_ = 0.0f;
				}
			}
		}

		// Use this for initialization
		void Start()
		{
			prevRealTime_ = SysTime.realtimeSinceStartup;
			deltaTime_ = 0.0f;
		}
	
		// Update is called once per frame
		void Update()
		{
			float realTime = SysTime.realtimeSinceStartup;
			// Real-time delta in seconds, shared by every update method below during this frame.
			deltaTime_ = realTime - prevRealTime_;

			updateStamina_();
			updateLicense_();
			updateInvasion_();
			updateFree_();
			updateSupport_();
			updateHeatTime_();
			updatePvPStamina_();
			updateExploreReturnTimes_();
			updateExploreReturn_();

			prevRealTime_ = realTime;
		}

		private void updateStamina_()
		{
			if (SimParamManager.jsonHome == null) {
				return;
			}

			// Regeneration only runs below the cap. At the cap the counter is not decremented, so
			// no time accumulates while the value is full.
			if (SimParamManager.jsonHome.userParam.stamina < SimParamManager.jsonHome.userParam.staminaMax) {
				staminaNextTime_ -= deltaTime_;
				// The loop lets one large delta grant several units. For example, with
				// staminaStepTime 300 and a counter of -650.5, it grants one point per step and
				// ends at 249.5 after three increments, unless the maximum stops it first.
				while (staminaNextTime_ < 0.0f) {
					SimParamManager.jsonHome.userParam.stamina++;
					staminaNextTime_ += SimParamManager.jsonHome.userParam.staminaStepTime;
					if (SimParamManager.jsonHome.userParam.stamina >= SimParamManager.jsonHome.userParam.staminaMax) {
						break;
					}
				}
			}

			bool isMax = false;
			if (SimParamManager.jsonHome.userParam.stamina >= SimParamManager.jsonHome.userParam.staminaMax) {
				// At or above the maximum, the counter is reset to a full step, so the next point
				// after spending takes exactly staminaStepTime.
				staminaNextTime_ = SimParamManager.jsonHome.userParam.staminaStepTime;
				isMax = true;
			}
			SimParamManager.jsonHome.userParam.staminaNextTime = (int)staminaNextTime_;

			if (!SimUIManager.isReady) {
				return;
			}
			SimUIManager.resources.stamina = SimParamManager.jsonHome.userParam.stamina;
			SimUIManager.resources.staminaMax = SimParamManager.jsonHome.userParam.staminaMax;
			SimUIManager.resources.staminaBar = Mathf.Clamp01((float)SimParamManager.jsonHome.userParam.stamina / (float)SimParamManager.jsonHome.userParam.staminaMax);
			// -1 tells the UI that stamina is full; otherwise the remaining time is rounded up, so
			// 0.2 s displays as 1.
			SimUIManager.resources.staminaTime = isMax ? -1 : (int)(staminaNextTime_ + 0.999f);
		}

		private void updateLicense_()
		{
			if (SimParamManager.jsonHome == null) {
				return;
			}

			licenseNextTime_ -= deltaTime_;
			// Every elapsed license step is granted here, and the cap is applied afterwards by
			// clamping to licenseMax.
			while (licenseNextTime_ < 0.0f) {
				SimParamManager.jsonHome.userParam.license++;
				licenseNextTime_ += SimParamManager.jsonHome.userParam.licenseStepTime;
			}

			if (SimParamManager.jsonHome.userParam.license >= SimParamManager.jsonHome.userParam.licenseMax) {
				SimParamManager.jsonHome.userParam.license = SimParamManager.jsonHome.userParam.licenseMax;
				licenseNextTime_ = SimParamManager.jsonHome.userParam.licenseStepTime;
			}
			SimParamManager.jsonHome.userParam.licenseNextTime = (int)licenseNextTime_;

			if (!SimUIManager.isReady) {
				return;
			}
			SimUIManager.resources.license = SimParamManager.jsonHome.userParam.license;
			SimUIManager.resources.licenseMax = SimParamManager.jsonHome.userParam.licenseMax;
		}

		private void updateInvasion_()
		{
			if (SimParamManager.jsonBadgeData == null) {
				return;
			}

			float oldTime = invasionTime_;
			invasionTime_ -= deltaTime_;
			SimParamManager.jsonBadgeData.invasionTime = (int)((invasionTime_ < 0.0f) ? 0.0f : invasionTime_);
			// Fires only on the frame the timer crosses zero, because on later frames oldTime is
			// already nonpositive; isInvasion is cleared and OnBadgeData is notified once.
			if (0.0f < oldTime && invasionTime_ <= 0.0f) {
				SimParamManager.jsonBadgeData.isInvasion = false;
				SimParamManager.OnBadgeData();
			}
		}

		private void updateFree_()
		{
			if (SimParamManager.jsonBadgeData == null) {
				return;
			}

			float oldTime = freeTime_;
			freeTime_ -= deltaTime_;
			SimParamManager.jsonBadgeData.freeTime = (int)((freeTime_ < 0.0f) ? 0.0f : freeTime_);
			// The same one-time transition as for invasion, except that expiry sets isFree to
			// true.
			if (0.0f < oldTime && freeTime_ <= 0.0f) {
				SimParamManager.jsonBadgeData.isFree = true;
				SimParamManager.OnBadgeData();
			}
		}

		private void updateSupport_()
		{
			// This return comes before the countdown, so the support item's remaining time only
			// decreases while the UI is ready.
			if (!SimUIManager.isReady) {
				return;
			}
			if (SimParamManager.jsonHome == null) {
				return;
			}

			if (itemLimitNum_ == 0 && 0.0f < itemLimitTime_) {
				itemLimitTime_ -= deltaTime_;
			}
			if (SimParamManager.jsonHome.userParam.activeSupportItem.itemId != 0) {
				SimUIManager.resources.isSupportActive = true;
				SimUIManager.resources.supportItem = SimParamManager.jsonHome.userParam.activeSupportItem.itemId;
				// A remaining use count takes precedence over the time limit. The item is shown as
				// inactive once both are used up.
				if (0 < itemLimitNum_) {
					SimUIManager.resources.supportNum = itemLimitNum_;
				} else if (0.0f < itemLimitTime_) {
					SimUIManager.resources.supportTime = (int)(itemLimitTime_ + 0.999f);
				} else {
					SimUIManager.resources.isSupportActive = false;
				}
			} else {
				SimUIManager.resources.isSupportActive = false;
				SimUIManager.resources.supportTime = 0;
			}
		}

		private void updateHeatTime_()
		{
			if (SimParamManager.jsonGuildHome == null) {
				return;
			}
			
			// The transition is checked on the integer JSON values, so heatRate is zeroed on the
			// frame the whole-second heat time first reaches 0.
			int oldTime = SimParamManager.jsonGuildHome.gvgOpen.heatTime;
			heatTime_ -= deltaTime_;
			SimParamManager.jsonGuildHome.gvgOpen.heatTime = (int)((heatTime_ < 0.0f) ? 0.0f : heatTime_);
			if (0 < oldTime && SimParamManager.jsonGuildHome.gvgOpen.heatTime <= 0) {
				SimParamManager.jsonGuildHome.gvgOpen.heatRate = 0;
			}
		}

		private void updatePvPStamina_()
		{
			if (SimParamManager.jsonPvPHome == null) {
				return;
			}

			// The same regeneration as updateStamina_, except that nothing is sent to the UI.
			if (SimParamManager.jsonPvPHome.pvpData.stamina < SimParamManager.jsonPvPHome.pvpData.staminaMax) {
				staminaPvPNextTime_ -= deltaTime_;
				while (staminaPvPNextTime_ < 0.0f) {
					SimParamManager.jsonPvPHome.pvpData.stamina++;
					staminaPvPNextTime_ += SimParamManager.jsonPvPHome.pvpData.staminaStepTime;
					if (SimParamManager.jsonPvPHome.pvpData.stamina >= SimParamManager.jsonPvPHome.pvpData.staminaMax) {
						break;
					}
				}
			}

			if (SimParamManager.jsonPvPHome.pvpData.stamina >= SimParamManager.jsonPvPHome.pvpData.staminaMax) {
				staminaPvPNextTime_ = SimParamManager.jsonPvPHome.pvpData.staminaStepTime;
			}
			SimParamManager.jsonPvPHome.pvpData.staminaNextTime = (int)staminaPvPNextTime_;
		}

		private void updateExploreReturnTimes_()
		{
			if (SimParamManager.jsonExploreList == null) {
				return;
			}
			
			int count = 0;
			foreach (SimJsonExploreListData listData in SimParamManager.jsonExploreList.list) {
				// Relies on ResetExploreReturnTimes having sized exploreReturnTimes_ to the
				// current list length.
				exploreReturnTimes_[count] -= deltaTime_;
				listData.returnTime = (int)((exploreReturnTimes_[count] < 0.0f) ? 0.0f : exploreReturnTimes_[count]);
				count++;
			}
		}

		private void updateExploreReturn_()
		{
			if (SimParamManager.jsonExploreData == null) {
				return;
			}
			
			exploreReturnTime_ -= deltaTime_;
			// Negative counters are written back as 0, so the JSON value never goes below zero.
			SimParamManager.jsonExploreData.returnTime = (int)((exploreReturnTime_ < 0.0f) ? 0.0f : exploreReturnTime_);
		}
	}
}
