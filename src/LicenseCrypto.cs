/*
 * Produces and checks salted SHA-256 hashes of license keys, stored as uppercase hex. Hashing and
 * matching both go through SaltedHash, so a stored hash matches only a key hashed with the same
 * salt.
 */
using System;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Crypto.Digests;

internal static class LicenseCrypto
{
	private const string HashSalt = "<LICENSE_HASH_SALT>";

	internal static bool MatchesLicense(string storedHash, string licenseKey)
	{
		byte[] storedBytes = LicenseCrypto.HexToBytes(storedHash);
		byte[] keyHash = LicenseCrypto.SaltedHash(licenseKey);
		return storedBytes.SequenceEqual(keyHash);
	}

	internal static string HashLicense(string licenseKey)
	{
		byte[] keyHash = LicenseCrypto.SaltedHash(licenseKey);
		return LicenseCrypto.BytesToHex(keyHash);
	}

	private static byte[] SaltedHash(string value)
	{
		string text = LicenseCrypto.HashSalt;
		// The salt is placed on both sides of the value before its UTF-8 bytes are hashed with
		// BouncyCastle's SHA-256 digest.
		string text2 = text + value + text;
		return LicenseCrypto.Sha256(text2.ToCharArray());
	}

	private static byte[] HexToBytes(string hex)
	{
		// Spaces are removed first; each following pair of characters becomes one byte, so an even
		// digit count is expected.
		hex = hex.Replace(" ", string.Empty);
		byte[] array = new byte[hex.Length / 2];
		for (int i = 0; i < hex.Length; i += 2)
		{
			array[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
		}
		return array;
	}

	private static string BytesToHex(byte[] bytes)
	{
		StringBuilder stringBuilder = new StringBuilder(bytes.Length);
		for (int i = 0; i < bytes.Length; i++)
		{
			stringBuilder.Append(bytes[i].ToString("X2"));
		}
		return stringBuilder.ToString();
	}

	private static byte[] Sha256(char[] chars)
	{
		// Any exception during hashing is swallowed and null is returned.
		byte[] result = null;
		try
		{
			Sha256Digest sha256Digest = new Sha256Digest();
			byte[] bytes = Encoding.UTF8.GetBytes(chars);
			sha256Digest.BlockUpdate(bytes, 0, bytes.Length);
			result = new byte[sha256Digest.GetDigestSize()];
			sha256Digest.DoFinal(result, 0);
		}
		catch
		{
		}
		return result;
	}
}
