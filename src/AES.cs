using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-256-CBC over UTF-8 text, stored as Base64. The save files and SystemData's coin and reward
/// fields are written with these constants, so changing them makes every older save unreadable.
/// </summary>
public static class AES
{
	private const string KEY = "D1n0B4ttl3Ar3n4-S4v3D4t4-K3y-256";	// 32 bytes = AES-256
	private const string IV = "D1n0B4ttl3-IV-16";					// 16 bytes = one block

	public static string encryptAES256(string _text)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Encoding.UTF8.GetBytes(KEY);
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(_text), Encoding.UTF8.GetBytes(IV));
			return Convert.ToBase64String(cipher);
		}
	}

	/// <summary>
	/// Throws on text that is not Base64 or not written with this key; DataIO turns that into a
	/// reset to defaults.
	/// </summary>
	public static string decryptAES256(string _text)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Encoding.UTF8.GetBytes(KEY);
			byte[] plain = aes.DecryptCbc(Convert.FromBase64String(_text), Encoding.UTF8.GetBytes(IV));
			return Encoding.UTF8.GetString(plain);
		}
	}
}
