/*
 * Cipher contract over streams or byte arrays: setKey reads a key from an offset and size within a
 * buffer, and encrypt and decrypt each take the data and a length.
 */
using System.IO;

namespace TcpNet
{
	public interface ICrypt
	{
		void setKey(MemoryStream buffer, uint offset, uint size);

		void setKey(byte[] buffer, uint offset, uint size);

		void encrypt(MemoryStream data, uint len);

		void encrypt(byte[] bData, uint len);

		void decrypt(MemoryStream data, uint len);

		void decrypt(byte[] bData, uint len);
	}
}
