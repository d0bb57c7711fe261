/*
 * Round-trips module and business command lines through Util's make and parse pairs. It checks
 * GeoLocation's country-to-continent mapping by writing the config file the lookup reads, then
 * reading back its country code. It also checks that a mock date file in the shared CommonData
 * folder sets the clock until ResetClock deletes it.
 */
using System;
using System.IO;
using System.Linq;
using PRIVEVEX.Noah.API.BusinessAccess;
using PRIVEVEX.Noah.CommonUtil;
using Xunit;

namespace Common.Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void AModuleCommandLineParsesBackToItsValues()
        {
            // The ModuleType is a plain cast of 3 because the round trip only needs the value to
            // come back unchanged.
            var made = Util.MakeCmdLineModuleAPI(new CmdLineModuleAPI
            {
                FunctionName = "Run", ModuleID = 12, ModuleType = (ModuleType)3, ModuleURI = "tcp://host:1", Timeout = 30, WriteTransactions = true,
            });

            // Splitting on ';' and adding ';' back to each piece turns the one made string into
            // separate arguments, each ending in its separator. RemoveEmptyEntries drops any empty
            // piece, such as the one after a trailing ';'.
            var parsed = Util.ParseCmdLineModuleAPI(made.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a + ";").ToArray());

            Assert.Equal("Run", parsed.FunctionName);
            Assert.Equal(12, parsed.ModuleID);
            Assert.Equal((ModuleType)3, parsed.ModuleType);
            Assert.Equal("tcp://host:1", parsed.ModuleURI);
            Assert.Equal(30, parsed.Timeout);
            Assert.True(parsed.WriteTransactions);
        }

        [Fact]
        public void UnknownModuleTypeAndBusinessTypeRoundTrip()
        {
            var made = Util.MakeCmdLineBusinessAPI(new CmdLineBusinessAPI
            {
                FunctionName = "Login", ModuleID = 5, ModuleType = ModuleType.ModTypeUnknown, Timeout = 9, BusinessType = "Clinic",
            });

            // Here the whole made string is passed as a single argument, so the parser must find
            // every field inside one token.
            var parsed = Util.ParseCmdLineBusinessAPI(new[] { made });

            Assert.Equal(ModuleType.ModTypeUnknown, parsed.ModuleType);
            // ModuleID was set to 5, but the business command line is expected to parse it back as
            // null.
            Assert.Null(parsed.ModuleID);
            Assert.Equal(9, parsed.Timeout);
            // WriteTransactions was never set, so the parsed value is its default.
            Assert.False(parsed.WriteTransactions);
            Assert.Equal("Clinic", parsed.BusinessType);
        }
    }

    public class GeoLocationTests
    {
        /// <summary>
        /// Writes GeoLocation.exe.config under the Data folder with 'x' for each listed key and the
        /// given countryCode. It then loads a GeoLocation and asserts the code was read before
        /// asking for the continent. Every call overwrites the same file, so the calls in one test
        /// depend on running one after another.
        /// </summary>
        private static Continent ContinentOf(string countryCode)
        {
            var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            Directory.CreateDirectory(data);
            var add = "";
            foreach (var key in new[] { "city", "regionName", "countryName", "zipCode", "timeZone", "latitude", "longitude", "metroCode" })
                add += "<add key='" + key + "' value='x'/>";
            File.WriteAllText(Path.Combine(data, "GeoLocation.exe.config"),
                "<configuration><appSettings>" + add + "<add key='countryCode' value='" + countryCode + "'/></appSettings></configuration>");
            var geo = new GeoLocation();
            Assert.True(geo.GetGeoLocationFreegeoip(null));
            Assert.Equal(countryCode, geo.CountryCode);
            return geo.GetContinent();
        }

        [Fact]
        public void CountriesMapToTheirContinents()
        {
            Assert.Equal(Continent.Europe, ContinentOf("SE"));
            Assert.Equal(Continent.Americas, ContinentOf("US"));
            // A listed code that is not mapped (AE), an unknown code (ZZ) and a GeoLocation that
            // never loaded a country all give NotApplicable.
            Assert.Equal(Continent.NotApplicable, ContinentOf("AE"));
            Assert.Equal(Continent.NotApplicable, ContinentOf("ZZ"));
            Assert.Equal(Continent.NotApplicable, new GeoLocation().GetContinent());

            // The thread's culture is saved and restored in finally, so a failing assert does not
            // leave sv-SE on the thread for later tests.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("sv-SE");
                Assert.Equal(Continent.Europe, new GeoLocation().GetContinentFromCurrentCulture());
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }

    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel, which matters because this test
    /// writes and deletes files in the shared folder.
    /// </summary>
    [Collection(CommonData.Name)]
    public class TimeTests
    {
        [SkippableFact]
        public void TheMockDateFileRulesTheClockUntilReset()
        {
            CommonData.RequireWritable();
            var folder = Path.Combine(CommonData.Folder, "Spine Data\\Configuration");
            Directory.CreateDirectory(folder);
            var time = new Time();
            try
            {
                File.WriteAllText(Path.Combine(folder, "MockupDate.txt"), "2020-02-29 12:00:00");
                // The mock text is read as local time and returned in UTC, so the expected value
                // goes through ToUniversalTime as well.
                Assert.Equal(new DateTime(2020, 2, 29, 12, 0, 0, DateTimeKind.Local).ToUniversalTime(), time.GetNetworkTime());

                // ResetClock brings back the real clock, which is checked as being within the last
                // minute, and it removes the mock file.
                time.ResetClock();
                Assert.InRange(time.GetNetworkTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);

                Assert.InRange(time.GetClock(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
                Assert.False(File.Exists(Path.Combine(folder, "MockupDate.txt")));

                // After SetClock the time stays fixed: two reads more than a second apart must be
                // equal.
                time.SetClock();
                var frozen = time.GetNetworkTime();
                System.Threading.Thread.Sleep(1100);
                Assert.Equal(frozen, time.GetNetworkTime());
            }
            finally
            {
                // Resetting in finally keeps a failed assert from leaving a mock date that would
                // steer later tests.
                time.ResetClock();
            }
        }
    }
}
