/*
 * Keeps the battle effect and sound cue tables. EffectBaseData holds one EffectSpec array for
 * hunters and one for monsters behind a lazily created singleton, with private dictionaries
 * mapping each spec id to its array position. String lookups go from id to index through
 * GetEffectSpecIndex, then from index to spec through a range-checked array read, so an unknown id
 * ends as null. The editor-only import fills one side from a JSON sheet and rebuilds the
 * dictionaries. The other serializable classes tie motion names or action types to effect and fly
 * index lists and SE cue timings, and EffectTrigger finds a trigger by motion name.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using DRAROTEC;

namespace Rpg.Battle.Data
{
	public class EffectBaseData : LocalDatabase.Table
	{
		private static EffectBaseData instance;
		/// <summary>
		/// Id-to-position maps for the two spec arrays. Only UpdateIndexDict fills them, so string
		/// lookups give -1 until it has run.
		/// </summary>
		Dictionary<string,int> hunterIndexDict = new Dictionary<string,int>();
		Dictionary<string,int> monsterIndexDict = new Dictionary<string,int>();

		public EffectSpec[] hunterSpecs;
		public EffectSpec[] monsterSpecs;

		public static EffectBaseData Instance
		{
			get
			{
				if(instance == null)
				{
					instance = LocalDatabase.CreateTable<EffectBaseData>();

					// The dictionaries are built right after creation, so lookups by string id
					// work on the first access.
					instance.UpdateIndexDict();
				}
				
				return instance;
			}
		}

		public static void ClearInstance()
		{
			instance = null;
		}

		public EffectSpec GetEffectSpec(BattlerType type, int refId)
		{
			// Any type other than Hunter reads the monster array. An out-of-range refId gives
			// null, and that includes the -1 that GetEffectSpecIndex returns for a miss.
			EffectSpec[] specs = type == BattlerType.Hunter ? this.hunterSpecs : this.monsterSpecs;
			return refId >= 0 && refId < specs.Length ? specs[refId] : null;
		}

		public EffectSpec GetEffectSpec(BattlerType type, string effectId)
		{
			return GetEffectSpec(type, GetEffectSpecIndex(type, effectId)); 
		}

		public int GetEffectSpecIndex(BattlerType type, string effectId)
		{
			int retVal = -1;
			// A null or empty id, an id missing from the dictionary, or a type that is neither
			// Hunter nor Monster all leave -1.
			if(!string.IsNullOrEmpty(effectId))
			{
				switch(type)
				{
					case BattlerType.Hunter:
						if(!this.hunterIndexDict.TryGetValue(effectId, out retVal))
						{
							retVal = -1;
						}
						break;
					case BattlerType.Monster:
						if(!this.monsterIndexDict.TryGetValue(effectId, out retVal))
						{
							retVal = -1;
						}
						break;
				}
			}
			return retVal;
		}

		//******************************************************************************
		//* スペックシートからスペックに変換する系
		//******************************************************************************
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void ImportEffectSpecFromJson(BattlerType type, string path)
		{
			// Being Conditional on UNITY_EDITOR, calls to this method are compiled away in builds
			// without that symbol.
			var table = LocalDatabase.CreateTable<EffectBaseData>();

			var sr = new StreamReader( path );
			var json = sr.ReadToEnd();
			// Only the first sheet is read, and the spec table is found by name inside its "Datas"
			// entry.
			SysJsonData sheet = DRAROTEC.SysJsonData.CreateFromJsonText( json ).dictionary["Sheets"].list[0];

			// Each call fills just one side, and the other array on the table object is left as it
			// was.
			switch(type)
			{
				case BattlerType.Hunter:
					var hunterSpec = JsonUtils.FindTable(sheet.dictionary["Datas"], "hunterEffectSpec");
					table.hunterSpecs = JsonUtils.Import<EffectSpec[]>(hunterSpec);
					break;
				case BattlerType.Monster:
					var monsterSpec = JsonUtils.FindTable(sheet.dictionary["Datas"], "monsterEffectSpec");
					table.monsterSpecs = JsonUtils.Import<EffectSpec[]>(monsterSpec);
					break;
			}
			
			table.UpdateIndexDict();
		}

		private void UpdateIndexDict()
		{
			// A null array is skipped, which leaves that side's dictionary as it was instead of
			// clearing it.
			if(this.hunterSpecs != null)
			{
				this.hunterIndexDict.Clear();
				for(int i = 0; i < this.hunterSpecs.Length; ++i)
				{
					EffectSpec spec = hunterSpecs[i];
					// Indexer assignment means a repeated id keeps its last position: ids
					// ["a","b","a"] map "a" to 2.
					this.hunterIndexDict[spec.id] = i;
				}
			}

			if(this.monsterSpecs != null)
			{
				this.monsterIndexDict.Clear();
				for(int i = 0; i < this.monsterSpecs.Length; ++i)
				{
					EffectSpec spec = monsterSpecs[i];
					this.monsterIndexDict[spec.id] = i;
				}
			}
		}
	}

	[Serializable]
	public class EffectPack
	{
		public string name;
		public int[] effects;
		public int[] flies;
	}

	[Serializable]
	public class GearBurstPack : EffectPack
	{
		public SEInfo[] seInfos;
	}

	[Serializable]
	public class EffectSpec
	{
		public string id;
		public AssetType assetType;
		public string asset;
		public TargetObject parent;
		public JoinNode node;
		public Method method;
		public OnPurge onPurge;
		
		public float startTime;
		public float lifeTime;
		public float fadeTime;
		
		public float offset_x;
		public float offset_y;
		public float offset_z;

		public float rotation_x;
		public float rotation_y;
		public float rotation_z;

		public float scale_x;
		public float scale_y;
		public float scale_z;
		
		public float scale_speed;

		public int maxNum;
		public int priority;

		public enum Method
		{
			Matrix,
			Position,
			PositionInCam,
			Target,
			TargetStrict,
			TargetOnlyOnce,
			TargetStrictOnlyOnce,
		}

		public enum OnPurge
		{
			Life,
			MotionChange,
			Control,
		}
	}

	[Serializable]
	public class SEInfo
	{
		public string queName;	// SE キュー名
		public int	frame;		// SE を再生するフレーム
	}

	[Serializable]
	public class SETrigger
	{
		public string 	motionName;
		public SEInfo[]	seInfos;	// SE キューリスト

		public SETrigger(string motionName, SEInfo[] seInfos = null)
		{
			this.motionName = motionName;
			this.seInfos = seInfos;
		}
	}

	[Serializable]
	public class Trigger
	{
		public string motionName;
		public int[] effects;
		public int[] flies;
		public SEInfo[] seInfos;	// SE キューリスト

		public Trigger(string motionName, SEInfo[] seInfos = null)
		{
			this.motionName = motionName;
			this.seInfos = seInfos;
		}
	}

	[Serializable]
	public class SEActionTrigger
	{
		public int actionType;
		public SEInfo[] seInfos;	// SE キューリスト

		public SEActionTrigger(int actionType, SEInfo[] seInfos = null)
		{
			this.actionType = actionType;
			this.seInfos = seInfos;
		}
	}

	[Serializable]
	public class ActionTrigger
	{
		public int actionType;
		public int[] effects;
		public int[] flies;
		public SEInfo[] seInfos;	// SE キューリスト

		public ActionTrigger(int actionType, SEInfo[] seInfos = null)
		{
			this.actionType = actionType;
			this.seInfos = seInfos;
		}
	}

	[Serializable]
	public class EffectTrigger
	{
		public int id;
		public Trigger[] triggers;

		/// <summary>
		/// Cache built by UseDictionary(true). While it is null, GetTrigger falls back to a linear
		/// search of triggers.
		/// </summary>
		private Dictionary<string, Trigger> triggerDict;

		//モーション名をキーにした高速版トリガーを返す
		public Trigger GetTrigger(string motionName)
		{
			if(this.triggerDict != null)
			{
				Trigger ret = null;
				this.triggerDict.TryGetValue(motionName, out ret);
				return ret;
			}
			else
			{
				// The linear search returns the first trigger whose motion name matches, or null
				// when none does.
				return Array.Find<Trigger>(this.triggers, (Trigger p) => string.Equals(p.motionName, motionName));
			}
		}

		//Arrayをディクショナリにキャッシュして高速化する
		public void UseDictionary(bool tf)
		{
			if(tf)
			{
				// The cache is built only once, so later edits to triggers are not seen until
				// UseDictionary(false) and then true rebuild it. Motion names must be unique,
				// because Add throws on a repeat.
				if(this.triggerDict == null)
				{
					this.triggerDict = new Dictionary<string, Trigger>();

					foreach(Trigger trg in this.triggers)
					{
						this.triggerDict.Add(trg.motionName ,trg);
					}
				}
			}
			else
			{
				this.triggerDict = null;
			}
		}
	}
}
