/*
 * Pools prefab instances as children of this object, with in-use components at the front of the
 * list and idle ones after usedCount. Get reuses the next idle entry or instantiates a new one,
 * adding T if the prefab lacks it, and activates it. Back and Clear swap entries to the idle side
 * and hide them. Reserve pre-creates hidden instances, and Purge destroys the idle ones.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Rpg {
	public class ObjectPool<T> : MonoBehaviour where T : Component {
	    GameObject prefab;
		Transform cachedTrans;

		List<T> pool = new List<T>();

		int usedCount = 0;

		public GameObject Prefab {
			get {
				return prefab;	
			}

			set {
				prefab = value;
			}
		}

		public bool IsAutoHide { get; set; }

		void Awake () {
			cachedTrans = transform;
			IsAutoHide = true;
		}

		public int Count {
			get {
				return usedCount;	
			}
		}

		/// <summary>
		/// Only in-use entries are reachable; any other index returns null.
		/// </summary>
		public T this[int index] {
			get {
				if( index < usedCount && index >= 0 ) {
					return pool[index];
				}
				return null;
			}
		}

		public T Get() {
		    if( prefab == null ) {
		        return null;
		    }

			if( usedCount == pool.Count ) {
				GameObject go = GameObject.Instantiate(prefab) as GameObject;
				if( go == null ) {
					return null;
				}
				T t = go.GetComponent<T>();
				if( t == null ) {
					t = go.AddComponent<T>();
				}
				Transform transform = t.transform;
				// Passing false for worldPositionStays keeps the prefab's local transform under
				// the pool object.
				transform.SetParent( cachedTrans, false );
				pool.Add( t );
			}
		
			T ret = pool[ usedCount++ ];
			ret.gameObject.SetActive( true );
			return ret;
		}

		public void Reserve ( int count ) {
			while( pool.Count < count ) {
				GameObject go = GameObject.Instantiate(prefab) as GameObject;
				if( go == null ) {
					return;
				}
				T t = go.GetComponent<T>();
				if( t == null ) {
					t = go.AddComponent<T>();
				}
				Transform transform = t.transform;
				transform.SetParent( cachedTrans, false );
				t.gameObject.SetActive( false );
				pool.Add( t );
			}
		}
		
		public void Back ( T inst ) {
			if( inst != null ) {
				int i=0;
				for( ; i<usedCount ; ++i ) {
					if( pool[i] == inst ) {
						--usedCount;
						pool[i] = pool[usedCount];
						pool[usedCount] = inst;
						if( IsAutoHide ) { 
							inst.gameObject.SetActive( false );
						}
						return;
					}
				}
				
				// An object that is already idle is only hidden again, and the count does not
				// change.
				for(; i<pool.Count; ++i) {
					if( pool[i] == inst ) {
						if( IsAutoHide ) { 
							inst.gameObject.SetActive( false );
						}
						return;
					}
				}
				
				DRAROTEC.SysDebug.Log("ObjectPool : Return illegal object! [" + inst.name + "]");
			}
		}

		public void Clear ( Func<T, bool> cond = null ) {
			// Walking down from the last used entry means the entry swapped into slot i has
			// already been tested, so each used entry is checked once. Cleared entries are hidden
			// even when IsAutoHide is off.
			for( int i=usedCount-1 ; i>=0 ; --i ) {
				T t = pool[i];
				if( cond == null || (cond != null && cond(t)) ) {
					--usedCount;
					pool[i] = pool[usedCount];
					pool[usedCount] = t;
					t.gameObject.SetActive( false );
				}
			}
		}
		
		public void Purge () {
			for( int i=pool.Count-1 ; i>=usedCount ; --i ) {
				GameObject.Destroy( pool[i].gameObject );
				pool.RemoveAt(i);
			}
		}
	}
}
