using UnityEngine;

namespace TALVORA.Art.Particle {
	[RequireComponent(typeof(ParticleSystem))]
	[RequireComponent(typeof(ParticleSystem))]
	[ExecuteInEditMode]
	[AddComponentMenu("Effects/Particle System/Magnet To Target")]
	public class MagnetToTarget : MonoBehaviour {
		// 전개는 LateUpdate에서 실시한다.
		// Particle System 사용을 위해 컴포넌트를 이용한다.
		ParticleSystem m_System;
		ParticleSystem.Particle[] m_Particles;

		public Transform target;
		
		Vector3 m_TargetPos;
		
		public AnimationCurve magnetPowerCurve;
		public AnimationCurve maxSpeedCurve;

		public float magnetPowerScale = 6.0f;
		public float maxSpeedScale = 1.0f;

		public MagnetToTarget()
		{
			// 기본 커브는 전 구간 1.0
			magnetPowerCurve = new AnimationCurve();
			// Both keys have the value 1, so the curve is flat and the scale fields alone set the
			// pull and the speed cap.
			magnetPowerCurve.AddKey(new Keyframe(0.0f, 1.0f));
			magnetPowerCurve.AddKey(new Keyframe(1.0f, 1.0f));
			maxSpeedCurve = new AnimationCurve();
			maxSpeedCurve.AddKey(new Keyframe(0.0f, 1.0f));
			maxSpeedCurve.AddKey(new Keyframe(1.0f, 1.0f));
		}

		void Start () {
			InitializeIfNeeded();
		}

		void LateUpdate ()
		{
			// This runs every frame so the target position is read again each time; the system and
			// the array are set only once.
			InitializeIfNeeded();

			// 파티클의 라이프 시간 비율 (0.0~1.0)
			int numParticlesAlive = m_System.GetParticles(m_Particles);
			// This uses the system's playback time, not each particle's age, so all particles
			// share one curve value per frame. Example: time 1.5 with duration 3 gives 0.5.
			float normLifetime = m_System.time / m_System.duration;

			// 라이프 시간에 따른 마이비 강도와 속도를 계산한다.
			float magnetPower = magnetPowerCurve.Evaluate(normLifetime) * magnetPowerScale;
			float maxSpeed = maxSpeedCurve.Evaluate(normLifetime) * maxSpeedScale;

			// 각 파티클마다 이동 계산
			for (int i = 0; i < numParticlesAlive; i++) {
				// 타겟을 향하는 벡터를 계산
				Vector3 toTargetVector = (m_TargetPos - m_Particles[i].position).normalized * magnetPower * Time.deltaTime;
				// 속도를 부여
				Vector3 velocity = m_Particles[i].velocity + toTargetVector;
				// 최대 속도를 넘어가는 오버 스피드 처리
				if (velocity.magnitude > maxSpeed)
				{
					// The cap also applies to speed the particle already had, so a maxSpeed of 0
					// stops every particle.
					velocity = velocity.normalized * maxSpeed;
				}
				m_Particles[i].velocity = velocity;
			}
			
			// 각 파티클의 위치를 갱신한다.
			m_System.SetParticles(m_Particles, numParticlesAlive);
		}
		
		/// <summary>
		/// 이 컴포넌트가 의존하는 컴포넌트 등을 설정한다.
		/// 한번이라도 실행되면 다시 실행하지 않는다.
		/// </summary>
		void InitializeIfNeeded()
		{
			// 컴포넌트를 설정한다.
			if (m_System == null)
			{
				m_System = gameObject.GetComponent<ParticleSystem>();
			}
			
			// 파티클 배열을 만든다.
			if (m_Particles == null)
			{
				// The array is sized once from maxParticles; raising maxParticles later does not
				// grow it.
				m_Particles = new ParticleSystem.Particle[m_System.maxParticles];
			}
			
			// 타겟의 위치를 취득한다.
			if (target == null)
			{
				// 타겟이 없으면 월드의 0, 0, 0
				m_TargetPos = new Vector3(0.0f, 0.0f, 0.0f);
			}
			else
			{
				m_TargetPos = target.position;
			}
		}
	}
}
