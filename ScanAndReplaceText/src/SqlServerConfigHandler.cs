/*
 * Decides which SQL Server instance name a web config should use, and whether a backed-up web
 * config may be copied back. GetInstanceName compares two names. The legacy name comes from the
 * first evidence text file found at the root of the configured target drive. The registry name is
 * the first known instance name found under the local machine's SQL instances registry key. When
 * the registry has a different name, an evidence file is written for it and the registry name
 * wins. IsSafeToContinueConfigurationExchange then checks that an evidence file predates the
 * backup and that the backup text contains the registry name; results are also kept in static
 * flags shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace ScanAndReplaceText
{
    /// <summary>
    /// All state is static, so a flag or property set by one call stays visible to later calls in
    /// the same process until something assigns it again.
    /// </summary>
    public class SqlServerConfigHandler
    {
        private const string SruiRegistrySubKey = @"SOFTWARE\{0}\InstalledProducts\SmartRecord Unified";
        /// <summary>
        /// Registry key whose value names are instance names; the data stored under each value is
        /// used to build the CurrentVersion path from the next constant.
        /// </summary>
        private const string SqlServerInstancesRegistrySubKey = @"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL";
        /// <summary>
        /// {0} is filled with the data read under SqlServerInstancesRegistrySubKey for the instance
        /// being recorded.
        /// </summary>
        private const string SqlServerInstancesCurrentVersionRegistrySubKey = @"SOFTWARE\Microsoft\Microsoft SQL Server\{0}\MSSQLServer\CurrentVersion";
        private const string FrameworkV4RegistrySubKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";
        private const string FrameworkV35RegistrySubKey = @"SOFTWARE\Microsoft\Net Framework Setup\NDP\v3.5";
        private const string JavaWebStartRegistrySubKey = @"SOFTWARE\JavaSoft\Java Web Start";
        private const string JavaDevelopmentKitRegistrySubKey = @"SOFTWARE\JavaSoft\Java Development Kit";

        /// <summary>
        /// Read once from app settings; GetInstanceNameLegacy returns it when neither the caller
        /// nor any evidence file supplies a name.
        /// </summary>
        static readonly string SQLExpressInstanceName = ConfigurationManager.AppSettings["SQLExpressInstanceName"];
        /// <summary>
        /// Semicolon-separated 'instanceName,evidenceFileName' pairs. It is not readonly because
        /// GetInstanceNameLegacy replaces a null or empty setting with built-in defaults, and
        /// CreateSqlInstallEvidenceFile reads the value after that has happened.
        /// </summary>
        static string _instanceEvidenceNames = ConfigurationManager.AppSettings["InstanceEvidenceNames"];
        /// <summary>
        /// Drive letter, given with or without a colon, under whose root every evidence file is
        /// searched for, deleted and written.
        /// </summary>
        static readonly string TargetDrive = ConfigurationManager.AppSettings["TARGET_DRIVE"];

        /// <summary>
        /// Set to true by GetInstanceName when the registry name differs from the legacy name;
        /// nothing in this class sets it back to false.
        /// </summary>
        public static bool SQLLegacyInstanceNameNotMatchSqlRegistry;

        /// <summary>
        /// Holds the keys of every well-formed pair in _instanceEvidenceNames, in setting order;
        /// filled by GetInstanceNameLegacy.
        /// </summary>
        public static List<string> InstanceNamesInEvidenceList { get; set; }
        /// <summary>
        /// Becomes true during the registry scan once a known instance name is found; the scan
        /// never resets it to false.
        /// </summary>
        public static bool SQLInstanceNameFoundInRegistry { get; private set; }
        /// <summary>
        /// Last result of the backup-file text search; when the path is empty or the file is
        /// missing, the previous value is returned unchanged.
        /// </summary>
        public static bool InstanceNameRegistryFoundInBackupFile { get; private set; }
        /// <summary>
        /// Reset to false and recomputed on every IsEvidenceFileOlderThanBackupFile call.
        /// </summary>
        public static bool EvidenceFileOlderThanBackupFile { get; private set; }

        /// <summary>
        /// Returns the registry name when it is non-empty, otherwise the legacy name. Example:
        /// evidence file points to SR_SQLEXPR_2012 and the registry holds SR_SQLSRVR_2016, so
        /// evidence is written for SR_SQLSRVR_2016, the flag is set, and SR_SQLSRVR_2016 is
        /// returned. Any exception is logged and swallowed, and the return uses whatever was
        /// computed before it; a failure inside the legacy lookup therefore yields null.
        /// </summary>
        public static string GetInstanceName(string instanceName)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");
            string instanceNameLegacy = null;
            string instanceNameRegistry = null;

            try
            {
                Log.LogWrite($@"Instance name requested by caller: {instanceName}");
                // Must run first: besides finding the legacy name it may fill
                // _instanceEvidenceNames with defaults, which CreateSqlInstallEvidenceFile below
                // parses.
                instanceNameLegacy = GetInstanceNameLegacy(instanceName);
                instanceNameRegistry = GetInstanceNameRegistry();

                // An empty registry result leaves nothing to reconcile, so no evidence is written
                // and the legacy name stands. The != test is an ordinal, case-sensitive
                // comparison.
                if (!string.IsNullOrEmpty(instanceNameRegistry)
                    && instanceNameLegacy != instanceNameRegistry)
                {
                    Log.LogWrite($@"Legacy instance name '{instanceNameLegacy}' does not match registry instance name " +
                                 $@"'{instanceNameRegistry}'. We must use the registry name.");

                    // Writes an evidence file named for the registry instance before the flag is
                    // raised; failures inside it are logged there and do not reach this catch.
                    CreateSqlInstallEvidenceFile(instanceNameRegistry);
                    SQLLegacyInstanceNameNotMatchSqlRegistry = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogWrite(Program.ErrorMessageString(ex));
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }

            // Favor the instance name in the registry
            return string.IsNullOrEmpty(instanceNameRegistry) ? instanceNameLegacy : instanceNameRegistry;
        }

        /// <summary>
        /// Returns true only when both checks pass: some evidence file at the drive root was
        /// created before the backup file, and the backup text contains the registry instance name.
        /// Both checks always run, so both related static properties are refreshed. Exceptions are
        /// not caught here and reach the caller, after the exit is logged.
        /// </summary>
        public static bool IsSafeToContinueConfigurationExchange(string backupWebConfigFileLocation, string instanceNameRegistry)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");
            try
            {
                // TARGET_DRIVE may be given as "C" or "C:"; either becomes the drive root "C:\", so
                // DirectoryInfo and Path.Combine resolve against the root, not the drive's current
                // directory.
                var drive = TargetDrive.Contains(@":") ? $@"{TargetDrive}{Path.DirectorySeparatorChar}" : $@"{TargetDrive}:{Path.DirectorySeparatorChar}";
                // FileInfo does not require the file to exist; a missing backup gives a default
                // creation time here rather than an exception.
                var backupFileInfo = new FileInfo(backupWebConfigFileLocation);
                Log.LogWrite($@"Backup file: {backupWebConfigFileLocation}");

                // Never paste a web config that contains an older instance name
                // than what the evidence file indicates was used when SQL was installed
                bool isEvidenceFileOlder = IsEvidenceFileOlderThanBackupFile(drive, backupFileInfo);
                Log.LogWrite($@"Is evidence file older than backup file? '{(isEvidenceFileOlder ? @"!!! Yes !!!" : @"*** NO ***")}'");

                // Never paste a web config that does not contain the current instance name
                bool isInstanceNameRegistry = IsInstanceNameRegistryInBackupFile(instanceNameRegistry,
                                                                                                    backupWebConfigFileLocation);
                Log.LogWrite($@"Is registry instance name found in backup file? '{(isInstanceNameRegistry ? @"!!! Yes !!!" : @"*** NO ***")}'");

                return isEvidenceFileOlder && isInstanceNameRegistry;
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }
        }

        #region Scan-And-Replace Text Helpers for SQL Server Web Config

        /// <summary>
        /// Looks only in the root folder of the drive, because GetFiles with just a pattern does
        /// not recurse. Standard-edition evidence files are checked first, and Express files are
        /// examined only when no Standard file exists at all. Example: a backup created at 10:00
        /// and evidence created at 09:30 give true; evidence created at 10:15 alone gives false.
        /// </summary>
        static bool IsEvidenceFileOlderThanBackupFile(string targetDrive, FileInfo backupFileInfo)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");

            try
            {
                EvidenceFileOlderThanBackupFile = false;
                Log.LogWrite($@"Backup file created: {backupFileInfo.CreationTime.ToString("u")}");

                // The wildcard pattern matches any name containing the text, with any prefix and
                // any extension, such as a year-prefixed evidence file.
                IEnumerable<FileInfo> sqlEvidenceFilesFound = new DirectoryInfo(targetDrive).GetFiles(@"*InstalledSQLStandard*.*").Where(f => f != null);
                FileInfo[] fileInfos = sqlEvidenceFilesFound.ToArray();
                if (fileInfos.Any())
                {
                    // Files listed but no longer present when reached are skipped rather than
                    // compared.
                    foreach (var sqlEvidenceFile in fileInfos.Where(fileInfo => File.Exists(fileInfo.FullName)))
                    {
                        Log.LogWrite($@"Evidence file created: {sqlEvidenceFile.CreationTime.ToString("u")}");

                        // A single evidence file older than the backup is enough; the flag starts
                        // false on each call.
                        if (sqlEvidenceFile.CreationTime.CompareTo(backupFileInfo.CreationTime) < 0)
                        {
                            EvidenceFileOlderThanBackupFile = true;
                        }
                    }
                }
                else
                {
                    Log.LogWrite($@"SQL Standard evidence file not found...will look for SQL Express evidence file.");
                    // Fallback search for Express evidence; the same comparison rule applies.
                    sqlEvidenceFilesFound = new DirectoryInfo(targetDrive).GetFiles(@"*InstalledSQLExpress*.*").Where(f => f != null);
                    IEnumerable<FileInfo> fileInfosEnumerable = sqlEvidenceFilesFound.ToArray();
                    if (fileInfosEnumerable.Any())
                    {
                        foreach (var sqlEvidenceFile in fileInfosEnumerable.Where(fileInfo => File.Exists(fileInfo.FullName)))
                        {
                            Log.LogWrite($@"Evidence file created: {sqlEvidenceFile.CreationTime.ToString("u")}");

                            if (sqlEvidenceFile.CreationTime < backupFileInfo.CreationTime)
                            {
                                EvidenceFileOlderThanBackupFile = true;
                            }
                        }
                    }
                    else
                    {
                        Log.LogWrite(@"SQL Express evidence file not found.");
                    }
                }


                // With no evidence file of either kind, the result stays false.
                return EvidenceFileOlderThanBackupFile;
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }
        }

        /// <summary>
        /// Reads the whole backup file and searches for the registry name as literal text.
        /// Regex.Escape turns characters such as '.' or '\' into literals. The search is
        /// case-sensitive. A null name makes Regex.Escape throw, and that exception propagates to
        /// the caller.
        /// </summary>
        private static bool IsInstanceNameRegistryInBackupFile(string instanceNameRegistry,
                                                               string backupWebConfigFileLocation)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");

            try
            {
                // An empty path or a missing file does not reset the property, so the result from
                // an earlier call is returned.
                if (string.IsNullOrEmpty(backupWebConfigFileLocation))
                {
                    return InstanceNameRegistryFoundInBackupFile;
                }

                if (!File.Exists(backupWebConfigFileLocation))
                {
                    Log.LogWrite($@"'{backupWebConfigFileLocation}' doesn't exist");
                    return InstanceNameRegistryFoundInBackupFile;
                }

                using (var sr = new StreamReader(backupWebConfigFileLocation))
                {
                    var fileContent = sr.ReadToEnd();
                    sr.Close();

                    var escapedSearchValue = Regex.Escape(instanceNameRegistry);
                    Log.LogWrite($@"Escaped search value (registry instance name): {escapedSearchValue}");
                    // The escaped pattern has no bare '.', so Singleline changes nothing and this
                    // acts as a plain substring search.
                    var reg = new Regex(escapedSearchValue, RegexOptions.Singleline);
                    InstanceNameRegistryFoundInBackupFile = reg.Match(fileContent).Success;
                }

                return InstanceNameRegistryFoundInBackupFile;
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }
        }

        #endregion

        #region Apply Evidence File when registry value differs from legacy instance name

        /// <summary>
        /// Writes an evidence file for the registry instance name, using the configured pair whose
        /// key equals that name exactly (ordinal, case-sensitive). If no pair matches or parsing
        /// fails, it logs and returns without touching the disk.
        /// </summary>
        private static void CreateSqlInstallEvidenceFile(string instanceNameRegistry)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");
            try
            {
                bool express = false;
                var filename = string.Empty;
                // Parsing fails, and is caught below, in three cases: _instanceEvidenceNames is
                // null, a non-empty entry has no comma (index 1 is out of range), or two pairs
                // share an instance name (ToDictionary rejects duplicate keys). In each case
                // filename stays empty.
                try
                {
                    // The evidence filename info
                    var filenameInfo = _instanceEvidenceNames.Split(';')
                                                            .Where(i => !string.IsNullOrEmpty(i)
                                                                && !string.IsNullOrEmpty(i.Split(',')[0])
                                                                && !string.IsNullOrEmpty(i.Split(',')[1]))
                                                            .ToDictionary(instanceNameKey => instanceNameKey.Split(',')[0],
                                                                evidenceFileLocation => evidenceFileLocation.Split(',')[1]).
                                                                FirstOrDefault(instanceEvidence => instanceEvidence.Key.Equals(instanceNameRegistry));
                    // FirstOrDefault over KeyValuePair items returns a pair with a null Key when
                    // nothing matches, so the key test is what detects a miss.
                    if (!string.IsNullOrEmpty(filenameInfo.Key))
                    {
                        // Edition is decided from the name alone. For example, 'SR_SQLEXPR_2016'
                        // contains '_SQLEXPR_' and counts as Express, while 'SR_SQLSRVR_2016' does
                        // not.
                        express = instanceNameRegistry.ToUpper()
                                                      .Contains(@"_SQLEXPR_");
                        // Evidence filenames from the setting are joined to the drive root. For
                        // example, 'C' and 'SQL2016_InstalledSQLStandard.txt' give
                        // 'C:\SQL2016_InstalledSQLStandard.txt'.
                        var drive = TargetDrive.Contains(@":") ? $@"{TargetDrive}{Path.DirectorySeparatorChar}" : $@"{TargetDrive}:{Path.DirectorySeparatorChar}";
                        filename = Path.Combine(drive,
                                                filenameInfo.Value);
                    }
                }
                catch (Exception ex)
                {
                    ErrorHandler.CreateExceptionDetailMessage(ex);
                }

                if (string.IsNullOrEmpty(filename))
                {
                    Log.LogWrite($@"Evidence not found for registry instance {instanceNameRegistry} ");
                    return;
                }

                // The data stored under the instance name's value is substituted into the
                // versioned path, and the CurrentVersion value is read from there.
                RegistryOperationResult regOpResultSqlInstance = GetRegistryOperationResult(instanceNameRegistry,
                                                                                                                            SqlServerInstancesRegistrySubKey);
                RegistryOperationResult regOpResultSqlBuildVersion = GetRegistryOperationResult(@"CurrentVersion",
                                                                                                                            string.Format(SqlServerInstancesCurrentVersionRegistrySubKey,
                                                                                                                                          regOpResultSqlInstance.RegistryKeyValue));
                // The content starts with a blank line, so these indented detail lines appear
                // below the header line that CreateEvidence writes. The key name is the fixed
                // instances key, and the instance name is the value name that was looked up.
                var fileContent = new StringBuilder().AppendLine()
                               .AppendLine($@"	Key Name: {SqlServerInstancesRegistrySubKey}")
                               .AppendLine($@"	Build Version: {regOpResultSqlBuildVersion.RegistryKeyValue}")
                               .AppendLine($@"	Instance Name: {regOpResultSqlInstance.RegistryKeyName}");

                CreateEvidence(filename, fileContent, express);
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }
        }

        /// <summary>
        /// First deletes one evidence file of the other edition from the drive root, then appends a
        /// timestamped entry to evidenceFileName, creating the file when absent. Deletion failures
        /// are logged and do not stop the write. Any write failure goes to ErrorHandler and is not
        /// rethrown.
        /// </summary>
        private static void CreateEvidence(string evidenceFileName, StringBuilder fileContent, bool express = false)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");
            try
            {
                    var file = string.Empty;
                    try
                    {
                        var drive = TargetDrive.Contains(@":") ? $@"{TargetDrive}{Path.DirectorySeparatorChar}" : $@"{TargetDrive}:{Path.DirectorySeparatorChar}";
                        if (express)
                        {   //if express remove SQL Standard now that express installed.
                            IEnumerable<FileInfo> sqlEvidenceFilesFound = new DirectoryInfo(drive).GetFiles(@"*InstalledSQLStandard*.*").Where(f => f != null);
                            // Only the first match is deleted; any further matching files, such as
                            // ones from other years, stay in place.
                            foreach (var sqlEvidenceFile in sqlEvidenceFilesFound.Where(fileInfo => File.Exists(fileInfo.FullName)))
                            {
                                file = sqlEvidenceFile.FullName;
                                break;
                            }
                        }
                        else
                        {   //if standard remove SQL Express now that standard installed.
                            IEnumerable<FileInfo> sqlEvidenceFilesFound = new DirectoryInfo(drive).GetFiles(@"*InstalledSQLExpress*.*").Where(f => f != null);
                            foreach (var sqlEvidenceFile in sqlEvidenceFilesFound.Where(fileInfo => File.Exists(fileInfo.FullName)))
                            {
                                file = sqlEvidenceFile.FullName;
                                break;
                            }
                        }

                        // file stays empty when no opposite-edition file exists, so nothing is
                        // deleted.
                        if(!String.IsNullOrEmpty(file))
                        {
                            File.Delete(file);
                            Log.LogWrite(@"Successfully removed: " + file);
                        }

                    }
                    catch (Exception ex)
                    {
                        Log.LogWrite($@"Unable to delete {(string.IsNullOrEmpty(file) ? @"File name not given" : file)}: Error: {ex.Message} Method: {ex.TargetSite}");
                    }

                    // Append mode follows File.Exists, so an existing evidence file gains a new
                    // entry instead of being overwritten.
                    using (var sw = new StreamWriter(evidenceFileName,
                                                     File.Exists(evidenceFileName)))
                    {
                        var content = new StringBuilder();
                        DateTime now = DateTime.Now;
                        // Time is local time. Milliseconds are padded to four digits, so 42 ms
                        // prints as '0042'.
                        content.Append($@"{now.Year:00}-{now.Month:00}-{now.Day:00} {now.TimeOfDay.Hours:00}:{now.TimeOfDay.Minutes:00}:{now.TimeOfDay.Seconds:00}.{now.TimeOfDay.Milliseconds:0000} ==> ");
                        // The edition word comes from the express argument, not from the name of
                        // the file being written.
                        content.AppendLine($@"Created {new FileInfo(evidenceFileName).Name} as evidence {(express ? @"SQL Express " : @"SQL Standard ")}installed. " +
                                                        $@"{fileContent}");
                        sw.Write(content.ToString());
                        sw.Close();

                        Log.LogWrite(@"Evidence Filename: " + evidenceFileName);
                        Log.LogWrite($@"Created sql server install evidence: {fileContent}");
                    }
            }
            catch (Exception ex)
            {
                ErrorHandler.CreateExceptionDetailMessage(ex);
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }
        }
        #endregion

        #region Evidence Files Support

        /// <summary>
        /// Returns the key of the first configured pair whose evidence file exists at the drive
        /// root. If none exists, it keeps the caller's name, and if that is null or empty it falls
        /// back to the SQLExpressInstanceName setting. As side effects it fills
        /// InstanceNamesInEvidenceList and may replace _instanceEvidenceNames with defaults.
        /// </summary>
        private static string GetInstanceNameLegacy(string instanceName)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");
            try
            {
                // ABOUT THIS App.Config variable...
                // Validate all possible instance names for evidence files
                // Evidence filenames are hardcoded to be in this format: SQL2012_InstalledSQLStandard.txt,
                // which contain a key-value pair (e.g.; SR_SQLSRVR_2012,InstalledSQLStandard.txt)
                var targetDrive = TargetDrive.Contains(@":") ? $@"{TargetDrive}{Path.DirectorySeparatorChar}" : $@"{TargetDrive}:{Path.DirectorySeparatorChar}";
                // A string is an IEnumerable<char>, so Any() is false for an empty setting, which
                // therefore also gets the defaults.
                if (_instanceEvidenceNames == null || !_instanceEvidenceNames.Any())
                {
                    Log.LogWrite($@"InstanceEvidenceNames is null - set to hardcoded defaults...");
                    _instanceEvidenceNames = @"SR_SQLEXPR_2008,InstalledSQLExpress.txt;SR_SQLSRVR_2008,InstalledSQLStandard.txt;" +
                                                      @"SR_SQLEXPR_2012,SQL2012_InstalledSQLExpress.txt;SR_SQLSRVR_2012,SQL2012_InstalledSQLStandard.txt;" +
                                                      @"SR_SQLEXPR_2013,SQL2013_InstalledSQLExpress.txt;SR_SQLSRVR_2013,SQL2013_InstalledSQLStandard.txt;" +
                                                      @"SR_SQLEXPR_2014,SQL2014_InstalledSQLExpress.txt;SR_SQLSRVR_2014,SQL2014_InstalledSQLStandard.txt;" +
                                                      @"SR_SQLEXPR_2015,SQL2015_InstalledSQLExpress.txt;SR_SQLSRVR_2015,SQL2015_InstalledSQLStandard.txt;" +
                                                      @"SR_SQLEXPR_2016,SQL2016_InstalledSQLExpress.txt;SR_SQLSRVR_2016,SQL2016_InstalledSQLStandard.txt;" +
                                                      @"SR_SQLEXPR_2017,SQL2017_InstalledSQLExpress.txt;SR_SQLSRVR_2017,SQL2017_InstalledSQLStandard.txt;" +
                                                      @"SR_SQLEXPR_2018,SQL2018_InstalledSQLExpress.txt;SR_SQLSRVR_2018,SQL2018_InstalledSQLStandard.txt;" +
                                                      @"SR_SQLEXPR_2019,SQL2019_InstalledSQLExpress.txt;SR_SQLSRVR_2019,SQL2019_InstalledSQLStandard.txt;" +
                                                      @"SR_SQLEXPR_2020,SQL2020_InstalledSQLExpress.txt;SR_SQLSRVR_2020,SQL2020_InstalledSQLStandard.txt;";
                }

                // Uses the same well-formedness filter as the lookup below, but this step sits
                // outside the inner try. A non-empty entry with no comma throws here, and the
                // exception leaves the method to be caught in GetInstanceName.
                InstanceNamesInEvidenceList = _instanceEvidenceNames.Split(';')
                                                                                             .Where (i => !string.IsNullOrEmpty(i)
                                                                                                         && !string.IsNullOrEmpty(i.Split(',')[0])
                                                                                                         && !string.IsNullOrEmpty(i.Split(',')[1]))
                                                                                             .Select(i => i.Split(',')[0])
                                                                                             .ToList();
                var isInstanceNameLegacy = false;
                try
                {
                    // Pairs are tested in the dictionary's enumeration order, and the first whose
                    // file exists wins. Duplicate instance names make ToDictionary throw; that is
                    // caught below and leaves the caller's name in place.
                    var instanceNameInfo = _instanceEvidenceNames.Split(';')
                                                                                    .Where(i => !string.IsNullOrEmpty(i)
                                                                                                && !string.IsNullOrEmpty(i.Split(',')[0])
                                                                                                && !string.IsNullOrEmpty(i.Split(',')[1]))
                                                                                    .ToDictionary(instanceNameKey => instanceNameKey.Split(',')[0],
                                                                                                  evidenceFileLocation => evidenceFileLocation.Split(',')[1])
                                                                                    .FirstOrDefault(instanceEvidence => File.Exists(Path.Combine(targetDrive, instanceEvidence.Value)));
                    if (!string.IsNullOrEmpty(instanceNameInfo.Key))
                    {
                        isInstanceNameLegacy = true;
                        instanceName = instanceNameInfo.Key;
                    }
                }
                catch (Exception ex)
                {
                    ErrorHandler.CreateExceptionDetailMessage(ex);
                }

                Log.LogWrite(!string.IsNullOrEmpty(instanceName) && isInstanceNameLegacy
                    ? $@"Instance name (legacy): {instanceName}"
                    : $@"Nothing in legacy - will use {instanceName}");
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }

            // Never return a string.empty when the Unified WebApps Service install
            // asks for the name of a SQL evidence file to search for during
            // the post-install to determine whether or not the version of SQL installed is legacy.
            return !string.IsNullOrEmpty(instanceName) ? instanceName : SQLExpressInstanceName;
        }

        #endregion

        #region Registry Support

        /// <summary>
        /// Logging wrapper over the registry scan; returns null when no known instance name is
        /// present.
        /// </summary>
        private static string GetInstanceNameRegistry()
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");

            try
            {
                string instanceNameRegistry = SmartRecordSqlInstanceFoundInRegistry();
                Log.LogWrite($@"Instance name (registry): {(!string.IsNullOrEmpty(instanceNameRegistry)
                                 ? instanceNameRegistry
                                 : @"Nothing in registry")}");
                return instanceNameRegistry;
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }
        }

        /// <summary>
        /// Probes the fixed list in order, every Express name before any Standard name, and returns
        /// the first name with a non-empty value under the SQL instances key. Example: with both
        /// SR_SQLEXPR_2016 and SR_SQLSRVR_2019 present, SR_SQLEXPR_2016 is returned. Returns null
        /// when the key is missing or no listed name has a value.
        /// </summary>
        private static string SmartRecordSqlInstanceFoundInRegistry()
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");

            try
            {
                string[] instanceNames = { @"SR_SQLEXPR_2008", @"SR_SQLEXPR_2012", @"SR_SQLEXPR_2014", @"SR_SQLEXPR_2015",
                                           @"SR_SQLEXPR_2016", @"SR_SQLEXPR_2017", @"SR_SQLEXPR_2018", @"SR_SQLEXPR_2019",
                                           @"SR_SQLEXPR_2020", @"SR_SQLSRVR_2008", @"SR_SQLSRVR_2012", @"SR_SQLSRVR_2014",
                                           @"SR_SQLSRVR_2015", @"SR_SQLSRVR_2016", @"SR_SQLSRVR_2017", @"SR_SQLSRVR_2018",
                                           @"SR_SQLSRVR_2019", @"SR_SQLSRVR_2020" };

                List<string> instanceNamesFound = new List<string>();
                // Returns at once when the instances key is missing, instead of making one failing
                // read per name.
                if (!IsSubKeyInRegistry(SqlServerInstancesRegistrySubKey))
                {
                    return instanceNamesFound.FirstOrDefault();
                }

                foreach (var instanceName in instanceNames.Where(i => !string.IsNullOrEmpty(i)))
                {
                    RegistryOperationResult registryOpResult = GetRegistryOperationResult(instanceName, SqlServerInstancesRegistrySubKey);
                    if (!string.IsNullOrEmpty(registryOpResult.RegistryKeyValue))
                    {
                        instanceNamesFound.Add(registryOpResult.RegistryKeyName);
                    }
                    // A missing key would make every later read fail the same way, so the loop
                    // stops.
                    if (registryOpResult.SubKeyNotFound)
                    {
                        break;
                    }
                    // At most one name is added, because the loop stops on the first hit; only
                    // then is the static flag set.
                    if (instanceNamesFound.Any())
                    {
                        SQLInstanceNameFoundInRegistry = true;
                        break;
                    }
                }

                return instanceNamesFound.FirstOrDefault();
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }
        }

        /// <summary>
        /// Logging wrapper around GetRegistryVariableValue; note that the two methods take their
        /// arguments in opposite order.
        /// </summary>
        private static RegistryOperationResult GetRegistryOperationResult(string variableName, string registryKey)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");
            try
            {
                Log.LogWrite($@"Getting variable '{variableName}' from the Registry.");

                var result = GetRegistryVariableValue(registryKey, variableName);
                Log.LogWrite($@"Value of variable '{result.RegistryKeyName}' from the Registry:  '{result.RegistryKeyValue}'");

                return result;
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }
        }

        /// <summary>
        /// Never returns null. When the key is missing, SubKeyNotFound is true and the value stays
        /// null. When an exception occurs, the result keeps its defaults with a null value.
        /// ActivationRequired ends false only when a non-empty value was read.
        /// </summary>
        private static RegistryOperationResult GetRegistryVariableValue(string subKey, string variableName)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");
            var registryOpResult = new RegistryOperationResult
                                   {
                                       RegistryKeyName = variableName,
                                       SubKey = subKey,
                                       SubKeyNotFound = false,
                                       ActivationRequired = true
                                   };
            try
            {
                Microsoft.Win32.RegistryKey registryKey = GetRegistrySubKey(registryOpResult.SubKey);
                if (registryKey != null)
                {
                    // GetValue returns null for a missing value name, and Convert.ToString turns
                    // null into an empty string, so an absent value and an empty value look the
                    // same.
                    registryOpResult.RegistryKeyValue = Convert.ToString(registryKey.GetValue(registryOpResult.RegistryKeyName));
                    registryOpResult.ActivationRequired = string.IsNullOrEmpty(registryOpResult.RegistryKeyValue);
                }
                else
                {
                    registryOpResult.SubKeyNotFound = true;
                    Log.LogWrite($@"SRUI_BA_PlanPackageBegin: registry key '{registryOpResult.SubKey}' not found...");
                }
            }
            catch (Exception ex)
            {
                var message = $@"Error occurred searching regKey '{registryOpResult.SubKey}' for variable " +
                              $@"'{registryOpResult.RegistryKeyName}' does not exist in the Registry." +
                              $@"{Environment.NewLine}{ErrorHandler.CreateExceptionDetailMessage(ex)}";
                Log.LogWrite(message);
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }

            return registryOpResult;
        }

        /// <summary>
        /// True when the key opens in either registry view that GetRegistrySubKey searches.
        /// </summary>
        private static bool IsSubKeyInRegistry(string subKeyName)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");
            try
            {
                return GetRegistrySubKey(subKeyName) != null;
            }
            finally
            {
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }
        }

        /// <summary>
        /// Opens the key read-only under the local machine hive, trying the X64 view first and the
        /// X86 view only when that fails. Returns null, after logging, when neither view has the
        /// key or an error occurs.
        /// </summary>
        private static Microsoft.Win32.RegistryKey GetRegistrySubKey(string subKeyName)
        {
            Log.LogWrite($@"Enter {MethodInfo.GetCurrentMethod().Name}()...");
            Microsoft.Win32.RegistryKey result = null;
            try
            {
                Microsoft.Win32.RegistryKey basekey64 = RegistryExtensions.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                                                                                       RegistryExtensions.RegistryHiveType.X64);
                result = basekey64.OpenSubKey(subKeyName);

                if (result == null)
                {
                    Microsoft.Win32.RegistryKey basekey32 = RegistryExtensions.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine,
                                                                                           RegistryExtensions.RegistryHiveType.X86);
                    result = basekey32.OpenSubKey(subKeyName);
                }
            }
            catch (Exception ex)
            {
                var message = $@"Error occurred searching registry for subKey '{subKeyName}'." +
                                                 $@"{Environment.NewLine}{ErrorHandler.CreateExceptionDetailMessage(ex)}";
                Log.LogWrite(message);
            }
            finally
            {
                // The finally block logs the outcome even after an exception; a null result prints
                // as 'Not found'.
                Log.LogWrite($@"Where is subKey '{subKeyName}' in registry? ***'{result ?? (object)"Not found"}'***");
                Log.LogWrite($@"Exit {MethodInfo.GetCurrentMethod().Name}()...");
            }

            return result;
        }

        #endregion
    }
}
