/*
 * A sequence that waits a given number of cmdEntry calls, then invokes its callback once and
 * finishes.
 */
using System;

using DRAROTEC;

namespace Simulation
{
    public class SimSeqDelayCallback : SysSequenceBase
    {
        private int frame_;
        private Action callback_;

        public SimSeqDelayCallback(int frame, Action callback) : base()
        {
            frame_ = frame;
            callback_ = callback;
        }
        protected override void cmdEntry()
        {
            // With frame 2, the first two calls only decrement and the third runs the callback. A
            // value of 0 or less runs it on the first call.
            if (frame_ > 0)
            {
                frame_--;
                return;
            }

            callback_();
            Done();
        }
    }
}
