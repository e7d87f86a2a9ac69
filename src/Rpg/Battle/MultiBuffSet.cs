/*
 * Keeps stackable buffs per enum factor. Each factor maps to a FactorInfo whose stacks hold an
 * effect value and a remaining time. Add pushes a stack and turns the factor's behaviour on.
 * Update, run per frame, counts every stack down by Time.deltaTime, drops expired ones, then keeps
 * the behaviour active only while stacks remain and hands it the FactorInfo. Queries read the
 * summed value and the longest remaining time.
 */
using System.Collections.Generic;
using System;
using Rpg.Battle.Data;
using UnityEngine;

namespace Rpg.Battle {
	/// <summary>
	/// 多重掛け可能なステート.
	/// </summary>
	public class MultiBuffSet<T> where T : struct {

		#region メンバ変数
		private FactorInfo[] infos;
		#endregion

		#region Public関数
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MultiBuffSet(FactorInfo[] infos) {
			// The table is indexed by each factor's integer value, so enum values are expected to
			// run 0..count-1. A repeated factor overwrites the earlier entry, and factors with no
			// entry stay null and read as inactive, zero time and zero value.
			int num = System.Enum.GetValues(typeof(T)).Length;
			this.infos = new FactorInfo[num];
			foreach(FactorInfo info in infos) {
				this.infos[Convert.ToInt32(info.behaviour.Factor)] = info;
			}
		}

		/// <summary>
		/// ファクターが状態にあるか.
		/// </summary>
		public bool IsActive(T factor) {
			FactorInfo info = infos[Convert.ToInt32(factor)];
			return info != null && 0 < info.usedCount;
		}

		/// <summary>
		/// ファクターの状態の残り時間.
		/// </summary>
		public float GetRemainTime(T factor) {
			FactorInfo info = infos[Convert.ToInt32(factor)];
			return info != null ? info.effectTime : 0;
		}

		/// <summary>
		/// ファクター状態の効果値.
		/// </summary>
		public int GetEffectValue(T factor) {
			FactorInfo info = infos[Convert.ToInt32(factor)];
			return (info != null) ? (int)info.effectValue : 0;
		}

		/// <summary>
		/// アクティブなファクターがあるか.
		/// </summary>
		public bool IsAnyActive(Predicate<FactorInfo> match = null) {
			foreach(FactorInfo info in infos) {
				if(info != null && 0 < info.usedCount) {
					if(match == null || match(info)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 状態の追加.
		/// </summary>
		public void Add(T factor, long effectValue, float effectTime = 0) {
			FactorInfo info = infos[Convert.ToInt32(factor)];
			if(info != null) {
				info.Add(effectValue, effectTime);
			}
		}

		/// <summary>
		/// 状態の更新.
		/// </summary>
		public void Update(BattleMaster battleMaster, Battler battler) {
			float deltaTime = Time.deltaTime;
			foreach(FactorInfo info in infos) {
				if(info != null) {
					info.Update(battleMaster, battler, deltaTime);
				}
			}
		}

		/// <summary>
		/// 指定のファクターをクリア.
		/// </summary>
		public void Clear(T factor) {
			FactorInfo info = infos[Convert.ToInt32(factor)];
			if(info != null) {
				info.Clear();
			}
		}

		/// <summary>
		/// すべてのファクターをクリア.
		/// </summary>
		public void ClearAll() {
			foreach(FactorInfo info in infos) {
				if(info != null) {
					info.Clear();
				}
			}
		}
		#endregion

		/// <summary>
		/// ステートのパラメータ.
		/// </summary>
		public class StateParam {
			public long effectValue; // 効果値.
			public float effectTime; // 効果時間.

			/// <summary>
			/// コンストラクタ.
			/// </summary>
			public StateParam(long effectValue, float effectTime) {
				SetParam(effectValue, effectTime);
			}

			/// <summary>
			/// パラメータ設定.
			/// </summary>
			public void SetParam(long effectValue, float effectTime) {
				this.effectValue = effectValue;
				this.effectTime = effectTime;
			}
		}

		/// <summary>
		/// ファクター情報.
		/// </summary>
		public class FactorInfo {
			/// <summary>
			/// 適用中のステートの数.
			/// </summary>
			public int usedCount { get; private set; }
			/// <summary>
			/// 同時に適用できるステートの数.
			/// </summary>
			public int limitCount { get; private set; }
			/// <summary> ステートパラメータ </summary>
			public StateParam this[int index] { get { return stateParams[index]; } }
			/// <summary> 効果値 </summary>
			public long effectValue {
				// Sum over active stacks only, e.g. stacks of 10 and 20 give 30; stale entries
				// past usedCount are ignored.
				get {
					long value = 0;
					for(int i = 0 ; i < usedCount ; i++) {
						value += stateParams[i].effectValue;
					}
					return value;
				}
			}
			/// <summary> 効果時間 </summary>
			public float effectTime {
				// Longest remaining time among active stacks, e.g. 3.0 and 1.5 give 3.0, so it is
				// zero once no stack is in use.
				get {
					float time = 0;
					for(int i = 0 ; i < usedCount ; i++) {
						time = Mathf.Max(time,stateParams[i].effectTime);
					}
					return time;
				}
			}

			public StateBehaviour<T> behaviour;
			private List<StateParam> stateParams;

			/// <summary>
			/// コンストラクタ.
			/// </summary>
			public FactorInfo(StateBehaviour<T> behaviour) {
				this.behaviour = behaviour;
				usedCount = 0;
				limitCount = BattleRules.Instance.maxMultiBuffNum;
				// A limit of zero or less means no cap; the list then starts with room for five
				// and grows.
				stateParams = new List<StateParam>(limitCount > 0 ? limitCount : 5);
			}

			/// <summary>
			/// 状態の追加.
			/// </summary>
			public void Add(long effectValue, float effectTime) {
				// At the cap, the stack closest to expiry is overwritten in place, e.g. times 5,
				// 2, 8 with a new 4-second stack become 5, 4, 8; the strict comparison keeps the
				// first of equal minima.
				if(limitCount > 0 && usedCount == limitCount) {
					int len = 0;
					float m = stateParams[len].effectTime;
					for(int n = 1 ; n < usedCount ; n++) {
						var tmpm = stateParams[n].effectTime;
						if(tmpm < m) {
							m = tmpm;
							len = n;
						}
					}
					stateParams[len].SetParam(effectValue, effectTime);
				} else {
					// Slots past usedCount keep StateParam objects from removed stacks and are
					// reused before the list grows.
					if(usedCount == stateParams.Count) {
						stateParams.Add(new StateParam(effectValue, effectTime));
					} else {
						stateParams[usedCount].SetParam(effectValue, effectTime);
					}
					usedCount++;
				}
				behaviour.SetActive(true, true);
			}

			/// <summary>
			/// 進捗処理.
			/// </summary>
			public void Update(BattleMaster battleMaster, Battler battler, float deltaTime) {
				// Runs backwards because Remove swaps the last active stack into the freed slot,
				// so it only moves in a stack already counted down this frame; each stack
				// progresses once.
				for(int i = usedCount - 1 ; i >= 0 ; i--) {
					if(!Progress(stateParams[i], deltaTime)) { Remove(i); }
				}
				behaviour.SetActive(0 < usedCount);
				behaviour.Update(battleMaster, battler, this);
			}

			/// <summary>
			/// 全解除
			/// </summary>
			public void Clear() {
				// Stack objects stay in the list for reuse by later Add calls.
				usedCount = 0;
				behaviour.SetActive(false);
			}

			/// <summary>
			/// 1つの進捗.
			/// </summary>
			private bool Progress(StateParam stateParam, float deltaTime) {
				stateParam.effectTime -= deltaTime;
				if(stateParam.effectTime > 0f) { return true; }

				stateParam.effectTime = 0;
				return false;
			}

			/// <summary>
			/// 削除.
			/// </summary>
			private void Remove(int index) {
				if(0 <= index && index < usedCount) {
					--usedCount;
					// Swapping keeps active stacks packed in 0..usedCount-1 and parks the expired
					// object just past them, e.g. removing index 0 of three moves stack 2 into
					// slot 0.
					if(index < usedCount) {
						StateParam tmp = stateParams[index];
						stateParams[index] = stateParams[usedCount];
						stateParams[usedCount] = tmp;
					}
				}
			}
		}
	}
}
