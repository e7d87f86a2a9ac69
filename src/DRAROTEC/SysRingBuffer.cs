/*
 * Implements a fixed-capacity first-in-first-out byte queue on one array. baseAddr_ marks the
 * oldest byte and bufferSize_ counts the bytes stored, and the data runs from baseAddr_ wrapping
 * past the end to index 0. WriteBytes appends at the back and ReadBytes removes from the front,
 * each splitting its copy in two when it crosses the end. GetByte peeks without removing. Overflow
 * throws, while an oversized read returns false.
 */
using System;

namespace DRAROTEC
{
    public class SysRingBuffer
    {

        byte[] buffer_ ;
        /// <summary>
        /// baseAddr_ stays in [0, capacity) and bufferSize_ in [0, capacity], which is why one
        /// subtraction is always enough to wrap an address.
        /// </summary>
        int baseAddr_ ;
        int bufferSize_ ;
        int bufferCapacity_;

        public SysRingBuffer(int capacity)
        {
            buffer_ = new byte[capacity];
            bufferCapacity_ = capacity;
        }


        public int size
        {
            get { return bufferSize_; }
        }

        public int capacity
        {
            get { return bufferCapacity_; }
        }

        public byte GetByte(int index)
        {
            // An out-of-range index gives -1 from getAddrFromIndex_, and indexing with it throws
            // IndexOutOfRangeException.
            return buffer_[getAddrFromIndex_(index)];
        }

        public void WriteBytes(byte[] bytes,int size)
        {
            // A full buffer throws rather than overwriting the oldest bytes, and nothing is
            // changed when it throws.
            if (bufferSize_ + size > bufferCapacity_)
            {
                throw new System.IndexOutOfRangeException();
            }
            if (bytes.Length < size)
            {
                throw new System.IndexOutOfRangeException();
            }

            // Example: capacity 8, baseAddr_ 6, one byte stored gives writeAddr 7. Writing 4 bytes
            // gives writeEndAddr 3 and writeSize 1, so one byte goes to index 7 and three go to
            // indices 0 to 2.
            int writeAddr = baseAddr_ + bufferSize_;
            if (writeAddr >= bufferCapacity_) writeAddr -= bufferCapacity_;
            int writeEndAddr = writeAddr + size - bufferCapacity_;
            if (writeEndAddr < 0) writeEndAddr = 0;
            if (writeEndAddr > size) writeEndAddr = size;
            int writeSize = size - writeEndAddr;
            if(writeSize > 0)
            {
                System.Array.Copy(bytes, 0, buffer_, writeAddr, writeSize);
            }
            if(writeEndAddr > 0)
            {
                System.Array.Copy(bytes, writeSize, buffer_, 0, writeEndAddr);
            }

            bufferSize_ += size;
        }

        /// <summary>
        /// On success the first size elements of bytes are filled and removed from the buffer. On
        /// false nothing changes, and the array is filled in place rather than replaced.
        /// </summary>
        public bool ReadBytes(int size, ref byte[] bytes)
        {
            if (bufferSize_ < size)    return false;
            if (bytes.Length < size)    return false;

            // Example: capacity 8, baseAddr_ 6, reading 4 gives readEndAddr 2 and readSize 2, so
            // indices 6 and 7 are copied and then 0 and 1. baseAddr_ becomes 10 and wraps to 2.
            int readEndAddr = baseAddr_ + size - bufferCapacity_;
            if (readEndAddr < 0) readEndAddr = 0;
            if (readEndAddr > size) readEndAddr = size;
            int readSize = size - readEndAddr;
            if (readSize > 0)
            {
                System.Array.Copy(buffer_, baseAddr_, bytes, 0, readSize);
            }
            if (readEndAddr > 0)
            {
                System.Array.Copy(buffer_, 0, bytes, readSize, readEndAddr);
            }
            baseAddr_ += size;
            if (baseAddr_ >= bufferCapacity_)
            {
                baseAddr_ -= bufferCapacity_;
            }
            bufferSize_ -= size;

            return true;
        }

        /// <summary>
        /// Gives -1 for any index outside the stored bytes, including every index when the buffer
        /// is empty.
        /// </summary>
        int getAddrFromIndex_(int index)
        {
            if (index < 0 || index >= bufferSize_)
                return -1;
            int addr = baseAddr_ + index;
            if (addr >= bufferCapacity_)
                addr -= bufferCapacity_;
            return addr;
        }
    }
}
