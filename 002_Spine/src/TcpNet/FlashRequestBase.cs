/*
 * Accumulates an outgoing message in a growable memory stream through typed write calls. Each call
 * appends bytes at the current position, in BitConverter's machine byte order. getSendBytesArray
 * frames the result with a two-byte length. setShort and setByte patch bytes already written
 * without moving the append position, so subclasses can fill in headers after the body is known.
 */
using System;

namespace TcpNet
{
	public class FlashRequestBase
	{
		public FlashRequestBase()
		{
			_buffer = new System.IO.MemoryStream();
		}

		public virtual void reset()
		{
		}

		public uint getPosition()
		{
            return (uint)_buffer.Position;
		}

		public System.IO.MemoryStream getConstBuffer()
		{
			return _buffer;
		}
		
		/// <summary>
		/// Builds a copy prefixed by the body length as an unsigned 16-bit value: a 10-byte body
		/// gives 12 bytes starting 10, 0 on a little-endian machine. Rewinding and then reading
		/// leaves the stream position at the end, so later writes still append.
		/// </summary>
		public byte[] getSendBytesArray()
		{
            byte[] tmpbuf = new byte[_buffer.Length + 2];

            BitConverter.GetBytes((ushort)_buffer.Length).CopyTo(tmpbuf, 0);

            _buffer.Seek(0, System.IO.SeekOrigin.Begin);
            _buffer.Read(tmpbuf, 2, (int)_buffer.Length);
			
			return tmpbuf;
		}
		
		
		public void writeByte(int param)
		{
			byte tmpByte = (byte)param;
			_buffer.WriteByte(tmpByte);
		}
		
		public void writeShort(int param)
		{
			short tmpShort = (short)param;
			byte[] tmpb = BitConverter.GetBytes(tmpShort);
			_buffer.Write(tmpb, 0, tmpb.Length);

		}
		
		public void writeInt(int param)
		{
			byte[] tmpb = BitConverter.GetBytes(param);
			_buffer.Write(tmpb, 0, tmpb.Length);
		}

		public void writeDword(uint param)
		{
			byte[] tmpb = BitConverter.GetBytes(param);
			_buffer.Write(tmpb, 0, tmpb.Length);
		}


		
		public void writeDouble(double param)
		{
			byte[] tmpb = BitConverter.GetBytes(param);
			_buffer.Write(tmpb, 0, tmpb.Length);
		}
		
		public void writeLong(long param)
		{
			byte[] tmpb = BitConverter.GetBytes(param);
			_buffer.Write(tmpb, 0, tmpb.Length);
		}
		
		
		
		
		/// <summary>
		/// Writes a two-byte count of UTF-8 bytes, then the bytes. writeUTFBytes and writeMultiByte
		/// write the bytes with no count.
		/// </summary>
		public void writeUTF(string str)
		{
			byte[] tmpStrBytes = System.Text.Encoding.UTF8.GetBytes(str);
			
			ushort tmpUShort = (ushort)(tmpStrBytes.Length);
			
			byte[] tmpStrLenBytes = System.BitConverter.GetBytes(tmpUShort);
			
			_buffer.Write(tmpStrLenBytes, 0, tmpStrLenBytes.Length);
			_buffer.Write(tmpStrBytes, 0, tmpUShort);
		}
		
		public void writeUTFBytes(string str)
		{
			byte[] tmpStrBytes = System.Text.Encoding.UTF8.GetBytes(str);
			
			
			_buffer.Write(tmpStrBytes, 0, tmpStrBytes.Length);
		}

        public void writeMultiByte(string str, string charset)
        {
            byte[] tmpStrBytes = System.Text.Encoding.GetEncoding(charset).GetBytes(str);

            _buffer.Write(tmpStrBytes, 0, tmpStrBytes.Length);
        }
		
		/// <summary>
		/// Overwrites at absolute offset pos, then seeks back to where it was, so the next write
		/// keeps appending.
		/// </summary>
		public void setShort(uint pos,int param) 
		{
            short tmpShort = (short)param;
            byte[] tmpb = BitConverter.GetBytes(tmpShort);

             long oldpos = _buffer.Position;
             _buffer.Seek(pos, System.IO.SeekOrigin.Begin);

             _buffer.Write(tmpb, 0, tmpb.Length);
             _buffer.Seek(oldpos, System.IO.SeekOrigin.Begin);

		}
		
		protected void setByte(uint pos,int param) 
		{
            long oldpos = _buffer.Position;
            byte tmpByte = (byte)param;

            _buffer.Seek(pos, System.IO.SeekOrigin.Begin);
            _buffer.WriteByte(tmpByte);
			
            _buffer.Seek(oldpos, System.IO.SeekOrigin.Begin);
		}
		//---------------------------------------------- 	
		private System.IO.MemoryStream _buffer;
	}
}
