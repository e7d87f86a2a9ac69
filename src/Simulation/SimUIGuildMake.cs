/*
 * Backs the guild create and edit form. Setup() prepares an empty creation form with the make
 * button shown, while Setup(guildData) prefills name and comment for editing and hides that
 * button. TextUpdate fills the active-time, policy and join labels by id from the guild base data.
 * Update trims the name to 8 and the comment to 100 characters once a field is not selected, and
 * records the name limit in overCharacter for a caller to report and reset.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
//----------------------------------------
public class SimUIGuildMake : MonoBehaviour
{

	/// <summary>
	/// Zero means no truncation to report; Update sets it to 8, the name limit, when it cuts the
	/// name.
	/// </summary>
	private int overCharacter_ = 0;
	//----------------------------------------
	// unity inspector settings

	[SerializeField] private UIInput		_inputName;
	[SerializeField] private UIInput		_inputComment;
	[SerializeField] private UILabel		_labelActiveTime;
	[SerializeField] private SimUIButton	_buttonActiveTime;
	[SerializeField] private UILabel		_labelPolicy;
	[SerializeField] private SimUIButton	_buttonPolicy;
	[SerializeField] private UILabel		_labelJoin;
	[SerializeField] private SimUIButton	_buttonJoin;
	[SerializeField] private SimUIButton	_buttonMake;
	[SerializeField] private UILabel		_labelDetail;
	[SerializeField] private UILabel		_labelTitle;

	//----------------------------------------
	// api
	
	//----------------------------------------
	
	public UIInput inputName
	{
		get{ return _inputName; }
		set{ _inputName = value; }
	}
	
	//----------------------------------------

	public UIInput inputComment
	{
		get{ return _inputComment; }
		set{ _inputComment = value; }
	}

	//----------------------------------------
	
	public SimUIButton buttonActiveTime
	{
		get{ return _buttonActiveTime;	 }
		set{ _buttonActiveTime = value;	 }
	} 
	
	//----------------------------------------
	
	public SimUIButton buttonPolicy
	{
		get{ return _buttonPolicy;	 }
		set{ _buttonPolicy = value;	 }
	} 
	
	//----------------------------------------
	
	public SimUIButton buttonJoin
	{
		get{ return _buttonJoin;}
		set{ _buttonJoin = value;}
	}

	//----------------------------------------
	
	public SimUIButton buttonMake
	{
		get{ return _buttonMake;}
		set{ _buttonMake = value;}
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
		if (_inputComment != null)
		{
			_inputComment.onChange.Add(
			    new EventDelegate(
			        delegate() { SimTextUtil.JustFit(_inputComment); }
			        )
			    );
		}
		overCharacter_ = 0;
	}

	//----------------------------------------

	public void Setup()
	{
		_labelTitle.text = DRAROTEC.SysTextData.GetText("guild_title_make");
		_buttonMake.isDisplay = true;
		_labelDetail.gameObject.SetActive(true);
		overCharacter_ = 0;
	}

	public void Setup(SimJsonGuildData guildData)
	{
		_labelTitle.text = DRAROTEC.SysTextData.GetText("guild_setup");
		
		_inputName.value = guildData.name;
		_inputComment.value = guildData.comment;
		_buttonMake.isDisplay = false;
		_labelDetail.gameObject.SetActive(false);
		overCharacter_ = 0;
	}

	//----------------------------------------

	public void TextUpdate(int timeId, int policyId, int joinId)
	{
		// Each label takes the text of the list entry whose id matches; unlike the search form
		// there is no special case for id 0.
		_labelActiveTime.text = SimParamManager.jsonGameBaseData.guildBase.activeTime
										.Find( p => p.id == timeId).text;

		_labelPolicy.text      = SimParamManager.jsonGameBaseData.guildBase.activity
										.Find( p => p.id == policyId).text;

		_labelJoin.text        = SimParamManager.jsonGameBaseData.guildBase.admission
										.Find( p => p.id == joinId).text;
	}

	//----------------------------------------

	public void SetInputCollider(bool isInput)
	{
		_inputName.GetComponent<Collider>().enabled = isInput;
		_inputComment.GetComponent<Collider>().enabled = isInput;
		// Deselecting when input is turned off also lets Update apply the length limits, since it
		// only trims fields that are not selected.
		if (!isInput)
		{
			_inputName.isSelected = false;
			_inputComment.isSelected = false;
		}
	}

	//----------------------------------------

    private void Update()
    {
        // Trimming waits until the field is not selected, so typing is not cut mid-edit; a
        // 10-character name keeps its first 8 characters.
        if ( ! _inputName.isSelected && _inputName.value.Length > 8)
        {
            _inputName.value = _inputName.value.Substring(0, 8);
			overCharacter_ = 8;
        }
		// Comments over 100 characters are cut without setting overCharacter_.
		if ( ! _inputComment.isSelected && _inputComment.value.Length > 100)
        {
            _inputComment.value = _inputComment.value.Substring(0, 100);
        }
    }
}
}
