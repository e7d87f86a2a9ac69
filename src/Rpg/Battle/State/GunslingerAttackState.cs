/*
 * Keeps a gunslinger hunter's active firing mode, cannon or gatling, and routes the state-machine
 * callbacks to it. Each cannon, holding and gatling handler looks up the hunter's
 * GunslingerAttackState component, checks GunMode and the concrete type of its mode object, and
 * forwards the call; if either check fails it does nothing or returns a null exit action. The
 * constructor picks cannon in a tutorial and gatling otherwise, and adds a mode-change button for
 * the player's own hunter. Changing mode runs as a state: entry plays the change motion, then the
 * per-frame handler waits for it to finish, dismisses the old mode, builds the new one and returns
 * to idle.
 */
using System;
using UnityEngine;

using Rpg;
using Rpg.Battle;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;

namespace Rpg.Battle.State {
	public class GunslingerAttackState : HunterAttackState {

		/// <summary>
		/// Values double as the ints stored in CannonModeSelectId and passed as selectId: Cannon 0,
		/// Gatling 1.
		/// </summary>
		public enum Mode
		{
			Cannon = 0,
			Gatling,
		}
		public enum Result : int {
			None = -1,
			Miss = 0,
			Success = 1,
			Critical = 2,
		}

		/// <summary>
		/// Active mode object; SetGunAction replaces it and ModeDismiss calls OnDismiss on it.
		/// </summary>
		private IGunslingerMode mode ;

		/// <summary>
		/// Stays null for hunters that are not the player's own.
		/// </summary>
		private ModeChangeButton button = null;

		public GunslingerAttackState(Hunter hunter)
		{
			if (TutorialUtil.IsTutorial())
			{
				SetGunAction( GunslingerAttackState.Mode.Cannon, hunter);
			}
			else
			{
				SetGunAction( GunslingerAttackState.Mode.Gatling, hunter);
			}

			{
				// Each null check along the prefab, instance and component chain just skips adding
				// the button.
				if( hunter.Status.IsMyOwn )
				{
					//mode change bottun player only
					GameObject buttonPrefab = BattleResources.GetPrefab( BattleResources.UIModelPath("ModeChangeButton") );
					if (buttonPrefab != null)
					{
						GameObject telegramSlot = GameObject.Instantiate<GameObject>(buttonPrefab);
						if (telegramSlot != null)
						{
							telegramSlot.transform.SetParent(RpgUIManager.ctrlButton.transform, false);
							button = telegramSlot.GetComponent<ModeChangeButton>();
							if (button != null)
							{
								if (TutorialUtil.IsTutorial())
								{
									// In a tutorial the button is force-disabled while the cannon
									// mode is fixed at start.
									button.forceDisable = true;
								}
								RpgUIManager.ctrlButton.AddButtons( new RpgIfButton[]{button} );
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// These properties expose the fields baseDamageCap, hitCount, heartNum, the special rates
		/// and isSpAttack with plain get/set and no checks.
		/// </summary>
		public long BaseDamageCap {
			get {
				return baseDamageCap;
			}
			set {
				baseDamageCap = value;
			}
		}

		public int HitCount {
			get {
				return hitCount;
			}
			set {
				hitCount = value;
			}
		}
		public int HeartNum {
			get {
				return heartNum;
			}
			set {
				heartNum = value;
			}
		}
		public int SpDamageRate {
			get {
				return spDamageRate;
			}
			set {
				spDamageRate = value;
			}
		}
		public int SpStunRate {
			get {
				return spStunRate;
			}
			set {
				spStunRate = value;
			}
		}
		public int SpAngryRate {
			get {
				return spAngryRate;
			}
			set {
				spAngryRate = value;
			}
		}
		public bool IsSpAttack {
			get {
				return isSpAttack;
			}
			set {
				isSpAttack = value;
			}
		}
		/// <summary>
		/// Every forwarding handler checks this before casting the mode object.
		/// </summary>
		public GunslingerAttackState.Mode GunMode { get; set; }
		#region CANNON_SEQUENCE
		/// <summary>
		/// Returns the cannon mode's exit action, or null when the hunter is null, has no such
		/// component, is not in cannon mode, or holds a non-cannon mode object.
		/// </summary>
		public Action OnCannonSequenceEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex, bool isNpc, int[] atkResults) {
			if (hunter == null)
			{
				return null;
			}
			// Uses the component found on the hunter, not this instance.
			GunslingerAttackState gunner = hunter.GetComponent<GunslingerAttackState>();
			if ((gunner != null) && (gunner.GunMode == Mode.Cannon))
			{
				GunslingerCannonMode cannon = gunner.mode as GunslingerCannonMode;
				if (cannon != null)
				{
					return cannon.OnSequenceEnter( battleMaster,  hunter,  biAttackIndex,  isNpc,  atkResults);
				}
			}
			return null;
		}
		public void OnCannonSequence(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex, bool isNpc, int[] atkResults) {
			if (hunter == null)
			{
				return ;
			}
			GunslingerAttackState gunner = hunter.GetComponent<GunslingerAttackState>();
			if ((gunner != null) && (gunner.GunMode == Mode.Cannon))
			{
				GunslingerCannonMode cannon = gunner.mode as GunslingerCannonMode;
				if (cannon != null)
				{
					cannon.OnSequence( battleMaster,  hunter,  biAttackIndex,  isNpc,  atkResults);
				}
			}
		}
		public void OnCannonSequenceResult(BattleMaster battleMaster, Hunter hunter, int resCode, int resValue) {
			if (hunter == null)
			{
				return ;
			}
			GunslingerAttackState gunner = hunter.GetComponent<GunslingerAttackState>();
			if ((gunner != null) && (gunner.GunMode == Mode.Cannon))
			{
				GunslingerCannonMode cannon = gunner.mode as GunslingerCannonMode;
				if (cannon != null)
				{
					cannon.OnSequenceResult( battleMaster,  hunter,  resCode,  resValue);
				}
			}
		}
		#endregion

		#region HOLDING
		/// <summary>
		/// Gatling-only handler; the local named cannon holds the gatling mode object.
		/// </summary>
		public Action OnHoldingEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex) {
			if (hunter == null)
			{
				return null;
			}
			GunslingerAttackState gunner = hunter.GetComponent<GunslingerAttackState>();
			if ((gunner != null) && (gunner.GunMode == Mode.Gatling))
			{
				GunslingerGatlingMode cannon = gunner.mode as GunslingerGatlingMode;
				if (cannon != null)
				{
					return cannon.OnHoldingEnter( battleMaster,  hunter,  biAttackIndex);
				}
			}
			return null;
		}
		public void OnHolding(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex) {
			if (hunter == null)
			{
				return ;
			}
			GunslingerAttackState gunner = hunter.GetComponent<GunslingerAttackState>();
			if ((gunner != null) && (gunner.GunMode == Mode.Gatling))
			{
				GunslingerGatlingMode cannon = gunner.mode as GunslingerGatlingMode;
				if (cannon != null)
				{
					cannon.OnHolding( battleMaster,  hunter,  biAttackIndex);
				}
			}
		}
		#endregion
		/// <summary>
		/// Records the mode id on the status; any value other than Cannon builds a gatling mode.
		/// The old mode is not dismissed here, which is why OnModeChange calls ModeDismiss first.
		/// </summary>
		public void SetGunAction(Mode modeType , Hunter hunter) {
			hunter.Status.CannonModeSelectId = (int)modeType;
			switch(modeType) {
			case Mode.Cannon: mode = new GunslingerCannonMode(this, hunter); break;
			default:mode = new GunslingerGatlingMode(this, hunter); break;
			}
		}
		/// <summary>
		/// Toggles 0 and 1; any other stored id gives 0, which is cannon.
		/// </summary>
		public int GetNextCannonMode(Hunter hunter) {
			int nextMode = 0;
			switch(hunter.Status.CannonModeSelectId) {
			case 0: nextMode = 1;break;
			case 1: nextMode = 0;break;
			}
			return nextMode;
		}
		public void OnModeChangeEnter(BattleMaster battleMaster, Hunter hunter, int selectId)
		{
			// Clearing capabilities blocks input while the change motion plays once, with its name
			// and speed taken from the cannon custom data.
			hunter.Status.NowCapability = HunterStatus.Capability.None;
			CannonCustomData data = HunterData.Instance.cannonData;
			hunter.ChangeMotion(battleMaster, data.optionInfo.modeChangeName, data.optionInfo.modeChangeSpeed, WrapMode.Once );
		}
		public void OnModeChange(BattleMaster battleMaster, Hunter hunter, int selectId)
		{
			// Waits for the change motion to finish before swapping modes.
			if (hunter.View.IsAnimating)
			{
				return ;
			}
			GunslingerAttackState state = hunter.GetComponent<GunslingerAttackState>();
			if (state != null)
			{
				//change button description
				Mode mode = (Mode)selectId;
				// Dismisses the old mode before SetGunAction replaces the mode object.
				state.ModeDismiss( battleMaster,  hunter);
				switch(mode)
				{
				case Mode.Cannon:
				if( hunter.Status.IsMyOwn )
				{
						// Icon and label index is the opposite of the mode value: choosing Cannon
						// (0) shows index 1.
						button.SetIcon(1);
						button.SetLabel(1);
				}
					state.SetGunAction(Mode.Cannon, hunter);break;
				case Mode.Gatling:
				if( hunter.Status.IsMyOwn )
				{
						button.SetIcon(0);
						button.SetLabel(0);
				}
					state.SetGunAction(Mode.Gatling, hunter);break;
				}
			}
			// Restores attack and defence input even when the component is missing, then goes
			// idle.
			hunter.Status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput;
			hunter.SetState(battleMaster, "OnIdle", new object[0]);
		}

		/// <summary>
		/// Forwards the charge grade to the gatling mode only when the hunter is in gatling mode.
		/// </summary>
		public void OnGatringCharged(BattleMaster battleMaster, Hunter hunter, int atkGrade)
		{
			if (hunter == null)
			{
				return ;
			}
			GunslingerAttackState gunner = hunter.GetComponent<GunslingerAttackState>();
			if ((gunner != null) && (gunner.GunMode == Mode.Gatling))
			{
				GunslingerGatlingMode cannon = gunner.mode as GunslingerGatlingMode;
				if (cannon != null)
				{
					cannon.OnGatringCharged( battleMaster,  hunter,  atkGrade);
				}
			}
			
		}


		public void OnGatlingEnd(BattleMaster battleMaster, Hunter hunter)
		{
			if (hunter == null)
			{
				return ;
			}
			GunslingerAttackState gunner = hunter.GetComponent<GunslingerAttackState>();
			if ((gunner != null) && (gunner.GunMode == Mode.Gatling))
			{
				GunslingerGatlingMode cannon = gunner.mode as GunslingerGatlingMode;
				if (cannon != null)
				{
					cannon.OnGatlingEnd( battleMaster,  hunter);
				}
			}
		}
		public void OnGatlingShot(BattleMaster battleMaster, Hunter hunter)
		{
			if (hunter == null)
			{
				return ;
			}
			GunslingerAttackState gunner = hunter.GetComponent<GunslingerAttackState>();
			if ((gunner != null) && (gunner.GunMode == Mode.Gatling))
			{
				GunslingerGatlingMode cannon = gunner.mode as GunslingerGatlingMode;
				if (cannon != null)
				{
					cannon.OnGatlingShot( battleMaster,  hunter);
				}
			}
		}
		/// <summary>
		/// Private, called on the hunter's component from OnModeChange.
		/// </summary>
		private void ModeDismiss(BattleMaster battleMaster, Hunter hunter)
		{
			mode.OnDismiss(battleMaster, hunter);
		}
	}
}
