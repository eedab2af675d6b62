/*
 * Frames a fixed-layout structure as an outgoing packet: four header bytes, then the structure's
 * marshalled bytes, then any extra bytes. Bytes 0-1 hold the length of everything after them, and
 * bytes 2-3 hold the command, both in BitConverter's machine byte order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

// 处理打包协议问题

namespace TcpNet
{
    public class SendPacket
    {
        private byte[] m_byteData;

        /// <summary>
        /// usCmdType  协议号
        /// StructObj  打包协议
        /// </summary>
        /// <param name="usCmdType"></param>
        /// <param name="StructObj"></param>
        public SendPacket(ushort usCmdType, object StructObj)
        {
            // Starting the structure at index 4 reserves the header slots first: an 8-byte
            // structure gives 12 bytes with a length field of 10.
            StructureToByteArray(StructObj, 0, out m_byteData,4);
			
			BitConverter.GetBytes(usCmdType).CopyTo(m_byteData, 2);

            if (m_byteData.Length >= 2)
            {
				BitConverter.GetBytes((ushort)(m_byteData.Length - 2)).CopyTo(m_byteData, 0);
			}
            else
            {
                UnityEngine.Debug.LogError("SendPacket(" + StructObj + "), but data length <= 0 !");
            }
        }

        /// <summary>
        /// 以 cmdType 命令创建带附加数据的封包
        /// StructObj 打包协议  bytesAddData 附加数据
        /// </summary>
        /// <param name="cmdType"></param>
        /// <param name="StructObj"></param>
        /// <param name="bytesAddData"></param>
        public SendPacket(ushort cmdType, object StructObj, byte[] bytesAddData)
        {
            StructureToByteArray(StructObj, bytesAddData.Length, out m_byteData, 4);
            BitConverter.GetBytes(cmdType).CopyTo(m_byteData, 2);
            // The extra bytes fill the tail that StructureToByteArray reserved by adding their
            // count to the size. With 3 extra bytes, the 8-byte example grows to 15 bytes with a
            // length field of 13.
            bytesAddData.CopyTo(m_byteData, m_byteData.Length - bytesAddData.Length);
			
            if (m_byteData.Length >= 2)
            {
                BitConverter.GetBytes((ushort)(m_byteData.Length - 2)).CopyTo(m_byteData, 0);
            }
            else
            {
                UnityEngine.Debug.LogError("SendPacket(" + StructObj + ", " + BitConverter.ToString(bytesAddData) + "), but data length <= 0 !");
            }
            
        }

        /// <summary>
        /// 取得封包
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            return m_byteData;
        }

        /// <summary>
        /// 协议打包
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="nAddSize"></param>
        /// <param name="byteData"></param>
        /// <param name="nStartIndex"></param>
        protected void StructureToByteArray(object obj, int nAddSize, out byte[] byteData, int nStartIndex)
        {
            // SizeOf is outside the try, so an object with no marshallable layout throws to the
            // caller. Failures inside the try are only logged, and the structure region of the
            // array stays zero.
            int nSize = Marshal.SizeOf(obj);

            int nTotalCountSize = nStartIndex + nSize + nAddSize;

            byteData = new byte[nTotalCountSize];

            try
            {
                IntPtr ptmp = Marshal.AllocHGlobal(nSize);

                Marshal.StructureToPtr(obj, ptmp, false);

                Marshal.Copy(ptmp, byteData, nStartIndex, nSize);

                Marshal.FreeHGlobal(ptmp);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.LogError("StructureToByteArray() Exception:" + e.Message);
            }
        }
    }
}
