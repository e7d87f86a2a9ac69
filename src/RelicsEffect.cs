/*
 * Each frame, moves the object and all its children onto the configured layer when the object's
 * own layer differs. It also offers a switch that enables or disables the assigned UIParticle
 * components.
 */
using UnityEngine;
using DRAROTEC;

public class RelicsEffect : MonoBehaviour
{
	/// <summary>
	/// A value of -1 leaves the layer untouched.
	/// </summary>
	[SerializeField]
	public int setLayerNum;

	[SerializeField]
	private UIParticle[] particle;

	[SerializeField]
	private EffectParam effectParam;
	public Camera modelCamera_;



	public void ParticleSystemEnable(bool enable){

		for( var i = 0 ; i < particle.Length ; i ++){
			 // Null entries in the array are skipped.
			 if(particle[i] != null)particle[i].enabled = enable;
		}

	}

	private void ChangeLayer() {
		if(setLayerNum != -1 && gameObject.layer != setLayerNum){
			gameObject.SetLayerRecursively ( setLayerNum, true );
		}
	}

	private void ChangeEffectScale() {
		if(effectParam != null && modelCamera_ != null){
		}
	}


	void Update () {
		ChangeLayer ();
		ChangeEffectScale ();
	}

}
