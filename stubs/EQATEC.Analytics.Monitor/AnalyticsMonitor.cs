// Stand-in for the EQATEC analytics monitor library (outside code, not served here): only the members
// 006 EQATECLog calls. It sends nothing: the monitor keeps what it tracks in the storage it is given, one
// line per call ("Feature\tHelp.NoahHelp"), loaded on Start and saved on Stop.
using System;
using System.Collections.Generic;
using System.Text;

namespace EQATEC.Analytics.Monitor
{
    public interface IStorage
    {
        byte[] Load(string productID);

        void Save(string productID, byte[] data);
    }

    public class AnalyticsMonitorSettings
    {
        public AnalyticsMonitorSettings(string productID)
        {
            ProductID = productID;
        }

        public string ProductID { get; private set; }

        public IStorage StorageInterface { get; set; }

        public Version Version { get; set; }
    }

    public interface IAnalyticsMonitor
    {
        void SetInstallationInfo(string installationID);

        void Start();

        void Stop();

        void TrackFeature(string featureName);

        void TrackFeatureValue(string featureName, long value);

        void TrackFeatureStart(string featureName);

        void TrackFeatureStop(string featureName);

        void TrackException(Exception exception);

        void TrackException(Exception exception, string contextMessage);

        void TrackException(Exception exception, string contextMessage, params object[] args);
    }

    public static class AnalyticsMonitorFactory
    {
        public static IAnalyticsMonitor Create(AnalyticsMonitorSettings settings)
        {
            return new AnalyticsMonitor(settings);
        }
    }

    internal class AnalyticsMonitor : IAnalyticsMonitor
    {
        private readonly AnalyticsMonitorSettings settings;
        private readonly List<string> lines = new List<string>();

        public AnalyticsMonitor(AnalyticsMonitorSettings settings)
        {
            this.settings = settings;
        }

        public void SetInstallationInfo(string installationID)
        {
            Add("Installation", installationID);
        }

        public void Start()
        {
            var data = settings.StorageInterface.Load(settings.ProductID);
            if (data != null && data.Length > 0)
                lines.InsertRange(0, Encoding.UTF8.GetString(data).TrimEnd('\n').Split('\n'));
            Add("Start", Convert.ToString(settings.Version));
        }

        public void Stop()
        {
            Add("Stop", "");
            settings.StorageInterface.Save(settings.ProductID, Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n"));
        }

        public void TrackFeature(string featureName)
        {
            Add("Feature", featureName);
        }

        public void TrackFeatureValue(string featureName, long value)
        {
            Add("FeatureValue", featureName + "=" + value);
        }

        public void TrackFeatureStart(string featureName)
        {
            Add("FeatureStart", featureName);
        }

        public void TrackFeatureStop(string featureName)
        {
            Add("FeatureStop", featureName);
        }

        public void TrackException(Exception exception)
        {
            // This stub keeps only the exception's type name, while the real monitor also records
            // the exception's message and stack trace.
            Add("Exception", exception.GetType().FullName);
        }

        public void TrackException(Exception exception, string contextMessage)
        {
            Add("Exception", exception.GetType().FullName + " " + contextMessage);
        }

        public void TrackException(Exception exception, string contextMessage, params object[] args)
        {
            Add("Exception", exception.GetType().FullName + " " + string.Format(contextMessage, args));
        }

        private void Add(string kind, string text)
        {
            lines.Add(kind + "\t" + text);
        }
    }
}
