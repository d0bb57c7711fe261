namespace Privevex.Noah.Public.Model
{
	/// <summary>
	/// Indicates the access mode of the NoahApp.
	/// Full - indicates all read/write actions are permitted.
	/// Limited - indicates partial read/write actions are permitted.
	/// None - indicates no read/write actions are permitted.
	/// NOTE: The specifics of the access level are not detailed here.
	/// </summary>
	public enum AppAccessLevel
	{
		/// <summary>
		/// No access restrictions are applicable.
		/// </summary>
		Full,
		/// <summary>
		/// Access restrictions are applicable. Users may not be able to read, create, update or delete all entities.
		/// </summary>
		Limited,
		/// <summary>
		/// No actions are permitted.
		/// </summary>
		None
	}
}
