/*
 * Drives the success detail screen: Awake turns clicks on the button and on the screen button into
 * the onClick and onClickScreen flags, which nothing here clears once they are set. UpdateRankInfo
 * tints one rank row's number and wall in the hunter's player colour and, for the local player's
 * hunter, adds an indicator under that row's placeholder.
 */
using System;
using UnityEngine;
using Rpg.Battle.Data;
using Simulation;
using DRAROTEC;

namespace Rpg.Battle
{
	public class ResultSuccessDetailView : MonoBehaviour
	{
		public bool onClick = false;
		public bool onClickScreen = false;

		[Serializable]
		public class RankInfo
		{
			public UISprite number;
			public UISprite wall;
			public Transform placeHolder;
		}

		public SimUIButton Button {
			get { return button; }
		}

		public void UpdateRankInfo(int rankId, Hunter hunter)
		{
			var color = BattleRules.Instance.playerColor;
			// An out-of-range rankId is ignored, but hunter.Id indexes playerColor without a
			// bounds check.
			if (0 <= rankId && rankId < rankInfos.Length) {
				var rankInfo = rankInfos [rankId];
				var hunterColor = color [hunter.Id];
				rankInfo.number.color = hunterColor;
				rankInfo.wall.color = hunterColor;
				if (hunter.Status.IsMyOwn) {
					var file = BattleResources.UIModelPath ("ResultSuccessDetailIndicator");
					var indicator = BattleResources.GetPrefab (file);
					if (indicator != null) {
						indicator.InstantiateAsChild (rankInfo.placeHolder);
					}
				}
			}
		}

		private void Awake()
		{
			if (button != null) {
				button.onClick += delegate(int buttonNo) {
					onClick = true;
				};
			}

			if (screen != null) {
				screen.onClick += delegate(int screenNo) {
					onClickScreen = true;
				};
			}
		}

		[SerializeField]
		private RankInfo[] rankInfos;

		[SerializeField]
		private SimUIButton button;
		
		[SerializeField]
		private SimUIButton screen;
	}
}
