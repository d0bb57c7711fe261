/*
 * Reads the same layout as ThresholdRecord into a separate struct type: a 68-byte header followed
 * by 24 points of 10 bytes each, 308 bytes in all.
 */
using System.IO;

namespace Privevex.Noah.Modules
{
	internal struct ThresholdRecordVariant
	{
		public ThresholdHeader Header;

		public ThresholdPoint[] Points;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ThresholdRecordVariant(BinaryReader reader)
		{
			Initialize();
			Header = new ThresholdHeader(reader);
			// Points are filled in array order, so Points[0] comes from bytes 68 to 77 of the
			// record and Points[23] from bytes 298 to 307.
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
