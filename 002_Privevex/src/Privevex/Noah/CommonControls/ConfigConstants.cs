/*
 * Defines country identifiers as integer constants that audiogram configuration values can be
 * compared against.
 */
namespace Privevex.Noah.CommonControls
{
	/// <summary>
	/// Country identifiers used by the audiogram configuration.
	/// </summary>
	public class ConfigConstants
	{
		/// <summary>
		/// Being const, each value is compiled into every assembly that uses it, so changing one
		/// here only takes effect in callers once they are rebuilt.
		/// </summary>
		public const int AUSTRALIA = 3081;
		public const int BRAZIL = 1046;
		public const int CANADA = 4105;
		public const int CHINA = 2052;
		public const int DENMARK = 1030;
		public const int FINLAND = 1035;
		public const int FRANCE = 1036;
		public const int GERMANY = 1031;
		public const int HUNGARY = 1038;
		public const int ITALY = 1040;
		public const int JAPAN = 1041;
		public const int KOREA = 1042;
		public const int LITHUANIA = 1063;
		public const int NETHERLANDS = 1043;
		public const int NEW_ZEALAND = 5129;
		public const int NORWAY = 1044;
		public const int POLAND = 1045;
		public const int PORTUGAL = 2070;
		public const int RUSSIA = 1049;
		public const int SPAIN = 1034;
		public const int SLOVAKIA = 1051;
		public const int SWEDEN = 1053;
		public const int SWITZERLAND = 4108;
		public const int TAIWAN = 1028;
		public const int TURKEY = 1055;
		public const int UNITED_KINGDOM = 2057;
		public const int UNITED_STATES = 1033;
		/// <summary>
		/// ISO is the only entry not tied to a country, and all values in this class are distinct,
		/// so a value maps back to at most one name.
		/// </summary>
		public const int ISO = 0;
	}
}
