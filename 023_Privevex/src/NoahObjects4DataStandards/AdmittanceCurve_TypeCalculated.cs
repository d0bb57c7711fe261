using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace NoahObjects4DataStandards
{
	[Serializable]
	[GeneratedCode("System.Xml", "4.6.1586.0")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://www.privevex.com/Measurement/Admittance/501")]
	public class AdmittanceCurve_TypeCalculated : INotifyPropertyChanged
	{
		private static XmlSerializer serializer;

		private List<AdmittanceValuePointCalculated_Type> _calculatedAdmittancePoints;

		private AdmittanceUnitCalculated_Type _calculatedAdmittanceUnit;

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

		[XmlArrayItem("Pt", IsNullable = false)]
		public List<AdmittanceValuePointCalculated_Type> CalculatedAdmittancePoints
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

		public AdmittanceUnitCalculated_Type CalculatedAdmittanceUnit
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
		public AdmittanceCurve_TypeCalculated()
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
		public static bool Deserialize(string input, out AdmittanceCurve_TypeCalculated obj, out Exception exception)
		{
			obj = null;
			exception = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Deserialize(string input, out AdmittanceCurve_TypeCalculated obj)
		{
			Exception exception = default(Exception);
			return Deserialize(input, out obj, out exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AdmittanceCurve_TypeCalculated Deserialize(string input)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AdmittanceCurve_TypeCalculated Deserialize(Stream s)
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
		public static bool LoadFromFile(string fileName, out AdmittanceCurve_TypeCalculated obj, out Exception exception)
		{
			obj = null;
			exception = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool LoadFromFile(string fileName, out AdmittanceCurve_TypeCalculated obj)
		{
			Exception exception = default(Exception);
			return LoadFromFile(fileName, out obj, out exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AdmittanceCurve_TypeCalculated LoadFromFile(string fileName)
		{
			return null;
		}
	}
}
