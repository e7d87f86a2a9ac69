/*
 * Fills a detail dialog from one SimJsonGearAffectExInfoData. Setup writes the title, name and
 * message labels and shows the count block only for a positive param1. okButton and animOpen
 * expose the button and open animation to callers.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIDetailAffectExDialog : MonoBehaviour
	{

	    [SerializeField]
	    private UILabel			_labelTitle;

	    [SerializeField]
	    private UILabel			_labelName;
	    [SerializeField]
	    private UILabel			_labelDetail;
	    [SerializeField]
	    private UILabel			_labelCount;

	    [SerializeField]
	    private GameObject		_goCount;


	    [SerializeField]
	    private SimUIButton		_button;
	    [SerializeField]
	    private Animation		_animOpen;

	    public SimUIButton		okButton{get{return _button;}set{_button = value;}}
	    public Animation		animOpen{get{return _animOpen;}}


	    public void Setup( SimJsonGearAffectExInfoData affectInfo )
	    {
	        // A null argument returns at once and leaves every label as it was.
	        if( affectInfo == null )return;
	        
	        // The key is built from type padded to two digits, so type 3 gives "affect_ex03"; the
	        // text for "profile_detail" is appended to it.
	        _labelTitle.text = DRAROTEC.SysTextData.GetText("affect_ex"+affectInfo.type.ToString("D2"))+DRAROTEC.SysTextData.GetText("profile_detail");
	        _labelName.text = affectInfo.title;
	        _labelDetail.text = affectInfo.message;
	        
	        // A zero or negative param1 hides the count block, and its label keeps any earlier
	        // text.
	        if( 0 < affectInfo.param1 )
	        {
	            _goCount.SetActive( true );
	            _labelCount.text = affectInfo.param1.ToString();
	        }
	        else
	        {
	            _goCount.SetActive( false );
	        }
		}
	}
}
