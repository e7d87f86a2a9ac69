/*
 * Holds a guild info button and its name label so other code can read or replace both through
 * properties.
 */
using UnityEngine;

namespace Simulation {
//----------------------------------------
public class SimUIGuildInfoButton : MonoBehaviour
{
	//----------------------------------------
	// fields

	// component
	[SerializeField] private SimUIButton _allButton;
	[SerializeField] private UILabel _nameLabel;

	//----------------------------------------
	// properties
	
	public UILabel nameLabel
	{
		get{ return _nameLabel; }
		set{ _nameLabel = value; }
	}

	public SimUIButton allButton
	{
		get { return _allButton; }
		set{ _allButton = value; }
	}
}
}
