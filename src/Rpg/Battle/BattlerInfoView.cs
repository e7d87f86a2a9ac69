/*
 * Shows a battler's aura name, aura and time gauges, and a short aura-status popup. DispAuraStatus
 * shows and plays the popup, and UpdateAura hides it once its animation stops.
 */
using UnityEngine;

namespace Rpg.Battle
{
	public class BattlerInfoView : MonoBehaviour
	{
		[System.Serializable]
		protected class AuraStatus {
			public GameObject root;
			public UILabel label;
			public Animation anim;
		}

		[SerializeField]
		protected AuraStatus dispAuraStatus;
		
		[SerializeField] 
		protected GameObject auraRoot = null;

		[SerializeField] 
		protected UISlider auraGauge = null;
		
		[SerializeField]
		protected UISlider timeGauge = null;
		
		[SerializeField]
		protected UILabel dispAuraName = null;
		
		public string AuraName
		{
			set{
				dispAuraName.text = value;
			}
		}

		public float AuraGauge
		{
			set{
				auraGauge.value = value;
			}
		}

		public float TimeGauge
		{
			set{
				timeGauge.value = value;
			}
		}

		public void DispAuraStatus(string status) {

			dispAuraStatus.root.SetActive(true);
			dispAuraStatus.label.text = status;
			dispAuraStatus.anim.Rewind ();
			dispAuraStatus.anim.Play ();
		}
	
		/// <summary>
		/// The root and the gauge toggle independently, and null references are skipped.
		/// </summary>
		public void ShowAura( bool root, bool gauge )
		{
			if ( auraRoot != null )
			{
				auraRoot.SetActive( root );
			}
			if ( auraGauge != null )
			{
				auraGauge.gameObject.SetActive( gauge );
			}
		}

		/// <summary>
		/// Nothing in this class calls it, so a subclass must call it regularly or the popup stays
		/// visible after its animation ends.
		/// </summary>
		protected void UpdateAura() {
			
			if( dispAuraStatus.root.activeSelf &&
			   dispAuraStatus.anim.isPlaying == false ) {
				
				dispAuraStatus.root.SetActive(false);
			}
		}
	}
}
