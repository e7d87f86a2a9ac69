/*
 * Looks up the transition parameter of an event mission by id in SimParamManager.jsonMission and
 * returns the first match's value. Missing mission data, no match, and a null entry met before the
 * match all return 0, the same as a stored 0.
 */
namespace Simulation
{
	public class SimMissionUtil
	{
        //あるMissionIdからTransitionParamを取ってくる
		public static int GetTransitionParam(int MissionId)
        {
            if (SimParamManager.jsonMission == null)
            {
                return 0;
            }

            if(SimParamManager.jsonMission.eventMission == null)
            {
                return 0;
            }
            foreach (SimJsonEventMissionItemData eventData in SimParamManager.jsonMission.eventMission.mission)
            {
                if (eventData == null)
                {
                    return 0;
                }
                else if (eventData.missionId == MissionId)
                {
                    return eventData.transitionParam;
                }
            }
            return 0;
		}
	}
}
