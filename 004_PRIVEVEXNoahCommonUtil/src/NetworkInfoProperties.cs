/*
 * Holds four string values for a network share connection (user name, password, local drive and
 * network folder path), each starting empty and exposed through plain get/set properties.
 */
namespace PRIVEVEX.Noah.CommonUtil
{
	internal class NetworkInfoProperties
	{
		string username = string.Empty;
		string password = string.Empty;
		string localdrive = string.Empty;
		string networkfolderpath = string.Empty;

		public string UserName
		{
			get { return username; }
			set { username = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		public string LocalDrive
		{
			get { return localdrive; }
			set { localdrive = value; }
		}

		public string NetworkfolderPath
		{
			get { return networkfolderpath; }
			set { networkfolderpath = value; }
		}
	}
}
