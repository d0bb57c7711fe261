/*
 * Holds AES helpers for strings, byte arrays and SecureString values, with optional per-call key
 * and vector arguments that default to null. The constructor does nothing, and every method
 * returns null. Callers therefore get no ciphertext, plaintext, key or vector back, and must
 * handle a null result.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Security;

namespace PRIVEVEX.Noah.CommonUtil
{
  public class SimpleAES
  {
    private byte[] Key;
    private byte[] Vector;
    /// <summary>
    /// Separator and Entropy are static and readonly, so every instance shares one value. Entropy
    /// holds the UTF-16 (Encoding.Unicode) bytes of its literal.
    /// </summary>
    private static readonly string Separator = "Ã¸Â¤Ã¸";
    /// <summary>
    /// The empty constructor leaves these per-instance transforms and the encoder null, just like
    /// Key and Vector.
    /// </summary>
    private ICryptoTransform EncryptorTransform, DecryptorTransform;
    private System.Text.UTF8Encoding UTFEncoder;
    private static readonly byte[] Entropy = Encoding.Unicode.GetBytes("FKISCHSTOPPS");

    public SimpleAES()
    {
    }

    public static byte[] GenerateEncryptionKey()
    {
      return null;
    }

    public static byte[] GenerateEncryptionVector()
    {
      return null;
    }


    public string EncryptToString(String TextValue, byte[] key = null, byte[] vector = null)
    {
      return null;
    }

    public byte[] Encrypt(String TextValue, byte[] key = null, byte[] vector = null)
    {
      return null;
    }

    public string EncryptToBase64WithVector(string txt, byte[] key)
    {
      return null;
    }

    public String DecryptString(string EncryptedString, byte[] key = null, byte[] vector = null)
    {
      return null;
    }

    public String Decrypt(byte[] EncryptedValue, byte[] key = null, byte[] vector = null)
    {
      return null;
    }

    public string DecryptFromBase64WithVector(string encrytedBase64String, byte[] key)
    {
      return null;
    }

    public byte[] StrToByteArray(string str)
    {
      return null;
    }

    public String ByteArrToString(byte[] byteArr)
    {
      return null;
    }

    public static string DoESmagic(string input)
    {
      return null;
    }

    public static string UndoESmagic(string input)
    {
      return null;
    }

    private static string EncryptString(System.Security.SecureString input)
    {
      return null;
    }

    private static System.Security.SecureString DecryptString(string encryptedData)
    {
      return null;
    }

    private static System.Security.SecureString ToSecureString(string input)
    {
      return null;
    }

    private static string ToManagedString(
        System.Security.SecureString input)
    {
      return null;
    }
  } // eo class SimpleAES


}
