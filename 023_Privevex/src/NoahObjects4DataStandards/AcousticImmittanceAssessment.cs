using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace NoahObjects4DataStandards
{
	[GeneratedCode("System.Xml", "4.6.1586.0")]
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
	[XmlRoot(Namespace = "http://www.privevex.com/Measurement/Admittance/501", IsNullable = false)]
	public class AcousticImmittanceAssessment : INotifyPropertyChanged
	{
		private static XmlSerializer serializer;

		private List<TympanogramTest_Type> _tympanogramTest;

		private List<ReflexTest_Type> _reflexTest;

		private EustachianTubeFunctionIntactEarDrumTest _eustachianTubeFunctionIntactEarDrumTest;

		private EustachianTubeFunctionPerforatedEarDrumTest _eustachianTubeFunctionPerforatedEarDrumTest;

		private AcousticImmittanceAssessmentSupplementaryData _supplementaryData;

		private MeasurementNotes_Type _notes;

		private string _version;

		private bool _validatedByNOAH;

		private string _convertedFromDataStandard;

		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		[XmlElement("TympanogramTest")]
		public List<TympanogramTest_Type> TympanogramTest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[XmlElement("ReflexTest")]
		public List<ReflexTest_Type> ReflexTest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public EustachianTubeFunctionIntactEarDrumTest EustachianTubeFunctionIntactEarDrumTest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public EustachianTubeFunctionPerforatedEarDrumTest EustachianTubeFunctionPerforatedEarDrumTest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public AcousticImmittanceAssessmentSupplementaryData SupplementaryData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public MeasurementNotes_Type Notes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[XmlAttribute(DataType = "integer")]
		public string Version
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[XmlAttribute]
		public bool ValidatedByNOAH
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[XmlAttribute(DataType = "integer")]
		public string ConvertedFromDataStandard
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		private static XmlSerializer Serializer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AcousticImmittanceAssessment()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AcousticImmittanceAssessment Create(byte[] data)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OnPropertyChanged(string propertyName)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string Serialize()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Deserialize(string input, out AcousticImmittanceAssessment obj, out Exception exception)
		{
			obj = null;
			exception = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Deserialize(string input, out AcousticImmittanceAssessment obj)
		{
			Exception exception = default(Exception);
			return Deserialize(input, out obj, out exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AcousticImmittanceAssessment Deserialize(string input)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AcousticImmittanceAssessment Deserialize(Stream s)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool SaveToFile(string fileName, out Exception exception)
		{
			exception = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SaveToFile(string fileName)
		{
			Exception exception = default(Exception);
			SaveToFile(fileName, out exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool LoadFromFile(string fileName, out AcousticImmittanceAssessment obj, out Exception exception)
		{
			obj = null;
			exception = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool LoadFromFile(string fileName, out AcousticImmittanceAssessment obj)
		{
			Exception exception = default(Exception);
			return LoadFromFile(fileName, out obj, out exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AcousticImmittanceAssessment LoadFromFile(string fileName)
		{
			return null;
		}
	}
}
