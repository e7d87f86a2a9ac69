/*
 * Public compression strategy and direction settings, plus an internal set of stream flavors named
 * ZLIB, DEFLATE and GZIP.
 */
namespace Ionic.Zlib
{
        public enum CompressionStrategy
        {
                Default = 0,
                Filtered = 1,
                HuffmanOnly = 2,
        }

        public enum CompressionMode
        {
                Compress,
                Decompress,
        }

        internal enum ZlibStreamFlavor { ZLIB = 1950, DEFLATE = 1951, GZIP = 1952 }
}
