using System;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;

namespace CoreUtil
{
	/// <summary>
	/// Utility Methods.
	/// </summary>
	public class ResourceUtility
	{
		/// <summary>
		/// Retrieve Text from Embedded Resources.
		/// </summary>
		/// <param name="resourceName">Name of the stream to be retrieved, for instance: Messages.xml
		/// <param name="assem">Assembly to use
		/// <returns>File contents</returns>
		public static string GetFromResources(string resourceName, Assembly assem)
		{
			// A name that matches no resource gives null, and the method then returns null rather
			// than throwing.
			Stream stream = assem.GetManifestResourceStream(resourceName);
			try
			{
				if (stream != null)
					using (StreamReader sr = new StreamReader(stream))
					{
						return sr.ReadToEnd();
					}
			}
			catch (Exception e)
			{
				// The original exception's text goes into the message, not into InnerException.
				throw new Exception("Error retrieving from Resources. Tried '" + resourceName + "'\r\n" + e.ToString());
			}
			finally
			{
				if (stream != null)
					stream.Dispose();
			}
			return null;
		}

	}
}
