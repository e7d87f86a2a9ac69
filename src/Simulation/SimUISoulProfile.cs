/*
 * Fills a soul profile panel with the soul's name and text from base data and adds a soul icon
 * under _iconRoot. One overload takes a soul data object and the other a soul id; both create a
 * new icon on every call.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUISoulProfile : MonoBehaviour
	{
		[SerializeField]
		private UILabel _nameLabel;
		[SerializeField]
		private UILabel _profileLabel;
		[SerializeField]
		private Transform _iconRoot;
		[SerializeField]
		private SimUIButton _button;
		[SerializeField]
		private Animation _anim;

		public SimUIButton okButton
		{
			get
			{
				return _button;
			}
			set
			{
				 _button = value;
			}
		}

		public Animation anim
		{
			get
			{
				return _anim;
			}
		}

		private SimUISoulIcon soulIcon_;

		public void Setup(SimJsonSoulData soulData)
		{
			// A null soul returns before any label or icon is touched; this overload does not
			// check whether base data was found.
			if(soulData==null){
				return;
			}

			SimJsonSoulBaseData soulData_base = SimBaseDataUtil.GetSoulBaseData(soulData.id);
			_nameLabel.text = soulData_base.name;
			_profileLabel.text = soulData_base.text;

			soulIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab").InstantiateAsChild(_iconRoot).GetComponent<SimUISoulIcon>();
			soulIcon_.Setup(soulData);
            soulIcon_.number = -1;
		}

		public void Setup(int soulId)
		{
			SimJsonSoulBaseData soulData_base = SimBaseDataUtil.GetSoulBaseData(soulId);
			// A missing base entry for the id leaves the panel unchanged.
			if(soulData_base == null){
				return;
			}
			
			_nameLabel.text = soulData_base.name;
			_profileLabel.text = soulData_base.text;

			soulIcon_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUISoulIcon.prefab").InstantiateAsChild(_iconRoot).GetComponent<SimUISoulIcon>();
			soulIcon_.Setup(soulId);
            soulIcon_.number = -1;
		}
	}
}
