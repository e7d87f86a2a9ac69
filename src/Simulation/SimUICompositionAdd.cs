/*
 * Holds up to ten icon slots for an add effect, plus an animation and two frame offsets exposed
 * through properties. Each Setup call fills slot num: null data hides that slot's GameObject, and
 * otherwise the gear or gem icon prefab is instantiated under the slot's root and set up.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUICompositionAdd : MonoBehaviour
	{
		[SerializeField] private Animation _animation;
		[SerializeField] private float _addAdjustFrame;
		[SerializeField] private float _baseAdjustFrame;
		[SerializeField] private Transform[] _iconRoot = new Transform[10];
		[SerializeField] private GameObject[] _goIcon = new GameObject[10];

		/// <summary>
		/// Indexed by the same num as _iconRoot and _goIcon.
		/// </summary>
		private SimUIGearIcon[] gearIcon_ = new SimUIGearIcon[10];
		public Animation addAnimation
		{
			get
			{
				return _animation;
			}
			set
			{
				_animation = value;
			}
		}

		public float addAdjustFrame
		{
			get
			{
				return _addAdjustFrame;
			}
		}

		public float baseAdjustFrame
		{
			get
			{
				return _baseAdjustFrame;
			}
		}

		private SimUIGemIcon[] gemIcon_ = new SimUIGemIcon[10];

		/// <summary>
		/// Non-null data does not reactivate a slot hidden by an earlier null call, and num must
		/// fall within the arrays.
		/// </summary>
		public void Setup(int num, SimJsonGearData gearData = null)
		{
			if (gearData == null)
			{
				_goIcon[num].SetActive(false);
				return;
			}
			GameObject IconPrefab = SimResourceManager.GetPrefab(
				"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab");
			gearIcon_[num] =
					IconPrefab.InstantiateAsChild(_iconRoot[num]).GetComponent<SimUIGearIcon>();
			gearIcon_[num].Setup(gearData, false, false);
		}

		public void Setup(int num, SimJsonGemData gemData)
		{
			if (gemData == null)
			{
				_goIcon[num].SetActive(false);
				return;
			}
			GameObject IconPrefab = SimResourceManager.GetPrefab(
				"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGemIcon.prefab");
			gemIcon_[num] = IconPrefab.InstantiateAsChild(_iconRoot[num]).GetComponent<SimUIGemIcon>();
			gemIcon_[num].Setup(gemData, false);
		}
	}
}
