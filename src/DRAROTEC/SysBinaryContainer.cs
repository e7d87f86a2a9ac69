/*
 * Keeps a growable byte array as a binary buffer with two cursors: size_, the end of written data
 * where Write* calls append, and seek_, the position after the last read, where Read* calls
 * continue. Put* and Get* take an explicit address but still move those cursors, because every
 * write ends in putBytes_, which can raise size_, and every get helper sets seek_. The array grows
 * by doubling in reserve_, and GetBytes trims it to size_. Each Write/Put returns the address just
 * past the bytes it wrote, so calls can be chained.
 */
using System;

namespace DRAROTEC
{
    public class SysBinaryContainer
    {
        public SysBinaryContainer()
        {
            // Starts with 64 bytes of capacity and size_ 0; all elements are zero.
            binary_ = new byte[intialCapacity_];
        }

        public SysBinaryContainer(byte[] bytes)
        {
            // The given array is used directly, not copied, and size_ stays 0. Write* calls
            // therefore begin at offset 0 and overwrite it, while Read* and Get* can read anywhere
            // in it.
            binary_ = bytes;
        }

        /// <summary>
        /// Signed values are reinterpreted bit for bit as the unsigned type of the same width; for
        /// example, sbyte -1 is written as the byte 0xFF.
        /// </summary>
        public uint WriteSByte(sbyte    data) { return put8_(size_, unchecked((byte)data));  }
        public uint WriteShort(short    data) { return put16_(size_, unchecked((ushort)data)); }
        public uint WriteInt(int        data) { return put32_(size_, unchecked((uint)data)); }
        public uint WriteLong(long      data) { return put64_(size_, unchecked((ulong)data)); }

        public uint WriteByte  (byte    data) { return put8_(size_, unchecked(data)); }
        public uint WriteUShort(ushort  data) { return put16_(size_, unchecked(data)); }
        public uint WriteUInt  (uint    data) { return put32_(size_, unchecked(data)); }
        public uint WriteULong (ulong   data) { return put64_(size_, unchecked(data)); }

        public uint WriteFloat (float   data) { return putFloat_(size_, data); }
        public uint WriteDouble(double  data) { return putDouble_(size_, data); }
        public uint WriteString(string  data) { return putString_(size_, data); }
        public uint WriteBytes(byte[]   data) { return putBytes_(size_, data); }


        /// <summary>
        /// Each Read* starts at seek_ and leaves seek_ just past the value, so Read* calls mirror
        /// Write* calls of the same types. Call Seek(0) before reading back data that was written
        /// from the start.
        /// </summary>
        public sbyte ReadSByte()    { return unchecked((sbyte)get8_(seek_)); }
        public short ReadShort()    { return unchecked((short)get16_(seek_)); }
        public int ReadInt()        { return unchecked((int)get32_(seek_)); }
        public long ReadLong()      { return unchecked((long)get64_(seek_)); }

        public byte ReadByte()      { return unchecked(get8_(seek_)); }
        public ushort ReadUShort()  { return unchecked(get16_(seek_)); }
        public uint ReadUInt()      { return unchecked(get32_(seek_)); }
        public ulong ReadULong()    { return unchecked(get64_(seek_)); }

        public float ReadFloat()    { return getFloat_(seek_); }
        public double ReadDouble()  { return getDouble_(seek_); }
        public string ReadString()  { return getString_(seek_); }

        /// <summary>
        /// Sets only the read cursor; writes use size_ or an explicit address.
        /// </summary>
        public void Seek(uint seek) { seek_ = seek; }




        /// <summary>
        /// Put* writes at any address, and writing past size_ moves size_ to the new end. A gap
        /// between the old end and addr keeps whatever the array held there, which is zero for
        /// space added by growth.
        /// </summary>
        public uint PutSByte   (uint addr, sbyte    data) { return put8_(addr, unchecked((byte)data)); }
        public uint PutShort   (uint addr, short    data) { return put16_(addr, unchecked((ushort)data)); }
        public uint PutInt     (uint addr, int      data) { return put32_(addr, unchecked((uint)data)); }
        public uint PutLong    (uint addr, long     data) { return put64_(addr, unchecked((ulong)data)); }

        public uint PutByte    (uint addr, byte     data) { return put8_(addr, unchecked(data)); }
        public uint PutUShort  (uint addr, ushort   data) { return put16_(addr, unchecked(data)); }
        public uint PutUInt    (uint addr, uint     data) { return put32_(addr, unchecked(data)); }
        public uint PutULong   (uint addr, ulong    data) { return put64_(addr, unchecked(data)); }

        public uint PutFloat   (uint addr, float    data) { return putFloat_(addr, data); }
        public uint PutDouble  (uint addr, double   data) { return putDouble_(addr, data); }
        public uint PutString  (uint addr, string   data) { return putString_(addr, data); }
        public uint PutBytes   (uint addr, byte[]   data) { return putBytes_(addr, data); }


        /// <summary>
        /// Get* reads at addr but also moves seek_ past the value, so a later Read* continues from
        /// there.
        /// </summary>
        public sbyte GetSByte(uint addr)    { return unchecked((sbyte)get8_(addr)); }
        public short GetShort(uint addr)    { return unchecked((short)get16_(addr)); }
        public int GetInt(uint addr)        { return unchecked((int)get32_(addr)); }
        public long GetLong(uint addr)      { return unchecked((long)get64_(addr)); }

        public byte GetByte(uint addr)      { return unchecked(get8_(addr)); }
        public ushort GetUShort(uint addr)  { return unchecked(get16_(addr)); }
        public uint GetUInt(uint addr)      { return unchecked(get32_(addr)); }
        public ulong GetULong(uint addr)    { return unchecked(get64_(addr)); }

        public float GetFloat(uint addr)    { return getFloat_(addr); }
        public double GetDouble(uint addr)  { return getDouble_(addr); }
        public string GetString(uint addr)  { return getString_(addr); }



        /// <summary>
        /// Shrinks the internal array to size_ and returns that array itself rather than a copy.
        /// Later writes that fit change what the caller holds, while writes that need more room
        /// replace the array through reserve_.
        /// </summary>
        public byte[] GetBytes()
        {
            if (binary_.Length > size_)
            {
                Array.Resize(ref binary_, (int)size_);
            }
            return binary_;
        }

        public uint GetSize() { return size_; }



        private uint put8_(uint addr, byte data)
        {
            byte[] bytes = new byte[] {data};
            return putBytes_(addr, bytes);
        }

        private uint put16_(uint addr, ushort data)
        {
            // BitConverter.GetBytes yields the host's byte order. The get16_/get32_/get64_ readers
            // below assemble integers low byte first, which matches this on little-endian hosts.
            byte[] bytes = BitConverter.GetBytes(data);
            return putBytes_(addr, bytes);
        }

        private uint put32_(uint addr, uint data)
        {
            byte[] bytes = BitConverter.GetBytes(data);
            return putBytes_(addr, bytes);
        }

        private uint put64_(uint addr, ulong data)
        {
            byte[] bytes = BitConverter.GetBytes(data);
            return putBytes_(addr, bytes);
        }

        private uint putFloat_(uint addr, float data)
        {
            byte[] bytes = BitConverter.GetBytes(data);
            return putBytes_(addr, bytes);
        }

        private uint putDouble_(uint addr, double data)
        {
            byte[] bytes = BitConverter.GetBytes(data);
            return putBytes_(addr, bytes);
        }

        private uint putBytes_(uint addr, byte[] bytes)
        {
            // Growth comes before copying so that addr + length bytes fit. For example, with 64
            // bytes of capacity, writing 8 bytes at addr 60 reserves 68 and doubles the array to
            // 128.
            uint length = unchecked((uint)bytes.Length);
            reserve_(addr + length);
            for (uint i = 0; i < length; i++)
            {
                binary_[addr + i] = bytes[i];
            }

            // size_ only moves forward, so overwriting earlier data with Put* leaves the end of
            // the buffer where it was.
            if (size_ < addr + length)
            {
                size_ = addr + length;
            }
            return addr + length;
        }

        private uint putString_(uint addr, string data)
        {
            // The layout is a 16-bit character count followed by each UTF-16 code unit as 16 bits.
            // A 5-character string therefore takes 2 + 5 * 2 = 12 bytes.
            ushort count = unchecked((ushort)data.Length);
            addr = put16_(addr, count); 
            for (int i = 0; i < count; ++i)
            {
                addr = put16_(addr, data[i]);
            }
            return addr;
        }

        private byte get8_(uint addr)
        {
            byte data = binary_[addr];
            seek_ = addr + 1;
            return data;
        }

        private ushort get16_(uint addr)
        {
            // Bytes are combined low byte first: 0x34 at addr and 0x12 at addr + 1 give 0x1234.
            ushort data = unchecked((ushort)(binary_[addr] | binary_[addr + 1] << 8));
            seek_ = addr + 2;
            return data;
        }

        private uint get32_(uint addr)
        {
            uint data = binary_[addr]
                      | unchecked((uint)binary_[addr + 1] << 8)
                      | unchecked((uint)binary_[addr + 2] << 16)
                      | unchecked((uint)binary_[addr + 3] << 24);
            seek_ = addr + 4;
            return data;
        }

        private ulong get64_(uint addr)
        {
            ulong data = binary_[addr]
                       | unchecked((ulong)binary_[addr + 1] << 8)
                       | unchecked((ulong)binary_[addr + 2] << 16)
                       | unchecked((ulong)binary_[addr + 3] << 24)
                       | unchecked((ulong)binary_[addr + 4] << 32)
                       | unchecked((ulong)binary_[addr + 5] << 40)
                       | unchecked((ulong)binary_[addr + 6] << 48)
                       | unchecked((ulong)binary_[addr + 7] << 56);
            seek_ = addr + 8;
            return data;
        }

        private float getFloat_(uint addr)
        {
            // Floating-point values are decoded with BitConverter in host order, the same order
            // putFloat_ and putDouble_ use to encode them.
            float data = BitConverter.ToSingle(binary_, unchecked((int)addr));
            seek_ = addr + 4;
            return data;
        }

        private double getDouble_(uint addr)
        {
            double data = BitConverter.ToDouble(binary_, unchecked((int)addr));
            seek_ = addr + 8;
            return data;
        }

        private string getString_(uint addr)
        {
            // get16_ moves seek_ as well, but the loop tracks addr itself and sets seek_ once at
            // the end. An empty string reads only the 2-byte count and leaves seek_ at addr + 2.
            ushort count = get16_(addr);
            addr += 2;
            char[] wchars = new char[count];
            for (int i = 0; i < count; ++i)
            {
                wchars[i] = unchecked((char)(get16_(addr)));
                addr += 2;
            }
            string data = new string(wchars);
            seek_ = addr;
            return data;
        }

        private void reserve_(uint capacity)
        {
            // Capacity doubles until it covers the request, starting from 64 when the array is
            // empty. A request for 300 from 64 goes to 128, then 256, then 512.
            int oldCapacity = binary_.Length;
            if (oldCapacity < capacity)
            {
                do
                {
                    oldCapacity = oldCapacity > 0 ? oldCapacity * 2 : intialCapacity_;
                }
                while (oldCapacity < capacity);
                Array.Resize(ref binary_, oldCapacity);
            }
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled in only when
        /// DRAROTEC_ENDIAN_SOLVE is defined. It reverses the bytes in place on big-endian hosts.
        /// </summary>
        [System.Diagnostics.Conditional("DRAROTEC_ENDIAN_SOLVE")]
        private void solveEndian(byte[] bytes)
        {
            if (BitConverter.IsLittleEndian == false)
            {
                Array.Reverse(bytes);
            }
        }

        private const int intialCapacity_ = 64;
        private byte[] binary_;
        /// <summary>
        /// size_ is one past the highest byte any write reached; seek_ is where the next Read*
        /// starts.
        /// </summary>
        private uint size_;
        private uint seek_;
    }
}
