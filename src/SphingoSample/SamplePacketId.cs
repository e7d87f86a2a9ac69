/*
 * Sample packet ids numbered from 0; Num equals their count, 2.
 */
using UnityEngine;

namespace SphingoSample
{
    public enum SamplePacketId
    {
        Test1,
        Test2,
        Num
    }
}
