/*
 * Encrypts and decrypts byte arrays with RC2, using a key derived from a fixed password, so
 * ReadData reverses WriteData. Both methods set up the same IV and key, write the input through a
 * CryptoStream into a MemoryStream, and copy the finished buffer out.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Security.Permissions;

namespace CoreHelper
{
    /// <summary>
    /// Callers must be signed with the matching strong-name key; the check happens at link time.
    /// </summary>
    [StrongNameIdentityPermissionAttribute(SecurityAction.LinkDemand,
PublicKey = "0024000004800000940000000602000000240000525341310004000001000100efc3b8412b0cb2e06553d994830aa5f6fc344340b45e219fab0dca4fb1f536cc4edadf0a641162e458c76c59016709ea75e27c95f7168fdafee0ae624da54d07bf6e67362dc5f8fc78d27d267bc649d5dec07b5ddbc94a6e735bde9be316f9b19cb6645adf54862fc2073d406ea89b4b66d73d44eaf43592fbdd17ec6276cbbd")]
	[Serializable]
	public class Utils
	{
		public static byte[] WriteData(byte[] input)
		{
			string pw = "PASSWORD_PLACEHOLDER";
			byte[] encryptedData;
			using (RC2CryptoServiceProvider rc2CSP = new RC2CryptoServiceProvider())
			{
				rc2CSP.IV = new byte[8];
				PasswordDeriveBytes pdb = new PasswordDeriveBytes(pw, new byte[0]);
				// ReadData must derive the key identically, or decryption fails.
				rc2CSP.Key = pdb.CryptDeriveKey("RC2", "MD5", 56, new byte[8]);
				using (MemoryStream ms = new MemoryStream(input.Length * 2))
				using (CryptoStream encStream = new CryptoStream(ms, rc2CSP.CreateEncryptor(), CryptoStreamMode.Write))
				{
					encStream.Write(input, 0, input.Length);
					// This pads and writes the final block. RC2 uses 8-byte blocks, so a 10-byte
					// input yields 16 bytes.
					encStream.FlushFinalBlock();
					encryptedData = new byte[ms.Length];
					// Writing left the position at the end, so it is rewound before copying.
					ms.Position = 0;
					ms.Read(encryptedData, 0, (int)ms.Length);
					encStream.Close();
					return encryptedData;
				}
			}
		}

		// Decrypts a byte array and returns the decrypted data as a byte array.
		public static byte[] ReadData(byte[] input)
		{
			string pw = "PASSWORD_PLACEHOLDER";
			byte[] decryptedData;
			using (RC2CryptoServiceProvider rc2CSP = new RC2CryptoServiceProvider())
			{
				rc2CSP.IV = new byte[8];
				PasswordDeriveBytes pdb = new PasswordDeriveBytes(pw, new byte[0]);
				rc2CSP.Key = pdb.CryptDeriveKey("RC2", "MD5", 56, new byte[8]);
				using (MemoryStream ms = new MemoryStream(input.Length))
				using (CryptoStream decStream = new CryptoStream(ms, rc2CSP.CreateDecryptor(), CryptoStreamMode.Write))
				{
					decStream.Write(input, 0, input.Length);
					// A wrong key or corrupted input makes the padding check here throw.
					decStream.FlushFinalBlock();
					decryptedData = new byte[ms.Length];
					ms.Position = 0;
					ms.Read(decryptedData, 0, (int)ms.Length);
					decStream.Close();
					return decryptedData;
				}
			}
		}
	}
}
