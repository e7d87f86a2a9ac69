/*
 * Holds the inspector references for the first GvG result panel: the open animation, clear and
 * damage labels, and the per-wave objects. The nested BattleWave bundles the widgets that describe
 * one wave: monster tag, icon and name, battle number, hunter name and clear stamp.
 */
namespace Simulation
{
	using UnityEngine;

	public class SimUIGvGResultRoot1 : MonoBehaviour
	{
		[SerializeField]
		private Animation _animOpen;

		[SerializeField]
		private UILabel _labelClear;

		[SerializeField]
		private UILabel _labelDamage;

		[SerializeField]
		private GameObject[] _goBattleWave;

		[SerializeField]
		private BattleWave[] _battleWave;

		public UILabel labelClear
		{
			get
			{
				return _labelClear;
			}
		}

		public UILabel labelDamage
		{
			get
			{
				return _labelDamage;
			}
		}

		public GameObject[] goBattleWave
		{
			get
			{
				return _goBattleWave;
			}
		}

		public BattleWave[] battleWave
		{
			get
			{
				return _battleWave;
			}
		}

		public Animation animOpen
		{
			get
			{
				return _animOpen;
			}
		}

		[System.Serializable]
		public class BattleWave
		{
			public SimUIGuildMonsterTag monsterTag;
			
			public UILabel battleNum;
			public SimUICommonIcon monsterIcon;
			public UILabel monsterName;
			public GameObject ownerObject;
			public UILabel hunterName;
			public GameObject clearStamp;
		}
	}
}
