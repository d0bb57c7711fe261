using Engine;

internal class EncodedStrings
{
  /// <summary>
  /// Runs before any member of this class is first used.
  /// </summary>
  static EncodedStrings() => Host.WE8852nD6h();
}
