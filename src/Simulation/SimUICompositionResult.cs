/*
 * Exposes the serialized references of a result panel (two roots, skip and OK buttons, a success
 * label, and a level-up object and animation) through get/set properties with no logic of their
 * own.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUICompositionResult : MonoBehaviour
	{
		[SerializeField] private Transform _strengthRoot;
		[SerializeField] private Transform _gaugeRoot;
		[SerializeField] private SimUIButton _skipButton;
		[SerializeField] private SimUIButton _okButton;
		[SerializeField] private UILabel _successLabel;
		[SerializeField] private GameObject _levelUpObjct;
		[SerializeField] private Animation _levelUpAnim;
		public Transform strengthRoot
		{
			get
			{
				return _strengthRoot;
			}
			set
			{
				_strengthRoot = value;
			}
		}

		public Transform gaugeRoot
		{
			get
			{
				return _gaugeRoot;
			}
			set
			{
				_gaugeRoot = value;
			}
		}

		public SimUIButton skipButton
		{
			get
			{
				return _skipButton;
			}
			set
			{
				_skipButton = value;
			}
		}

		public SimUIButton okButton
		{
			get
			{
				return _okButton;
			}
			set
			{
				_okButton = value;
			}
		}

		public UILabel successLabel
		{
			get
			{
				return _successLabel;
			}
			set
			{
				_successLabel = value;
			}
		}

		/// <summary>
		/// Wraps the field _levelUpObjct; Unity binds inspector data by field name, so renaming the
		/// field would drop the assigned object.
		/// </summary>
		public GameObject levelUpObject
		{
			get
			{
				return _levelUpObjct;
			}
			set
			{
				_levelUpObjct = value;
			}
		}

		public Animation levelUpAnim
		{
			get
			{
				return _levelUpAnim;
			}
			set
			{
				_levelUpAnim = value;
			}
		}
	}
}
