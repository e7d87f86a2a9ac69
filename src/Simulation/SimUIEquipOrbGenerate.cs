/*
 * Fills one orb-generation recipe entry: name, level text, gained count and level label from the
 * recipe orb's base data, plus an orb icon placed under orbRoot.
 */
using UnityEngine;

using DRAROTEC;


namespace Simulation
{
public class SimUIEquipOrbGenerate : MonoBehaviour
{
	private	SimJsonOrbRecipeData	recipeData_;
	private	SimUIOrbIcon			orbIcon_;
	
	[SerializeField]
	private	UILabel			_nameLabel;
	public	UILabel			nameLabel
	{
		get { return _nameLabel; }
		set { _nameLabel = value; }
	}
	
	[SerializeField]
	private	UILabel			_textLabel;
	public	UILabel			textLabel
	{
		get { return _textLabel; }
		set { _textLabel = value; }
	}
	
	[SerializeField]
	private	UILabel			_gainLabel;
	public	UILabel			gainLabel
	{
		get { return _gainLabel; }
		set { _gainLabel = value; }
	}
	
	[SerializeField]
	private	UILabel			_levelLabel;

	[SerializeField]
	private	Transform		_orbRoot;
	public	Transform		orbRoot
	{
		get { return _orbRoot; }
		set { _orbRoot = value; }
	}
	
	[SerializeField]
	private	SimUIButton		_detailButton;
	public	SimUIButton		detailButton
	{
		get { return _detailButton; }
	}
	
	public void Setup( SimJsonOrbRecipeData recipeData, int orbNum, int level = 1 )
	{
		// A null recipe returns before any label or stored data changes.
		if ( recipeData == null )
		{
			return;
		}
		recipeData_ = recipeData;
		SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetOrbBaseData( recipeData_.id );
		// Level data comes from the level argument, which defaults to 1.
		SimJsonOrbLevelBaseData levelBaseData = SimBaseDataUtil.GetLevelBaseData( orbBaseData, level );
		
		_nameLabel.text = orbBaseData.name;
		_textLabel.text = levelBaseData.text;
		_gainLabel.text = orbNum.ToString();
		// Example: with level 3 the label is the "profile_level" text, a space and 3.
		_levelLabel.text = SysTextData.GetText( "profile_level" ) + " " + levelBaseData.level;

		// The icon is instantiated on the first Setup only, set up from the recipe id at level 1
		// with the possession count hidden. Later calls keep that icon as it is.
		if ( orbIcon_ == null )
		{
			orbIcon_ = SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab" ).InstantiateAsChild( _orbRoot ).GetComponent<SimUIOrbIcon>();
			orbIcon_.Setup( recipeData_.id, 1, true );
			orbIcon_.showPossession = false;
		}
	}
}
}
