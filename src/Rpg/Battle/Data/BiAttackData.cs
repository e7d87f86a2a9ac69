/*
 * Holds an attack set's data: parameters per action, options per combo count, and a table of combo
 * columns. Each column is a list of ComboInfo rows addressed by a (column, row) Tuple.
 * GetNextIndex picks where a combo goes after a button press. It either jumps to a grade column
 * allowed by the previous step's comboTableMask or moves to the next row of the current column.
 * GetIndex accepts a cell only when the rarity and the action's button match. Nested types carry
 * hit timings, option rates and combo damage values.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.Data
{
	[Serializable]
	public class BiAttackData
	{
		[SerializeField]
		ParamInfo[] paramList;
		[SerializeField]
		OptionInfo[] optionList;
		[SerializeField]
		ComboList[] comboTable;

		public BiAttackData(ParamInfo[] paramList, OptionInfo[] optionList, params ComboInfo[][] comboTable)
		{
			this.paramList = paramList;
			this.optionList = optionList;
			// Each inner array is wrapped in a ComboList, since Unity serialization does not store
			// nested arrays directly.
			this.comboTable = new ComboList[comboTable.Length];
			for(int i = 0; i < comboTable.Length; ++i)
			{
				this.comboTable[i] = new ComboList(){
					infos = comboTable[i],
				};
			}
		}

		public ParamInfo[] ParamList { get { return this.paramList; } }
		public OptionInfo[] OptionList { get { return this.optionList; } }
		public ComboList[] ComboTable { get { return this.comboTable; } }

		public ParamInfo GetParam (ActionType actionType)
		{
			return Array.Find<ParamInfo>(this.paramList, (ParamInfo p) => p.actionType == actionType);
		}

		public ComboInfo GetCombo (Tuple<int,int> index)
		{
			int count = index.Value2;
			// GetMaxCombo returns 0 for a bad column, so an out-of-range column and an
			// out-of-range row both give null.
			if(0<= count && 
				count < GetMaxCombo(index.Value1))
			{
				return this.comboTable[index.Value1].infos[count];
			}

			return null;	
		}

		public int GetMaxCombo (int colId)
		{
			if(0 <= colId && colId < this.comboTable.Length)
			{
				return this.comboTable[colId].infos.Length;
			}

			return 0;
		}

		public OptionInfo GetOption (int comboCount)
		{
			// Out-of-range counts clamp to the ends: with 4 options, 7 reads index 3 and -2 reads
			// index 0.
			if(this.optionList.Length > 0)
			{
				comboCount = Mathf.Clamp(comboCount, 0, this.optionList.Length -1);
				return this.optionList[comboCount];
			}

			return null;
		}

		public Tuple<int,int> GetNextIndex (Tuple<int,int> prevIndex, int buttonNo, int rarity, int grade, int offset = 0)
		{
			ComboInfo prevCombo = GetCombo(prevIndex);
			if(prevCombo != null && 
				prevCombo.comboTableMask != 0)
			{
				// Grades are tried from high to low. With mask 0b101 and grade 2, column 3 is
				// tried at row offset first, then column 1, and bit 1 is skipped.
				for(; grade >= 0; --grade)
				{
					if((prevCombo.comboTableMask &  (1<<grade)) != 0)
					{
						Tuple<int,int> index = GetIndex(grade + 1,offset, buttonNo, rarity);  
						if(!index.IsNil)
						{
							return index;
						}
					}
				}
			}

			// With no usable jump, the combo advances one row in the same column, for example from
			// (1,2) to (1,3).
			return GetIndex(prevIndex.Value1, prevIndex.Value2 + 1, buttonNo, rarity); 

		}

		Tuple<int,int> GetIndex (int colId, int rowId, int buttonNo, int rarity)
		{
			Tuple<int,int> index = new Tuple<int, int>(colId, rowId);

			ComboInfo combo = GetCombo(index);
			if(combo != null)
			{
				// A cell is accepted only if rarity reaches needRarity and the action's ParamInfo
				// exists and uses the pressed button. Otherwise the result is Nil.
				if(rarity >= combo.needRarity)
				{
					ParamInfo param = GetParam(combo.actionType);

					if(param != null && param.buttonNo == buttonNo)
					{
						return index;
					}
				}
			}

			return Tuple<int,int>.Nil;
		}

		[Serializable]
		public class HitInfo
		{
			public int frame = -999;
			public int rate = 100;
			public int shrinkRate;
			public int downRate;
		}

		[Serializable]
		public class ParamInfo
		{
			public ActionType actionType;
			public int buttonNo;
			public InputType inputType;
			public SpecialType specialType;
			public string name;
			public float speed = 1f;
			public int cancelFrame;
			public int specialParam;
			public HitInfo[] hitInfos;

			/// <summary>
			/// Frame of the final hit, or 0 when there are no hits.
			/// </summary>
			public int LastHitFrame { get { return this.hitInfos.Length > 0 ? this.hitInfos[this.hitInfos.Length -1].frame : 0; } }

			public HitInfo GetHitInfo(int index)
			{
				return index < this.hitInfos.Length ? this.hitInfos[index] : null;
			}

			/// <summary>
			/// True once index passes the last hit, for example index 3 with three hits.
			/// </summary>
			public bool IsLastHit(int index)
			{
				return index >= this.hitInfos.Length;
			}
		}

		[Serializable]
		public class OptionInfo
		{
			public int spDamageRate;
			public int spStunRate;
			public int spAngryRate;
			public float optionParam;
			public float optionParam2;
			public int extraParam1;
			public int extraParam2;
			public int affectRate;
			public float affectTime;
			public int affectValue;
			public int addHeartRate;
		}

		[Serializable]
		public class ComboInfo
		{
			public int needRarity;
			public int comboTableMask;
			public ActionType actionType;
			public int damageRate;
			public int addStun;
			public int addAngry;
			public int addGb;
			public int addMb;
			public int addHeart;
			public long damageCap;
			/// <summary>
			/// A damageCap of 0 or less falls back to the monster damage-taken cap in BattleRules.
			/// </summary>
			public long DamageCap { get { return damageCap > 0 ? damageCap : BattleRules.Instance.monsterDamageTakenCap; } }
		}

		[Serializable]
		public class ComboList
		{
			public ComboInfo[] infos;
		}

		public enum InputType
		{
			None = 0,
			Touch = 1,
			Counter = 2,
			Holding,
			Release,
			Continuous,
			Sequence,
			Cannon,
		}

		public enum ActionType
		{
			Idle = 0,
			Attack01,
			Attack02,
			Attack03,
			Attack04,
			Attack05,
			Attack06,
			Attack07,
			Attack08,
			
			Attack09,
			Attack10,
			Attack11,
			Attack12,
			Attack13,
			Attack14,
			Attack15,
			Attack16,
			Attack17,
			Attack18,

			Attack19,
			Attack20,
			Attack21,
			Attack22,
			Attack23,
			Attack24,
			Attack25,
			Attack26,
			Attack27,
			Attack28,

			Attack29,
			Attack30,
		}

		public enum SpecialType
		{
			None = 0,
			SpeedUp,		//モタモタ満腹度低下で振り遅れる状態を再現するための機能
			DamageUp,		//指定倍率でダメージを加算する
			Affect,			//プレイヤーに、指定時間だけ効果を与える
			PowerAttack,	//パワーアタック効果。集合して両手解放後集束する。
			ChargePowerAttack,	// 鉄砲専用 パワーアタック　チャージ版（３０秒タメとか）
			BulkAttack,	// 弓専用  パワーアタック溜め攻撃演出（3秒だけ溜めてからの発射用）
			Invincible, //ジャスト回避中は無敵
		}
	}
}
