/*
 * Drives a battle hunter's on-screen status panel: life gauges, a role or player-number badge, a
 * condition icon, a pooled row of buff icons, a time-bomb animator and timed bonus and ability
 * notices. The life setters move the main gauge at once, while Update eases a trailing gauge down
 * toward it each frame. Buff icons come from a pool that grows by instantiating a prefab, and
 * callers fill it between BeginUpdateStatusIcons and EndUpdateStatusIcons. DispInfo chains two
 * coroutines, bonus text first and then ability names, which share abilityEndFrame and isBonusOpen
 * to pace and order them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DRAROTEC;
using Rpg.Battle.Data;

namespace Rpg.Battle
{
	public class HunterInfoView : BattlerInfoView
	{
		#region Serializable Field

		/// <summary>
		/// Number of icons pre-instantiated in Awake; it also sets the pool's starting capacity,
		/// with a minimum of 1.
		/// </summary>
		[SerializeField]
		private int defaultBuffIconNum = 5;

		[SerializeField]
		private Transform scaleRoot;

		[SerializeField]
		private RpgIfGauge lifeGauge;

		[SerializeField]
		private RpgIfGauge lifeDiffGauge;

		/// <summary>
		/// Gap below which the trailing life gauge snaps to the main gauge instead of easing toward
		/// it.
		/// </summary>
		[SerializeField]
		private float deltaDiff = 0.01f;

		/// <summary>
		/// Fraction of the remaining gap the trailing gauge closes each frame while the gap is
		/// larger than deltaDiff.
		/// </summary>
		[SerializeField]
		private float multiDiff = 0.03f;

		[SerializeField]
		private UILabel dispName;

		[SerializeField]
		private UISprite dispNumber;

		[SerializeField]
		private GameObject conditionRoot;

		[SerializeField]
		private UISprite conditionIcon;

		[SerializeField]
		private Transform rootBuffIcons;

		/// <summary>
		/// Cap on how many buff icons are shown; zero or less means there is no cap.
		/// </summary>
		[SerializeField]
		private int maxBuffIconNum;

		[SerializeField]
		private AbilityInfo abilityInfo;

		[SerializeField]
		private BonusInfo bonusInfo;

		[SerializeField]
		[Header("状態異常：時限の爆弾アニメ")]
		private Animator bombAnimator = null;

#pragma warning restore 649
		#endregion Serializable Field

		#region Private Field
		private GameObject buffIconPrefab;

		private List<HunterBuffIconView> buffIconList;

		/// <summary>
		/// Frame number handed to OnStartDispAbility; zero means a notice coroutine is still
		/// waiting for it. Both notice coroutines reset it to zero when they start.
		/// </summary>
		private int abilityEndFrame;

		private int buffIconCount;

		/// <summary>
		/// Set by DispInfoSub and cleared by DispBonusInfoSub once its texts have cycled, which
		/// lets the ability notice start.
		/// </summary>
		private bool isBonusOpen;// ボーナス表示中

		private Coroutine dispInfoCoroutine;

		private Coroutine abilityInfoCoroutine;

		private Coroutine bonusInfoCoroutine;

		/// <summary>
		/// Sprite names picked by Role. Number writes a sprite from numberNames to the same badge,
		/// so whichever setter runs last decides what is shown.
		/// </summary>
		private static readonly string[] roleNames =
		{
			"spr_icon_sub1",
			"spr_icon_leader",
			"spr_icon_sub2",
			"spr_icon_support",
		};

		private static readonly string[] numberNames =
		{
			"spr_icon_1p",
			"spr_icon_2p",
			"spr_icon_3p",
			"spr_icon_4p",
		};
		#endregion Private Field

		#region Property

		public float Scale
		{
			set
			{
				if (scaleRoot != null)
				{
					scaleRoot.localScale = Vector3.one * value;
				}
			}
		}

		/// <summary>
		/// Moves the main gauge to the clamped value at once. The trailing gauge only jumps when
		/// life rises above it; on a loss, Update eases it down so the lost amount shows as a
		/// fading strip.
		/// </summary>
		public float Life
		{
			set
			{
				value = Mathf.Clamp01(value);
				if (lifeDiffGauge != null && lifeDiffGauge.amount < value)
				{
					lifeDiffGauge.amount = value;
				}
				if (lifeGauge != null)
				{
					lifeGauge.amount = value;
				}
			}
		}

		/// <summary>
		/// Sets both gauges to the same clamped value, so no trailing strip shows when the gauge is
		/// first filled.
		/// </summary>
		public float StartLife
		{
			set
			{
				value = Mathf.Clamp01(value);
				if (lifeDiffGauge != null)
				{
					lifeDiffGauge.amount = value;
				}
				if (lifeGauge != null)
				{
					lifeGauge.amount = value;
				}
			}
		}

		public int Role
		{
			set
			{
				// value : [0,3]
				if (dispNumber != null && value < roleNames.Length)
				{
					dispNumber.spriteName = roleNames[value];
				}
			}
		}

		public int Number
		{
			set
			{
				// value : [0,3]
				if (dispNumber != null && value < numberNames.Length)
				{
					dispNumber.spriteName = numberNames[value];
				}
			}
		}

		public bool IsEmphasis
		{
			set
			{
				if (dispNumber != null)
				{
					var animPlayer = dispNumber.GetComponent<Animation>();
					if (animPlayer != null)
					{
						animPlayer.enabled = value;
					}
				}
			}
		}

		public string Name
		{
			set { if (dispName != null) dispName.text = value; }
		}

		public Color MyColor
		{
			set
			{
				if ( dispNumber != null )
				{
					dispNumber.color = value;
				}
			}
			get
			{
				return dispNumber.color;
			}
		}

		/// <summary>
		/// A null or empty name hides the condition icon. A new name shows it, and the sprite is
		/// reassigned only when the icon was hidden or showed a different sprite. The getter
		/// returns null while the icon is hidden.
		/// </summary>
		public string ConditionName
		{
			set
			{
				if (conditionRoot != null && conditionIcon != null)
				{
					if (string.IsNullOrEmpty(value))
					{
						if (conditionRoot.activeSelf)
						{
							conditionRoot.SetActive(false);
						}
					}
					else if (!conditionRoot.activeSelf || !conditionIcon.spriteName.Equals(value))
					{
						conditionRoot.SetActive(true);
						conditionIcon.spriteName = value;
					}
				}
			}
			get
			{
				return (conditionRoot.activeSelf) ?  conditionIcon.spriteName: null;
			}
		}
		/// <summary>
		/// Reads back the parameters that PlayBomb and StopBomb write to the bomb animator.
		/// </summary>
		public bool IsCurerentStepBombPlayed
		{
			get
			{
				return bombAnimator.GetBool("isPlay");
			}
		}
		
		public int CurerentStepBomb
		{
			get
			{
				return  bombAnimator.GetInteger("step");
			}
		}
	
		#endregion Property

		#region Public Method

		/// <summary>
		/// Parents the child without keeping its world position, so it keeps its local transform
		/// and follows Scale.
		/// </summary>
		public void AddScaleChild(Transform child)
		{
			if (scaleRoot != null)
			{
				child.SetParent(scaleRoot, false);
			}
		}

		/// <summary>
		/// Fills the next pooled icon in order and grows the pool when every icon is in use. Once
		/// maxBuffIconNum icons are shown, further calls are ignored.
		/// </summary>
		public void AddStatusIcon(string iconName, string label = "")
		{
			if (maxBuffIconNum > 0 && buffIconCount >= maxBuffIconNum)
			{
				return;
			}

			if (buffIconCount == buffIconList.Count)
			{
				ExtendBuffIcon();
			}

			var buffIcon = buffIconList[buffIconCount];
			buffIcon.gameObject.SetActive(true);
			buffIcon.SetIcon(iconName, label);
			++ buffIconCount;
		}

		public void ClearStatusIcons()
		{
			foreach (var buffIcon in buffIconList)
			{
				buffIcon.gameObject.SetActive(false);
			}
			buffIconCount = 0;
		}

		/// <summary>
		/// Rewinds the fill position without hiding anything. Icons added afterwards reuse slots
		/// from the start, and EndUpdateStatusIcons hides whatever the new pass did not reach.
		/// Example: with 5 icons shown and 3 added, slots 3 and 4 are hidden.
		/// </summary>
		public void BeginUpdateStatusIcons()
		{
			buffIconCount = 0;
		}

		public void EndUpdateStatusIcons()
		{
			for (int i = buffIconCount; i < buffIconList.Count; ++ i)
			{
				buffIconList[i].gameObject.SetActive(false);
			}
		}

     

		/// <summary>
		/// Does nothing when there are no abilities; otherwise the coroutine handle is kept so that
		/// ClearInfo can stop it.
		/// </summary>
		void DispAbilityInfo(HunterAbilityGroup[] abilityGroups, int bonusCnt)
		{
			if (abilityGroups == null || abilityGroups.Length == 0)
			{
				return;
			}

			abilityInfoCoroutine = StartCoroutine(DispAbilityInfoSub(abilityGroups, bonusCnt));
		}

		public void ClearInfo()
		{
			// The notice coroutines are stopped through the handles kept when they were started.
			if (dispInfoCoroutine != null) { StopCoroutine(dispInfoCoroutine); dispInfoCoroutine = null; }
			if (abilityInfoCoroutine != null) { StopCoroutine(abilityInfoCoroutine); abilityInfoCoroutine = null; }
			abilityInfo.root.SetActive(false);
			abilityInfo.anim.Stop();
			abilityInfo.anim.Rewind();
			if (bonusInfoCoroutine != null) { StopCoroutine(bonusInfoCoroutine); bonusInfoCoroutine = null; }
			bonusInfo.root.SetActive(false);
			bonusInfo.anim.Stop();
			bonusInfo.anim.Rewind();
		}

		private void DispBonusInfo(List<BonusText> bonusList, int abilityCount)
		{
			if (bonusList == null || bonusList.Count == 0)
			{
				return;
			}

			bonusInfoCoroutine = StartCoroutine(DispBonusInfoSub(bonusList, abilityCount));
		}

		public enum QuestGearBonusType
		{
			None = 0,
			ItemDropRateUp = 1 << 0, 
		}
		/// <summary>
		/// The bonus text for the flag bits is built first, and DispInfoSub shows it before the
		/// ability names.
		/// </summary>
		public void DispInfo(int questGearBonusFlag, HunterAbilityGroup[] abilityGroups)
		{
			dispInfoCoroutine = StartCoroutine(
				DispInfoSub(GetBonusTextList(questGearBonusFlag),
				abilityGroups));
		}
		/// <summary>
		/// With no bonus text, isBonusOpen stays false and the ability names start at once.
		/// Otherwise this waits each frame until DispBonusInfoSub clears the flag. The bonus count
		/// is passed on so both notices split the same time budget.
		/// </summary>
		private IEnumerator DispInfoSub(List<BonusText> bonusList, HunterAbilityGroup[] abilityGroups)
		{
			isBonusOpen = false;
			if (bonusList.Count>0)
			{
				isBonusOpen = true;
				DispBonusInfo(bonusList, abilityGroups != null ? abilityGroups.Length : 0);
			}
			while (isBonusOpen)
			{
				yield return null;
			}
			DispAbilityInfo(abilityGroups, bonusList.Count);
		}

		public void PlayBomb(int step)
		{
			bombAnimator.SetBool("isPlay", true);
			bombAnimator.SetInteger("step", step);
		}
		/// <summary>
		/// Resets step to 0 as well as clearing isPlay.
		/// </summary>
		public void StopBomb()
		{
			bombAnimator.SetBool("isPlay", false);
			bombAnimator.SetInteger("step", 0);
		}
		#endregion Public Method

		#region Private Method

		/// <summary>
		/// Loads the icon prefab and pre-builds the pool. If the prefab fails to load, the pool
		/// starts empty and ExtendBuffIcon adds nothing later.
		/// </summary>
		void Awake()
		{
			abilityInfo.root.SetActive(false);

			// BuffIcon
			buffIconList = new List<HunterBuffIconView>(Mathf.Max(1, defaultBuffIconNum));
			buffIconPrefab = BattleResources.GetPrefab(BattleResources.UIModelPath("HunterBuffIcon"));
			if (buffIconPrefab != null)
			{
				for (int i = 0; i < defaultBuffIconNum; ++i)
				{
					ExtendBuffIcon();
				}
			}
		}

		void Update()
		{
			UpdateAura();
			if (lifeGauge != null && lifeDiffGauge != null)
			{
				// Example: with the main gauge at 0.5 and the trailing gauge at 0.8, the gap of
				// 0.3 is above 0.01, so the trailing gauge drops by 0.03 × 0.3 = 0.009 to 0.791.
				// The gap shrinks by 3% a frame until it falls under deltaDiff, then closes in one
				// step.
				var diff = lifeDiffGauge.amount - lifeGauge.amount;
				if (diff > 0.0f)
				{
					if (diff > deltaDiff)
					{
						lifeDiffGauge.amount -= multiDiff * diff;
					}
					else
					{
						lifeDiffGauge.amount -= diff;
					}
				}
			}
		}

		void OnDisable()
		{
			dispAuraStatus.root.SetActive(false);
		}

		private void ExtendBuffIcon()
		{
			if (buffIconPrefab != null)
			{
				var obj = Object.Instantiate<GameObject>(buffIconPrefab);
				if (obj != null)
				{
					var view = obj.GetComponent<HunterBuffIconView>();
					if (view != null)
					{
						var trans = obj.transform;
						trans.SetParent(rootBuffIcons, false);
						// Icons line up to the right by index; with a width of 40, the third icon
						// sits at x = 80.
						trans.localPosition = Vector3.right * (view.Width * buffIconList.Count);
						obj.SetActive(false);

						buffIconList.Add(view);
					}
					else
					{
						// A prefab instance that lacks the view component is destroyed instead of
						// being pooled.
						Destroy(obj);
					}
				}
			}
		}

		private IEnumerator DispAbilityInfoSub(HunterAbilityGroup[] abilityGroups, int bonusListCnt)
		{
			abilityEndFrame = 0;
			abilityInfo.root.SetActive(true);
			abilityInfo.anim.Play("status_ability_up");
			var animState = abilityInfo.anim["status_ability_up"];
			if (animState != null)
			{
				// Waits until OnStartDispAbility stores a nonzero frame.
				while (abilityEndFrame == 0)
				{
					yield return null;
				}
				// Each entry's slot is the time left until that frame, divided by the number of
				// ability and bonus entries together. Example: frame 60 at 30 fps is 2 s; at a
				// current time of 0.5 s that leaves 1.5 s, and 2 abilities with 1 bonus give 0.5 s
				// each.
				var nextTime = animState.time;
				var endTime = abilityEndFrame / animState.clip.frameRate;
				var waitTime = (endTime - nextTime) / (abilityGroups.Length+bonusListCnt);
				var passTime = 0.0f;

				foreach (var abilityGroup in abilityGroups)
				{
					// Text before the first colon goes to label1 and the next part to label2; a
					// name with no colon leaves label2 showing its previous text.
					var names = abilityGroup.Name.Split(':');
					if (names.Length > 0)
					{
						abilityInfo.label1.text = names[0];
					}
					if (names.Length > 1)
					{
						abilityInfo.label2.text = names[1];
					}
	
					abilityInfo.effect.Rewind();
					abilityInfo.effect.Play();
					while (passTime < waitTime)
					{
						passTime += Time.deltaTime;
						yield return null;
					}
					// Carries any overshoot into the next slot so that per-frame rounding does not
					// build up.
					passTime -= waitTime;
				}
			}
			abilityInfo.anim.Play("status_ability_up_out");
			animState = abilityInfo.anim["status_ability_up_out"];
			if (animState != null)
			{
				// Waits until the out animation reaches its length or stops being enabled, and
				// only then hides the panel.
				while (animState.enabled && (animState.time < animState.length))
				{
					yield return null;
				}
			}
			abilityInfo.root.SetActive(false);
		}
		class BonusText
		{
			public string text1= string.Empty;
			public string text2= string.Empty;
		}

		/// <summary>
		/// Turns the bit flag into notice lines: flag 1 yields one entry with two texts from
		/// SysTextData, and flag 0 yields an empty list.
		/// </summary>
		List<BonusText> GetBonusTextList(int questGearBonusFlag)
		{
			List<BonusText> list = new List<BonusText>();
			// 装備ボーナス
			if ((questGearBonusFlag & (int)QuestGearBonusType.ItemDropRateUp) != 0)
			{
				list.Add(new BonusText()
				{
					text1 = SysTextData.GetText("battle_hunter_bonus_01"),
					text2 = SysTextData.GetText("battle_hunter_bonus_02"),
				});
			}
			return list;
		}

		private IEnumerator DispBonusInfoSub(List<BonusText> bonusList, int abilityCount)
		{
			abilityEndFrame = 0;
			bonusInfo.root.SetActive(true);
			bonusInfo.anim.Play("status_ability_up");
			var animState = bonusInfo.anim["status_ability_up"];
			if (animState != null)
			{
				while (abilityEndFrame == 0)
				{
					yield return null;
				}
				var nextTime = animState.time;
				var endTime = abilityEndFrame / animState.clip.frameRate;
				var waitTime =  (endTime - nextTime) / (abilityCount+bonusList.Count);
				var passTime = 0.0f;

				foreach (var bonus in bonusList)
				{
					bonusInfo.label1.text = bonus.text1;
					bonusInfo.label2.text = bonus.text2;
					bonusInfo.effect.Rewind();
					bonusInfo.effect.Play();
					while (passTime < waitTime)
					{
						passTime += Time.deltaTime;
						yield return null;
					}
					passTime -= waitTime;
				}
			}
			// Released before the out animation, so the ability notice can begin while the bonus
			// panel fades out.
			isBonusOpen = false;
			bonusInfo.anim.Play("status_ability_up_out");
			animState = bonusInfo.anim["status_ability_up_out"];
			if (animState != null)
			{
				while (animState.enabled && (animState.time < animState.length))
				{
					yield return null;
				}
			}
			bonusInfo.root.SetActive(false);
		}

		/// <summary>
		/// Any nonzero frame stored here releases whichever notice coroutine is waiting and sets
		/// the end point of its time budget.
		/// </summary>
		private void OnStartDispAbility(int frame)
		{
			abilityEndFrame = frame;
		}

		#endregion Private Method

		[System.Serializable]
		private class AbilityInfo
		{
			public GameObject root;
			public UILabel label1;
			public UILabel label2;
			public Animation anim;
			public Animation effect;
		}
		[System.Serializable]
		private class BonusInfo
		{
			public GameObject root;
			public UILabel label1;
			public UILabel label2;
			public Animation anim;
			public Animation effect;
		}
	}
}
