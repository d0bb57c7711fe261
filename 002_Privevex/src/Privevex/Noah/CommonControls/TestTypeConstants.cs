namespace Privevex.Noah.CommonControls
{
	/// <summary>
	/// Summary description for TestTypeConstants.
	/// </summary>
	public class TestTypeConstants
	{
		/// <summary>
		/// These strings are matched as they stand, so keep their exact case and underscores.
		/// </summary>
		public const string SOUND_FIELD = "SF";
		public const string UNAIDED = "Unaided";
		public const string INSERT_PHONES = "_IP_";
		public const string PHONES = "_AC_";
	}
}
