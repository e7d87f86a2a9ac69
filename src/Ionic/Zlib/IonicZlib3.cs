/*
 * Enumerations for the zlib compression code: block states, flush modes, compression levels and
 * deflate flavors.
 */
namespace Ionic.Zlib
{
        internal enum BlockState
        {
                NeedMore = 0,
                BlockDone = 1,
                FinishStarted = 2,
                FinishDone = 3
        }

        public enum FlushType {
                None = 0,
                Partial = 1,
                Sync = 2,
                Full = 3,
                Finish = 4,
        }

        public enum CompressionLevel
        {
                /// <summary>
                /// Names share values: None and Level0 are 0, Default and Level6 are 6,
                /// BestCompression and Level9 are 9, so turning a value back into a name may return
                /// either alias.
                /// </summary>
                None = 0,
                Level0 = 0,
                BestSpeed = 1,
                Level1 = 1,
                Level2 = 2,
                Level3 = 3,
                Level4 = 4,
                Level5 = 5,
                Default = 6,
                Level6 = 6,
                Level7 = 7,
                Level8 = 8,
                BestCompression = 9,
                Level9 = 9,
        }

        internal enum DeflateFlavor
        {
                Store,
                Fast,
                Slow
        }
}
