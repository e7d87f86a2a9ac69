/*
 * Shows the name and type of a gear ability on an up display and a down display, splitting the
 * ability name at its first colon into a name part and a type part. SetupInit stops both
 * animations and hides both display objects, while the set methods only fill in the labels.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIEquipAbility : MonoBehaviour
	{
		[SerializeField]
		private UILabel _nameUpLabel;
		[SerializeField]
		private UILabel _typeUpLabel;
		[SerializeField]
		private Animation _upAnimation;
		[SerializeField]
		private GameObject _upObject;
		[SerializeField]
		private UILabel _nameDownLabel;
		[SerializeField]
		private UILabel _typeDownLabel;
		[SerializeField]
		private Animation _downAnimation;
		[SerializeField]
		private GameObject _downObject;

		public Animation upAnimation
		{
			get{return _upAnimation;}
			set{_upAnimation = value;}
		}

		public Animation downAnimation
		{
			get{return _downAnimation;}
			set{_downAnimation = value;}
		}

		public GameObject upObject
		{
			get{return _upObject;}
			set{_upObject = value;}
		}

		public GameObject downObject
		{
			get{return _downObject;}
			set{_downObject = value;}
		}

		public void SetupInit()
		{
			_upAnimation.GetComponent<Animation>().Stop();
			_upObject.SetActive(false);
			_downAnimation.GetComponent<Animation>().Stop();
			_downObject.SetActive(false);
		}

		public void SetUpAbility(SimJsonGearAwakeBaseData baseData)
		{
			_nameUpLabel.text = GetNameString(baseData.abilityName);
			_typeUpLabel.text = GetTypeString(baseData.abilityName);
		}

		public void SetDownAbility(SimJsonGearAwakeBaseData baseData)
		{
			_nameDownLabel.text = GetNameString(baseData.abilityName);
			_typeDownLabel.text = GetTypeString(baseData.abilityName);
		}

		public string GetNameString(string orgStr)
		{
			// For Attack:Fire, IndexOf gives 6 and Remove keeps Attack. Without a colon, IndexOf
			// gives -1, Remove throws, and the whole string is returned. orgStr must not be null,
			// because IndexOf runs outside the try.
			int nLength = orgStr.IndexOf(":");
			string strResult = string.Empty;

			try
			{
				strResult = orgStr.Remove(nLength);
			}
			catch (System.Exception)
			{
				return orgStr;
			}

			return strResult;
		}

		public string GetTypeString(string orgStr)
		{
			int strLength = ":".Length;
			int nLength = orgStr.IndexOf(":");
			string strResult = string.Empty;

			try
			{
				// For Attack:Fire, this removes 7 characters and leaves Fire. Without a colon it
				// removes 0 characters and returns the whole string.
				strResult = orgStr.Remove(0, nLength + strLength);
			}
			catch (System.Exception)
			{
				return orgStr;
			}

			return strResult;
		}
	}
}
