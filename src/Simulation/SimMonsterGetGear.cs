/*
 * Shows, for each gear slot of a monster's pedia entry, either an obtained or a not-obtained
 * object and an optional "new" marker, and chooses the weapon sprites for panels with at most four
 * slots.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimMonsterGetGear : MonoBehaviour
	{

		[SerializeField]
		private GameObject[] objOn_;

		[SerializeField]
		private GameObject[] objOff_;

		[SerializeField]
		private GameObject[] newSpr_;

		[SerializeField]
		private GameObject onWeaponSpr_;

		[SerializeField]
		private GameObject offWeaponSpr_;

		public void Setup(SimJsonMonsterpediaData monpedia)
		{
			// Reads gear[0], so it needs at least one entry; SimMonsterProfile only calls Setup
			// when gear is not empty.
			if (monpedia.gear.Length <= 4)
			{
				//フル装備の時以外は、武器固定で出す
				int kind = SimHunterUtil.GetGearKind(monpedia.gear[0].gearId);
				UISprite onKind = onWeaponSpr_.GetComponent<UISprite>();
				UISprite offKind = offWeaponSpr_.GetComponent<UISprite>();
				string onSpriteName; string offSpriteName;
				SimGearUtil.GetReferenceSpriteName(kind, out onSpriteName, out offSpriteName);
				onKind.spriteName = onSpriteName;
				offKind.spriteName = offSpriteName;
			}
			// objOn_, objOff_ and newSpr_ must each have at least gear.Length elements. Status 0
			// shows the off object; any other value shows the on object. For example, with status
			// 2 the on object is shown and the new marker is hidden.
			for (int i = 0; i < monpedia.gear.Length; i++)
			{
				if (monpedia.gear[i].gearGetStatus == 0)
				{
					objOn_[i].SetActive(false);
					objOff_[i].SetActive(true);
					newSpr_[i].SetActive(false);
				}
				else
				{
					objOn_[i].SetActive(true);
					objOff_[i].SetActive(false);
					//All以外(0)の時はNewを表示するので、新しく手に入った方具が未読（1）の時に表示する
					if (monpedia.gear[i].gearGetStatus == 1)
					{
						newSpr_[i].SetActive(true);
					}
					else
					{
						newSpr_[i].SetActive(false);
					}
				}
			}
		}

	}
}
