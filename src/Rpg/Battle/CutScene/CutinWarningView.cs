/*
 * Warning cut-in showing name, class, family, height and weight labels, where each setter writes
 * only when its label is assigned. Create loads the CutinWarning prefab and centres it on the main
 * UI panel, returning null if either the prefab or the component is missing.
 */
using UnityEngine;

using Rpg.Battle.Data;
using DRAROTEC;

#pragma warning disable 0114

namespace Rpg.Battle.CutScene {
	public class CutinWarningView : CutinView {

		[SerializeField]
		UILabel dispName;
		[SerializeField]
		UILabel dispClass;
		[SerializeField]
		UILabel dispFamily;
		[SerializeField]
		UILabel dispHeight;
		[SerializeField]
		UILabel dispWeight;

		public string Name {
			set { if ( dispName != null ) dispName.text = value; }
		}
		public string Class {
			set { if ( dispClass != null ) dispClass.text = value; }
		}
		public string Family {
			set { if ( dispFamily != null ) dispFamily.text = value; }
		}
		/// <summary>
		/// Writes to the height label.
		/// </summary>
		public string Length {
			set { if ( dispHeight != null ) dispHeight.text = value; }
		}
		public string Weight {
			set { if ( dispWeight != null ) dispWeight.text = value; }
		}

		public static CutinWarningView Create() {
			CutinWarningView view = null;
			string path = BattleResources.CommonModelPath("CutinWarning");
			GameObject prefab = BattleResources.GetPrefab(path);
			if ( prefab != null ) {
				GameObject obj = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.Center, prefab );
				view = obj.GetComponent<CutinWarningView>();
			}
			return view;
		}
	}
}
