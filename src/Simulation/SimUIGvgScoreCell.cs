/*
 * Fills one row of the score dialog from regulation data. It sets the name and detail labels and
 * loads the icon from a path with the id padded to eight digits. It toggles one on/off object pair
 * per bonus flag and hides the "all" object when every flag is set.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギルド戦スコアダイアログ セル.
	/// </summary>
	public class SimUIGvgScoreCell : MonoBehaviour
	{
		/// <summary>
		/// Pairs an on object with an off object so that exactly one of the two is visible.
		/// </summary>
		[System.Serializable]
		private class SimGvgScoreObject
		{
			public GameObject goOn = null;
			public GameObject goOff = null;

			public void SetupObject(bool isOn)
			{
				goOn.SetActive(isOn);
				goOff.SetActive(!isOn);
			}
		}

		[SerializeField]
		private UILabel _labelName = null;

		[SerializeField]
		private UILabel _labelDetail = null;

		[SerializeField]
		private SimUITextureLoader _textureLoader = null;

		[SerializeField]
		private SimGvgScoreObject[] _objScore = null;

		[SerializeField]
		private GameObject _goScoreAll = null;

		public void Setup(SimJsonGvGRegulationData regulationData)
		{
			_labelName.text = regulationData.title;
			_labelDetail.text = regulationData.text;
			// D8 zero-pads the id; for example, iconId 7 gives score_00000007.png.
			_textureLoader.filename = string.Format("Assets/DLC/2DTextures/Score_Icon/score_{0:D8}.png", regulationData.iconId);
			int dispAll = 0;
			// Shown first so that reusing the cell with flags that are not all set makes it
			// visible again.
			_goScoreAll.SetActive(true);
			// _objScore must have at least as many entries as bonus, or the indexer throws.
			for (int i = 0; i < regulationData.bonus.Length; i++)
			{
				_objScore[i].SetupObject(regulationData.bonus[i]);
				if (regulationData.bonus[i])
				{
					dispAll++;
				}
			}
			// Only set entries in bonus are counted, so the "all" marker is hidden only when
			// every entry is set.
			if (dispAll == regulationData.bonus.Length)
			{
				// An empty bonus array also reaches this line, since 0 equals a length of 0.
				_goScoreAll.SetActive(false);
			}
		}
	}
}
