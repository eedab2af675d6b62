/*
 * Reads an incoming message out of a byte buffer. The constructor wraps the first size bytes,
 * takes the first two as the protocol type prt, and leaves the position just after them. Typed
 * read methods then consume the body in BitConverter's machine byte order, so the calls must
 * follow the order the sender wrote. The readC_ family and readString add null and empty-string
 * conventions and a boolean rule on top of these basic reads.
 */
using System;

namespace TcpNet
{
    public class FlashResponseBase
    {
        
        public FlashResponseBase(){

        }
        /// <summary>
        /// The stream wraps buf rather than copying it, so changes to buf in that range show
        /// through. BufferLength is the size passed in, with the prt bytes included.
        /// </summary>
        public FlashResponseBase(ref byte[] buf,int size)
        {
            _buffer = new System.IO.MemoryStream(buf, 0, size);
            _prt = readUnsignedShort();

            _BufferLength = (uint)_buffer.Length;

        }

        public System.IO.MemoryStream GetBuffer()
        {
            return _buffer;
        }

        /// <summary>
        /// Rewinds to the first body byte, just past the two prt bytes, so the body can be read
        /// again from the start.
        /// </summary>
        public void resetReadPos()
        {
            _buffer.Seek(0, System.IO.SeekOrigin.Begin);

            // skip prt.
            _buffer.ReadByte();
            _buffer.ReadByte();
        }
        
        public void dump()
        {
            uint sPos = (uint)_buffer.Position;
            
            for (uint i = sPos, count = (uint)_buffer.Length; i < count; ++i)
            {
            }

            _buffer.Seek(sPos, System.IO.SeekOrigin.Begin);

        }

        public uint BufferLength
        {
            get { return _BufferLength; }
        }

        /// <summary>
        /// Drops the stream. Reads after this need a new instance made with the buffer constructor,
        /// because the parameterless one also leaves no stream.
        /// </summary>
        public void reset()
        {
            _prt = 0;
            _buffer = null;
        }

        public ushort prt
        {
            get { return _prt; }
        }
  

        public ushort GetPrtType()
        {
            return _prt;
        }

        /// <summary>
        /// Both byte reads return 0 to 255, or -1 once the stream is exhausted.
        /// </summary>
        public int readByte()
        {
            return _buffer.ReadByte();
        }

        public int readUnsignedByte()
        {
            return _buffer.ReadByte();
        }


        public int _TestReadAvaterID()
        {
            return readUnsignedShort();
        }
        public static void _TestWriteAvaterID(FlashRequestWithStr cmd)
        {
            cmd.writeShort(0);
        }

        /// <summary>
        /// If fewer than len bytes remain, the tail of the returned array stays zero and the stream
        /// stops at its end.
        /// </summary>
        public byte[] readByteArray(int len)
        {

            byte[] btmpArr = new byte[len];

            _buffer.Read(btmpArr, 0, len);

            return btmpArr;
        }

        private byte[] readUnsignedByteArray(int len)
        {
            byte[] btmpArr = new byte[len];

            _buffer.Read(btmpArr, 0, len);

            return btmpArr;
        }

        /// <summary>
        /// Reads signed 16-bit, so bytes FF FF give -1, while readUnsignedShort gives 65535 for the
        /// same bytes.
        /// </summary>
        public int readShort()
        {
            return BitConverter.ToInt16(readUnsignedByteArray(2),0);
        }


        public ushort readUnsignedShort()
        {
            return BitConverter.ToUInt16(readUnsignedByteArray(2), 0);
        }

        public int readInt()
        {
            return BitConverter.ToInt32(readUnsignedByteArray(4), 0);
        }

        public uint readUint()
        {
            return BitConverter.ToUInt32(readUnsignedByteArray(4), 0);
        }


        public double readDouble()
        {
            return BitConverter.ToDouble(readUnsignedByteArray(8), 0);
        }

        public String readUTF8()
        {
            int tmpStrLen = this.readUnsignedShort();

            byte[] tmpStrBytes = readUnsignedByteArray(tmpStrLen);

            return System.Text.Encoding.UTF8.GetString(tmpStrBytes);
        }

        public String readUTFBytes(int length)
        {
            return readUTFBytesCheckZero(length);
        }

        /// <summary>
        /// Always consumes length bytes but decodes only up to the first zero byte. For h, i, 0, x
        /// with length 4 it returns "hi", and the position still moves by 4.
        /// </summary>
        public String readUTFBytesCheckZero(int length)
        {
            byte[] tmpStrBytes = readUnsignedByteArray(length);


            for (int i = 0 ; i < tmpStrBytes.Length ; i++)
            {
                if (tmpStrBytes[i] == 0)
                {
                    byte[] copyBuf = new byte[i];
                    Array.Copy(tmpStrBytes, copyBuf, i);
                    return System.Text.Encoding.UTF8.GetString(copyBuf);
                }
            }
            return System.Text.Encoding.UTF8.GetString(tmpStrBytes);
        }
        public String readUTF8String(int length)
        {
            return readUTFBytesCheckZero(length);
        }

        private bool CheckReadLength(int nSize)
        {
            if (_buffer.Position + nSize > _BufferLength)
            {
            }
            return true;
        }

        public uint readC_DWORD()
        {
            if (!CheckReadLength(4))
                return 0;
            return readUint();
        }
        public int readC_StringLen()
        {
            if (!CheckReadLength(2))
                return 0;
            return readUnsignedShort();
        }
        /// <summary>
        /// A length of 0 or less reads nothing and returns null; readC_String_Empty returns an
        /// empty string in that case instead.
        /// </summary>
        public string readC_String_Null(int length)
        {
            if (length>0)
            {
                if (!CheckReadLength(length))
                    return null;
                return readUTF8String(length);
            }
            return null;
        }
        public string readC_String_Empty(int length)
        {
            if (length > 0)
            {
                if (!CheckReadLength(length))
                    return null;
                return readUTF8String(length);
            }
            return string.Empty;
        }
        public int readC_BYTE()
        {
            if (!CheckReadLength(1))
                return 0;
            return readUnsignedByte();
        }
        public int readC_char()
        {
            if (!CheckReadLength(1))
                return 0;
            return readByte();
        }
        public int readC_int()
        {
            if (!CheckReadLength(4))
                return 0;
            return readInt();
        }

        public long readC_DWORDLONG()
        {
            if (!CheckReadLength(8))
                return 0;
            return BitConverter.ToInt64(readUnsignedByteArray(8), 0);
        }

        public int readC_WORD()
        {
            if (!CheckReadLength(2))
                return 0;
            return readUnsignedShort();
        }
        /// <summary>
        /// True only for a byte of exactly 1; 2 or any other value reads as false.
        /// </summary>
        public bool readC_BOOL()
        {
            if (!CheckReadLength(1))
            {
                UnityEngine.Debug.LogError("Read BOOL failed."); 
                return false;
            }
            return readUnsignedByte() == 1 ? true : false;
        }
        public float readC_Float()
        {
            if (!CheckReadLength(4))
            {
                UnityEngine.Debug.LogError("Read Float failed.");
                return 0;
            }
            return BitConverter.ToSingle(readUnsignedByteArray(4), 0);
        }

        /// <summary>
        /// Reads a two-byte length, then the string. A zero length consumes only the two length
        /// bytes and gives an empty string.
        /// </summary>
        public static string readString(FlashResponseBase prt)
        {
            int _tmpStrLen = 0;
            _tmpStrLen = prt.readC_StringLen();
            if (_tmpStrLen != 0)
                return prt.readC_String_Null(_tmpStrLen);

            return string.Empty;
        }
        //---------------------------------------------- 	
        private ushort _prt;
        private System.IO.MemoryStream _buffer;

        private uint _BufferLength;
    }
}
