/*
 * Reads one 10-byte threshold point: four signed 16-bit values followed by a 16-bit status word.
 * ThresholdRecord and ThresholdRecordVariant each read 24 of these straight after the header.
 */
using System.IO;
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.Modules
{
	internal struct ThresholdPoint
	{
		public short Value1;

		public short Value2;

		public short Value3;

		public short Value4;

		public TPointStatus Status;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ThresholdPoint(BinaryReader reader)
		{
			Initialize();
			Value1 = ReadInt16(reader);
			Value2 = ReadInt16(reader);
			Value3 = ReadInt16(reader);
			Value4 = ReadInt16(reader);
			// The status is read unsigned and then converted to short before the enum cast, so its
			// bit pattern is kept; 0xFFFF, for instance, becomes -1.
			Status = (TPointStatus)(short)ReadUInt16(reader);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
			LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static short ReadInt16(object reader)
		{
			return ((BinaryReader)reader).ReadInt16();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static ushort ReadUInt16(object reader)
		{
			return ((BinaryReader)reader).ReadUInt16();
		}
	}
}
