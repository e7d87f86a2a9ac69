/*
 * Shows a quest's qualification message in a panel, or hides the panel when there is no message.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIQuestLimitation : MonoBehaviour
	{
		#region // visual member

		[SerializeField] GameObject _root;
		[SerializeField] UILabel _labelMessage;

		#endregion

		#region // function
		
		public void Setup(SimJsonQuestQualifyData qualifyData)
		{
			// A null record passes null on, which takes the same hide path as an empty message.
			Setup(qualifyData != null ? qualifyData.message : null);
		}
		
		public void Setup(string qualify)
		{
			if ( ! qualify.IsNullOrEmpty() )
			{
				_root.SetActive(true);
				_labelMessage.text = qualify;
			}
			else
			{
				_root.SetActive(false);
			}
		}

		public void Clear()
		{
			// Clearing is just Setup with an empty string, which hides the root object.
			Setup( string.Empty );
		}
		
		#endregion
	}
}
