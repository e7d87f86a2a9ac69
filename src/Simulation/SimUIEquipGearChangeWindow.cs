/*
 * Fills a two-sided gear change confirmation, where index 0 is the left side and 1 the right. Each
 * side gets a pooled common icon on first use, kept for later calls and returned to the pool in
 * OnDestroy. The OK and cancel buttons are exposed for the caller to handle.
 */
using System;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 装備変更の確認（左が外す武具、右が付ける武具）
	/// Setup compares the gears' own values; SetupOrb compares what their orbs add.
	/// </summary>
	public class SimUIEquipGearChangeWindow : MonoBehaviour
	{
		[Serializable]
		public class Side
		{
			public Transform iconRoot;
			public UILabel labelName;
			public UILabel labelLevel;
			public UILabel labelPower;
			public UILabel labelHp;
			public UILabel labelCritical;
		}

		[SerializeField]
		private Side _left = new Side();
		[SerializeField]
		private Side _right = new Side();
		[SerializeField]
		private SimUIButton _buttonOk;
		[SerializeField]
		private SimUIButton _buttonCancel;

		/// <summary>
		/// One pooled icon per side, indexed as in setupSide_; each stays null until that side is
		/// first set up.
		/// </summary>
		private SimUICommonIcon[] icons_ = new SimUICommonIcon[2];

		public SimUIButton buttonOk { get { return _buttonOk; } }
		public SimUIButton buttonCancel { get { return _buttonCancel; } }

		public void Setup(SimJsonGearData leftGear, SimJsonGearData rightGear)
		{
			setupSide_(0, _left, leftGear, false);
			setupSide_(1, _right, rightGear, false);
		}

		public void SetupOrb(SimJsonGearData leftGear, SimJsonGearData rightGear)
		{
			setupSide_(0, _left, leftGear, true);
			setupSide_(1, _right, rightGear, true);
		}

		void setupSide_(int index, Side side, SimJsonGearData gear, bool orb)
		{
			if (icons_[index] == null)
			{
				icons_[index] = SimObjectPool.CreateCommonIcon(side.iconRoot);
			}
			// A null gear shows the secret icon and blanks all five labels. The icon is still
			// created first, so a later real gear reuses it.
			if (gear == null)
			{
				icons_[index].SetupSecret();
				side.labelName.text = string.Empty;
				side.labelLevel.text = string.Empty;
				side.labelPower.text = string.Empty;
				side.labelHp.text = string.Empty;
				side.labelCritical.text = string.Empty;
				return;
			}
			icons_[index].Setup(gear.id, gear.level);
			side.labelName.text = SimItemUtil.GetItemName(gear.id);
			side.labelLevel.text = gear.level.ToString();
			// Without orb the value is base plus enhancement; for example, power 100 and powerPlus
			// 20 show 120. With orb only the orb's own addition is shown.
			side.labelPower.text = (orb ? gear.powerPlusOrb : gear.power + gear.powerPlus).ToString();
			side.labelHp.text = (orb ? gear.hpPlusOrb : gear.hp + gear.hpPlus).ToString();
			side.labelCritical.text = (orb ? gear.criticalPlusOrb : gear.critical + gear.criticalPlus).ToString();
		}

		void OnDestroy()
		{
			// Each icon is nulled after release, so it is never returned to the pool twice.
			for (int i = 0; i < icons_.Length; ++i)
			{
				if (icons_[i] != null)
				{
					SimObjectPool.ReleaseCommonIcon(icons_[i]);
					icons_[i] = null;
				}
			}
		}
	}
}
