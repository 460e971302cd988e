/*
 * Encrypts a string with a key and IV that both come from one SHA-256 hash of the fixed seed. The
 * same input therefore always gives the same Base64 output.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// クッキーの暗号化
/// AES(CBC, PKCS7)で暗号化してBase64で返します。
/// </summary>
public static class Crypt
{
	/// <summary>
	/// 鍵とIVの元になる文字列（SHA256の前半を鍵、後半をIVにする）
	/// </summary>
	private const string Seed = "escape-cookie";

	public static string Encrypt(string plain)
	{
		byte[] hash;
		using (SHA256 sha = SHA256.Create())
		{
			hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Seed));
		}
		// A 16-byte key selects AES-128, and the 32-byte hash splits exactly into key and IV.
		byte[] key = new byte[16];
		byte[] iv = new byte[16];
		Array.Copy(hash, 0, key, 0, 16);
		Array.Copy(hash, 16, iv, 0, 16);

		using (Aes aes = Aes.Create())
		{
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
			{
				byte[] src = Encoding.UTF8.GetBytes(plain);
				byte[] dest = encryptor.TransformFinalBlock(src, 0, src.Length);
				return Convert.ToBase64String(dest);
			}
		}
	}
}
