/*
 * Mirrors the effect table for fly data. FlyBaseData keeps hunter and monster FlySpec arrays
 * behind a lazily created singleton and maps each spec id to its array index. GetFlySpec by string
 * resolves the index first and then reads the array, so a miss at either step yields null. The
 * editor import replaces one side from a JSON sheet and reindexes both. FlySpec pairs its origin
 * fields with matching target_ fields, plus timing, interpolation and an optional action.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using DRAROTEC;

namespace Rpg.Battle.Data
{
	public class FlyBaseData : LocalDatabase.Table
	{
		private static FlyBaseData instance;
		Dictionary<string,int> hunterIndexDict = new Dictionary<string,int>();
		Dictionary<string,int> monsterIndexDict = new Dictionary<string,int>();

		public FlySpec[] hunterSpecs;
		public FlySpec[] monsterSpecs;

		public static FlyBaseData Instance
		{
			get
			{
				if(instance == null)
				{
					instance = LocalDatabase.CreateTable<FlyBaseData>();

					// Indexes are built at creation, so the first string lookup already finds ids.
					instance.UpdateIndexDict();
				}
				
				return instance;
			}
		}

		public static void ClearInstance()
		{
			instance = null;
		}

		public FlySpec GetFlySpec(BattlerType type, int refId)
		{
			// A non-Hunter type selects the monster array. The range check turns -1, or any other
			// out-of-range index, into null.
			FlySpec[] specs = type == BattlerType.Hunter ? this.hunterSpecs : this.monsterSpecs;
			return refId >= 0 && refId < specs.Length ? specs[refId] : null;
		}

		public FlySpec GetFlySpec(BattlerType type, string flyId)
		{
			return GetFlySpec(type, GetFlySpecIndex(type, flyId)); 
		}

		public int GetFlySpecIndex(BattlerType type, string flyId)
		{
			int retVal = -1;
			// The result stays -1 unless the id is non-empty, present in the dictionary, and the
			// type is Hunter or Monster.
			if(!string.IsNullOrEmpty(flyId))
			{
				switch(type)
				{
					case BattlerType.Hunter:
						if(!this.hunterIndexDict.TryGetValue(flyId, out retVal))
						{
							retVal = -1;
						}
						break;
					case BattlerType.Monster:
						if(!this.monsterIndexDict.TryGetValue(flyId, out retVal))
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
		public static void ImportFlySpecFromJson(BattlerType type, string path)
		{
			// Conditional on UNITY_EDITOR, so calls vanish from builds lacking that symbol. The
			// specs are written into the table object that CreateTable returns.
			var table = LocalDatabase.CreateTable<FlyBaseData>();

			var sr = new StreamReader( path );
			var json = sr.ReadToEnd();
			SysJsonData sheet = DRAROTEC.SysJsonData.CreateFromJsonText( json ).dictionary["Sheets"].list[0];

			switch(type)
			{
				case BattlerType.Hunter:
					var hunterSpec = JsonUtils.FindTable(sheet.dictionary["Datas"], "hunterFlySpec");
					table.hunterSpecs = JsonUtils.Import<FlySpec[]>(hunterSpec);
					break;
				case BattlerType.Monster:
					var monsterSpec = JsonUtils.FindTable(sheet.dictionary["Datas"], "monsterFlySpec");
					table.monsterSpecs = JsonUtils.Import<FlySpec[]>(monsterSpec);
					break;
			}
			
			table.UpdateIndexDict();
		}

		private void UpdateIndexDict()
		{
			// Null arrays are skipped without clearing their dictionary, and a repeated id ends up
			// mapped to its last position.
			if(this.hunterSpecs != null)
			{
				this.hunterIndexDict.Clear();
				for(int i = 0; i < this.hunterSpecs.Length; ++i)
				{
					FlySpec spec = hunterSpecs[i];
					this.hunterIndexDict[spec.id] = i;
				}
			}

			if(this.monsterSpecs != null)
			{
				this.monsterIndexDict.Clear();
				for(int i = 0; i < this.monsterSpecs.Length; ++i)
				{
					FlySpec spec = monsterSpecs[i];
					this.monsterIndexDict[spec.id] = i;
				}
			}
		}
	}

	[Serializable]
	public class FlySpec
	{
		public string id;
		public AssetType assetType;
		public string asset;
		public TargetObject parent;
		public JoinNode node;
		public OffsetSpace space;
		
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

		public float start_time;
		public float life_time;

		public TargetObject target_parent;
		public JoinNode target_node;
		public OffsetSpace target_space;

		public float target_offset_x;
		public float target_offset_y;
		public float target_offset_z;

		public Interp interp;
		public float 	tangent;
		public float	bindTime;
		public Direction direction;
		public Facing facing;
		public Action 	   action;
		public string	   action_param;
		public int priority;

		public enum Direction
		{
			Forward,
			Reverse,
		}

		public enum Facing
		{
			Origin,
			Tracing,
		}

		public enum Interp
		{
			Linear,
			EaseIn,
			EaseOut,
		}

		public enum OffsetSpace
		{
			Local,
			World,
		}

		public enum Action
		{
			None,
			SpawnEffect,
			InvokeMethod,
		}

		/// <summary>
		/// Named list of fly indexes, the fly-only counterpart of EffectPack.
		/// </summary>
		[Serializable]
		public class Pack
		{
			public string name;
			public int[] flies;
		}
	}
}
