namespace Privevex.Noah.Public.Model
{
	/// <summary>
	/// Represents the various applications available to NOAH end-users
	/// for use on Account, Site, etc information that they can work with.
	/// </summary>
	public enum AppType
	{
		/// <summary>
		/// FittingApp - Standard Fitting Application
		/// </summary>
		FittingApp = 1,
		/// <summary>
		/// MeasurementApp - Standard Measurement Application
		/// </summary>
		MeasurementApp = 2,
		/// <summary>
		/// GeneralApp - General Purpose Application
		/// </summary>
		GeneralApp = 3,
		/// <summary>
		/// Unknown - Unknown/Defaulted
		/// </summary>
		Unknown = 4,
		/// <summary>
		/// ServiceApp - Background Processes running against NOAH Server
		/// </summary>
		ServiceApp = 5
	}
}
