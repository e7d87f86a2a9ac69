/*
 * Holds the serialized button and sprite references of the URL invite quest panel and exposes them
 * read-only to the code that attaches their handlers.
 */
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// シミュレーション用UIボタン：URL招待.
	/// </summary>
	public class SimUIQuestButtonUrlInvite : MonoBehaviour {
		[SerializeField]
		SimUIButton _buttonOK = null;
		public SimUIButton buttonOK{ get{ return _buttonOK; } }

		[SerializeField]
		SimUIButton _buttonInvite = null;
		public SimUIButton buttonInvite{ get{ return _buttonInvite; } }

		[SerializeField]
		SimUIButton _buttonRequirement = null;
		public SimUIButton buttonRequirement{ get{ return _buttonRequirement; } }

		[SerializeField]
		SimUIButton _buttonRequirementCheck = null;
		public SimUIButton buttonRequirementCheck{ get{ return _buttonRequirementCheck; } }

		[SerializeField]
		UISprite _sprRequirementCheck = null;

		/// <summary>
		/// Reads and writes the check sprite's enabled state directly, so the checkbox keeps no
		/// value of its own.
		/// </summary>
		public bool requireCheck
		{
			get { return _sprRequirementCheck.enabled; }
			set { _sprRequirementCheck.enabled = value; }
		}

		[SerializeField]
		SimUIButton _buttonGearBonus = null;
		public SimUIButton buttonGearBonus{ get{ return _buttonGearBonus; } }
	}
}
