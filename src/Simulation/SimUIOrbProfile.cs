/*
 * Fills an orb profile panel with the orb's name, level text and level label, and instantiates an
 * orb icon under the icon root. One overload works from an owned orb's data, and the other works
 * from an orb id and a level alone.
 */
using UnityEngine;

using DRAROTEC;


namespace Simulation
{
public class SimUIOrbProfile : MonoBehaviour
{
	private	SimUIOrbIcon	orbIcon_;

	[SerializeField]
	private	UILabel		_nameLabel;

	[SerializeField]
	private	UILabel		_profileLabel;
	
	[SerializeField]
	private	UILabel		_levelLabel;
	
	[SerializeField]
	private	Transform	_iconRoot;
	
	[SerializeField]
	private	SimUIButton	_button;
	public	SimUIButton	okButton
	{
		get { return _button; }
		set { _button = value; }
	}
	
	[SerializeField]
	private	Animation	_anim;
	public	Animation	anim
	{
		get { return _anim; }
	}
	
	public void Setup( SimJsonOrbData orbData, int orbLevel )
	{
		// A null orb returns before any label changes.
		if ( orbData == null )
		{
			return;
		}
		SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetOrbBaseData( orbData.id );

		_nameLabel.text = orbBaseData.name;
		
		// Level data and the level label come from the orbLevel argument, not from the level held
		// in orbData.
		SimJsonOrbLevelBaseData levelBaseData = SimBaseDataUtil.GetOrbLevelBaseData( orbData.id, orbLevel );
		_profileLabel.text = levelBaseData.text;

		_levelLabel.text = SysTextData.GetText( "profile_level" ) + " " + orbLevel.ToString();
		
		// Each call instantiates a new icon under _iconRoot and stores it in orbIcon_.
		orbIcon_ = SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab" ).InstantiateAsChild( _iconRoot ).GetComponent<SimUIOrbIcon>();
		orbIcon_.Setup( orbData );
	}
	
	public void Setup( int orbId, int orbLevel )
	{
		// Base data is looked up by id alone, so this overload needs no owned orb.
		SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetOrbBaseData( orbId );
		
		_nameLabel.text = orbBaseData.name;
		
		SimJsonOrbLevelBaseData levelBaseData = SimBaseDataUtil.GetOrbLevelBaseData( orbId, orbLevel );
		_profileLabel.text = levelBaseData.text;
		
		_levelLabel.text = SysTextData.GetText( "profile_level" ) + " " + orbLevel.ToString();
		
		orbIcon_ = SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab" ).InstantiateAsChild( _iconRoot ).GetComponent<SimUIOrbIcon>();
		// The icon is set up from the same id and level shown in the labels.
		orbIcon_.Setup( orbId, orbLevel, true );
	}
}
}
