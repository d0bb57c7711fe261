/*
 * Offers a generic check over a lambda expression yielding a reference-type value.
 */
using System;
using System.Linq.Expressions;


namespace AudiogramModuleControlsLibrary.Generic
{
	public static class Guard
	{
		public static T IsNull<T>(Expression<Func<T>> expression, bool compile = true) where T : class
		{
			return null;
		}
	}

}
