namespace Privevex.Noah.Public.Model
{
	/// <summary>
	/// Preference settings for where to retrieve information from.
	/// This is primarily a client side preference to specify where to obtain information
	/// from a list of information that is retrievable from more than one location.
	/// </summary>
	public enum ConnectionPreferenceType
	{
		/// <summary>
		/// Indicates information should be obtained from cloud only. If no cloud connection
		/// available, then no information will be returned.
		/// </summary>
		CloudOnly = 1,
		/// <summary>
		/// Indicates information is preferred from cloud. If no cloud connection is 
		/// available then attempt to obtain information from local information stored.
		/// </summary>
		CloudPrefered = 2,
		/// <summary>
		/// Indicates information is preferred from local stored information. If no local information
		/// is available, then obtain it from cloud. If no cloud connection is available then no 
		/// information will be returned.
		/// </summary>
		LocalPrefered = 3,
		/// <summary>
		/// Uninitialized, defaulted value.
		/// </summary>
		Unknown = 4
	}
}
