 /*
  * Offers a helper taking a property lambda expression and returning a string.
  */
 using System;
using System.Linq.Expressions;


namespace AudiogramModuleControlsLibrary.Generic
{
	public static class PropertyHelper
	{

		public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
		{
			return null;
		}


	}

}
