/*
 * Exercises the scan-and-replace tool end to end. Each test builds a workspace through
 * ScanAndReplaceTextRun, disposed when the test ends, and fills it with config files, backups,
 * registry values and app settings. It then runs the tool with a command line and checks the
 * rewritten files, evidence files and log text. The tests cover plain replacement, backup and
 * section restore, instance-name substitution from the registry, URL handling, the ConfigFiles
 * batch mode and logging. Two unit tests pin down Arguments parsing and the ErrorHandler message
 * layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ScanAndReplaceText;
using Xunit;

namespace DevOpsTools.Tests
{
    public class ScanAndReplaceTextTests
    {
        /// <summary>
        /// Registry key under which the tests record instance names as name/value pairs; the tool
        /// reads the instance name from here, as the SqlInstanceName tests show.
        /// </summary>
        private const string InstanceNames = @"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL";

        /// <summary>
        /// Template for a Web.config: {0} fills the Server app setting, {1} the
        /// EnhancedMfsApiEnabled flag and {2} the Main connection string, so backup and current
        /// copies differ only where a test wants them to.
        /// </summary>
        private const string WebConfig =
            "<configuration>\n" +
            "  <appSettings>\n" +
            "    <add key=\"Server\" value=\"{0}\" />\n" +
            "    <add key=\"EnhancedMfsApiEnabled\" value=\"{1}\" />\n" +
            "  </appSettings>\n" +
            "  <connectionStrings>\n" +
            "    <add name=\"Main\" connectionString=\"{2}\" />\n" +
            "  </connectionStrings>\n" +
            "</configuration>\n";

        [Fact]
        public void Replace_ReplacesEveryOccurrence()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                run.Write("app.config", "<a x=\"old\">old</a>");

                // Both the attribute value and the element text change, so every occurrence is
                // replaced, not only the first.
                Assert.Contains("Updated...", run.Run("-filePath:app.config -searchFor:old -replaceWith:new"));
                Assert.Equal("<a x=\"new\">new</a>", run.Read("app.config"));

                // A "$" in the replacement is written as it stands.
                run.Run("-filePath:app.config -searchFor:new -replaceWith:p$0w$$");
                // Under regex substitution "$0" would expand and "$$" would collapse; the literal
                // result shows the replacement is not treated as a pattern.
                Assert.Equal("<a x=\"p$0w$$\">p$0w$$</a>", run.Read("app.config"));
            }
        }

        [Fact]
        public void Backup_CopiesToStampedBakAndDeletesFile()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                run.Write("site/Web.config", "<configuration />");

                // Backup needs only the file path; no search or replacement text is given.
                run.Run("-backupConfigFiles -filePath:site/Web.config");

                Assert.False(File.Exists(run.PathOf("site/Web.config")));
                // Single() fails if the original survived or extra files were written, so the
                // backup must be the only file left.
                var backup = Directory.GetFiles(run.PathOf("site")).Single();
                // The stamp is eight digits, a dash, three dot-separated two-digit groups and four
                // digits, placed after the original name and followed by .bak.
                Assert.Matches(@"Web\.config\.\d{8}-\d{2}\.\d{2}\.\d{2}\.\d{4}\.bak$", backup);
                Assert.Equal("<configuration />", File.ReadAllText(backup));
            }
        }

        [Fact]
        public void Restore_TakesSectionsFromBackupAndMergesNewConnectionStringKeys()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                run.ResetConfigFilesEntry("UserPortal", "UserPortal/Web.config;connectionStrings");
                run.Write("UserPortal/Web.config.20240101-10.00.00.0000.bak",
                          string.Format(WebConfig, "s", "true", "Data Source=OLD;Initial Catalog=X")
                              .Replace("  </connectionStrings>", "    <add name=\"Reports\" connectionString=\"Data Source=R\" />\n  </connectionStrings>"));
                run.Write("UserPortal/Web.config", string.Format(WebConfig, "s", "false", "Data Source=NEW;Initial Catalog=Y;Encrypt=True"));

                run.Run("-restoreConfigFileSections -filePath:UserPortal/Web.config");

                string restored = run.Read("UserPortal/Web.config");
                // Worked example: backup "Data Source=OLD;Initial Catalog=X", current
                // "...;Encrypt=True"; the result keeps the backup's keys and values and appends
                // Encrypt=True, the only key found just in the current string.
                Assert.Contains("connectionString=\"Data Source=OLD;Initial Catalog=X;Encrypt=True\"", restored);
                Assert.Contains("<add name=\"Reports\" connectionString=\"Data Source=R\" />", restored);
                // The appSettings flag is also expected to carry the backup's true rather than the
                // current false.
                Assert.Contains("<add key=\"EnhancedMfsApiEnabled\" value=\"true\" />", restored);
            }
        }

        [Fact]
        public void Restore_UsesNewestBackupAndSelectsElementByAttribute()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                const string report = "<Configuration><Extensions><Extension Name=\"Other\">{0}</Extension>" +
                                      "<Extension Name=\"Report Server Email\">{1}</Extension></Extensions></Configuration>";
                // With the extra @-separated parts after the section, the entry picks one child:
                // within Extensions, the Extension element whose Name attribute equals "Report
                // Server Email".
                run.ResetConfigFilesEntry("RSEmailConfiguration", "rs/rsreportserver.config;Extensions@Extension@Name@Report Server Email");
                run.Write("rs/rsreportserver.config.20240101-10.00.00.0000.bak", string.Format(report, "a", "older"));
                run.Write("rs/rsreportserver.config.20240301-09.00.00.0000.bak", string.Format(report, "b", "newest"));
                // This backup carries the latest stamp but belongs to a different file name, so it
                // must be ignored.
                run.Write("rs/zz.config.20240401-09.00.00.0000.bak", string.Format(report, "c", "another file's"));
                run.Write("rs/rsreportserver.config", string.Format(report, "new", "new"));

                run.Run("-restoreConfigFileSections -filePath:rs/rsreportserver.config");

                string restored = run.Read("rs/rsreportserver.config");
                // The unselected Extension keeps the current file's content, so only the chosen
                // element is replaced.
                Assert.Contains("<Extension Name=\"Other\">new</Extension>", restored);
                // "newest" comes from the later-stamped of the two matching backups.
                Assert.Contains("<Extension Name=\"Report Server Email\">newest</Extension>", restored);
            }
        }

        [Fact]
        public void SqlInstanceName_TakesRegistryNameAndWritesEvidence()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                // The registry reports an Express instance named SR_SQLEXPR_2012; the version key
                // under MSSQL11 supplies the build number written to the evidence file.
                run.Registry(InstanceNames, "SR_SQLEXPR_2012", "MSSQL11.SR_SQLEXPR_2012");
                run.Registry(@"SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL11.SR_SQLEXPR_2012\MSSQLServer\CurrentVersion", "CurrentVersion", "11.0.2100.60");
                // A legacy evidence file with no version prefix, which the run is expected to
                // remove.
                run.Write("C:/InstalledSQLStandard.txt", "legacy");
                run.ResetConfigFilesEntry("UserPortal", "UserPortal/Web.config;connectionStrings");
                // The backup's instance name differs from the registry's, which produces the two
                // log lines asserted below.
                run.Write("UserPortal/Web.config.20240101-10.00.00.0000.bak", string.Format(WebConfig, "SQL2008", "true", "Data Source=.\\SR_SQLSRVR_2008"));
                run.Write("UserPortal/Web.config", string.Format(WebConfig, "SQL2008", "true", "Data Source=.\\SQL2008"));

                // The replaceWith argument is overridden: the tool substitutes the registry
                // instance name and prints it.
                Assert.Contains("Replace With: SR_SQLEXPR_2012", run.Run("-filePath:UserPortal/Web.config -searchFor:SQL2008 -replaceWith:SR_SQLSRVR_2008"));

                Assert.Contains("value=\"SR_SQLEXPR_2012\"", run.Read("UserPortal/Web.config"));
                Assert.False(File.Exists(run.PathOf("C:/InstalledSQLStandard.txt")));
                // The evidence name pairs the instance name's year with its edition:
                // SR_SQLEXPR_2012 gives SQL2012_InstalledSQLExpress.txt, just as SR_SQLSRVR_2014
                // gives SQL2014_InstalledSQLStandard.txt below.
                string evidence = run.Read("C:/SQL2012_InstalledSQLExpress.txt");
                Assert.Contains("as evidence SQL Express installed", evidence);
                Assert.Contains("Build Version: 11.0.2100.60", evidence);
                Assert.Contains("Is registry instance name found in backup file? '*** NO ***'", run.Log);
                Assert.Contains("The instance name found in the backup file is not the same", run.Log);
            }
        }

        [Fact]
        public void SqlInstanceName_EvidenceFileRules()
        {
            // The registry name matches the legacy evidence: nothing is written or removed.
            using (var run = new ScanAndReplaceTextRun())
            {
                run.Registry(InstanceNames, "SR_SQLSRVR_2012", "MSSQL11.SR_SQLSRVR_2012");
                run.Write("C:/SQL2012_InstalledSQLStandard.txt", "legacy");
                run.Write("app.config", "SQL2008");

                run.Run("-filePath:app.config -searchFor:SQL2008 -replaceWith:SR_SQLEXPR_2008");

                // The registry name replaces SQL2008 even though the command asked for
                // SR_SQLEXPR_2008.
                Assert.Equal("SR_SQLSRVR_2012", run.Read("app.config"));
                Assert.Equal("legacy", run.Read("C:/SQL2012_InstalledSQLStandard.txt"));
                // The C: folder still holds only the legacy file, so no new evidence file was
                // written.
                Assert.Single(Directory.GetFiles(run.PathOf("C:")));
            }

            // A Standard registry name replaces Express evidence with Standard evidence.
            using (var run = new ScanAndReplaceTextRun())
            {
                run.Registry(InstanceNames, "SR_SQLSRVR_2014", "MSSQL12.SR_SQLSRVR_2014");
                run.Write("C:/InstalledSQLExpress.txt", "legacy");
                run.Write("app.config", "SQL2012");

                run.Run("-filePath:app.config -searchFor:SQL2012 -replaceWith:SR_SQLEXPR_2008");

                Assert.Equal("SR_SQLSRVR_2014", run.Read("app.config"));
                // Express evidence is removed because the registry name is a Standard (SRVR) one.
                Assert.False(File.Exists(run.PathOf("C:/InstalledSQLExpress.txt")));
                Assert.Contains("as evidence SQL Standard installed", run.Read("C:/SQL2014_InstalledSQLStandard.txt"));
            }
        }

        [Fact]
        public void SqlInstanceName_FallsBackToDefaultNamesThenEvidenceList()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                // Creates the C: folder so GetFiles below can list it; the test then checks that
                // nothing else lands there.
                run.Write("C:/keep.txt", string.Empty);
                run.Write("default.config", "Server=.\\SQLEXPRESS;");
                run.Write("evidence.config", "Server=.\\SR_SQLSRVR_2016;");

                // Neither file contains SQL2008, yet both are rewritten: default.config through
                // the default name SQLEXPRESS and evidence.config through the known
                // SR_SQLSRVR_2016 name.
                run.Run("-filePath:default.config -searchFor:SQL2008 -replaceWith:SR_SQLEXPR_2019");
                run.Run("-filePath:evidence.config -searchFor:SQL2008 -replaceWith:SR_SQLEXPR_2019");

                Assert.Equal("Server=.\\SR_SQLEXPR_2019;", run.Read("default.config"));
                Assert.Equal("Server=.\\SR_SQLEXPR_2019;", run.Read("evidence.config"));
                // Without a registry name, no evidence file is written.
                Assert.Equal(new[] { "keep.txt" }, Directory.GetFiles(run.PathOf("C:")).Select(Path.GetFileName));
            }
        }

        [Fact]
        public void PortToUrl_StripsTheScheme()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                run.Write("app.config", "http://localhost:8080/api");

                // Arguments split at the first colon, so searchFor is ":8080" and replaceWith
                // starts with ":https".
                run.Run("-filePath:app.config -searchFor::8080 -replaceWith::https://server.example.com/api");

                // Worked example: "https" is dropped from the replacement, leaving "://" plus the
                // host and "/api"; that text replaces ":8080", and the original "/api" tail
                // follows, giving the doubled path.
                Assert.Equal("http://localhost://server.example.com/api/api", run.Read("app.config"));
            }
        }

        [Fact]
        public void NoArguments_ReplacesInEveryConfigFile()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                // ConfigFiles is a semicolon-separated list; missing.config does not exist and is
                // skipped without stopping the other two.
                run.AppSetting("ConfigFiles", "a.config;missing.config;sub/b.config");
                run.AppSetting("SearchFor", "SQL2008");
                run.AppSetting("ReplaceWith", "SR_SQLSRVR_2019");
                run.Write("a.config", "SQL2008");
                run.Write("sub/b.config", "x SQL2008");

                // An empty command line makes the tool take files, search text and replacement
                // text from the app settings.
                run.Run(string.Empty);

                Assert.Equal("SR_SQLSRVR_2019", run.Read("a.config"));
                Assert.Equal("x SR_SQLSRVR_2019", run.Read("sub/b.config"));
            }
        }

        [Fact]
        public void Log_HoldsEachSessionAndFailureDetails()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                // The log file SRTLog.log is written under this folder, and each run appends its
                // own session.
                run.AppSetting("LogPath", "logs/");
                run.Write("app.config", "a");

                run.Run("-filePath:app.config -searchFor:a -replaceWith:b");
                run.Run("-filePath:missing.config -searchFor:a -replaceWith:b");
                run.ResetConfigFilesEntry("Broken", "broken.config;connectionStrings");
                run.Write("broken.config.20240101-10.00.00.0000.bak", "<configuration />");
                // The root element is never closed, so loading this file for restore throws an
                // XmlException.
                run.Write("broken.config", "<configuration>");
                run.Run("-restoreConfigFileSections -filePath:broken.config");

                string log = run.Read("logs/SRTLog.log");
                // Three runs give three sessions: a missing file or a parse failure still ends its
                // session with an exit line.
                Assert.Equal(3, Regex.Matches(log, "Begin log session").Count);
                Assert.Equal(3, Regex.Matches(log, "Exit log session").Count);
                Assert.Contains("'missing.config'" + Environment.NewLine + "DOES NOT EXIST", log);
                Assert.Matches(@"Exception Details:\s+Exception Type: XmlException", log);
                // Reporting a missing file must not create it.
                Assert.False(File.Exists(run.PathOf("missing.config")));

                // An empty LogPath falls back to the default folder, C:\TalraTo\Logs\ (one file name under Mono).
                run.AppSetting("LogPath", string.Empty);
                run.Run(string.Empty);
                Assert.True(File.Exists(run.PathOf(@"C:\TalraTo\Logs\SRTLog.log")));

                // An error closes the log; later writes are dropped, not thrown.
                Log.TaskLogPath = run.PathOf("direct/SRTLog.log");
                Log.OpenLogger();
                Log.LogError("closed by an error");
                Log.LogWrite("after the error");
                Assert.DoesNotContain("after the error", run.Read("direct/SRTLog.log"));
            }
        }

        [Fact]
        public void HarmlessMistakes_AreLoggedAndLeaveFilesAlone()
        {
            using (var run = new ScanAndReplaceTextRun())
            {
                run.Write("app.config", "text");

                // Backing up a missing file only logs it; no .bak is created, as checked below.
                run.Run("-backupConfigFiles -filePath:missing.config");
                // A search that finds nothing leaves the file untouched and logs a notice instead
                // of "Updated...".
                run.Run("-filePath:app.config -searchFor:absent -replaceWith:b");

                Assert.Contains("File does not exist: missing.config", run.Log);
                Assert.Contains("**NOTICE** The search value, 'absent', was not found", run.Log);
                Assert.Equal("text", run.Read("app.config"));
                Assert.False(File.Exists(run.PathOf("missing.config")));
                Assert.Empty(Directory.GetFiles(run.Folder, "*.bak"));
            }
        }

        [Fact]
        public void Arguments_Forms()
        {
            // The tokens cover the accepted forms: -key:value, --key=value, /key followed by a
            // separate value, a bare switch, a quoted value and a repeated key.
            var arguments = new Arguments(new[] { "-a:b:c", "--e=f", "/g", "h i", "-path", "C:\\dir", "-switch", "-q", "\"quoted\"", "-a:second", "-last" });

            // Lookup ignores case ("A" finds -a), the value keeps everything after the first
            // colon, and the later -a:second does not overwrite the first value.
            Assert.Equal("b:c", arguments["A"]);
            Assert.Equal("f", arguments["e"]);
            // "/g" takes the next token "h i" as its value because that token is not itself a
            // switch.
            Assert.Equal("h i", arguments["g"]);
            Assert.Equal("C:\\dir", arguments["path"]);
            // A switch followed by another switch, or standing last like "-last", is set to
            // "true".
            Assert.Equal("true", arguments["switch"]);
            // Surrounding quotes are stripped from the value.
            Assert.Equal("quoted", arguments["q"]);
            Assert.Equal("true", arguments["last"]);
            // Unknown keys give null rather than throwing.
            Assert.Null(arguments["missing"]);
        }

        [Fact]
        public void ErrorHandler_DetailsEveryNestedException()
        {
            var root = new InvalidOperationException("root");
            root.Data["Setting"] = "LogPath";

            // The outer exception wraps root as its InnerException, giving two levels to report.
            string message = ErrorHandler.CreateExceptionDetailMessage(new ApplicationException("outer", root));

            // Expected layout: two CRLFs and "Exception Details:", then the outer exception as
            // Derived with Data N\A since it has none, then the innermost as Base (root cause)
            // with each Data entry tab-indented; (?s) lets .* span lines.
            Assert.Matches(@"(?s)^\r\n\r\nException Details:.*Exception Type: ApplicationException\n\tException Level: Derived \(subsequent\) exception\n\tMessage: outer\n\tData: N\\A" +
                           @".*Exception Type: InvalidOperationException\n\tException Level: Base \(root cause\) exception\n\tMessage: root\n\tData: \r\n\t\tKey: Setting ", message);
            // A null exception yields an empty string rather than an exception.
            Assert.Equal(string.Empty, ErrorHandler.CreateExceptionDetailMessage(null));
        }
    }
}
