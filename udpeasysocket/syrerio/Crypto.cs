using System;
using System.Security.Cryptography;
using System.Text;

namespace syrerio
{
	/// <summary>
	/// Symmetric encryption of short texts such as account passwords. The AES key is derived from
	/// the key string; the random IV is stored in front of the cipher text, and the result is
	/// Base64 text.
	/// </summary>
	public class Crypto
	{
		private static readonly byte[] Salt = Encoding.UTF8.GetBytes("syrerio.Crypto");

		public Crypto()
		{
		}

		private static Aes CreateAes(string key)
		{
			Aes aes = Aes.Create();
			aes.Key = new Rfc2898DeriveBytes(key, Salt, 1000).GetBytes(32);
			return aes;
		}

		public string EncryptData(string key, string data)
		{
			using (Aes aes = CreateAes(key))
			{
				aes.GenerateIV();
				byte[] plain = Encoding.UTF8.GetBytes(data);
				byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);

				byte[] result = new byte[aes.IV.Length + cipher.Length];
				aes.IV.CopyTo(result, 0);
				cipher.CopyTo(result, aes.IV.Length);
				return Convert.ToBase64String(result);
			}
		}

		/// <summary>
		/// Throws when the text was not made by EncryptData with the same key.
		/// </summary>
		public string DecryptData(string key, string data)
		{
			byte[] stored = Convert.FromBase64String(data);
			using (Aes aes = CreateAes(key))
			{
				byte[] iv = new byte[aes.BlockSize / 8];
				Array.Copy(stored, iv, iv.Length);
				aes.IV = iv;
				byte[] plain = aes.CreateDecryptor().TransformFinalBlock(stored, iv.Length, stored.Length - iv.Length);
				return Encoding.UTF8.GetString(plain);
			}
		}
	}
}
