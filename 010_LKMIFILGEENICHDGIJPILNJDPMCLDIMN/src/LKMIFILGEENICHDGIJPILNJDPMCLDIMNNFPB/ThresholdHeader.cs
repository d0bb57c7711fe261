using System.IO;

namespace LKMIFILGEENICHDGIJPILNJDPMCLDIMNNFPB
{
	/// <summary>
	/// Fixed-layout header read field by field from a binary stream: 32 consecutive 16-bit values,
	/// so 64 bytes. Field order is the on-disk order.
	/// </summary>
	internal struct ThresholdHeader
	{
		public JBKICKKJPBAJPPCBOEEGHHGKOFGMBLHECLMM KindFirst;

		public JBKICKKJPBAJPPCBOEEGHHGKOFGMBLHECLMM KindSecond;

		public short Value1;

		public short Value2;

		public short Value3;

		public short Value4;

		public IDDHJCDMKDBOMCELLDEPIIDMHBEEEMNKOFFO ModeFirst;

		public IDDHJCDMKDBOMCELLDEPIIDMHBEEEMNKOFFO ModeSecond;

		public CKGDMMPEDHIOICJDPIMMLENCMHKJKFHOJBAC StyleFirst;

		public CKGDMMPEDHIOICJDPIMMLENCMHKJKFHOJBAC StyleSecond;

		public MBFLNFFMOGHFAGDDEPGEPJMBAHNFLMHAFMPA TypeFirst;

		public MBFLNFFMOGHFAGDDEPGEPJMBAHNFLMHAFMPA TypeSecond;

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

		public LPELCOHNAJFDKEJJOGFOHAHJAPKNODCFCGNJ SourceFirst;

		public LPELCOHNAJFDKEJJOGFOHAHJAPKNODCFCGNJ SourceSecond;

		public KCEGHNACLHMMCGEBFHJBMEPGNOHKLBCIIBKA StateFirst;

		public KCEGHNACLHMMCGEBFHJBMEPGNOHKLBCIIBKA StateSecond;

		public LHLAFDCMGEHAAKILFMPCBOHLINAHIOJAPPDM OptionFirst;

		public LHLAFDCMGEHAAKILFMPCBOHLINAHIOJAPPDM OptionSecond;

		public MAFCAFHIPHBBDHEOHNCBJFOGPAAJHNPJFCDF SettingFirst;

		public MAFCAFHIPHBBDHEOHNCBJFOGPAAJHNPJFCDF SettingSecond;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ThresholdHeader(BinaryReader reader)
		{
			// Runs the shared static call before any read; every record type does the same first.
			Initialize();
			// Enum fields are stored as 16-bit numbers and cast without a range check, so an
			// undefined value is kept as is rather than rejected.
			KindFirst = (JBKICKKJPBAJPPCBOEEGHHGKOFGMBLHECLMM)ReadInt16(reader);
			KindSecond = (JBKICKKJPBAJPPCBOEEGHHGKOFGMBLHECLMM)ReadInt16(reader);
			// Each ReadInt16 advances the stream by 2 bytes in little-endian order; moving or
			// removing any line shifts every later field.
			Value1 = ReadInt16(reader);
			Value2 = ReadInt16(reader);
			Value3 = ReadInt16(reader);
			Value4 = ReadInt16(reader);
			ModeFirst = (IDDHJCDMKDBOMCELLDEPIIDMHBEEEMNKOFFO)ReadInt16(reader);
			ModeSecond = (IDDHJCDMKDBOMCELLDEPIIDMHBEEEMNKOFFO)ReadInt16(reader);
			StyleFirst = (CKGDMMPEDHIOICJDPIMMLENCMHKJKFHOJBAC)ReadInt16(reader);
			StyleSecond = (CKGDMMPEDHIOICJDPIMMLENCMHKJKFHOJBAC)ReadInt16(reader);
			TypeFirst = (MBFLNFFMOGHFAGDDEPGEPJMBAHNFLMHAFMPA)ReadInt16(reader);
			TypeSecond = (MBFLNFFMOGHFAGDDEPGEPJMBAHNFLMHAFMPA)ReadInt16(reader);
			// Value5 to Value18 are fourteen plain numbers stored back to back between the paired
			// enum fields.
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
			SourceFirst = (LPELCOHNAJFDKEJJOGFOHAHJAPKNODCFCGNJ)ReadInt16(reader);
			SourceSecond = (LPELCOHNAJFDKEJJOGFOHAHJAPKNODCFCGNJ)ReadInt16(reader);
			StateFirst = (KCEGHNACLHMMCGEBFHJBMEPGNOHKLBCIIBKA)ReadInt16(reader);
			StateSecond = (KCEGHNACLHMMCGEBFHJBMEPGNOHKLBCIIBKA)ReadInt16(reader);
			OptionFirst = (LHLAFDCMGEHAAKILFMPCBOHLINAHIOJAPPDM)ReadInt16(reader);
			OptionSecond = (LHLAFDCMGEHAAKILFMPCBOHLINAHIOJAPPDM)ReadInt16(reader);
			SettingFirst = (MAFCAFHIPHBBDHEOHNCBJFOGPAAJHNPJFCDF)ReadInt16(reader);
			// After this line the reader sits exactly 64 bytes past where the header began, at the
			// first point.
			SettingSecond = (MAFCAFHIPHBBDHEOHNCBJFOGPAAJHNPJFCDF)ReadInt16(reader);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
			LKMJCALAIHLDFAKKONKPOLKMCJLNPEMAFFIC.ENHFBPMCIEDGKKINDENIMFGMOAAEPHHNOPAJ.ONGLHDOJKFGMEFMJPNHMHLEJOJDCDIAJFEMB();
		}

		/// <summary>
		/// Takes object and casts it, so passing anything but a BinaryReader throws
		/// InvalidCastException; a short stream throws EndOfStreamException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static short ReadInt16(object reader)
		{
			return ((BinaryReader)reader).ReadInt16();
		}
	}
}
