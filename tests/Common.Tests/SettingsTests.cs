/*
 * Round trip of SettingsCollection through a file in a new temp folder, and the upgrade of a
 * version 2 NoahSettings file to version 4. The values are read back by a second collection, so
 * they pass through the saved file and keep their types: int, uint, a null, bool, DateTime and
 * text with XML characters. NoahSettings is read through a Probe created in a new application
 * domain, so its static members are loaded there from the file written just before. The finally
 * block unloads that domain and restores or deletes the config file.
 */
using System;
using System.IO;
using PRIVEVEX.Noah.CommonUtil;
using Privevex.Utility;
using Xunit;

namespace Common.Tests
{
    public class SettingsCollectionTests
    {
        [Fact]
        public void SavedValuesAreReadBackWithTheirTypesByANewInstance()
        {
            // The folder is new and does not exist yet, so the file is absent at first; by the end
            // it exists and is deleted with its contents.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Settings.xml");
            // DateTime equality compares ticks only, so the 123 ms part checks that sub-second
            // precision survives the file.
            var when = new DateTime(2021, 5, 6, 7, 8, 9, 123, DateTimeKind.Local);
            var settings = new SettingsCollection(path, "Common.Tests");
            Assert.False(settings.SaveFileExists());
            settings["Int"] = 4;
            settings["UInt"] = 12000u;
            // A null is stored as a key that exists with no value, and it reads back as a null
            // uint? below.
            settings["NoUInt"] = null;
            settings["Bool"] = true;
            settings["When"] = when;
            // A backslash key in a group, with text that contains characters XML must escape.
            settings[@"Group\Text"] = "a <b> & c";
            settings["Removed"] = 1;
            settings.Remove("Removed");
            settings.Save();

            // Same file read through the parameterless constructor followed by Initilize.
            var read = new SettingsCollection();
            read.Initilize(path, "Common.Tests");
            Assert.Equal(4, (int)read["Int"]);
            Assert.Equal(12000u, (uint)read["UInt"]);
            Assert.True(read.KeyExists("NoUInt"));
            Assert.Null((uint?)read["NoUInt"]);
            Assert.True((bool)read["Bool"]);
            Assert.Equal(when, (DateTime)read["When"]);
            Assert.True(read.KeyValueExists(@"Group\Text", "a <b> & c"));
            // KeyValueExists is false when the key exists but holds a different value.
            Assert.False(read.KeyValueExists("Int", 5));
            Assert.False(read.ContainsKey("Removed"));
            Directory.Delete(Path.GetDirectoryName(path), true);
        }
    }

    [Collection(CommonData.Name)]
    public class NoahSettingsTests
    {
        /// <summary>
        /// Derives from MarshalByRefObject so Read runs in the other domain and only the string
        /// array returns.
        /// </summary>
        public class Probe : MarshalByRefObject
        {
            public string[] Read()
            {
                return new[] { NoahSettings.NoahInstallationGuid, NoahSettings.LegacyValidationUncheckedDT, NoahSettings.NotValidatedDataTypes };
            }
        }

        [SkippableFact]
        public void AVersion2FileIsUpgradedToVersion4()
        {
            CommonData.RequireWritable();
            var path = Path.Combine(CommonData.Folder, "Spine Data\\Configuration", "UserSettings.config");
            // Null when there was no file, so the finally block deletes the file instead of
            // restoring it.
            var before = File.Exists(path) ? File.ReadAllBytes(path) : null;
            AppDomain domain = null;
            try
            {
                var old = new SettingsCollection(path, "NoahSettings");
                // Version 2 data: an old installation guid, a kept value, and no
                // NotValidatedDataTypes key.
                old["NoahSettings.Version"] = 2;
                old["NoahSettings.NoahInstallationGuid"] = "old guid";
                old["NoahSettings.LegacyValidationUncheckedDT"] = "5,6";
                old.Remove("NoahSettings.NotValidatedDataTypes");
                old.Save();

                var values = CommonData.InNewDomain<Probe>(out domain).Read();

                // The upgrade replaces the old installation guid with a new value that parses as a
                // Guid.
                Assert.NotEqual("old guid", values[0]);
                Assert.True(Guid.TryParse(values[0], out _));
                Assert.Equal("5,6", values[1]);
                // The missing key is filled with the default.
                Assert.Equal(NoahSettings.DefaultNotValidatedDateTypes, values[2]);
                // The upgrade is saved: a plain collection reads version 4 and the same values.
                var upgraded = new SettingsCollection(path, "NoahSettings");
                Assert.Equal(4, (int)upgraded["NoahSettings.Version"]);
                Assert.Equal(values[0], upgraded["NoahSettings.NoahInstallationGuid"]);
                Assert.Equal(values[2], upgraded["NoahSettings.NotValidatedDataTypes"]);
            }
            finally
            {
                if (domain != null) AppDomain.Unload(domain);
                if (before != null) File.WriteAllBytes(path, before); else File.Delete(path);
            }
        }
    }
}
