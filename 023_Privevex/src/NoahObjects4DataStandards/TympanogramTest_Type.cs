using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace NoahObjects4DataStandards
{
	[GeneratedCode("System.Xml", "4.6.1586.0")]
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
	public class TympanogramTest_Type : INotifyPropertyChanged
	{
		private static XmlSerializer serializer;

		private AdmittanceCurve_Type _admittanceCurve;

		private Admittance_Type _maximumAdmittance;

		private Admittance_Type _canalVolume;

		private Gradient_Type _gradient;

		private string _pressure;

		private string _resonanceFrequency;

		private TympanogramResult_Type? _result;

		private TympanogramMeasurementConditions_Type _measurementCondition;

		private StaticAdmittance_Type _staticAdmittance;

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

		public AdmittanceCurve_Type AdmittanceCurve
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

		public Admittance_Type MaximumAdmittance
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

		public Admittance_Type CanalVolume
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

		public Gradient_Type Gradient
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

		[XmlElement(DataType = "integer")]
		public string Pressure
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

		[XmlElement(DataType = "integer")]
		public string ResonanceFrequency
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

		public TympanogramResult_Type? Result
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

		public TympanogramMeasurementConditions_Type MeasurementCondition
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

		public StaticAdmittance_Type StaticAdmittance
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
		public TympanogramTest_Type()
		{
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
		public static bool Deserialize(string input, out TympanogramTest_Type obj, out Exception exception)
		{
			obj = null;
			exception = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Deserialize(string input, out TympanogramTest_Type obj)
		{
			Exception exception = default(Exception);
			return Deserialize(input, out obj, out exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TympanogramTest_Type Deserialize(string input)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TympanogramTest_Type Deserialize(Stream s)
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
		public static bool LoadFromFile(string fileName, out TympanogramTest_Type obj, out Exception exception)
		{
			obj = null;
			exception = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool LoadFromFile(string fileName, out TympanogramTest_Type obj)
		{
			Exception exception = default(Exception);
			return LoadFromFile(fileName, out obj, out exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TympanogramTest_Type LoadFromFile(string fileName)
		{
			return null;
		}
	}
}
