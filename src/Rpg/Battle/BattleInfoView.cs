/*
 * Builds the optional info panels shown during battle and forwards timer updates to them. Setup
 * lays each requested panel into the next free placeholder slot, monster-stay first and time-bonus
 * second. Each panel is either created from a prefab or re-parented if it was made earlier, and
 * any panel no longer requested is destroyed. SetStayTime and SetQuestTime do nothing when their
 * panel is absent.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle
{
	public class BattleInfoView : MonoBehaviour
	{
		[System.FlagsAttribute()]
		public enum InfoType
		{
			MonsterStay = (1 << 0),
			TimeBonus = (1 << 1),
		}

		[SerializeField] private GameObject root = null;
		[SerializeField] private Transform[] placeHolders = null;

		private MonsterStayInfoView monsterStayInfoView = null;
		private TimeBonusInfoView timeBonusInfoView = null;
		private InfoType nowInfoMask;

		public bool IsShow
		{
			get { return root.activeSelf; }
			set { root.SetActive( value ); }
		}

		/// <summary>
		/// A slot is used up only when a panel is placed in it. With only TimeBonus requested, the
		/// time-bonus panel takes slot 0. With both requested but a single placeholder, time-bonus
		/// gets posId 1, which is out of range, so it is destroyed.
		/// </summary>
		public void Setup( InfoType infoMask )
		{
			int posId = 0;
			if ( SetupMonsterStayInfo( posId, ( ( infoMask & InfoType.MonsterStay ) != 0 ) ) )
			{
				posId++;
			}
			if ( SetupTimeBonusInfo( posId, ( ( infoMask & InfoType.TimeBonus ) != 0 ) ) )
			{
				posId++;
			}
		}

		public void SetStayTime(int seconds, bool forceUpdate = false)
		{
			if ( monsterStayInfoView != null )
			{
				monsterStayInfoView.UpdateView( seconds, forceUpdate );
			}
		}

		public void SetQuestTime( SimJsonTimeBonusData[] timeBonusData, int seconds, bool forceUpdate = false )
		{
			if ( timeBonusInfoView != null )
			{
				timeBonusInfoView.UpdateView( timeBonusData, seconds, forceUpdate );
			}
		}

		/// <summary>
		/// Returns true only when a panel now sits under placeholders[posId]. Every other path ends
		/// with no panel and the MonsterStay bit cleared, including a prefab that lacks a
		/// MonsterStayInfoView.
		/// </summary>
		private bool SetupMonsterStayInfo( int posId, bool isRequire )
		{
			if ( isRequire && ( posId < placeHolders.Length ) )
			{
				if ( monsterStayInfoView != null )
				{
					monsterStayInfoView.Parent = placeHolders[ posId ];
					return true;
				}

				GameObject prefab = BattleResources.GetPrefab( BattleResources.UIModelPath( "MonsterStayInfo" ) );
				if ( prefab != null )
				{
					GameObject goInstance = prefab.InstantiateAsChild( placeHolders[ posId ] );
					if ( goInstance != null )
					{
						monsterStayInfoView = goInstance.GetComponent<MonsterStayInfoView>();
						if ( monsterStayInfoView != null )
						{
							nowInfoMask |= InfoType.MonsterStay;
							return true;
						}
						// The instance lacks the expected component, so it is removed rather than
						// left as a child of the placeholder.
						GameObject.Destroy( goInstance );
					}
				}
			}

			if ( monsterStayInfoView != null )
			{
				GameObject.Destroy( monsterStayInfoView.gameObject );
				monsterStayInfoView = null;
			}
			nowInfoMask &= ~( InfoType.MonsterStay );
			return false;
		}
		
		/// <summary>
		/// Follows the same flow as SetupMonsterStayInfo, for the time-bonus panel and its bit.
		/// </summary>
		private bool SetupTimeBonusInfo( int posId, bool isRequire )
		{
			if ( isRequire && ( posId < placeHolders.Length ) )
			{
				if ( timeBonusInfoView != null )
				{
					timeBonusInfoView.Parent = placeHolders[ posId ];
					return true;
				}
				
				GameObject prefab = BattleResources.GetPrefab( BattleResources.UIModelPath( "TimeBonusInfo" ) );
				if ( prefab != null )
				{
					GameObject goInstance = prefab.InstantiateAsChild( placeHolders[ posId ] );
					if ( goInstance != null )
					{
						timeBonusInfoView = goInstance.GetComponent<TimeBonusInfoView>();
						if ( timeBonusInfoView != null )
						{
							nowInfoMask |= InfoType.TimeBonus;
							return true;
						}
						GameObject.Destroy( goInstance );
					}
				}
			}
			
			if ( timeBonusInfoView != null )
			{
				GameObject.Destroy( timeBonusInfoView.gameObject );
				timeBonusInfoView = null;
			}
			nowInfoMask &= ~( InfoType.TimeBonus );
			return false;
		}
	}
}
