/*
 * Shows floating damage, SP damage, miss and gear burst popups at indexed screen positions,
 * drawing views from four object pools with optional caps. Awake creates the pools as components
 * on the same GameObject and binds each to its prefab, so it must run before any Show call. Each
 * Show method extracts a view, wires its onFinished callback once to return it to its pool,
 * jitters the position at random and picks a scale. When a pool is at its cap, the earliest
 * extracted view is hidden to make room.
 */
using System;
using UnityEngine;

namespace Rpg.Battle
{
	public class BattleDamageEffect : MonoBehaviour
	{
		/// <summary>
		/// Stamps every extracted item with a rising SerialId so the oldest one can be found when a
		/// cap is reached.
		/// </summary>
		public class EffectPool<T> : ObjectPool<T> where T : MonoBehaviour, BattleDamageEffect.IReusable
		{
			private int serialId;

			/// <summary>
			/// A maxNum of zero or less means no cap. At the cap, the entry with the lowest
			/// SerialId, which is the earliest extracted, is hidden before a new one is taken. For
			/// example, with maxNum 3 and serials 7, 8 and 9, serial 7 is hidden and the new view
			/// gets 10.
			/// </summary>
			public T Extract(int maxNum)
			{
				if (maxNum > 0 && base.Count >= maxNum)
				{
					BattleDamageEffect.IReusable reusable = null;
					for (int i = 0; i < base.Count; i++)
					{
						BattleDamageEffect.IReusable reusable2 = (BattleDamageEffect.IReusable)base[i];
						if (reusable == null || reusable.SerialId > reusable2.SerialId)
						{
							reusable = reusable2;
						}
					}
					if (reusable != null)
					{
						reusable.Hide();
					}
				}
				T result = base.Get();
				result.SerialId = this.serialId++;
				return result;
			}
		}

		/// <summary>
		/// Both damage pools hold MonsterDamageView but are separate types, so each gets its own
		/// component, cap and serial counter.
		/// </summary>
		public class MonsterDamagePool : BattleDamageEffect.EffectPool<MonsterDamageView>
		{
		}

		public class MonsterSpDamagePool : BattleDamageEffect.EffectPool<MonsterDamageView>
		{
		}

		public class MonsterMissPool : BattleDamageEffect.EffectPool<MonsterMissView>
		{
		}

		public class GearBurstDamagePool : BattleDamageEffect.EffectPool<GearBurstDamageView>
		{
		}

		public interface IReusable
		{
			int SerialId
			{
				get;
				set;
			}

			void Hide();
		}

		/// <summary>
		/// Indexed by posId in every Show method except ShowGearBurstMissHit, which uses
		/// gbDamagePosList instead; an out-of-range posId throws.
		/// </summary>
		[SerializeField]
		private Vector2[] damagePosList;

		[SerializeField]
		private Vector2[] gbDamagePosList;

		/// <summary>
		/// Holds one scale per combo count. It needs at least one entry, since an empty array makes
		/// the index computed in ShowDamage invalid.
		/// </summary>
		[SerializeField]
		private float[] damageComboScale;

		[SerializeField]
		private int monsterDamageMax;

		[SerializeField]
		private MonsterDamageView monsterDamagePrefab;

		[SerializeField]
		private int monsterSpDamageMax;

		[SerializeField]
		private MonsterDamageView monsterSpDamagePrefab;

		[SerializeField]
		private int monsterMissMax;

		[SerializeField]
		private MonsterMissView monsterMissPrefab;

		[SerializeField]
		private int gearBurstDamageMax;

		[SerializeField]
		private GearBurstDamageView gearBurstDamagePrefab;

		[SerializeField]
		private float gearBurstScale = 2.54f;

		private BattleDamageEffect.MonsterDamagePool monsterDamagePool;

		private BattleDamageEffect.MonsterSpDamagePool monsterSpDamagePool;

		private BattleDamageEffect.MonsterMissPool monsterMissPool;

		private BattleDamageEffect.GearBurstDamagePool gearBurstDamagePool;

		/// <summary>
		/// Every prefab field must be assigned, since its gameObject is read here; IsAutoHide is
		/// turned off on each pool.
		/// </summary>
		private void Awake()
		{
			GameObject gameObject = base.gameObject;
			this.monsterDamagePool = gameObject.AddComponent<BattleDamageEffect.MonsterDamagePool>();
			this.monsterDamagePool.Prefab = this.monsterDamagePrefab.gameObject;
			this.monsterDamagePool.IsAutoHide = false;
			this.monsterSpDamagePool = gameObject.AddComponent<BattleDamageEffect.MonsterSpDamagePool>();
			this.monsterSpDamagePool.Prefab = this.monsterSpDamagePrefab.gameObject;
			this.monsterSpDamagePool.IsAutoHide = false;
			this.monsterMissPool = gameObject.AddComponent<BattleDamageEffect.MonsterMissPool>();
			this.monsterMissPool.Prefab = this.monsterMissPrefab.gameObject;
			this.monsterMissPool.IsAutoHide = false;
			this.gearBurstDamagePool = gameObject.AddComponent<BattleDamageEffect.GearBurstDamagePool>();
			this.gearBurstDamagePool.Prefab = this.gearBurstDamagePrefab.gameObject;
			this.gearBurstDamagePool.IsAutoHide = false;
		}

		/// <summary>
		/// Jitters the position by up to 25 units each way and scales by combo. Count is clamped to
		/// 1 through the length of damageComboScale and used one-based, so with three entries a
		/// count of 5 uses the third and a count of 0 the first, each times enlarge.
		/// </summary>
		public void ShowDamage(int posId, long damage, Color color, string message, int count, float enlarge = 1f)
		{
			MonsterDamageView monsterDamageView = this.monsterDamagePool.Extract(this.monsterDamageMax);
			if (monsterDamageView != null)
			{
				// The callback is set only once per view instance, so a reused view keeps
				// returning itself to this same pool.
				if (monsterDamageView.onFinished == null)
				{
					monsterDamageView.onFinished = delegate
					{
						this.monsterDamagePool.Back(monsterDamageView);
					};
				}
				float xOffset = this.damagePosList[posId].x + UnityEngine.Random.Range(-25f, 25f);
				float yOffset = this.damagePosList[posId].y + UnityEngine.Random.Range(-25f, 25f);
				float scale = this.damageComboScale[Mathf.Clamp(count, 1, this.damageComboScale.Length) - 1] * enlarge;
				monsterDamageView.Show(damage, xOffset, yOffset, scale, color, message);
			}
		}

		/// <summary>
		/// Uses a wider jitter of 50 units each way and no combo scaling; the scale is enlarge
		/// alone.
		/// </summary>
		public void ShowSpDamage(int posId, long damage, Color color, string message, float enlarge = 1f)
		{
			MonsterDamageView monsterDamageView = this.monsterSpDamagePool.Extract(this.monsterSpDamageMax);
			if (monsterDamageView != null)
			{
				if (monsterDamageView.onFinished == null)
				{
					monsterDamageView.onFinished = delegate
					{
						this.monsterSpDamagePool.Back(monsterDamageView);
					};
				}
				float xOffset = this.damagePosList[posId].x + UnityEngine.Random.Range(-50f, 50f);
				float yOffset = this.damagePosList[posId].y + UnityEngine.Random.Range(-50f, 50f);
				float scale = enlarge;
				monsterDamageView.Show(damage, xOffset, yOffset, scale, color, message);
			}
		}

		/// <summary>
		/// Uses the same 25-unit jitter as ShowDamage, with scale enlarge.
		/// </summary>
		public void ShowMiss(int posId, Color color, float enlarge = 1f)
		{
			MonsterMissView monsterMissView = this.monsterMissPool.Extract(this.monsterMissMax);
			if (monsterMissView != null)
			{
				if (monsterMissView.onFinished == null)
				{
					monsterMissView.onFinished = delegate
					{
						this.monsterMissPool.Back(monsterMissView);
					};
				}
				float xOffset = this.damagePosList[posId].x + UnityEngine.Random.Range(-25f, 25f);
				float yOffset = this.damagePosList[posId].y + UnityEngine.Random.Range(-25f, 25f);
				float scale = enlarge;
				monsterMissView.Show(xOffset, yOffset, scale, color);
			}
		}

		/// <summary>
		/// Gear burst damage, miss, miss-hit and invalid popups all share one pool and one cap.
		/// Scale is gearBurstScale times enlarge, so 2.54 by 1.5 gives 3.81, and no message text is
		/// passed.
		/// </summary>
		public void ShowGearBurstDamage(int posId, long damage, Color color, float enlarge = 1f)
		{
			GearBurstDamageView gearBurstDamageView = this.gearBurstDamagePool.Extract(this.gearBurstDamageMax);
			if (gearBurstDamageView != null)
			{
				if (gearBurstDamageView.onFinished == null)
				{
					gearBurstDamageView.onFinished = delegate
					{
						this.gearBurstDamagePool.Back(gearBurstDamageView);
					};
				}
				float xOffset = this.damagePosList[posId].x + UnityEngine.Random.Range(-50f, 50f);
				float yOffset = this.damagePosList[posId].y + UnityEngine.Random.Range(-50f, 50f);
				float scale = this.gearBurstScale * enlarge;
				gearBurstDamageView.Show(damage, xOffset, yOffset, scale, color, string.Empty);
			}
		}

		public void ShowGearBurstMiss(int posId, Color color, float enlarge = 1f)
		{
			GearBurstDamageView gearBurstDamageView = this.gearBurstDamagePool.Extract(this.gearBurstDamageMax);
			if (gearBurstDamageView != null)
			{
				if (gearBurstDamageView.onFinished == null)
				{
					gearBurstDamageView.onFinished = delegate
					{
						this.gearBurstDamagePool.Back(gearBurstDamageView);
					};
				}
				float xOffset = this.damagePosList[posId].x + UnityEngine.Random.Range(-50f, 50f);
				float yOffset = this.damagePosList[posId].y + UnityEngine.Random.Range(-50f, 50f);
				float scale = this.gearBurstScale * enlarge;
				gearBurstDamageView.ShowMiss(xOffset, yOffset, scale, color);
			}
		}

		/// <summary>
		/// Same as ShowGearBurstMiss, except the base position comes from gbDamagePosList.
		/// </summary>
		public void ShowGearBurstMissHit(int posId, Color color, float enlarge = 1f)
		{
			GearBurstDamageView gearBurstDamageView = this.gearBurstDamagePool.Extract(this.gearBurstDamageMax);
			if (gearBurstDamageView != null)
			{
				if (gearBurstDamageView.onFinished == null)
				{
					gearBurstDamageView.onFinished = delegate
					{
						this.gearBurstDamagePool.Back(gearBurstDamageView);
					};
				}
				float xOffset = this.gbDamagePosList[posId].x + UnityEngine.Random.Range(-50f, 50f);
				float yOffset = this.gbDamagePosList[posId].y + UnityEngine.Random.Range(-50f, 50f);
				float scale = this.gearBurstScale * enlarge;
				gearBurstDamageView.ShowMiss(xOffset, yOffset, scale, color);
			}
		}

		/// <summary>
		/// Draws from the shared gear burst pool like the other gear burst methods, but calls
		/// ShowInvalid.
		/// </summary>
		public void ShowGearBurstInvalid(int posId, Color color, float enlarge = 1f)
		{
			GearBurstDamageView gearBurstDamageView = this.gearBurstDamagePool.Extract(this.gearBurstDamageMax);
			if (gearBurstDamageView != null)
			{
				if (gearBurstDamageView.onFinished == null)
				{
					gearBurstDamageView.onFinished = delegate
					{
						this.gearBurstDamagePool.Back(gearBurstDamageView);
					};
				}
				float xOffset = this.damagePosList[posId].x + UnityEngine.Random.Range(-50f, 50f);
				float yOffset = this.damagePosList[posId].y + UnityEngine.Random.Range(-50f, 50f);
				float scale = this.gearBurstScale * enlarge;
				gearBurstDamageView.ShowInvalid(xOffset, yOffset, scale, color);
			}
		}
	}
}
