/*
 * Plain data holder for an event quest: ids, text fields, unlock flags and counts, and an array of
 * simple quest entries. Strings and the array are initialized empty rather than null.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonEventQuestData
	{
		public int eventQuestId;
		public string title = string.Empty;
		public int eventType;
		public string limit = string.Empty;
		public int bannerId;
		public int frameId;
		public bool unlockByKey;
		public string unlockLimit = string.Empty;
		public string unlockFreeDetail = string.Empty;
		public bool isLock;
		public int unlockItemId;
		public int unlockItemNum;
		public int unlockCount;
		public int unlockRemainCount;
		public string unlockTime = string.Empty;
		public SimJsonQuestSimpleData[] questData = new SimJsonQuestSimpleData[]{};
		public bool hasCompReward;
		public int mark;
		public int adventKey;
		public int tab;
		public int restChallenge;
		public bool isEventRankingQuest;

	}
}
