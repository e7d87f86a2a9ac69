/*
 * Keeps three display objects (monster, gear, evolve) and switches which one is active. Awake
 * starts on the gear view. Each ChangeShowInfo call moves one step. Without evolve it swaps
 * between monster and gear. With evolve it cycles monster, then gear, then evolve, then back to
 * monster. The read-only properties report which object is active.
 */
using U = UnityEngine;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	//------------------------------------------------------------------------
	// 表示を切り替えます
	//------------------------------------------------------------------------
	public class SimMenuSubBookSwitch : MonoBehaviour
	{
		public bool SwitchMonster{
			get  { return switchMonster_.activeSelf;}
		}

		public bool SwitchGear{
			get  { return switchGear_.activeSelf;}
		}

		public bool SwitchEvolve{
			get  { return switchEvolve_.activeSelf;}
		}

		public GameObject buttonBG{
			get {return buttonBG_;}
		}

		[SerializeField]
		GameObject switchMonster_;

		[SerializeField]
		GameObject switchGear_;

		[SerializeField]
		GameObject switchEvolve_;

		[SerializeField]
		GameObject buttonBG_;

		/// <summary>
		/// Evolve is left as the prefab set it, so it should already be inactive; otherwise two
		/// views could show at once.
		/// </summary>
		void Awake()
		{
			switchMonster_.SetActive(false);
			switchGear_.SetActive(true);
		}

		public void ChangeShowInfo(bool isEvolve = false)
		{
			// From gear or evolve this branch always goes to monster, so a stale evolve view is
			// hidden as well.
			if (isEvolve == false) {
				if (switchMonster_.activeSelf == true) {
					switchMonster_.SetActive (false);
					switchGear_.SetActive (true);
					switchEvolve_.SetActive (false);
				} else {
					switchMonster_.SetActive (true);
					switchGear_.SetActive (false);
					switchEvolve_.SetActive (false);
				}
			} else {
				// When none of the three objects is active, no branch matches and nothing changes.
				// SimMonsterDetailprofileView.ChangeModels runs the same cycle, so the button
				// state and the shown model stay in step only if both are called together.
				if (switchMonster_.activeSelf == true) {
					switchMonster_.SetActive (false);
					switchGear_.SetActive (true);
					switchEvolve_.SetActive (false);
				}else if(switchGear_.activeSelf == true){
					switchMonster_.SetActive (false);
					switchGear_.SetActive (false);
					switchEvolve_.SetActive (true);
				}else if(switchEvolve_.activeSelf == true){
					switchMonster_.SetActive (true);
					switchGear_.SetActive (false);
					switchEvolve_.SetActive (false);
				}
			}
		}
	}
}
