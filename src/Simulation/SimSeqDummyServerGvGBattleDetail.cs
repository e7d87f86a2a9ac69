/*
 * Answers a GvG battle detail request locally: cmdEntry completes through the base class Done call
 * with a default SimJsonGvGBattleDetail, which has zero codes and an empty message.
 */
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Simulation
{
    public class SimSeqDummyServerGvGBattleDetail : SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestGvGBattleDetail request_;
        public SimSeqDummyServerGvGBattleDetail(SimSeqHttpRequestGvGBattleDetail request)
            : base()
        {
            this.request_ = request;
        }
        
        protected override void cmdEntry()
        {
            SimJsonGvGBattleDetail json = new SimJsonGvGBattleDetail();
            this.Done(json);
        }
    }
}
