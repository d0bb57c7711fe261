/*
 * Extension methods that turn text output into reservation and SSL entries. ParseBlocks reads the
 * text one block at a time through BuildBlock, passes each block to a parser callback, and stops
 * at the first empty block.
 */
namespace NoahServerService.TLS {
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Security.Cryptography.X509Certificates;

  public static class NetshExtensions {
    public static IEnumerable<UrlReservation> ParseUrlReservations(this string output) {
      return null;
    }

    /// <summary>
    /// Deferred: no text is read until the result is enumerated.
    /// </summary>
    private static IEnumerable<T> ParseBlocks<T>(this string output, Func<string, T> parserCallback) {
      using (var reader = new StringReader(output)) {
        string block;
        while ((block = BuildBlock(reader)).Length > 0) {
          yield return parserCallback(block);
        }
      }
    }

    public static IEnumerable<SslEntry> ParseSslEntries(this string output) {
      return null;
    }

    private static string BuildBlock(this TextReader reader) {
      return null;
    }
  }
}
