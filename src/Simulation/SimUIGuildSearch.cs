/*
 * Backs the guild search form, exposing the name and ID fields and the filter and search buttons
 * to SimGuildSearchWindow, which attaches its own callbacks. TextUpdate shows each filter as the
 * text of the matching guild base entry, or the "select all" text when its id is 0. Update trims
 * the name to 8 and the ID to 9 characters once a field is not selected, and stores the exceeded
 * limit in overCharacter. The window shows that number in a notice and resets it to 0.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
//----------------------------------------
public class SimUIGuildSearch : MonoBehaviour
{

	/// <summary>
	/// Zero means nothing to report; otherwise it holds the limit that was exceeded: 8 for the
	/// name, 9 for the ID.
	/// </summary>
	private int overCharacter_ = 0;
	//----------------------------------------
	// unity inspector settings

	[SerializeField] private UIInput		_inputName;
	[SerializeField] private UIInput		_inputId;
	[SerializeField] private UILabel		_labelPolicy;
	[SerializeField] private SimUIButton	_buttonPolicy;
	[SerializeField] private UILabel		_labelScale;
	[SerializeField] private SimUIButton	_buttonScale;
	[SerializeField] private UILabel		_labelLevel;
	[SerializeField] private SimUIButton	_buttonLevel;
	[SerializeField] private UILabel		_labelJoin;
	[SerializeField] private SimUIButton	_buttonJoin;
	[SerializeField] private UILabel		_labelBattleRank;
	[SerializeField] private SimUIButton	_buttonBattleRank;
	[SerializeField] private SimUIButton	_buttonSearchName;
	[SerializeField] private SimUIButton	_buttonSearchId;
	[SerializeField] private SimUIButton	_buttonSearchFriend;
	[SerializeField] private SimUIButton	_buttonSearch;

	//----------------------------------------
	// api
	
	//----------------------------------------
	
	public UIInput inputName
	{
		get{ return _inputName; }
		set{ _inputName = value; }
	}
	
	//----------------------------------------
	
	public UIInput inputId
	{
		get{ return _inputId; }
		set{ _inputId = value; }
	}

	//----------------------------------------
	
	public SimUIButton buttonScale
	{
		get{ return _buttonScale;	}
		set{ _buttonScale = value;	}
	}
	
	//----------------------------------------
	
	public SimUIButton buttonPolicy
	{
		get{ return _buttonPolicy;	}
		set{ _buttonPolicy = value;	}
	}
	
	//----------------------------------------
	
	public SimUIButton buttonJoin
	{
		get{ return _buttonJoin;}
		set{ _buttonJoin = value;}
	}
	
	//----------------------------------------
	
	public SimUIButton buttonLevel
	{
		get{ return _buttonLevel;}
		set{ _buttonLevel = value;}
	}

	//----------------------------------------
	
	public SimUIButton buttonRank
	{
		get{ return _buttonBattleRank;}
		set{ _buttonBattleRank = value;}
	}

	//----------------------------------------
	
	public SimUIButton buttonSearchName
	{
		get{ return _buttonSearchName;}
		set{ _buttonSearchName = value;}
	}

	//----------------------------------------
	
	public SimUIButton buttonSearchId
	{
		get{ return _buttonSearchId;}
		set{ _buttonSearchId = value;}
	}

	//----------------------------------------
	
	public SimUIButton buttonSearchFriend
	{
		get{ return _buttonSearchFriend;}
		set{ _buttonSearchFriend = value;}
	}

	//----------------------------------------
	
	public SimUIButton buttonSearch
	{
		get{ return _buttonSearch;}
		set{ _buttonSearch = value;}
	}
	
	//----------------------------------------

	public int overCharacter
	{
		get { return overCharacter_; }
		set { overCharacter_ = value; }
	}
	
	//----------------------------------------

    public void Start()
	{
		if (_inputName != null)
		{
			// Refits the displayed text on every change.
			_inputName.onChange.Add(
			    new EventDelegate(
			        delegate() { SimTextUtil.JustFit(_inputName); }
			        )
			    );
		}
		if (_inputId != null)
		{
			_inputId.onChange.Add(
			    new EventDelegate(
			        delegate() { SimTextUtil.JustFit(_inputId); }
			        )
			    );
		}
		overCharacter_ = 0;
	}

	//----------------------------------------

	public void Setup()
	{

	}

	//----------------------------------------

	public void TextUpdate(int scaleId, int policyId, int joinId, int levelId, int rankId)
	{
		// Id 0 means the filter is unset and shows the shared "select all" text; any other id is
		// looked up in the matching guild base list, so scaleId 3 shows the text of the scale
		// entry with id 3.
		if (scaleId != 0)
		{
			_labelScale.text = SimParamManager.jsonGameBaseData.guildBase.scale
											.Find( p => p.id == scaleId).text;
		}
		else
		{
			_labelScale.text = DRAROTEC.SysTextData.GetText("guild_select_all");
		}

		if (policyId != 0)
		{
			_labelPolicy.text      = SimParamManager.jsonGameBaseData.guildBase.activity
											.Find( p => p.id == policyId).text;
		}
		else
		{
			_labelPolicy.text      = DRAROTEC.SysTextData.GetText("guild_select_all");
		}

		if (joinId != 0) 
		{
			_labelJoin.text        = SimParamManager.jsonGameBaseData.guildBase.admission
											.Find( p => p.id == joinId).text;
		}
		else
		{
			_labelJoin.text        = DRAROTEC.SysTextData.GetText("guild_select_all");
		}
		
		if (levelId != 0)
		{
			_labelLevel.text       = SimParamManager.jsonGameBaseData.guildBase.level
											.Find( p => p.id == levelId).text;
		}
		else
		{
			_labelLevel.text       = DRAROTEC.SysTextData.GetText("guild_select_all");
		}
		
		if (rankId != 0)
		{
			// The rank label reads from the gvgRank list, whose id the search window sends as
			// gvgRankId.
			_labelBattleRank.text  = SimParamManager.jsonGameBaseData.guildBase.gvgRank
											.Find( p => p.id == rankId).text;
		}
		else
		{
			_labelBattleRank.text  = DRAROTEC.SysTextData.GetText("guild_select_all");
		}
	}
	
	//----------------------------------------

	public void SetInputCollider(bool isInput)
	{
		_inputName.GetComponent<Collider>().enabled = isInput;
		_inputId.GetComponent<Collider>().enabled = isInput;
		// Deselecting when input is turned off lets Update apply the limits, since it only trims
		// fields that are not selected.
		if (!isInput)
		{
			_inputName.isSelected = false;
			_inputId.isSelected = false;
		}
	}
	
	//----------------------------------------

    private void Update()
    {
        // A 12-character name keeps its first 8 characters and sets overCharacter_ to 8.
        if ( ! _inputName.isSelected && _inputName.value.Length > 8)
        {
            _inputName.value = _inputName.value.Substring(0, 8);
			overCharacter_ = 8;
        }
		// This check runs after the name check, so if both fields are too long in the same frame
		// the value left is 9.
		if ( ! _inputId.isSelected && _inputId.value.Length > 9)
        {
            _inputId.value = _inputId.value.Substring(0, 9);
			overCharacter_ = 9;
        }
    }
}
}
