namespace Privevex.Noah.Public.Model
{
	/// <summary>
	/// Used to indicate which deployment server location to use
	/// when connecting to the Privevex NOAH Cloud Service.
	/// </summary>
	public enum GeoLocation
	{
		/// <summary>
		/// None - do not use any of the top level geo locations
		/// assume that they will provide the full service url instead
		/// </summary>
		None = 0,
		/// <summary>
		/// Central US Desgination
		/// </summary>
		CentralUS = 1,
		/// <summary>
		/// South Central US Designation
		/// </summary>
		SouthCentralUS = 2,
		/// <summary>
		/// North Central US Designation
		/// </summary>
		NorthCentralUS = 3,
		/// <summary>
		/// West US Designation
		/// </summary>
		WestUS = 4,
		/// <summary>
		/// East US Designation
		/// </summary>
		EastUS = 5,
		/// <summary>
		/// North Europe Designation
		/// </summary>
		NorthEurope = 6,
		/// <summary>
		/// West Europe Designation
		/// </summary>
		WestEurope = 7
	}
}
