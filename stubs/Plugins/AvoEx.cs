// Stand-in for AvoEx's AesEncryptor (AvoEx): real AES (CBC, PKCS7) from .NET with a fixed key and IV of our
// own, so what it encrypts decrypts again; bad data throws CryptographicException.
using System.Security.Cryptography;
using System.Text;

namespace AvoEx
{
	public static class AesEncryptor
	{
		static readonly byte[] s_Key = Encoding.ASCII.GetBytes("LancerAttack-StandIn-Key-32bytes");
		static readonly byte[] s_IV = Encoding.ASCII.GetBytes("LancerAttack-IV!");

		static Aes Create()
		{
			Aes aes = Aes.Create();
			aes.Key = s_Key;
			aes.IV = s_IV;
			return aes;
		}

		public static byte[] Encrypt(byte[] data)
		{
			using (Aes aes = Create())
				return aes.EncryptCbc(data, s_IV);
		}

		public static byte[] Decrypt(byte[] data)
		{
			using (Aes aes = Create())
				return aes.DecryptCbc(data, s_IV);
		}
	}
}
