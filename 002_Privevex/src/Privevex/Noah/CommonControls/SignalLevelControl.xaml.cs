/*
 * Implements a WPF IMultiValueConverter whose forward and backward conversions both ignore every
 * argument and return null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace Privevex.Noah.CommonControls
{
	public class SignalLevelToBoolMultiConverter : IMultiValueConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// Any values array, including an empty one, yields null.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			// Yields null rather than an array.
			return null;
		}
	}
}
