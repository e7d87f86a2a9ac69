using UnityEngine;
using System;
using DRAROTEC;

#if UNITY_EDITOR
using UnityEditor;
#endif


namespace Rpg {
	public class LocalDatabase {
		public static readonly string dbPath 	= "Assets/DLC/Datas/";
		public static readonly string[] labels 	= { "Table" };

		private static LocalDatabase instance = new LocalDatabase();
		private LocalDatabase () {}
		public static LocalDatabase Instance { get { return instance; } }

		public class Table : ScriptableObject {
			[System.Diagnostics.Conditional("UNITY_EDITOR")]
			public void Save () {
#if UNITY_EDITOR
				EditorUtility.SetDirty( this );
				AssetDatabase.Refresh();
				AssetDatabase.SaveAssets();
#endif
			}

			public void Load( SysJsonData json ) {
				JsonUtils.Load( this, json );
			}
		}
		
		public T CreateTable<T> ( string tableName ) where T : Table {
			T table = LoadTable<T>( tableName );
			if( table != null ) { return table; }
			
			table = ScriptableObject.CreateInstance<T>();
			return table;
		}

		public static T CreateTable<T> () where T : Table {
			Type type = typeof(T);
			return Instance.CreateTable<T>( type.Name );
		}
		
		[System.Diagnostics.Conditional("UNITY_EDITOR")]
		public static void CreateAsset( string tableName, Table table ) {
#if UNITY_EDITOR
			AssetDatabase.CreateAsset( table, LocalDatabase.dbPath + tableName + ".asset" );
#endif
		}
		
		T LoadTable<T> ( string tableName ) where T : Table {
			string path = dbPath + tableName;

			path += ".asset";
			return SysResourceLoader.Load(path, false, false).asset as T;
		}
	}
}
