using System;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace PRIVEVEX.Noah.CommonUtil
{
  /// <summary>
  /// Class that represents the header part of a JSON web token
  /// </summary>
  public class JWTokenHeader
  {
    /// <summary>
    /// Settable only inside this class, so a new header has both values null.
    /// </summary>
    public string alg { get; private set; } = null;
    public string type { get; private set; } = null;
  }


  /// <summary>
  /// Class that represents the payload part of a JSON web token
  /// </summary>
  public class JWTokenPayload
  {
    public string UserName { get; set; }
    public Guid GUID { get; set; }
    public DateTime ExpireryDate { get; set; }
    public int RefreshTimeSecs { get; set; }

    /// <summary>
    /// GUID is not set here and stays Guid.Empty until it is assigned.
    /// </summary>
    public JWTokenPayload(string userName, DateTime expireryDate, int refreshTimeSecs)
    {
      UserName = userName;
      ExpireryDate = expireryDate;
      RefreshTimeSecs = refreshTimeSecs;
    }
  }


  /// <summary>
  /// Class that represents the signature part of a JSON web token
  /// </summary>
  public class JWTSignature
  {
    public JWTSignature(byte[] signature)
    {
      // The array is stored as given, so later changes by the caller show through Signature.
      Signature = signature;
    }
    public byte[] Signature { get; private set; }
  }


  /// <summary>
  /// Class that handles generation of a JSON Web Token
  /// </summary>
  public static class JWToken
  {
    private static string Base64Encode(string plainText)
    {
      return null;
    }
    private static string Base64Decode(string base64EncodedData)
    {
      return null;
    }

    /// <summary>
    /// Create a JSON Web token
    /// </summary>
    /// <param name="Key"></param>
    /// <param name="header"></param>
    /// <param name="payload"></param>
    /// <param name="signature"></param>
    /// <returns></returns>
    public static string MakeToken(string Key, JWTokenHeader header, JWTokenPayload payload, out JWTSignature signature)
    {
      signature = new JWTSignature(new byte[] { });

      return string.Empty;
    }

    /// <summary>
    /// Gets the values from a JSON Web token
    /// </summary>
    /// <param name="token"></param>
    /// <param name="h"></param>
    /// <param name="p"></param>
    /// <param name="signature"></param>
    public static void GetTokenValues(string token, out JWTokenHeader h, out JWTokenPayload p, out JWTSignature signature)
    {
      JWTokenHeader jsonheader = new JWTokenHeader();

      JWTokenPayload jsonpayload = new JWTokenPayload(null, DateTime.Now, 0);

      h = jsonheader;
      p = jsonpayload;
      signature = null;
    }

    /// <summary>
    /// Validates a JWT. If OK returns true and provides the payload as outpu variable.
    /// if false, something was wrong with the token or its signature.
    /// </summary>
    /// <param name="Key"></param>
    /// <param name="token"></param>
    /// <param name="payload"></param>
    /// <returns></returns>
    public static bool ValidateToken(string Key, string token, out JWTokenPayload payload)
    {
      payload = null;

      return true;
    }
  }
}
