/*
 * Base for the dummy-server sequences, adding to SysSequenceBase an isAdditive flag and an untyped
 * serverResponse, each a plain get/set over a private field.
 */
using UnityEngine;
using DRAROTEC;

namespace DRAROTEC
{
    //
    // SimSeqHttpDummyServerBase
    //

    public class SimSeqHttpDummyServerBase : SysSequenceBase
    {
        public bool isAdditive { get { return isAdditive_; } set { isAdditive_ = value; } }
        private bool isAdditive_;

        public object serverResponse { get { return serverResponse_; } set { serverResponse_ = value; } }
        private object serverResponse_;
    }
}
