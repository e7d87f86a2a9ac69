/*
 * Holds the object's world rotation fixed at a stored quaternion by writing it back in every
 * Update, so parent or animation motion cannot turn it. The stored value is the rotation at Start,
 * the rotation when RotateSet is called, or a fixed value. It can also switch emission on the
 * listed particle systems.
 */
using UnityEngine;

public class EffectRotationFixid : MonoBehaviour {

	private Quaternion trans;
	/// <summary>
	/// Set by both public setters so that a later Start does not overwrite a rotation chosen before
	/// it.
	/// </summary>
	private bool rotateSet = false;
	
	[SerializeField] private GameObject[] particleObj;

	void Start () {
		if (!rotateSet) {
			trans = transform.rotation;
			rotateSet = true;
		}
	}


	//回転を変える
	public void RotateSet () {
		trans = transform.rotation;
		rotateSet = true;
	}
	public void LockRotatereForward () {
		trans = new Quaternion(0f, 0.7f, 0f, 0.7f);
		rotateSet = true;
	}

	public void ParticleEmissionEnable(bool enable){
		// Objects without a ParticleSystem are skipped, but every entry must be non-null.
		for( var i = 0 ; i < particleObj.Length ; i ++){
			var particle = particleObj[i].GetComponent<ParticleSystem>();
			if(particle != null)
				particle.enableEmission = enable;
		}

	}
	
	void Update () {
		transform.rotation = trans;
	}
}
