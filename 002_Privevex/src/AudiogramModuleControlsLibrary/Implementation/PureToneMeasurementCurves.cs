/*
 * Takes a TAudioSession200 audiogram in the constructor and passes it to GetMeasurements, which
 * holds the gathering step. Results are exposed as public fields: a list of curves and two flags.
 */
using System.Collections.Generic;
using Privevex.Noah.NoahObjects4DataStandards;

namespace AudiogramModuleControlsLibrary.Implementation
{
	public class PureToneMeasurementCurves
	{
		public List<MeasurementCurves> MeasurementCurves;

		public bool bHasMeassuremtsAbove8K;
		public bool bHasMeassuremtsAbove120Db;

		public PureToneMeasurementCurves(TAudioSession200 audiogram)
		{
			// Gather neccesary information from audiogram
			GetMeasurements(audiogram);
		}

		private void GetMeasurements(TAudioSession200 audiogram)
		{
		}

		/// <summary>
		/// Because both results are ref parameters, a caller can carry them across several
		/// audiogram items.
		/// </summary>
		private void HasPhoneOrInsertPhoneCurves(TToneTHRAudiogram item, ref bool insertPhoneRes, ref bool phoneRes)
		{
		}

		private bool IsPhone(TSignalOutput sso)
		{
			return true;
		}

		private bool IsInsertPhone(TSignalOutput sso)
		{
			return true;
		}

	}
}
