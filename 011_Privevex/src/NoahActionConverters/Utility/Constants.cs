/*
 * Exposes two compile-time short constants for shared use.
 */
namespace NoahActionConverters.Utility
{
	public class Constants
	{
		public const short UndefInt = -32767;
		public const short UnKnown = 0;
	}
}
