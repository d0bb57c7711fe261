/*
 * Provides an empty static Initialize method that is never inlined, so each call stays a real call
 * that does nothing.
 */
using System.Runtime.CompilerServices;

internal class Module1
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Initialize()
	{
	}
}
