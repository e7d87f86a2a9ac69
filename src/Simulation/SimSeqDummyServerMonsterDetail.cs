/*
 * Answers a monster detail request locally: cmdEntry finishes at once with a newly constructed
 * SimJsonMonsterDetail whose res and stat are 0 and whose msg is empty.
 */
namespace Simulation
{
    public class SimSeqDummyServerMonsterDetail : DRAROTEC.SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestMonsterDetail request_;

        public SimSeqDummyServerMonsterDetail(SimSeqHttpRequestMonsterDetail request)
        {
            request_ = request;
        }

        protected override void cmdEntry()
        {
            SimJsonMonsterDetail jsonResult = new SimJsonMonsterDetail();
            Done(jsonResult);
        }
    }
}
