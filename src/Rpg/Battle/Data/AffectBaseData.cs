/*
 * Holds affect specs and the packs that group them by id, loaded as a lazily created singleton
 * table whose first access also builds the id-to-pack index. GetAffectData turns a pack into the
 * simulation's monster affect data when SimBaseDataUtil has none for the reference. In the editor,
 * ImportAffectSpecFromJson builds both arrays from a JSON sheet.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using DRAROTEC;

using Simulation;

namespace Rpg.Battle.Data {

	public class AffectBaseData : LocalDatabase.Table {
		
		private static AffectBaseData instance;

		public AffectPack[] packs;
		public AffectSpec[] specs;

		private Dictionary<string, int> indexDict = new Dictionary<string, int>();

		public static AffectBaseData Instance {
			get {
				if ( instance == null ) {
					instance = LocalDatabase.CreateTable<AffectBaseData>();
					instance.UpdateIndexDict();
				}
				return instance;
			}
		}
		public static void ClearInstance() { instance = null; }

		public enum AllowGuard {
			Ok,
			JustGuardOnly,
			Invalidate,
		}

		public enum CondFlag {
			OnDamaged,
			Always,
		}

		[Serializable]
		public class AffectSpec {
			public string id;
			public AffectId affect;
			public AllowGuard guard;
			public CondFlag condFlag;
			public int rate;
			public float affectTime;
			public long affectValue1;
			public long affectValue2;
		}

		[Serializable]
		public class AffectPack {
			public string id;
			public int[] affectIds;
		}

		/// <summary>
		/// affectRef is tried as a monster affect reference first and then used as a pack index. An
		/// out-of-range pack gives an empty affects array; an out-of-range spec index leaves a null
		/// entry, so the array length matches the pack's index count.
		/// </summary>
		public SimJsonMonsterAffectData GetAffectData( int affectRef ) {
			var monsterAffectData = SimBaseDataUtil.GetMonsterAffectData( affectRef );
			if ( monsterAffectData != null )
				return monsterAffectData;
			var indexes = this.GetAffectSpecIndexes( affectRef );
			var count = ( indexes != null ) ? indexes.Length : 0;
			var list = new SimJsonMonsterAffectParamData[count];
			for ( int i = 0; i < list.Length; ++i ) {
				var spec = this.GetAffectSpec( indexes[i] );
				if ( spec == null ) continue;
				list[i] = new SimJsonMonsterAffectParamData() {
					guard = (int)spec.guard,
					condFlag = (int)spec.condFlag,
					parameter = new SimJsonAffectParamData {
						affectId = (int)spec.affect,
						affectRate = spec.rate,
						affectTime = spec.affectTime,
						affectValue = spec.affectValue1,
						affectOption = spec.affectValue2,
					},
				};
			}
			return new SimJsonMonsterAffectData() { affects = list };
		}

		public AffectSpec GetAffectSpec( int affectId ) {
			return ( affectId >= 0 && affectId < this.specs.Length ) ? this.specs[affectId] : null;
		}

		public int[] GetAffectSpecIndexes( int packId ) {
			return ( packId >= 0 && packId < this.packs.Length ) ? this.packs[packId].affectIds : null;
		}

		public int GetAffectPackIndex( string affectId ) {
			// Returns -1 only for a null or empty id; an id missing from the dictionary yields 0,
			// since TryGetValue sets its out argument to the default on a miss.
			var index = -1;
			if ( !string.IsNullOrEmpty( affectId ) )
				this.indexDict.TryGetValue( affectId, out index );
			return index;
		}

		/// <summary>
		/// Calls are omitted from builds without UNITY_EDITOR.
		/// </summary>
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void ImportAffectSpecFromJson( string path ) {
			var table = LocalDatabase.CreateTable<AffectBaseData>();
			var reader = new System.IO.StreamReader( path );
			var json = SysJsonData.CreateFromJsonText( reader.ReadToEnd() );
			var sheet = json.dictionary["Sheets"].list[0];
			table.specs = JsonUtils.Import<AffectSpec[]>( JsonUtils.FindTable( sheet.dictionary["Datas"], "affectSpec" ) );
			// One pack per distinct spec id, holding the positions of all specs with that id: ids
			// [a, a, b] give a:[0,1] and b:[2].
			table.packs = table.specs.Select( p => p.id ).Distinct().Select( p => new AffectPack(){ id = p, affectIds = GetAffectSpecIndexes( table.specs, p ) } ).ToArray();
			table.UpdateIndexDict();
		}

		private void UpdateIndexDict() {
			// Skipped when packs is null; a duplicate pack id maps to its last position.
			if ( this.packs != null ) {
				indexDict.Clear();
				for ( int i = 0; i < this.packs.Length; ++i ) {
					var pack = this.packs[i];
					indexDict[pack.id] = i;
				}
			}
		}
		
		private static int[] GetAffectSpecIndexes( AffectSpec[] specs, string affectId ) {
			return specs.Select( ( p, i ) => new { p, i } ).Where( q => string.Equals( q.p.id, affectId ) ).Select( q => q.i ).ToArray();
		}
	}
}
