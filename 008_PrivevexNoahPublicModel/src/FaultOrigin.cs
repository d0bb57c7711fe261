namespace Privevex.Noah.Public.Model
{
	/// <summary>
	/// The target or origin of a particular service call that yielded a result
	/// which included a fault and/or error and/or exception.
	/// </summary>
	public enum FaultOrigin
	{
		/// <summary>
		/// NoahServer - That a NOAH server source (IIS NOAH Web Service)
		/// originated the failure and or error and or fault.
		/// </summary>
		NoahServer = 0,
		/// <summary>
		/// Cloud - Indicates the problem was a result from the
		/// NOAH Cloud 
		/// </summary>
		Cloud = 1,
		/// <summary>
		/// Local - Indicates the problem occurred with a local database and or dataset
		/// that is related to a NOAH data.
		/// </summary>
		Local = 2,
		/// <summary>
		/// Unknown - the fault source could not be determined. Note that NoahServer is 0, so an
		/// unassigned FaultOrigin defaults to NoahServer rather than Unknown.
		/// </summary>
		Unknown = 3
	}
}
