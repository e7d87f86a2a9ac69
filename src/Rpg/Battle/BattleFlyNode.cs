/*
 * Flies an effect node along an arc from a start point to a target point over its PurgeTime, using
 * a per-frame phase machine: begin, optional bind wait, flying, finish, then idle. During the bind
 * wait, LateUpdate keeps snapping the node to its anchored end, which is the start, or the target
 * when reversed. The end points change only through UpdateStartPos and UpdateTargetPos, so callers
 * set them before the flight. onFlying reports each frame's eased progress, and onFinished fires
 * once before Purge.
 */
using UnityEngine;
using System;

namespace Rpg.Battle
{
	public class BattleFlyNode : BattleEffectBaseNode
	{
		public Func<float, float> interpFunc;
		public Action onFinished;
		public Action<BattleFlyNode,float> onFlying;

		Vector3 startPos;
		Vector3 targetPos;
		int phase;
		float purgeRecp = 1.0f;


		//-- Property --//
		public override bool IsBundable{ get{ return false; } }

		public Vector3 StartPos{ get{ return startPos; } }

		public Vector3 TargetPos{ get{ return targetPos; } }

		public Transform Parent{ get; set; }

		public Vector3 Offset{ get; set; }

		public bool IsWorldSpace{ get; set; }

		public Transform Target{ get; set; }

		public Vector3 TargetOffset{ get; set; }

		public bool IsTargetWorldSpace{ get; set; }

		public Vector3 Rotation{ get; set; }

		public float Tangent{ get; set; }

		public float BindTime{ get; set; }

		public bool IsReverse{ get; set; }

		public bool Tracing{ get; set; }


		//-- Method --//
		void OnEnable()
		{
			// Re-enabling a pooled node restarts it at the begin phase.
			this.phase = 0;
		}

		void OnDisable()
		{
			// Dropped so a reused node never calls a previous user's handlers.
			this.onFlying = null;
			this.onFinished = null;
		}

		void Update()
		{
			switch( this.phase )
			{
			case 0:
				// begin
				this.purgeRecp = ( this.PurgeTime >= Mathf.Epsilon ) ? 1.0f / this.PurgeTime : 0.0f;
				if( this.BindTime <= 0.0f )
				{
					this.phase = 2;
					// goto runs the chosen phase in this same frame instead of waiting one.
					goto case 2;
				}
				else
				{
					this.phase = 1;
					goto case 1;
				}
				
			case 1:
				// bind wait
				this.BindTime -= Time.deltaTime;
				if( this.BindTime <= 0.0f )
				{
					this.phase = 2;
				}
				break;
				
			case 2:
				// flying
				this.PurgeTime -= Time.deltaTime;
				if( this.PurgeTime > 0.0f )
				{
					// t rises from 0 to 1 as PurgeTime runs down: PurgeTime 0.5 gives purgeRecp 2,
					// so with 0.3 left t is 0.4.
					float t = Mathf.Clamp01( 1.0f - this.PurgeTime * purgeRecp );
					if( IsReverse ) t = 1.0f - t;
					if( interpFunc != null ) t = interpFunc( t );
					// Parabolic lift that is zero at both ends and Tangent/4 at t = 0.5; at t =
					// 0.4 it is 0.24 × Tangent.
					float high = Tangent * t * ( 1.0f - t );
					Vector3 pos = Vector3.Lerp( startPos, targetPos, t ) + Vector3.up * high;
					Facing( pos );
					CachedTrans.position = pos;
					if( onFlying != null ) onFlying( this, t );
				}
				else
				{
					Facing( targetPos );
					CachedTrans.position = (IsReverse) ? startPos : targetPos;
					this.phase = 3;
				}
				break;
				
			case 3:
				// end
				if( onFinished != null ) onFinished();
				Purge();
				this.phase = 4;
				break;
			}
		}

		void LateUpdate()
		{
			if( this.phase == 1 )
			{
				if( IsReverse )
				{
					UpdateTargetPos(true);
				}
				else
				{
					UpdateStartPos(true);
				}
			}
		}

		public void UpdateStartPos( bool adjust )
		{
			CalcPosition( Parent, Offset, IsWorldSpace, adjust, out startPos );
		}

		public void UpdateTargetPos( bool adjust )
		{
			CalcPosition( Target, TargetOffset, IsTargetWorldSpace, adjust, out targetPos );
		}

		void CalcPosition( Transform trans, Vector3 offset, bool isWorldSpace, bool adjust, out Vector3 pos )
		{
			// Local space runs offset through the transform's rotation and scale. adjust also
			// snaps the node there and sets its rotation from the Euler Rotation.
			pos = ( isWorldSpace ) ? trans.position + offset : trans.TransformPoint( offset );
			if( adjust )
			{
				CachedTrans.position = pos;
				Quaternion rot = Quaternion.Euler( Rotation );
				CachedTrans.rotation = ( isWorldSpace ) ? rot : trans.rotation * rot;
			}
		}

		void Facing( Vector3 target )
		{
			if( Tracing ) CachedTrans.LookAt( target );
		}
	}

}
