/*
 * Pushes a transform back along local z by up to 0.3 and returns it over half a second, measured
 * from the resting position taken at Start. It only sets isDone and leaves removing the component
 * to its owner.
 */
using UnityEngine;

namespace Rpg {

//■弾き返し
public class RpgUnitReflectAnimation : MonoBehaviour
{

///--------------------------------------------------------------------------------
///インターフェース

public bool	isDone	{get{return isDone_;}}

///--------------------------------------------------------------------------------

private bool	isDone_;
private float	time_;
private Vector3	basePosition_;

void Start()
{
	basePosition_ = this.transform.localPosition;
	time_ = 0.0f;
}

void OnDestroy()
{
	this.transform.localPosition = basePosition_;
}

void Update()
{
	time_ += Time.deltaTime;
	Vector3 pos = basePosition_;
	if ( time_ < 0.1f ) {
		// Ramps in: at 0.05 s the offset is 0.3*(0.05/0.1)=0.15, and it holds at 0.3 from 0.1 s to
		// 0.3 s.
		pos.z -= 0.3f * (time_/0.1f);
	}
	else if ( time_ < 0.3f ) {
		pos.z -= 0.3f;
	}
	else if ( time_ < 0.5f ) {
		// Eases out: at 0.4 s the offset is 0.3*(0.1/0.2)=0.15, reaching zero at 0.5 s.
		pos.z -= 0.3f * ((0.5f-time_)/0.2f);
	}
	this.transform.localPosition = pos;
	
	if ( time_ >= 0.5f ) { isDone_ = true; }
}

}

}
