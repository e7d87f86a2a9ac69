/*
 * Hands out objects from a fixed array in which the first UsedCount slots are in use. Get returns
 * null once all are out. Back swaps a returned object with the last used slot, which keeps the
 * used slots contiguous. Clear calls onBack on every slot, whether used or not.
 */
using System;

namespace Rpg {
	public class ObjectBank <T> where T : class {
		T[] bank;
		Action<T> onBack;

		public int UsedCount { get; private set; }

		public ObjectBank ( T[] bank, Action<T> onBack = null ) {
			this.bank = bank; 
			this.onBack = onBack;
			this.UsedCount = 0;
		}

		public T Get() {
			if( UsedCount == bank.Length ) {
				return null;
			}
			return bank[ UsedCount++ ];
		}
		
		public void ForEach(Action<T> action) {
			if(action != null) {
				// Visits only the used slots, the most recently handed out first.
				for(int i=UsedCount-1; i>=0; --i) {
					action(bank[i]);
				}
			}
		}
		
		public void Back ( T obj ) {
			if( obj != null ) {
				if( onBack != null ) {
					onBack(obj);
				}		
				
				for( int i=0 ; i<UsedCount ; ++i ) {
					if( bank[i] == obj ) {
						--UsedCount;
						bank[i] = bank[UsedCount];
						bank[UsedCount] = obj;
						return;
					}
				}

				DRAROTEC.SysDebug.Log("ObjectBank : Return illegal object!");
			}
		}

		public void Clear () {
			if( onBack != null ) {
				Array.ForEach<T>(bank, obj => {
					onBack(obj);
				});
			}
			UsedCount = 0;
		}
	}
}
