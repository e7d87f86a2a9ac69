/*
 * Every frame, starting in Start, shows the horizontal decoration root only while the width of
 * SysCameraClip.ClippingRect is below 0.9999, and hides it otherwise.
 */
using UnityEngine;

namespace Simulation {
/// <summary>
/// サイド飾り
/// </summary>
public class SimUISideDecoration : MonoBehaviour {
	[SerializeField]
	private GameObject _rootHorizontal;
	[SerializeField]
	private GameObject _rootVertical;

	#region functions
	void Start()
	{	
		updateDecoration_();
	}
	
	void Update()
	{
		updateDecoration_();
	}
	
	void updateDecoration_()
	{
		var r = DRAROTEC.SysCameraClip.ClippingRect;
		
		if(_rootHorizontal != null) {
			_rootHorizontal.SetActive(r.width < 0.9999f);
		}
	}
	#endregion
}
}
