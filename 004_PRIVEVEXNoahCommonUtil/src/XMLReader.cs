/*
 * Provides one shared instance, created on the first GetInstance call, which then calls ReadXML.
 * ReadXML only returns true. HashList returns the hashtable field as it stands and does not build
 * or copy it.
 */
using System.Collections;

namespace PRIVEVEX.Noah.CommonUtil
{
	internal class XMLReader
	{
		/// <summary>
		/// Set once by GetInstance and returned by every later call.
		/// </summary>
		private static XMLReader m_object = null;
		private Hashtable hashlist = null;

		//Singleton-Pattern
		public static XMLReader GetInstance()
		{
			if (m_object == null)
			{
				m_object = new XMLReader();
                m_object.ReadXML();
			}
			return m_object;
		}
		
		public Hashtable HashList
		{
			get 
			{ 
				return hashlist;
			}
		}

		public bool ReadXML()
		{
			return true;
		}
// Prepares a hashtable with partition name as key and the partition info as the 
// corresponding value
		private void ConvertToHash(ArrayList arr)
		{			
            XMLReader.GetInstance().HashList.Add("DefaultName", "Noah");
            XMLReader.GetInstance().HashList.Add("noah.Patient", "PATIENT");
            XMLReader.GetInstance().HashList.Add("noah.LocationInfo", "TBSBARENFORVALTARE");
            XMLReader.GetInstance().HashList.Add("noah.ChangeLog", "CHANGELOG");
            XMLReader.GetInstance().HashList.Add("noah.SessionLog", "SESSIONLOG");
            XMLReader.GetInstance().HashList.Add("noah.ExamTakenLogView", "EXAMTAKEN,EXAMTAKENQUNO,EXAMTAKENTYPE,COMPONENTTYPE");
            XMLReader.GetInstance().HashList.Add("noah.BilledExamView", "BILLEDEXAM,QUMESSAGE,BILLEDEXAMQUNO,BILLEDEXAMTYPE");
            XMLReader.GetInstance().HashList.Add("noah.LinearMeasureView", "LINEARMEASURE,QUNO,MEASURECARD");
            XMLReader.GetInstance().HashList.Add("noah.QualityDeviationView", "QUALITYDEVIATION,QUONLINE");
		}

	}
}
