// RpgIfTitle.cs
using UnityEngine;

namespace Rpg {
public class RpgIfTitle : MonoBehaviour {
	/// <summary>
	/// Assigned only through the inspector; the read-only property exposes it.
	/// </summary>
	[SerializeField] private UIEventListener _eventListener;
	public UIEventListener eventListener{get{ return _eventListener; }}
}

} // namespace Rpg
