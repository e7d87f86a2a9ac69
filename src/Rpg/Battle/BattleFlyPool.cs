/*
 * Hands out fly nodes with a set lifetime and wires each node's purge callback to return it to
 * this pool.
 */
using UnityEngine;

using Rpg.Battle.Data;

namespace Rpg.Battle
{
	public class BattleFlyPool : ObjectPool<BattleFlyNode>
	{
		//++ Method ++//
		public BattleFlyNode CreateFly( float purgeTime )
		{
			BattleFlyNode node = Get();
			node.PurgeTime = purgeTime;
			node.onPurge = () => {
				this.Back( node );
			};
			return node;
		}
	}
}
