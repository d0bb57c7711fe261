/*
 * Returns the string Host.VSb8aYHvXo gives for an integer id, once Host.WE8852nD6h has run.
 */
using Engine;

internal class EncodedStrings
{
  internal static string zBfGAYMyXq(int id) => Host.VSb8aYHvXo(id);

  static EncodedStrings() => Host.WE8852nD6h();
}
