/*
 * Fills one row of a bonus dialog. The three setup methods copy title, detail and rate from GvG,
 * PvP or explore bonus data into the labels. The icon is normally a texture whose path is built
 * from the icon id padded to six digits. For an explore bonus whose icon id is a monster item, the
 * texture loader is hidden and a gear icon is created under _rootIcon instead.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギルド戦ボーナスダイアログ セル.
	/// </summary>
	public class SimUIGvgBonusCell : MonoBehaviour
	{

		#region Private Member

		[SerializeField]
		private UILabel _labelName = null;

		[SerializeField]
		private UILabel _labelDetail = null;

		[SerializeField]
		private UILabel _labelBonus = null;

		[SerializeField]
		private SimUIButton _button = null;

		[SerializeField]
		private SimUITextureLoader _textureLoader = null;

		[SerializeField]
		private Transform _rootIcon = null;

		/// <summary>
		/// Set only by the monster branch of SetupExplore and holds the most recently created icon.
		/// </summary>
		private SimUIGearIcon monsterIcon_;

		#endregion Private Member
		public SimUIButton button
		{
			get
			{
				return _button;
			}
		}
		public void Setup(SimJsonGvGBonusData bonusData)
		{
			_labelName.text = bonusData.title;
			_labelDetail.text = bonusData.text;
			_labelBonus.text = bonusData.rate;
			// D6 zero-pads the id; for example, iconId 42 gives bonus_000042.png.
			_textureLoader.filename = string.Format("Assets/DLC/2DTextures/Bonus_Icon/bonus_{0:D6}.png", bonusData.iconId);
		}
		public void SetupPvP(SimJsonPvPBonusData bonusData)
		{
			_labelName.text = bonusData.title;
			_labelDetail.text = bonusData.text;
			_labelBonus.text = bonusData.rate;
			_textureLoader.filename = string.Format("Assets/DLC/2DTextures/Bonus_Icon/bonus_{0:D6}.png", bonusData.iconId);
		}
		public void SetupExplore(SimJsonExploreBonusData bonusData)
		{
			_labelName.text = bonusData.title;
			_labelDetail.text = bonusData.detail;
			_labelBonus.text = bonusData.rate;
			// Monster items use an instantiated gear icon instead of a texture file.
			if (SimItemUtil.GetItemType(bonusData.iconId) == SimItemType.Monster)
			{
				_textureLoader.gameObject.SetActive(false);
				GameObject prefab = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab");
				// Each monster call creates a new icon under _rootIcon.
				monsterIcon_ = prefab.InstantiateAsChild(_rootIcon).GetComponent<SimUIGearIcon>();
				monsterIcon_.Setup(bonusData.iconId, false, 1, false, 0);
			}
			else {
				_textureLoader.filename = string.Format("Assets/DLC/2DTextures/Bonus_Icon/bonus_{0:D6}.png", bonusData.iconId);
			}
		}
	}
}
