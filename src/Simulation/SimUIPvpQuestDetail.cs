/*
 * Fills the PvP quest detail panel from a rival hunter's data and keeps its stamina display
 * current every frame. Setup writes the quest title, the icon for the formation entry at position
 * 2, the rank and name, the wave and rate labels for each monster, the points and clear time for
 * each badge, and the monster limit. Update reads SimParamManager.jsonPvPHome and, when it exists,
 * refreshes the stamina text, the fill bar and the recovery countdown through SetStamina,
 * staminaBar and staminaTime. releaseData_ returns the pooled icon.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIPvpQuestDetail:MonoBehaviour
	{
		private SimJsonPvPBattleHunterData hunterData_;
		private SimUICommonIcon commonIcon_;
		[SerializeField] private Animation		_animeWindow;
		[SerializeField]
		private UILabel _labelTitle;
		[SerializeField]
		private Transform				_transIcon;
		[SerializeField]
		private SimUIHunterRank	_hunterRank;
		[SerializeField]
		private UILabel			_labelHunterName;
		[SerializeField]
		private UILabel			_labelContinue;
		[SerializeField]
		private EncountMonster[] _encountMonster;
		/// <summary>
		/// Groups the labels for one monster slot. The slot's array index is cast to
		/// SimGuildMonsterPosition when the tag is set up.
		/// </summary>
		[Serializable]
		public class EncountMonster{
			public SimUIGuildMonsterTag tagMonster;
			public UILabel labelBattle;
			public UILabel labelAttack;
			public UILabel labelHP;
		}
		[SerializeField]
		private UILabel			_monsterLimit;
		[SerializeField]
		private UILabel			_labelStamina;
		[SerializeField]
		private UISprite		_sprStamina;
		[SerializeField]
		private UILabel			_labelRestStamina;
		[SerializeField]
		private UILabel			_labelRecoveryTime;
		[SerializeField]
		private UILabel[]		_labelBadge;
		[SerializeField]
		private UILabel[]		_labelTime;
		[SerializeField]
		private SimUIButton		_buttonSolo;

		//------------------------------------------------------------------
		// アクセサー
		//------------------------------------------------------------------
		public SimUIButton buttonSolo{ get{ return _buttonSolo; } }

		public Animation animeWindow{ get{ return _animeWindow; } }

		public void Setup( SimJsonPvPBattleHunterData hunterData, int questId, int monsterLimit = 0 )
		{
			hunterData_ = hunterData;
			SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData( questId );
			_labelTitle.text =  SimQuestUtil.GetQuestTitleOneLine( questBaseData );
			var data = hunterData.formation.Find(p => p.position == 2);
			// A monsterId of 0 leaves the icon untouched, so an icon from an earlier Setup call
			// stays visible.
			if(data.monsterId != 0)
			{
				// The icon is taken from the pool once, under _transIcon, and reused on later
				// Setup calls.
				if( commonIcon_ == null ){
					commonIcon_ = SimObjectPool.CreateCommonIcon( _transIcon );
					commonIcon_.depth = 20;
				}
				commonIcon_.Setup( data.breed.id,data.breed.level , false ,-1,0);
			}
			_hunterRank.Setup( hunterData_.rank );
			_labelHunterName.text = hunterData_.name;

			// hunterData_.monster is indexed by slot, so it needs at least as many entries as
			// _encountMonster.
			for(int i = 0;i<_encountMonster.Length; i++)
			{
				_encountMonster[i].tagMonster.Setup( ( SimGuildMonsterPosition )i );
				_encountMonster[i].labelBattle.text = SysTextData.GetText( "formation_wave2", hunterData_.monster[i].wave ); 
				_encountMonster[i].labelAttack.text = SysTextData.GetText( "pvp_rate_unit", hunterData_.monster[i].attackRate ); 
				_encountMonster[i].labelHP.text = SysTextData.GetText( "pvp_rate_unit", hunterData_.monster[i].hpRate ); 
			}

			// _labelTime, getPoint and clearTime are indexed by the same i, so each must be at
			// least as long as _labelBadge.
			for( int i = 0;i<_labelBadge.Length;i++ )
			{
				_labelBadge[i].text = hunterData_.rivalQuestData.getPoint[i].ToString();
				_labelTime[i].text = TimeToStr(hunterData_.rivalQuestData.clearTime[i]);
			}
			_labelStamina.text =  SysTextData.GetText( "pvp_stamina_cost", new object[]{1} );
			// The label is hidden when the limit is not positive, but its text is still set.
			_monsterLimit.gameObject.SetActive( monsterLimit>0 );
			_monsterLimit.text = SysTextData.GetText( "pvp_monster_limit", new object[]{monsterLimit} );
		}

		public void releaseData_()
		{
			if( commonIcon_ != null ){
				SimObjectPool.ReleaseCommonIcon( commonIcon_ );
				commonIcon_ = null;
			}
		}

		//------------------------------------------------------------------
		// スタミナ表示の更新
		//------------------------------------------------------------------
		void Update()
		{
			if( SimParamManager.jsonPvPHome == null )
			{
				return;
			}
			UpDateStamina();
		}
		//------------------------------------------------------------------
		// スタミナ表示の更新
		//------------------------------------------------------------------
		public void UpDateStamina()
		{
			bool isMax = false;
			// At or above the maximum, staminaTime receives -1, which hides the recovery
			// countdown.
			if(SimParamManager.jsonPvPHome.pvpData.stamina >= SimParamManager.jsonPvPHome.pvpData.staminaMax)
			{
				isMax = true;
			}
			SetStamina( SimParamManager.jsonPvPHome.pvpData.stamina, SimParamManager.jsonPvPHome.pvpData.staminaMax);
			// Gives the fill ratio: 3 of 5 gives 0.6, and 7 of 5 is clamped to 1.
			staminaBar = Mathf.Clamp01((float)SimParamManager.jsonPvPHome.pvpData.stamina / (float)SimParamManager.jsonPvPHome.pvpData.staminaMax);
			// Adding 0.999 before truncating rounds fractional seconds up: 12.3 becomes 13, while
			// 12.0 stays 12.
			staminaTime = isMax ? -1 : (int)(SysSingletonBase<SimRecoveryTimeManager>.instance.staminaPvPNextTime+0.999f);
		}

		//------------------------------------------------------------------
		// スタミナの設定
		//------------------------------------------------------------------
		public void SetStamina( int stamina,int staminaMax )
		{
			// Stamina above the maximum is shown as the full value plus the excess. For example, 7
			// of 5 gives "5/5 (+2)", while 3 of 5 gives "3/5".
			if(staminaMax < stamina)
			{
				_labelRestStamina.text = SysStringExtension.FormatString("{0}/{0} (+{1})", staminaMax , stamina - staminaMax);
			}else{
				_labelRestStamina.text = SysStringExtension.FormatString("{0}/{1}", stamina,staminaMax);
			}
		}

		//------------------------------------------------------------------
		// スタミナ回復値の設定
		//------------------------------------------------------------------
		public int staminaTime
		{
			set
			{
				// A negative value hides the label and leaves its text unchanged.
				_labelRecoveryTime.gameObject.SetActive(value >= 0 );
				if(value < 0)return;
				
				// Splits the seconds into hours, minutes and seconds; for example, 3725 gives
				// 1:02:05. From 359999, which is 99:59:59, the display is held at that value.
				var num = (uint)value;
				uint	hour = num / 3600;
				uint	min = ( num - hour * 3600 ) / 60;
				uint	sec = num % 60;
				if( num >= 359999 )
				{
					hour = 99;
					min = 59;
					sec = 59;
				}
				_labelRecoveryTime.text = SysTextData.GetText( "pvp_stamina_recovery", SysStringExtension.FormatString( "{0}:{1:D2}:{2:D2}", hour, min, sec ) );
			}
		}
		//------------------------------------------------------------------
		// スタミナバーの設定
		//------------------------------------------------------------------
		public float staminaBar
		{
			set{ _sprStamina.fillAmount = Mathf.Clamp01(value);}
		}

		private string TimeToStr( int time )
		{
			// Treats time as milliseconds and formats it as minutes, seconds and hundredths. For
			// example, 83450 gives 83 seconds with 450 left over, shown as "01:23:45".
			int sec = time / 1000;
			int back = time % 1000;
			
			
			return string.Format("{0:D2}:{1:D2}:{2:D2}", sec/60, sec%60, back/10 );
			
		}
	}
}
