/*
 * Checks settings and the log file. MobileConfiguration.SetValue writes the program's config file,
 * and GetValue reads booleans strictly and falls back to the default for a missing key. SysLog
 * rotates its log once it reaches 2 MB. The log test points SysLog at a temporary folder and
 * always points it back to the program's data folder afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace MiveTo.Tests
{
    [Collection("App")]
    public class SettingsAndLogTests
    {
        private readonly AppFixture app = AppFixture.App;

        [Fact]
        public void SettingsReadBooleansStrictlyAndSetValueWritesTheConfigFile()
        {
            MobileConfiguration config = MobileConfiguration.Current;
            // Reads every value written for the key straight from the config file, so a duplicate
            // entry would show as a second element.
            Func<string[]> written = () => XDocument.Load(Path.Combine(app.DataDir, "MiveTo.exe.config")).Descendants("add")
                .Where(a => (string)a.Attribute("key") == "RulesTestFlag").Select(a => (string)a.Attribute("value")).ToArray();
            config.SetValue("RulesTestFlag", "yes");
            Assert.Equal(new[] { "yes" }, written());
            // "yes" is not read as true. GetValue returns false, not the default of true, for a
            // value that is present but not a boolean.
            Assert.False(config.GetValue("RulesTestFlag", true));
            config.SetValue("RulesTestFlag", "True");
            Assert.Equal(new[] { "True" }, written());
            Assert.True(config.GetValue("RulesTestFlag", false));
            // For a missing key, both overloads return the default.
            Assert.True(config.GetValue("RulesTestMissing", true));
            Assert.Equal("default", config.GetValue("RulesTestMissing", "default"));
        }

        [Fact]
        public void TheLogMovesAsideAt2MBAndStartsAgainWithItsHeader()
        {
            string dir = Path.Combine(Path.GetTempPath(), "miveto-log-" + Guid.NewGuid().ToString("N"));
            string log = Path.Combine(dir, "belverix.txt");
            try
            {
                const int max = 2 * 1024 * 1024;
                SysLog.Initialize(dir);
                File.WriteAllText(log, new string('x', max - 1));
                // One byte under the limit, the log is not moved aside.
                SysLog.Write("just below");
                Assert.False(File.Exists(log + ".bak"));
                File.WriteAllText(log, new string('x', max));
                SysLog.Write("say \"hi\"");
                // At the limit, the whole old file becomes the .bak file.
                Assert.Equal(max, new FileInfo(log + ".bak").Length);
                string[] lines = File.ReadAllLines(log);
                Assert.Equal("\"STime\",\"Message\"", lines[0]);
                // The new file starts with the header, and quotes inside a message are doubled,
                // CSV style.
                Assert.Contains(lines, line => line.EndsWith(",\"say \"\"hi\"\"\""));
            }
            finally
            {
                // Other tests read the program's own log file, so logging has to return there even
                // if an assert failed.
                SysLog.Initialize(app.DataDir);
                Directory.Delete(dir, true);
            }
        }
    }
}
