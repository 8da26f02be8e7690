/*
 * Salted, iterated password hashing with a self check. Start hashes a fixed password with a fresh
 * random salt, then recomputes the hash from the same salt and logs success when the bytes match.
 * The stored form is two Base64 strings, the hash and the salt, and both are needed to verify a
 * password.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Text;

public class EncryptPasswd : MonoBehaviour
{
	/// <summary>
	/// This is the total number of SHA-512 passes; generation and comparison must use the same
	/// count, or every stored hash stops matching.
	/// </summary>
	private const int HASH_ITERATIONS = 43;
	private const string HASH_ALGORITHM = "SHA-512";
	/// <summary>
	/// This is the salt length in bytes; encoded as Base64, the salt string is 88 characters long.
	/// </summary>
	private const int SALT_LENGTH = 64;
	private string salt;

	void Start()
	{
		string passwd = "abcdefghigklmn12345";
		string hashedpwd = GeneratePasswordHashAndSalt(passwd, out salt);
		Debug.Log("Hashed passwd:" + hashedpwd);
		if (ComparePasswords(hashedpwd, salt, "abcdefghigklmn12345"))
		{
			Debug.Log("hashed passwd works correctly!");
		}
	}

	private string GeneratePasswordHashAndSalt(string clearTextData, out string salt)
	{
		salt = GenerateSalt();
		return GenerateHash(clearTextData, salt);
	}

	private static string GenerateSalt()
	{
		RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider();
		byte[] saltBytes = new byte[SALT_LENGTH];
		rngCsp.GetBytes(saltBytes);
		return Convert.ToBase64String(saltBytes);
	}

	private string GenerateHash(string clearTextData, string salt)
	{
		if (salt != null && salt.Length > 0)
		{
			byte[] clearTextBytes = Encoding.UTF8.GetBytes(clearTextData);
			byte[] saltBytes = Convert.FromBase64String(salt);
			// Password bytes come first and the salt bytes follow, so a 19-byte password with 64
			// salt bytes gives an 83-byte input.
			byte[] unhashedDataWithSalt = new byte[clearTextBytes.Length + saltBytes.Length];
			Array.Copy(clearTextBytes, 0, unhashedDataWithSalt, 0, clearTextBytes.Length);
			Array.Copy(saltBytes, 0, unhashedDataWithSalt, clearTextBytes.Length, saltBytes.Length);

			HashAlgorithm hashAlgorithm = HashAlgorithm.Create(HASH_ALGORITHM);
			byte[] hashedDataWithSalt = null;
			// The first pass hashes the password plus salt, and the remaining 42 passes each hash
			// the previous 64-byte digest.
			for (int i = 0; i < HASH_ITERATIONS; i++)
			{
				if (hashedDataWithSalt == null)
				{
					hashedDataWithSalt = hashAlgorithm.ComputeHash(unhashedDataWithSalt);
				}
				else
				{
					hashedDataWithSalt = hashAlgorithm.ComputeHash(hashedDataWithSalt);
				}
			}
			return Convert.ToBase64String(hashedDataWithSalt);
		}
		else
		{
			throw new ArgumentException("This is a security violation");
		}
	}

	private bool ComparePasswords(string hashedpwd, string salt, string clearTextData)
	{
		try
		{
			// Bad Base64 or an empty salt throws inside the try and returns false; a length
			// mismatch also falls through to false.
			byte[] clearTextHashByte = Convert.FromBase64String(GenerateHash(clearTextData, salt));
			byte[] hashedpwdByte = Convert.FromBase64String(hashedpwd);
			if (clearTextHashByte.Length == hashedpwdByte.Length)
			{
				for (int i = 0; i < clearTextHashByte.Length; i++)
				{
					if (clearTextHashByte[i] != hashedpwdByte[i])
					{
						return false;
					}
				}
				return true;
			}
		}
		catch (Exception)
		{
			return false;
		}
		return false;
	}

}
