using System;
using System.Diagnostics;
using System.Linq;
using System.IO;

namespace PRIVEVEX.Noah.CommonUtil
{
    /// <summary>
    /// A UTC clock that a date file in the shared configuration folder can override. While that
    /// file exists, every read returns the date stored in it.
    /// </summary>
    public class Time
    {
        static string SettingsPath = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Spine Data\\Configuration");
        static string FilePath = Path.Combine(SettingsPath, "MockupDate.txt");

        /// <summary>
        /// Get the UTC time; a date file that does not read gives the system clock.
        /// </summary>
        /// <returns></returns>
        public DateTime GetNetworkTime()
        {
            try
            {
                
                if (File.Exists(FilePath))
                {
                    string tempDate = File.ReadAllText(FilePath);
                    // A date without an offset parses as unspecified kind, and ToUniversalTime
                    // then treats it as local time.
                    return DateTime.Parse(tempDate).ToUniversalTime();
                }
             
                return DateTime.Now.ToUniversalTime();
                
                
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Time: GetNetworkTime failed, " + ex.Message);
                return DateTime.Now.ToUniversalTime();
            }
        }

        /// <summary>
        /// Get the UTC time from system clock
        /// </summary>
        /// <returns></returns>
        public DateTime GetClock()
        {
            if (File.Exists(FilePath))
            {
                string tempDate = File.ReadAllText(FilePath);
                return DateTime.Parse(tempDate).ToUniversalTime();
            }
            else
            {

                DateTime clock = DateTime.Now.ToUniversalTime();
                return clock;
                
            }
        }


        /// <summary>
        /// Set the clock to the current time.
        /// </summary>
        public void SetClock()
        {
                DateTime clock = DateTime.Now.ToUniversalTime();
                // GetClock reads this text back with DateTime.Parse, so the writer and the reader
                // must use the same culture.
                File.WriteAllText(FilePath, Convert.ToString(clock.ToLocalTime()));
            
        }

        

        /// <summary>
        /// right now date
        /// </summary>
        public void ResetClock()
        {
            // File.Delete does not throw when the file is absent, so a second reset does nothing.
            File.Delete(FilePath);
        }

    }
}
