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
	public class AdmittanceCurve_Type : INotifyPropertyChanged
	{
		private static XmlSerializer serializer;

		private object _item;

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

		[XmlElement("Calculated", typeof(AdmittanceCurve_TypeCalculated))]
		[XmlElement("Measured", typeof(AdmittanceCurve_TypeMeasured))]
		public object Item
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
		public virtual void OnPropertyChanged(string propertyName)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string Serialize()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Deserialize(string input, out AdmittanceCurve_Type obj, out Exception exception)
		{
			obj = null;
			exception = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Deserialize(string input, out AdmittanceCurve_Type obj)
		{
			Exception exception = default(Exception);
			return Deserialize(input, out obj, out exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AdmittanceCurve_Type Deserialize(string input)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AdmittanceCurve_Type Deserialize(Stream s)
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
		public static bool LoadFromFile(string fileName, out AdmittanceCurve_Type obj, out Exception exception)
		{
			obj = null;
			exception = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool LoadFromFile(string fileName, out AdmittanceCurve_Type obj)
		{
			Exception exception = default(Exception);
			return LoadFromFile(fileName, out obj, out exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AdmittanceCurve_Type LoadFromFile(string fileName)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AdmittanceCurve_Type()
		{
		}
	}
}
