/*
 * Binary encoding helpers for a sequential message format. CArchiveIn walks a byte array with a
 * cursor, decoding fixed-width numbers through BitConverter (machine byte order). Strings are read
 * either as a one-byte length prefix plus UTF-8 bytes or as a caller-supplied number of raw bytes.
 * CArchiveOut writes the same encodings into a MemoryStream, so values must be read back in the
 * order and with the methods used to write them. CBuffer is a byte array that grows at the tail
 * and trims from the head.
 */
using System;
using System.IO;
using System.Text;

namespace ProtobuffBase
{
    class CArchiveIn
    {
        protected byte[] m_buffer;
        /// <summary>
        /// Cursor into m_buffer that every Get advances by the bytes consumed. GetReadedSize
        /// returns it, which includes any starting offset: starting at 4 and reading one Int32
        /// gives 8.
        /// </summary>
        protected int m_curPos;

        public CArchiveIn(byte[] buffer, int offset)
        {
            m_buffer = buffer;
            m_curPos = offset;
        }

        public CArchiveIn(byte[] buffer)
        {
            m_buffer = buffer;
            m_curPos = 0;
        }

        public int GetReadedSize()
        {
            return m_curPos;
        }

        public Int32 GetInt8()
        {
            // Only single-byte and string reads check bounds themselves. Multi-byte reads rely on
            // BitConverter throwing when too few bytes remain.
            if (m_curPos >= m_buffer.Length)
            {
                throw new ArgumentOutOfRangeException("array", "ArgumentOutOfRange");
            }
            Int32 real = m_buffer[m_curPos++];
            // Reinterprets the byte as signed: 200 becomes 200 - 256 = -56, while 0 to 127 are
            // unchanged.
            if (real > 127)// char类型默认255，-128映射到128，-1映射到255
                real -= 256;
            return real;
        }

        public byte GetUInt8()
        {
            if (m_curPos >= m_buffer.Length)
            {
                throw new ArgumentOutOfRangeException("array", "ArgumentOutOfRange");
            }
            byte ret = m_buffer[m_curPos++];
            return ret;
        }

        public Int16 GetInt16()
        {
            Int16 ret = BitConverter.ToInt16(m_buffer, m_curPos);
            m_curPos += 2;
            return ret;
        }

        public UInt16 GetUInt16()
        {
            UInt16 ret = BitConverter.ToUInt16(m_buffer, m_curPos);
            m_curPos += 2;
            return ret;
        }

        public Int32 GetInt32()
        {
            Int32 ret = BitConverter.ToInt32(m_buffer, m_curPos);
            m_curPos += 4;
            return ret;
        }

        public UInt32 GetUInt32()
        {
            UInt32 ret = BitConverter.ToUInt32(m_buffer, m_curPos);
            m_curPos += 4;
            return ret;
        }

        public Int64 GetInt64()
        {
            Int64 ret = BitConverter.ToInt64(m_buffer, m_curPos);
            m_curPos += 8;
            return ret;
        }

        public UInt64 GetUInt64()
        {
            UInt64 ret = BitConverter.ToUInt64(m_buffer, m_curPos);
            m_curPos += 8;
            return ret;
        }

        public string GetTinyString()
        {
            if (m_curPos >= m_buffer.Length)
            {
                throw new ArgumentOutOfRangeException("array", "ArgumentOutOfRange");
            }
            // The one-byte prefix limits a tiny string to 255 UTF-8 bytes. If fewer bytes remain
            // than it claims, GetString throws after the prefix byte has already been consumed.
            byte len_ = m_buffer[m_curPos++];
            string ret = Encoding.UTF8.GetString(m_buffer, m_curPos, len_);
            m_curPos += len_;
            return ret;
        }

        public byte[] GetBigString(int len_)
        {
            // There is no prefix here; the caller supplies the length. A length of 0 at the very
            // end of the buffer passes both checks and yields an empty array.
            if (len_ > 0 && m_curPos >= m_buffer.Length)
            {
                throw new ArgumentOutOfRangeException("array", "ArgumentOutOfRange");
            }
            if (m_curPos + len_ > m_buffer.Length)
            {
                throw new ArgumentOutOfRangeException("array", "ArgumentOutOfRange");
            }
            // The result is a separate array, so it does not share storage with m_buffer.
            byte[] ret = new byte[len_];
            Array.Copy(m_buffer, m_curPos, ret, 0, len_);
            m_curPos += len_;
            return ret;
        }

        public float GetFloat()
        {
            float ret = BitConverter.ToSingle(m_buffer, m_curPos);
            m_curPos += 4;
            return ret;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_buffer.Length; i++)
            {
                // Dumps every byte in decimal: bytes 1 and 255 give "1, 255, end.".
                sb.AppendFormat("{0}, ", m_buffer[i]);
            }
            sb.Append("end.");
            return sb.ToString();
        }
    }

    /// <summary>
    /// Every AddTail and RemoveHead allocates a new array and copies all kept bytes, so each call
    /// costs time proportional to the buffer size.
    /// </summary>
    class CBuffer
    {
        protected byte[] m_buffer;

        public CBuffer()
        {
            m_buffer = new byte[0];
        }

        public void AddTail(byte[] b, int nLen)
        {
            byte[] tmp = new byte[m_buffer.Length + nLen];
            m_buffer.CopyTo(tmp, 0);
            // Only the first nLen bytes of b are appended.
            Array.Copy(b, 0, tmp, m_buffer.Length, nLen);
            m_buffer = tmp;
        }

        public void RemoveHead(int nLen)
        {
            UnityEngine.Debug.Log("Length: " + m_buffer.Length);
            // Drops the first nLen bytes: a 10-byte buffer after RemoveHead(4) holds the former
            // bytes 4 to 9.
            byte[] tmp = new byte[m_buffer.Length - nLen];
            Array.Copy(m_buffer, nLen, tmp, 0, tmp.Length);
            m_buffer = tmp;
        }

        public byte[] GetBytes()
        {
            return m_buffer;
        }

        public override bool Equals(object obj)
        {
            // Equality is by content: same runtime type, same length, then a byte-by-byte
            // comparison.
            if (obj == null)
                return false;
            if (obj.GetType() != this.GetType())
                return false;
            CBuffer obj2 = (CBuffer)obj;
            int len_ = m_buffer.Length;
            if (obj2.m_buffer.Length != len_)
                return false;
            for (int i = 0; i < len_; i++)
            {
                if (obj2.m_buffer[i] != m_buffer[i])
                    return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class CArchiveOut
    {
        protected MemoryStream m_buffer;

        public CArchiveOut()
        {
            // 4096 is only the initial capacity. The stream grows as needed, and getBytes returns
            // just the bytes written.
            m_buffer = new MemoryStream(4096);
        }

        protected void writeBytes(byte[] b)
        {
            m_buffer.Write(b, 0, b.Length);
        }

        public byte[] getBytes()
        {
            // ToArray copies the written bytes, so the archive can keep writing after this call.
            return m_buffer.ToArray();
        }

        public void SetInt8(Int32 v)
        {
            unchecked
            {
                // The unchecked cast keeps the low 8 bits, so -1 is written as 255, which GetInt8
                // maps back to -1.
                byte b = (byte)v;
                m_buffer.WriteByte(b);
            }
        }

        public void SetUInt8(byte b)
        {
            m_buffer.WriteByte(b);
        }

        public void SetInt16(Int16 i16)
        {
            writeBytes(BitConverter.GetBytes(i16));
        }

        public void SetUInt16(UInt16 ui16)
        {
            writeBytes(BitConverter.GetBytes(ui16));
        }

        public void SetInt32(Int32 i32)
        {
            writeBytes(BitConverter.GetBytes(i32));
        }

        public void SetUInt32(UInt32 ui32)
        {
            writeBytes(BitConverter.GetBytes(ui32));
        }

        public void SetInt64(Int64 i64)
        {
            writeBytes(BitConverter.GetBytes(i64));
        }

        public void SetUInt64(UInt64 ui64)
        {
            writeBytes(BitConverter.GetBytes(ui64));
        }

        public void SetTinyString(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            int len = bytes.Length;
            // The limit is on UTF-8 bytes, not characters: 100 characters of three bytes each make
            // 300 bytes and throw.
            if (len > 255)
            {
                throw new OverflowException("Overflow_Byte on string");
            }
            byte b = (byte)len;
            m_buffer.WriteByte(b);
            writeBytes(bytes);
        }

        public void SetBigString(byte[] bs)
        {
            // Written raw with no length, so the reader must pass the same length to GetBigString.
            writeBytes(bs);
        }

        public void SetFloat(float f)
        {
            writeBytes(BitConverter.GetBytes(f));
        }
    }
}
