/*
 * Hands out battle effect nodes from a pool and caps how many may be active at once. When the cap
 * is reached, the oldest auto-purgeable node is purged first, and then a node is taken from the
 * pool and set up. Each node's purge callback is set to return that node to this pool.
 */
namespace Rpg.Battle
{
	//--------------------------------------------------------------------------------
	/// <summary>
	/// アクティブエフェクトのプール
	/// </summary>
	//--------------------------------------------------------------------------------
	using UnityEngine;
	public class BattleEffectPool : ObjectPool<BattleEffectNode>
	{ 
		//--------------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		//--------------------------------------------------------------------------------
		public BattleEffectPool()
		{}


		//--------------------------------------------------------------------------------
		/// <summary>
		/// エフェクトの作成
		/// </summary>
		//--------------------------------------------------------------------------------
		public BattleEffectNode CreateEffect( float purgeTime, float fadeTime, int maxNum )
		{
			//--------------------------------
			// 既に最大数を満たしているなら
			// 自動削除可能なエフェクトを削除しておく
			//--------------------------------
			if( maxNum > 0 && Count >= maxNum )
			{
				BattleEffectNode purgeNode = null;
				// A maxNum of zero or less turns the cap off. This loop keeps the auto-purge node
				// with the smallest SerialId, so for SerialIds 7, 3 and 9 it picks 3. If no node
				// has AutoPurge set, nothing is purged and the count can grow past maxNum.
				for( int i = 0; i < Count; ++i )
				{
					BattleEffectNode node = this[i];
					if( node.AutoPurge )
					{
						if( purgeNode == null || purgeNode.SerialId > node.SerialId )
						{
							purgeNode = node;
						}
					}
				}
				if( purgeNode != null )
				{
					purgeNode.Purge();
				}
			}

			//--------------------------------
			// 新規生成
			//--------------------------------
			BattleEffectNode effect = this.Get();
			effect.PurgeTime = purgeTime;
			effect.FadeTime  = fadeTime;
			// The lambda captures this node, so its callback returns this same node to the pool.
			effect.onPurge   = () => { this.Back( effect ); };
			return effect;
		}
	}
}
