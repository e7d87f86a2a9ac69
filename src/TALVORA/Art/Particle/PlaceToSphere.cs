using UnityEngine;

namespace TALVORA.Art.Particle 
{
	[RequireComponent (typeof (ParticleSystem))]
	[RequireComponent (typeof (ParticleSystem))]
	[ExecuteInEditMode]
	[AddComponentMenu("Effects/Particle System/Place To Sphere")]
	public class PlaceToSphere : MonoBehaviour
	{
		// 전개는 LateUpdate에서 실시한다.
		// Particle System 사용을 위해 컴포넌트를 이용한다.
		ParticleSystem m_System;
		ParticleSystem.Particle[] m_Particles;

		public AnimationCurve particleDensity;

		public float radius = 1.0f;
		public float minimumRadiusOffset = 0.02f;
		public float thetaScale = 28.0f;

		public PlaceToSphere()
		{
			// 기본 밀도 커브는 1.0에서 0.0으로 감소
			particleDensity = new AnimationCurve();
			// The -1.5 tangents at both keys shape the fall from 1 at the start to 0 at the end.
			particleDensity.AddKey(new Keyframe(0.0f, 1.0f, 0.0f, -1.5f));
			particleDensity.AddKey(new Keyframe(1.0f, 0.0f, -1.5f, 0.0f));
		}

		void Start () {
			InitializeIfNeeded();
		}

		void LateUpdate ()
		{
			InitializeIfNeeded();

			// 파티클이 종료되었다면 좌표 이동을 하지 않는다.
			if (m_System.time == m_System.duration) {
				return;
			}

			int count = m_System.GetParticles(m_Particles);

			for (int i = 0; i < count; i++) {
				// This divides by maxParticles, not by the live count. With 10 of 100 alive, the
				// curve is sampled only from 0 to 0.09.
				float normDensity = particleDensity.Evaluate((float)i / (float)m_System.maxParticles);
				
				Vector3 pos = Vector3.zero;
				// angle1 winds thetaScale turns around Y. angle2 is the polar angle, kept off the
				// poles: an offset of 0.02 limits it to 0.02π to 0.98π.
				float angle1 = normDensity * thetaScale * 2 * Mathf.PI;
				float angle2 = ((normDensity * (1-minimumRadiusOffset * 2) + minimumRadiusOffset) * Mathf.PI);

				float cosAngle2 = Mathf.Cos(angle2);
				float sinAngle2 = Mathf.Sin(angle2);

				// These are spherical coordinates with Y as the pole axis, centred at zero.
				pos.x = Mathf.Sin(angle1) * radius * sinAngle2;
				pos.y = cosAngle2 * radius;
				pos.z = Mathf.Cos(angle1) * radius * sinAngle2;

				m_Particles[i].position = pos;
			}

			m_System.SetParticles(m_Particles, count);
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
				m_Particles = new ParticleSystem.Particle[m_System.maxParticles];
			}
		}
	}
}
