/*
 * Reads a whole threshold record from the reader in one pass: the 68-byte header, then 24 points
 * of 10 bytes each, 308 bytes in total.
 */
using System.IO;

namespace Privevex.Noah.Modules
{
	internal struct ThresholdRecord
	{
		public ThresholdHeader Header;

		public ThresholdPoint[] Points;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ThresholdRecord(BinaryReader reader)
		{
			Initialize();
			Header = new ThresholdHeader(reader);
			// The point count is fixed in code rather than read from the data, so Points always
			// has exactly 24 elements.
			Points = new ThresholdPoint[24];
			for (int i = 0; i < 24; i++)
			{
				Points[i] = new ThresholdPoint(reader);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
			LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
		}
	}
}
