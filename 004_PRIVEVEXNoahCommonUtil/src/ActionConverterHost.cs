using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NoahDataInterfaces;

// Converter.cs imports this namespace; nothing of it is in the tree.
namespace PRIVEVEX.Noah.Common
{
}

namespace CommonUtil
{
    /// <summary>
    /// Manages the .NET action converter assemblies: the public classes of the assemblies (*.dll) in the
    /// converter folder that implement IConvert and carry NoahActionConverterInstall attributes. The folder is
    /// the program's until Load names another; Load raises Updated.
    /// </summary>
    public class ActionConverterHost
    {
        public static readonly ActionConverterHost Instance = new ActionConverterHost();

        private readonly object lockObject = new object();

        private readonly Dictionary<Type, IConvert> converters = new Dictionary<Type, IConvert>();

        private List<Type> converterTypes;

        public event EventHandler Updated = (sender, e) => { };

        public string ConverterFolder { get; private set; } = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The converter classes found; each one's assembly file is its Assembly.Location.
        /// </summary>
        public IList<Type> ConverterTypes
        {
            get
            {
                lock (lockObject)
                {
                    return converterTypes ?? (converterTypes = Find(ConverterFolder));
                }
            }
        }

        public void Load(string folder)
        {
            lock (lockObject)
            {
                ConverterFolder = folder;
                converterTypes = Find(folder);
                converters.Clear();
            }
            Updated(this, EventArgs.Empty);
        }

        /// <summary>
        /// The converter of the class typeName in the assembly file assemblyPath, made once; null when the host
        /// has not found that class.
        /// </summary>
        public IConvert GetConverter(string assemblyPath, string typeName)
        {
            lock (lockObject)
            {
                Type type = ConverterTypes.FirstOrDefault(t => t.FullName == typeName && string.Equals(t.Assembly.Location, assemblyPath, StringComparison.OrdinalIgnoreCase));
                if (type == null)
                    return null;
                IConvert converter;
                if (!converters.TryGetValue(type, out converter))
                    converters[type] = converter = (IConvert)Activator.CreateInstance(type);
                return converter;
            }
        }

        private static List<Type> Find(string folder)
        {
            var types = new List<Type>();
            foreach (string path in Directory.GetFiles(folder, "*.dll"))
            {
                try
                {
                    types.AddRange(Assembly.LoadFrom(path).GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract
                        && typeof(IConvert).IsAssignableFrom(t) && t.IsDefined(typeof(NoahActionConverterInstallAttribute), false)));
                }
                catch (Exception ex)
                {
                    // Not a .NET assembly, or one that does not load here: it holds no converter.
                    LogHolder.log.DebugFormat("[ActionConverterHost] {0} skipped: {1}", path, ex.Message);
                }
            }
            LogHolder.log.InfoFormat("[ActionConverterHost] {0} converter classes found in {1}", types.Count, folder);
            return types;
        }
    }
}
