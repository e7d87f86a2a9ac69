/*
 * Shows a quest room's members and its details: comment, requirement, auto and continue-limit
 * markers, and silver or gold mission markers, each driven by its own setter. Setup gives members
 * their indices and clears the limitation panel.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIQuestRoom : MonoBehaviour
	{
		#region // visual member

		[SerializeField] SimUIQuestRoomMember[] _members;
		[SerializeField] GameObject _goRec;
		[SerializeField] SimUIQuestLimitation _questLimitation;
		[SerializeField] GameObject _goComment;
		[SerializeField] UILabel[] _labelComments;
		[SerializeField] GameObject _goRequirement;
		[SerializeField] UILabel[] _labelRequirements;
		[SerializeField] GameObject _goAuto;
		[SerializeField] GameObject _goContinueLimit;
		[SerializeField] GameObject[] _goSilvers;
		[SerializeField] GameObject[] _goGolds;

		#endregion


		#region // accessor
		
		public SimUIQuestRoomMember[] members { get { return _members; } }
		public bool showRec { set { _goRec.SetActive( value ); } }
		
		public void SetupQuestLimitation(SimJsonQuestQualifyData jsonData)
		{
		}

		public string comment
		{
			set
			{
				// A null or empty comment hides the comment area; otherwise every comment label
				// gets the same text.
				if ( value.IsNullOrEmpty() )
				{
					_goComment.SetActive( false );
				}
				else
				{
					_goComment.SetActive( true );
					_labelComments.ForEach( p => p.text = value );
				}
			}
		}

		public void SetRequirement( SimJsonRequirementBaseData jsonData )
		{
			// A requirement without a name hides the requirement area.
			if ( jsonData.name.IsNullOrEmpty() )
			{
				_goRequirement.SetActive( false );
			}
			else
			{
				_goRequirement.SetActive( true );
				_labelRequirements.ForEach( p =>
				{
					p.text = jsonData.name;
					// Requirements flagged as kick use SimQuestRequirement's kick colour, all
					// others its normal colour.
					p.color = jsonData.kick ? SimQuestRequirement.colorKick : SimQuestRequirement.colorNormal;
				} );
			}
		}

		/// <summary>
		/// The auto marker shows only for value 0.
		/// </summary>
		public int auto { set { _goAuto.SetActive( value == 0 ); } }

		/// <summary>
		/// The continue-limit marker shows only for value 1.
		/// </summary>
		public int continueLimit { set { _goContinueLimit.SetActive( value == 1 ); } }

		// 1 = シルバーミッション成功済み
		// 2 = ゴールドミッション成功済み
		public int superMulti
		{
			// Any value other than 1 or 2, such as 0, hides both marker sets.
			set
			{
				foreach ( var go in _goSilvers )
				{
					go.SetActive( value == 1 );
				}
				foreach ( var go in _goGolds )
				{
					go.SetActive( value == 2 );
				}
			}
		}

		#endregion


		#region // function

		public void Setup()
		{
			int listIndex = 0;
			foreach ( var member in _members )
			{
				// Members get indices 0, 1, 2 and so on in array order.
				member.Setup( listIndex++ );
			}
			_questLimitation.Clear();
		}

		#endregion
	}
}
