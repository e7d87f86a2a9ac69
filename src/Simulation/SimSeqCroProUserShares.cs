/*
 * Sends CroPro event, config and share calls for a campaign. The campaign name is the text found
 * under a key built from the campaign id. The sequence finishes within a single cmdEntry call.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimSeqCroProUserShares : SysSequenceBase
    {
        private string _cpnId { get; set; }
        public SimSeqCroProUserShares(string cpnId) : base()
        {
            _cpnId = cpnId;
        }

        protected override void cmdEntry()
        {
            var cpn_name = string.Empty;
            // cpn_name was just set to empty, so this branch always runs.
            if (string.IsNullOrEmpty(cpn_name))
            {
                cpn_name = SysTextData.GetText("fox_cropro_android_cpn" + _cpnId);
                // If no text exists for this campaign id, the sequence ends without sending
                // anything.
                if (string.IsNullOrEmpty(cpn_name))
                {
                    Done();
                    return;
                }
                var user_id = SimParamManager.jsonPlayerData.userId.ToString();
				CroPro.SendEvent();
				CroPro.SendConfig(user_id);
				CroPro.SendShares(user_id, cpn_name,false,false);

			}
            Done();
        }
    }
}
