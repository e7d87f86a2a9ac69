/*
 * Holds scene references for a composition's base stage: an animation, hunter and evolve model
 * arrays, a monster model and a skip listener, all exposed through accessors. Setup instantiates a
 * gear icon under _iconRoot when given data and does nothing for null.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUICompositionBase : MonoBehaviour
	{
		private SimUIGearIcon gearIcon_;
		[SerializeField] private Transform _iconRoot = null;
		[SerializeField] private Animation _animation;
		[SerializeField] private SimUIHunterModel[] _hunterModels;
		[SerializeField] private UIEventListener _skipEvent;
		[SerializeField] private SimUIHunterModel[] _evolveModels;
		[SerializeField] private SimUIMonsterModel _monsterModel;
		public Animation baseAnimation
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

		/// <summary>
		/// The position enum's integer value indexes the serialized array, so the array order must
		/// follow that enum.
		/// </summary>
		public SimUIHunterModel GetHunterModel(SimDetailHunterPosition position)
		{
			return _hunterModels[(int)position];
		}

		public SimUIHunterModel GetEvolveModel(SimDetailHunterPosition position)
		{
			return _evolveModels[(int)position];
		}

		public SimUIMonsterModel monsterModel
		{
			get
			{
				return _monsterModel;
			}
		}

		public UIEventListener skipEvent
		{
			get
			{
				return _skipEvent;
			}
		}

		public void Setup(SimJsonGearData gearData = null)
		{
			if (null == gearData)
			{
				return;
			}
			GameObject IconPrefab = SimResourceManager.GetPrefab(
				"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab");
			gearIcon_ = IconPrefab.InstantiateAsChild(_iconRoot).GetComponent<SimUIGearIcon>();
			gearIcon_.Setup(gearData, false, false);
		}
	}
}
