/*
 * Computes a 4-byte additive checksum over a file or a byte array. The static helpers build a
 * fresh SysCheckSum for each call and format its digest as hex text or as a uint. Files are read
 * through two shared static 1 MiB buffers, so a read of one chunk overlaps the hashing of the
 * previous chunk. A lock on those buffers lets only one file be checksummed at a time. HashCore
 * adds data into one running uint, and HashFinal writes that uint out big-endian.
 */
using System;
using System.Security.Cryptography;

namespace DRAROTEC {
    using Unity.IL2CPP.CompilerServices;
    /// <summary>
    /// These IL2CPP options turn off the generated null and array-bounds checks for every member of
    /// this class.
    /// </summary>
    [Il2CppSetOption(Option.NullChecks, false)]
    [Il2CppSetOption(Option.ArrayBoundsChecks, false)]
    public class SysCheckSum : HashAlgorithm {

        /// <summary>
        /// Each shared read buffer holds 1 &lt;&lt; 20 = 1,048,576 bytes.
        /// </summary>
        private const int FILE_BUFFER_LENGTH = (1 << 20);
        /// <summary>
        /// Two buffers let ComputeFileHash read into one while it hashes the other. They are
        /// allocated on first use and shared by all instances.
        /// </summary>
        private static byte[][] fileBuffer_ = new byte[2][];

        /// <summary>
        /// Running sum that HashCore adds into. Initialize resets it, and HashFinal serializes it.
        /// </summary>
        private uint crcValue;

        public SysCheckSum() {
            // 32 bits, which matches the 4-byte array that HashFinal returns.
            this.HashSizeValue = 32;
            this.crcValue = 0;
        }

        private static readonly char[] BYTE_CHAR = {
            '0','1','2','3','4','5','6','7',
            '8','9','A','B','C','D','E','F'
        };

        public static string GetHashString(string filePath) {
            string hashStr = string.Empty;
            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {
                SysCheckSum sha = new SysCheckSum();
                byte[] digest = sha.ComputeFileHash(fs);
                hashStr = GetByteString(digest);
            }
            return hashStr;
        }
        public static uint GetHashUint(string filePath) {
            uint hash = 0;
            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {
                SysCheckSum sha = new SysCheckSum();
                byte[] digest = sha.ComputeFileHash(fs);
                hash = GetByteUint(digest);
            }
            return hash;
        }
        public static string GetHashString(byte[] buffer) {
            SysCheckSum sha = new SysCheckSum();
            byte[] digest = sha.ComputeHash(buffer);
            string hashStr = GetByteString(digest);

            return hashStr;
        }
        public static uint GetHashUint(byte[] buffer) {
            SysCheckSum sha = new SysCheckSum();
            byte[] digest = sha.ComputeHash(buffer);
            uint hash = GetByteUint(digest);

            return hash;
        }

        /// <summary>
        /// Returns four zero bytes if any exception occurs before HashFinal, because the catch
        /// swallows it and the initial digest is kept.
        /// </summary>
        public byte[] ComputeFileHash(System.IO.FileStream fileStream) {
            // The lock is needed because the buffers are static. Without it, two concurrent calls
            // would overwrite each other's chunks.
            lock (fileBuffer_) {
                if (fileBuffer_[0] == null) {
                    fileBuffer_[0] = new byte[FILE_BUFFER_LENGTH];
                    fileBuffer_[1] = new byte[FILE_BUFFER_LENGTH];
                }

                byte[] digest = new byte[4];
                IAsyncResult ar = null;

                try {
                    this.Initialize();

                    // fi is the buffer the next read fills, p is the buffer holding the last
                    // completed read, and readSize is that read's byte count.
                    int fi = 0;
                    int p = -1;
                    int readSize = 0;

                    while (true) {
                        // Starts reading the next chunk before hashing the previous one. On the
                        // first pass readSize is 0, so nothing is hashed yet.
                        ar = fileStream.BeginRead(fileBuffer_[fi], 0, fileBuffer_[fi].Length, null, null);
                        if (readSize > 0) {
							this.HashCore(fileBuffer_[p], 0, readSize);
                        }
                        ar.AsyncWaitHandle.WaitOne();
                        readSize = fileStream.EndRead(ar);
                        ar = null;

                        // A zero-byte read means end of file. The last non-empty chunk was already
                        // hashed earlier in this same pass.
                        if (readSize == 0) {
                            break;
                        }
                        else {
                            // Swaps roles: the buffer just filled becomes p, to be hashed next
                            // pass, and the other buffer receives the next read.
                            p = fi;
                            fi = 1 - fi;
                        }
                    }

                    digest = this.HashFinal();
                }
                catch (Exception) {
                }
                finally {
                    // If an exception left a read pending, this waits for it to finish before the
                    // lock releases the shared buffer.
                    if (ar != null) {
                        ar.AsyncWaitHandle.WaitOne();
                        fileStream.EndRead(ar);
                        ar = null;
                    }
                }

                return digest;
            }
        }
        /// <summary>
        /// Formats two uppercase hex digits per byte, high nibble first. For example, {0xAB, 0x05}
        /// gives "AB05".
        /// </summary>
        public static string GetByteString(byte[] digestcode) {
            int byteLength = digestcode.Length;

            char[] cStr = new char[byteLength * 2];
            for (int i = 0, j = 0; i < byteLength; i++, j += 2) {
                cStr[j] = BYTE_CHAR[digestcode[i] >> 4];
                cStr[j + 1] = BYTE_CHAR[digestcode[i] & 0xF];
            }
            return new string(cStr);
        }
        /// <summary>
        /// Packs the digest big-endian, one nibble at a time. For {0x12,0x34,0x56,0x78}, bit runs
        /// 24, 16, 8, 0, which gives 0x12345678. The &amp; 0x1F keeps each shift count in 0..31.
        /// </summary>
        public static uint GetByteUint(byte[] digestcode) {
            int byteLength = digestcode.Length;

            uint hash = 0;
            for (int i = 0; i < byteLength; i++) {
                int bit = (byteLength - (i + 1)) * 8;
                hash |= (((uint)digestcode[i] >> 4) << ((bit + 4) & 0x1F));
                hash |= ((((uint)digestcode[i]) & 0x0f) << ((bit + 0) & 0x1F));
            }
            return hash;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize) {
            // Splits the range into 4-byte groups plus a remainder. With cbSize 10, len4 = 2 and
            // len1 = 2.
            int len4 = cbSize / 4;
            int len1 = cbSize - len4 * 4;

            uint u = 0;

            while (--len4 >= 0) {
                u = array[ibStart++];
                u <<= 8 + array[ibStart++];
                u <<= 8 + array[ibStart++];
                u <<= 8 + array[ibStart++];
                this.crcValue += u;
            }

            u = 0;
            // The 0 to 3 leftover bytes are packed big-endian into u and added once. For example,
            // remainder bytes 0x01, 0x02 add 0x0102.
            while (--len1 >= 0) {
                u <<= 8;
                u += array[ibStart++];
            }
            this.crcValue += u;
        }

        protected override byte[] HashFinal() {

            this.HashValue = new byte[4];
            this.HashValue[0] = (byte)((this.crcValue >> 24) & 0xFF);
            this.HashValue[1] = (byte)((this.crcValue >> 16) & 0xFF);
            this.HashValue[2] = (byte)((this.crcValue >> 8) & 0xFF);
            this.HashValue[3] = (byte)(this.crcValue & 0xFF);

            return this.HashValue;
        }

        /// <summary>
        /// Public wrappers give callers outside the class access to the protected HashCore and
        /// HashFinal, so they can hash in chunks.
        /// </summary>
        public void _HashCore(byte[] array, int ibStart, int cbSize) {
            this.HashCore(array, ibStart, cbSize);
        }
        public byte[] _HashFinal() {
            return this.HashFinal();
        }
        /// <summary>
        /// Hex-formats the Hash property inherited from HashAlgorithm, which holds the last
        /// finalized digest of this instance.
        /// </summary>
        public string GetHashString() {
            return GetByteString(this.Hash);
        } 
        public override void Initialize() {
            this.crcValue = 0;
        }
    }
}
