/*
 * Pairs an integer ErrorCode with the message. OnPurchaseFailure switches on this code, matched
 * against the four constants, to choose the failure dialog text.
 */
using System;

namespace Simulation
{
    internal class InAppPurchaseException : Exception
    {
        public const int ERRCODE_IAP_SELECTPRODUCT   = 1;
        public const int ERRCODE_IAP_STARTPURCHASE   = 2;
        public const int ERRCODE_IAP_FAILEDMESSAGE   = 3;
        public const int ERRCODE_IAP_DEFERREDMESSAGE = 4;

        public int ErrorCode;

        public InAppPurchaseException(int errorCode, string msg) : base(msg)
        {
            ErrorCode = errorCode;
        }
    }
}
