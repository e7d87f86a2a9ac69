/*
 * Shows a breed monster's defeat count and sortie counts, either for normal play (Setup) or for
 * PvP (SetupPvp). Both methods copy the per-position sortie array into a three-slot buffer and
 * write slot 0 to General, slot 1 to Guard and slot 2 to Soldier. They then write the total sortie
 * count.
 */
using DRAROTEC;
using UnityEngine ;

namespace Simulation {
public class SimUIProfileBreedRecord : MonoBehaviour {

	//----------------------------------------------
	// MonoBehaviour member
	//----------------------------------------------

	[SerializeField] private UILabel _labelCount;
	[SerializeField] private UILabel _labelHunter;
	[SerializeField] private UILabel _labelGeneral;
	[SerializeField] private UILabel _labelGuard;
	[SerializeField] private UILabel _labelSoldier;
	//----------------------------------------------
	// member
	//----------------------------------------------
	int[] sallyCount_ = new int[3];

	//----------------------------------------------
	// method
	//----------------------------------------------

	public void Setup(SimJsonBreedMonsterData breedData) {
		// record
		_labelHunter.text = breedData.defeat.ToString();
		// An empty array writes only the defeat count and leaves the position and total labels
		// unchanged.
		if(breedData.sally.Length == 0){
			return;
		}
		for(int index = 0; index < breedData.sally.Length; ++index) {
			sallyCount_[index] = breedData.sally[index];
		}
		_labelGeneral.text = sallyCount_[0].ToString();
		_labelGuard.text = sallyCount_[1].ToString();
		_labelSoldier.text = sallyCount_[2].ToString();
		_labelCount.text = breedData.sortieNum.ToString();
	}

	public void SetupPvp(SimJsonBreedMonsterData breedData) {
		// record
		_labelHunter.text = breedData.pvpDefeat.ToString();
		// Same rule as Setup, applied to the PvP arrays and counts.
		if(breedData.pvpSally.Length == 0){
			return;
		}
		for(int index = 0; index < breedData.pvpSally.Length; ++index) {
			sallyCount_[index] = breedData.pvpSally[index];
		}
		_labelGeneral.text = sallyCount_[0].ToString();
		_labelGuard.text = sallyCount_[1].ToString();
		_labelSoldier.text = sallyCount_[2].ToString();
		_labelCount.text = breedData.pvpSortieNum.ToString();
	}
}
}
