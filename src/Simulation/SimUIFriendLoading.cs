/*
 * Exposes the loading overlay's button so a window can attach a cancel handler.
 */
using DRAROTEC;
using UnityEngine;
using UnityEngine.Events;
namespace Simulation
{
	public class SimUIFriendLoading : MonoBehaviour 
	{
		[SerializeField] private SimUIButton	_button;
		public SimUIButton button 		{ get { return this._button; } }
	}
}
