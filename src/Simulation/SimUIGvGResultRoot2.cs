/*
 * Holds the score panel of the GvG result screen: score labels, normal and bonus score rows,
 * quest, rate and total labels, and the OK button. Fixed rows come from the inspector. Extra bonus
 * rows are built at run time by instantiateBonusCell.
 */
namespace Simulation
{
	using DRAROTEC;
	using UnityEngine;

	public class SimUIGvGResultRoot2 : MonoBehaviour
	{
		[SerializeField]
		private Animation _animOpen;

		[SerializeField]
		private UILabel _labelScore;

		[SerializeField]
		private GameObject[] _goScoreNormal;

		[SerializeField]
		private ResultScore[] _scoreNormal;

		[SerializeField]
		private GameObject[] _goScoreBonus;

		[SerializeField]
		private ResultScore[] _scoreBonus;

		[SerializeField]
		private UILabel _labelQuest;

		[SerializeField]
		private UILabel _labelRate;

		[SerializeField]
		private UILabel _labelTotalScore;

		[SerializeField]
		private SimUIButton _okButton;

		[SerializeField]
		private GameObject _bonusCellPrefab;

		[SerializeField]
		private Transform _bonusCellParent;

		public UILabel labelScore
		{
			get
			{
				return _labelScore;
			}
		}

		public GameObject[] goScoreNormal
		{
			get
			{
				return _goScoreNormal;
			}
		}

		public ResultScore[] scoreNormal
		{
			get
			{
				return _scoreNormal;
			}
		}

		public ResultScore[] scoreBonus
		{
			get
			{
				return _scoreBonus;
			}
		}

		public GameObject[] goScoreBonus
		{
			get
			{
				return _goScoreBonus;
			}
		}

		public UILabel labelQuest
		{
			get
			{
				return _labelQuest;
			}
		}

		public UILabel labelRate
		{
			get
			{
				return _labelRate;
			}
		}

		public UILabel labelTotalScore
		{
			get
			{
				return _labelTotalScore;
			}
		}

		public Animation animOpen
		{
			get
			{
				return _animOpen;
			}
		}

		public SimUIButton okButton
		{
			get
			{
				return _okButton;
			}
		}

		/// <summary>
		/// Clones the bonus row prefab under _bonusCellParent, names it "(no)" and stacks it 48
		/// units apart, starting at y = -160. For example, no = 2 gives y = -160 - 96 = -256. Child
		/// widgets are matched by exact name among direct children only; any child not found leaves
		/// its ResultScore field null.
		/// </summary>
		public ResultScore instantiateBonusCell(int no)
		{
			GameObject go = GameObject.Instantiate(_bonusCellPrefab);
			go.name = "(" + no + ")";
			go.transform.SetParent(_bonusCellParent);
			go.transform.localPosition = new Vector3(0f, -160f - 48f * no, 0f);
			// SetParent keeps the world transform, so the local scale would follow the parent's
			// scale. Resetting it to 1 keeps the row at the prefab's size.
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			ResultScore result = new ResultScore();
			foreach (Transform t in go.transform)
			{
				if (t.name == "txt_label")
				{
					result.name = t.GetComponent<UILabel>();
				}
				if (t.name == "txt_clear_num")
				{
					result.param = t.GetComponent<UILabel>();
				}
				if (t.name == "txt_score")
				{
					result.score = t.GetComponent<UILabel>();
				}
				if (t.name == "score_icon")
				{
					result.icon = t.GetComponent<SimUITextureLoader>();
				}
			}
			return result;
		}

		[System.Serializable]
		public class ResultScore
		{
			public SimUITextureLoader icon;
			
			public UILabel name;
			
			public UILabel param;
			
			public UILabel score;
		}
	}
}
