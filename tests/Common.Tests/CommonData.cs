using System;
using System.IO;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// The parts keep their files under CommonApplicationData (/usr/share under Mono, writable for
    /// root only): tests of those files skip where it cannot be written, and run one at a time.
    /// </summary>
    [CollectionDefinition(Name)]
    public class CommonData
    {
        public const string Name = "CommonApplicationData";

        public static readonly string Folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        public static void RequireWritable()
        {
            var probe = Path.Combine(Folder, "Common.Tests." + Guid.NewGuid().ToString("N"));
            try
            {
                File.WriteAllText(probe, "");
                File.Delete(probe);
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
            {
                Skip.If(true, Folder + " is not writable here");
            }
        }

        /// <summary>
        /// A new application domain stands for a new process: the parts' static state starts afresh.
        /// </summary>
        public static T InNewDomain<T>(out AppDomain domain) where T : MarshalByRefObject
        {
            domain = AppDomain.CreateDomain(typeof(T).Name, null, AppDomain.CurrentDomain.SetupInformation);
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }
    }
}
