/*
 * Builds a command request whose strings are written later. The header is a two-byte command and a
 * count byte. writeString puts only a four-byte string index in the body, and getPacketData
 * appends a table of lengths, then the zero-terminated strings, and patches the count byte last.
 * writeStringSerial instead writes a length-prefixed string in place.
 */
using System.Collections.Generic;

namespace TcpNet
{
	public class FlashRequestWithStr : FlashRequestBase
	{
		public FlashRequestWithStr(uint cmd)
		{
			// uint.MaxValue means no header is written, so the count byte is never patched.
			if (cmd != uint.MaxValue)
			{
				writeCommand(cmd);
			}
		}

        public FlashRequestWithStr()
        {
        }

		public void writeCommand(uint cmd)
		{
			writeShort((ushort)cmd);
			writeByte(0);
			_bHasHeader = true;
		}
		
		public override void reset()
		{
			base.reset();
			_stringCount = 0;
			_strings.Clear();
			_bRefactorString = false;
		}
		
		public void writeString(string str)
		{
			if (str == null)
			{
				UnityEngine.Debug.LogError("writeString(string str), srt is Null");
				_strings.Add(string.Empty);
			}
			else
			{
				_strings.Add(str);
			}			
			writeDword((uint)_stringCount);
			++_stringCount;		
		}

        /// <summary>
        /// Writes a zero length, appends the encoded bytes, then patches the length two bytes
        /// before them: "abc" in UTF-8 gives 3. A null or empty string leaves the length at 0.
        /// </summary>
        public void writeStringSerial(string str)
        {
            writeShort(0);

            if (!string.IsNullOrEmpty(str))
            {
                uint temp_strPreWritePos = getPosition();

                writeMultiByte(str, stringCharset);
                int temp_strLen = (int)(getPosition() - temp_strPreWritePos);

                setShort(temp_strPreWritePos - 2, temp_strLen);
            }
        }
		
		public int getNumBytesUTF8(string str)
		{
			byte[] tmpStrBytes = System.Text.Encoding.UTF8.GetBytes(str);
			
			return tmpStrBytes.Length;
		}
        public int getNumBytesMultiByte(string str)
        {
            byte[] tmpStrBytes = System.Text.Encoding.GetEncoding(stringCharset).GetBytes(str);
            return tmpStrBytes.Length;
        }

		public FlashRequestWithStr getPacketData()
		{
			// Runs only once until reset. Each table entry is the encoded byte length plus one for
			// the terminating zero, so "abc" gives 4.
			if (!_bRefactorString)
			{
				for (int i = 0; i < _stringCount; ++i)
				{
                    writeShort(getNumBytesMultiByte(_strings[i])+1);
				}
				
				for (int i = 0; i < _stringCount; ++i)
				{
                    writeMultiByte(_strings[i], stringCharset);
                    writeByte(0);
				}
				
				if (_bHasHeader)
				{
					setByte(2, _stringCount);
				}
				_bRefactorString = true;
			}
			return this;
		}

        public static string stringCharset = "utf-8";
	
		//---------------------------------------------- 	
		private bool _bRefactorString;
		private bool _bHasHeader;
		private int _stringCount;
		private List<string> _strings = new List<string>();
	}
}
