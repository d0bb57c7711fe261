/*
 * Tests that values written through ServerSettings persist in its settings file and that older key
 * layouts are migrated when the file is loaded. Each test runs inside WithSettingsFile, which
 * saves the file's bytes first and writes them back afterwards, even when an assertion fails.
 * Instances come from NewInstance, so each test builds its own objects and a later instance reads
 * what an earlier one saved. The first test also checks Backup and its pruning. The second writes
 * a key in the old layout through SettingsCollection and checks that a new instance moves it.
 */
using System;
using System.IO;
using System.Linq;
using CoreUtil;
using Privevex.Utility;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// ServerSettings is a singleton; each new instance here stands for the next start of the server.
    /// </summary>
    [Collection(CommonData.Name)]
    public class ServerSettingsTests
    {
        private static ServerSettings NewInstance()
        {
            // Passing true lets Activator call a constructor that is not public, so every call
            // returns a separate object.
            return (ServerSettings)Activator.CreateInstance(typeof(ServerSettings), true);
        }

        private static void WithSettingsFile(Action<string> test)
        {
            CommonData.RequireWritable();
            var probe = NewInstance();
            var path = Path.Combine(probe.SettingsPath, probe.SettingsFileName);
            // ReadAllBytes throws if the settings file is absent, so these tests need an existing
            // file to start from.
            var before = File.ReadAllBytes(path);
            try
            {
                test(path);
            }
            finally
            {
                // Only the settings file is restored; backups in the archive folder are removed by
                // the test itself.
                File.WriteAllBytes(path, before);
            }
        }

        [SkippableFact]
        public void ValuesSetAreSavedReadByANewInstanceAndBackedUp()
        {
            WithSettingsFile(path =>
            {
                var first = NewInstance();
                first.WMIServiceTimeout = 77;
                first.BroadCastEnabled = true;
                first.DatabaseType = "MSSQLServer";
                first.LastScheduledSendReceiveKey = new DateTime(2020, 1, 2, 3, 4, 5);
                first.Pre48LogsRemoved = true;
                first.SetGlobalClientSettings("Colour", 3);

                var second = NewInstance();
                Assert.Equal(77, second.WMIServiceTimeout);
                Assert.True(second.BroadCastEnabled);
                Assert.Equal("MSSQLServer", second.DatabaseType);
                Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), second.LastScheduledSendReceiveKey);
                Assert.True(second.Pre48LogsRemoved);
                Assert.Equal(3, second.GetGlobalClientSettings("Colour"));

                // The archive folder sits beside the settings file, named after it without ".xml"
                // plus "NoahServer": a file ending in "X.xml" gives "XNoahServer".
                var archive = path.Substring(0, path.Length - ".xml".Length) + "NoahServer";
                // The files already there are recorded so the copy made by the next Backup can be
                // found by difference.
                var backups = Directory.Exists(archive) ? Directory.GetFiles(archive) : new string[0];
                Assert.True(second.Backup());
                var copies = Directory.GetFiles(archive).Except(backups).ToList();
                Assert.Single(copies);
                Assert.Equal(File.ReadAllText(path), File.ReadAllText(copies[0]));

                // Five generations are kept: five more backups prune the oldest.
                for (var i = 0; i < 5; i++)
                    Assert.True(second.Backup());
                // Six backups in total leave five files, and the first copy is among those pruned.
                var kept = Directory.GetFiles(archive);
                Assert.Equal(5, kept.Length);
                Assert.DoesNotContain(copies[0], kept);
                // Deleted here because WithSettingsFile restores only the settings file.
                foreach (var file in kept)
                    File.Delete(file);
            });
        }

        [SkippableFact]
        public void LoginSystemKeysOfOldVersionsAreMoved()
        {
            WithSettingsFile(path =>
            {
                var old = new SettingsCollection(path, "old");
                // The key in its current form is removed and written again with a leading
                // backslash, which is the older layout.
                old.Remove(@"BusinessSystem\PasswordExpiresAfter");
                old[@"\BusinessSystem\PasswordExpiresAfter"] = 90;
                old.Save();

                var settings = NewInstance();

                Assert.Equal(90, settings.LoginSystemInf.PasswordExpiresAfter);
                var migrated = new SettingsCollection(path, "new");
                Assert.Equal(90, migrated[@"BusinessSystem\PasswordExpiresAfter"]);
                // After migration only the form without the backslash remains.
                Assert.False(migrated.KeyExists(@"\BusinessSystem\PasswordExpiresAfter"));
            });
        }
    }
}
