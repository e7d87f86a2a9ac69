/*
 * Shakes a transform along its local z axis for 0.3 seconds around the position it had at Start,
 * then removes itself; OnDestroy puts the position back.
 */
using UnityEngine;

namespace Rpg {

//■ダメージ
public class RpgUnitDamagedAnimation : MonoBehaviour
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
	if ( time_ < 0.3f ) {
		// Random.value lies between 0 and 1, so z moves by anywhere from -0.1 to +0.1 each frame.
		pos.z -= 0.1f - (0.2f * Random.value);
	}
	this.transform.localPosition = pos;
	
	if ( time_ >= 0.3f ) { isDone_ = true; Destroy(this); }
}

}

}
