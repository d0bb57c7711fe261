namespace NoahServerService.TLS {
  /// <summary>
  /// One URL reservation block of netsh output; NetshExtensions.ParseUrlReservations yields these.
  /// </summary>
  public class UrlReservation {
  }

  /// <summary>
  /// One SSL certificate binding block of netsh output; NetshExtensions.ParseSslEntries yields these.
  /// </summary>
  public class SslEntry {
  }
}
