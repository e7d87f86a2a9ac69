/*
 * Shows the name of the current world and finds the open worlds just before and after it, in
 * quest-list order, so the left and right buttons can switch to them. Setup must run again each
 * time the shown world changes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// クエストマップのワールド名と、左右の開放済みワールドへの切り替えボタン
	/// </summary>
	public class SimUIQuestMapNameSelect : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelName;
		[SerializeField]
		private SimUIButton _buttonLeft;
		[SerializeField]
		private SimUIButton _buttonRight;

		private int leftWorldId_;
		private int rightWorldId_;

		public SimUIButton buttonLeft { get { return _buttonLeft; } }
		public SimUIButton buttonRight { get { return _buttonRight; } }
		public int leftWorldId { get { return leftWorldId_; } }
		public int rightWorldId { get { return rightWorldId_; } }

		public bool isDisplay
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		/// <summary>
		/// 表示中のワールド。左右は開放済みワールドの前後（なければボタンを出さない）
		/// </summary>
		public void Setup(int worldId)
		{
			_labelName.text = SimQuestUtil.GetWorldName(worldId);

			List<int> openWorlds = new List<int>();
			foreach (SimJsonWorldData world in SimParamManager.jsonQuestList.world)
			{
				if (world.isOpen)
				{
					openWorlds.Add(world.worldId);
				}
			}
			// IndexOf gives -1 when the world itself is not open, so both neighbours become 0 and
			// both buttons are hidden. Example: with open worlds [1, 3, 4], world 3 gives left 1
			// and right 4, and world 1 gives left 0 with no left button.
			int index = openWorlds.IndexOf(worldId);
			leftWorldId_ = index > 0 ? openWorlds[index - 1] : 0;
			rightWorldId_ = (index >= 0 && index < openWorlds.Count - 1) ? openWorlds[index + 1] : 0;
			_buttonLeft.isDisplay = leftWorldId_ != 0;
			_buttonRight.isDisplay = rightWorldId_ != 0;
		}
	}
}
