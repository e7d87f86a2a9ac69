/*
 * Decides heart drops by count, from a fixed lead-in table first and then a repeating loop table.
 */
using System;
using UnityEngine;

namespace Rpg.Battle.Data
{
	[Serializable]
	public class DaggerCustomData
	{
		public bool[] heartTable;
		public bool[] heartLoopTable;

		public bool IsDropHeart(int count)
		{
			if(this.heartTable != null)
			{
				if(count < this.heartTable.Length)
				{
					return this.heartTable[count];
				}

				// Past the lead-in, the count wraps over the loop: with a lead-in of 3 and a loop
				// of 2, count 6 reads loop[1].
				count -= this.heartTable.Length;
			}

			if(this.heartLoopTable !=null && this.heartLoopTable.Length > 0)
			{
				return this.heartLoopTable[count%this.heartLoopTable.Length];
			}
			
			return false;
		}
	}
}
