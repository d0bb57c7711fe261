/*
 * Decodes a fixed 68-byte threshold header: 34 consecutive little-endian 16-bit integers read from
 * a BinaryReader. The constructor's order of reads defines the binary layout. Each value goes
 * straight into a field, either as a raw short or cast to one of the paired First/Second enum
 * types. ThresholdRecord and ThresholdRecordVariant build this header first and then read their
 * points from the same reader, which is positioned just past these 68 bytes.
 */
using System.IO;
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.Modules
{
	internal struct ThresholdHeader
	{
		/// <summary>
		/// Every enum field is a plain cast from the stored short, so a number with no named member
		/// is kept as it is rather than rejected.
		/// </summary>
		public TSignalType KindFirst;

		public TSignalType KindSecond;

		public short Value1;

		public short Value2;

		public short Value3;

		public short Value4;

		public TAUXParm ModeFirst;

		public TAUXParm ModeSecond;

		public TSignalOutput StyleFirst;

		public TSignalOutput StyleSecond;

		public TPresentType TypeFirst;

		public TPresentType TypeSecond;

		public short Value5;

		public short Value6;

		public short Value7;

		public short Value8;

		public short Value9;

		public short Value10;

		public short Value11;

		public short Value12;

		public short Value13;

		public short Value14;

		public short Value15;

		public short Value16;

		public short Value17;

		public short Value18;

		public TTransType SourceFirst;

		public TTransType SourceSecond;

		public TTransCalStand StateFirst;

		public TTransCalStand StateSecond;

		public TdBWeighting OptionFirst;

		public TdBWeighting OptionSecond;

		public THICondition SettingFirst;

		public THICondition SettingSecond;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ThresholdHeader(BinaryReader reader)
		{
			// Initialize runs before any byte is consumed, the same as in the other Threshold
			// constructors.
			Initialize();
			// Each read advances the stream by 2 bytes, so the field order must match the data
			// exactly. For example, reading Value2 before Value1 would quietly swap their
			// contents, because both are shorts and nothing checks them. If the stream ends early,
			// EndOfStreamException is thrown partway through, and the reader stays advanced past
			// the bytes already read.
			KindFirst = (TSignalType)ReadInt16(reader);
			KindSecond = (TSignalType)ReadInt16(reader);
			Value1 = ReadInt16(reader);
			Value2 = ReadInt16(reader);
			Value3 = ReadInt16(reader);
			Value4 = ReadInt16(reader);
			ModeFirst = (TAUXParm)ReadInt16(reader);
			ModeSecond = (TAUXParm)ReadInt16(reader);
			StyleFirst = (TSignalOutput)ReadInt16(reader);
			StyleSecond = (TSignalOutput)ReadInt16(reader);
			TypeFirst = (TPresentType)ReadInt16(reader);
			TypeSecond = (TPresentType)ReadInt16(reader);
			Value5 = ReadInt16(reader);
			Value6 = ReadInt16(reader);
			Value7 = ReadInt16(reader);
			Value8 = ReadInt16(reader);
			Value9 = ReadInt16(reader);
			Value10 = ReadInt16(reader);
			Value11 = ReadInt16(reader);
			Value12 = ReadInt16(reader);
			Value13 = ReadInt16(reader);
			Value14 = ReadInt16(reader);
			Value15 = ReadInt16(reader);
			Value16 = ReadInt16(reader);
			Value17 = ReadInt16(reader);
			Value18 = ReadInt16(reader);
			SourceFirst = (TTransType)ReadInt16(reader);
			SourceSecond = (TTransType)ReadInt16(reader);
			StateFirst = (TTransCalStand)ReadInt16(reader);
			StateSecond = (TTransCalStand)ReadInt16(reader);
			OptionFirst = (TdBWeighting)ReadInt16(reader);
			OptionSecond = (TdBWeighting)ReadInt16(reader);
			SettingFirst = (THICondition)ReadInt16(reader);
			SettingSecond = (THICondition)ReadInt16(reader);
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
	}
}
