/*
 * Scales and retimes every Animation and ParticleSystem under this object. Start captures them,
 * records each particle system's base start size, start speed and gravity modifier, then applies
 * EFFECT_SPEED and EFFECT_SCALE. Update hides any renderer whose material alpha has reached zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectParam : MonoBehaviour
{
	public float EFFECT_SCALE = 1f;
	public float EFFECT_SPEED = 1f;

	private Animation[] m_anim;
	private ParticleSystem[] m_ps;

	/// <summary>
	/// These lists are indexed in step with m_ps, filled once in Start and read by BaseSetScale.
	/// </summary>
	private List<float> baseStartSize = new List<float>();
	private List<float> baseStartSpeed = new List<float>();
	private List<float> baseGravityModifier = new List<float>();

	private void Start()
	{
		m_anim = gameObject.GetComponentsInChildren<Animation>();
		m_ps = gameObject.GetComponentsInChildren<ParticleSystem>();

		baseStartSize.Clear();
		baseStartSpeed.Clear();
		baseGravityModifier.Clear();

		foreach(ParticleSystem ps in m_ps) {
			baseStartSize.Add(ps.startSize);
			baseStartSpeed.Add(ps.startSpeed);
			baseGravityModifier.Add(ps.gravityModifier);
		}

		SetPlaySpeed(EFFECT_SPEED);
		SetScale(new Vector3(EFFECT_SCALE, EFFECT_SCALE, EFFECT_SCALE));
	}

	void Update()
	{
		// 透明度が完全に0になったらメッシュを描画しない
		if(m_anim != null) {
			foreach(Animation mesh in m_anim) {
				if(mesh != null && mesh.GetComponent<Renderer>() != null) {
					if(mesh.GetComponent<Renderer>().material.color.a <= 0f)
						mesh.GetComponent<Renderer>().enabled = false;
					else
						mesh.GetComponent<Renderer>().enabled = true;
				}
			}
		}
	}

	public void SetPlaySpeed(float speed)
	{
		// Relies on m_anim and m_ps from Start, so call it only after Start has run.
		foreach(Animation anim in m_anim) {
			foreach(AnimationState state in anim) {
				state.speed = speed;
			}
		}

		foreach(ParticleSystem ps in m_ps) {
			ps.playbackSpeed = speed;
		}
	}

	public void SetScale(Vector3 scale)
	{
		gameObject.transform.localScale = scale;
		// Vector magnitude is normalised by sqrt(3), so a uniform scale of 1 gives a factor of 1.
		float s = scale.magnitude / Mathf.Sqrt(3f);
		foreach(ParticleSystem ps in m_ps)
		{
			// Multiplies the current values rather than the stored bases, so repeated calls
			// compound; BaseSetScale instead sets start size from the captured base.
			ps.startSize *= s;
			ps.startSpeed *= s;
			ps.gravityModifier *= s;
		}
	}

	public void BaseSetScale(float scale)
	{
		int i = 0;
		foreach(ParticleSystem ps in m_ps) {
			if( i >= m_ps.Length ) {
				return;
			}

			ps.startSize = baseStartSize[i] * scale;
			i++;
		}
	}
}
