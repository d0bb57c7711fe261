/*
 * Lets any value be repeated as a lazily produced sequence.
 */
using System.Collections.Generic;


namespace AudiogramModuleControlsLibrary.Generic
{
	public static class ExtensionMethods
	{
		public static IEnumerable<T> Repeat<T>(this T value, int times)
		{
			// Zero or negative times yields an empty sequence.
			for (int i = 0; i < times; i++)
			{
				yield return value;
			}
		}
	}
}
