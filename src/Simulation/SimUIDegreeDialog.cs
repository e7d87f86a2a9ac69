/*
 * Fills a degree dialog from a SimJsonDegreeData: Setup passes the data to the hunter degree view
 * and shows its condition text, while the buttons and animation are exposed for callers to wire
 * up.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    //--------------------------------------------------------------------------------
	/// <summary>
    /// Degree Dialog クラス
    /// 
	/// </summary>
    //--------------------------------------------------------------------------------
    public class SimUIDegreeDialog : MonoBehaviour
    {
        [SerializeField] private UILabel _labelDetail;
        [SerializeField] private SimUIHunterDegree _degree;
        [SerializeField] private SimUIButton _buttonChange;
        [SerializeField] private SimUIButton _buttonOK;
		
		[SerializeField] private Animation _anime;
		
        public SimUIButton buttonChange{
        	get { return _buttonChange;}
        }
        
        public SimUIButton buttonOK{
        	get { return _buttonOK;}
        }
        
        public Animation anime{
        	get { return _anime;}
        }
        
        /// <summary>
        /// jsonData must be non-null, since both lines dereference it.
        /// </summary>
        public void Setup(SimJsonDegreeData jsonData)
        {
        	_degree.Setup(jsonData);
        	
        	_labelDetail.text = jsonData.condition;
        }
		
    } // class SimUIDegreeDialog
} // namespace Simulation
