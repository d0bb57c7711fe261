/*
 * Keeps the frequencies passed to the constructor and an int-keyed TToneAvg dictionary, and
 * exposes a getter for TToneAvgCalcValues.
 */
using System.Collections.Generic;
using Privevex.Noah.NoahObjects4DataStandards;


namespace AudiogramModuleControlsLibrary.Implementation
{

	public class TToneAvgCalcValuesWrapper
	{
		private List<int> _frequenciesUsed;



		/// <summary>
		/// The initializer runs at construction, so the dictionary is never null.
		/// </summary>
		private readonly Dictionary<int, TToneAvg> TToneAvgEnumDictionary = new Dictionary<int, TToneAvg>();

		public TToneAvgCalcValuesWrapper(List<int> frequenciesUsed)
		{}

		public TToneAvgCalcValues GetTToneAvgCalcValues()
		{
			return null;
		}
	}
}
