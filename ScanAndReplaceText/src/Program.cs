/*
 * Rewrites configuration files in place in one of three modes chosen from the command line: back
 * up a file and delete it, restore chosen XML sections of a file from its newest backup, or
 * replace literal text in a file and then do that restore. With no arguments, only the text
 * replacement runs, over each path listed in the ConfigFiles app setting. The steps share static
 * fields: SRTProcessor sets _inputFilePath, _searchText and _replaceText before the workers read
 * them, and RetrieveConfigurationSectionList fills _listSrtConfigObjects before
 * ProcessConfigurationSectionExchange searches it. A restore copies each listed section from the
 * backup over the new file's copy, after merging into the backup's connection strings any keys
 * only the new file has, and then carries two appSettings values across. Most methods log their
 * entry and exit, and Main catches any exception that reaches it.
 */
using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;

namespace ScanAndReplaceText
{
    /// <summary>
    /// All state lives in static fields and the program runs once per process, so the order in
    /// which SRTProcessor calls the methods below decides what each one sees.
    /// </summary>
    internal sealed class Program
    {
        #region Private Member Data

        [SuppressMessage("Microsoft.Usage", "CA1823:AvoidUnusedPrivateFields", Justification = "intentionally unused member; will be used at a later date")]
        private enum RegistryValueName
        {
            SqlServerInstalled,
            Install,
            InstalledFx40,
            Version,
            InstalledFx35,
            InstalledRegisterIIS,
            InstalledRolesAndFeatures,
            InstalledFx452,
            InstalledJavaJRE,
            InstalledMSMQ,
            InstalledNodeJS,
            CurrentVersion
        }

        /// <summary>
        /// Semicolon-separated list of file paths, read only in the no-argument mode of
        /// SRTProcessor; empty pieces reach ReplaceInFile, which returns at once on an empty path.
        /// </summary>
        private static readonly string _configFiles = ConfigurationManager.AppSettings["ConfigFiles"];
        /// <summary>
        /// Default search text from app settings. SRTProcessor overwrites it from the searchFor
        /// switch, and ProcessFileContentReplacement overwrites it with whichever fallback term
        /// matched.
        /// </summary>
        private static string _searchText = ConfigurationManager.AppSettings["SearchFor"];
        /// <summary>
        /// Default replacement text; overwritten from replaceWith, then possibly by
        /// SqlServerConfigHandler.GetInstanceName and by the URL scheme scrub in SRTProcessor.
        /// ConfigurationSectionExchangeWorker also passes it to
        /// IsSafeToContinueConfigurationExchange.
        /// </summary>
        private static string _replaceText = ConfigurationManager.AppSettings["ReplaceWith"];
        /// <summary>
        /// Log folder; Main substitutes a fixed folder when it is missing or empty.
        /// </summary>
        private static string _logPath = ConfigurationManager.AppSettings["LogPath"];
        /// <summary>
        /// Set only when the search text is exactly SQL2008 or SQL2012 and a replaceWith value was
        /// given; it switches ProcessFileContentReplacement to its fallback search sequence.
        /// </summary>
        private static bool _searchValidDefaultSqlInstanceNamesList;
        /// <summary>
        /// Semicolon-separated alternative search terms tried in order when the given search text
        /// is not in the file; empty entries are skipped and each term is trimmed before use.
        /// </summary>
        private static readonly string ValidDefaultSqlInstanceNames = ConfigurationManager.AppSettings["ValidDefaultSqlInstanceNames"];

        //Searches for the files path
        private static string _inputFilePath = string.Empty;

        /// <summary>
        /// One restore target. PathItem is a semicolon-separated list whose first piece is a path
        /// fragment matched, ignoring case, as a substring of the input path; the remaining pieces
        /// name the XML sections to restore, either a direct child of the root element or a
        /// four-part Section@Element@Attribute@Value selector handled by RetrieveConfigSectionData.
        /// </summary>
        private class SRTConfigurationObject
        {
            public string ConfigItemName { get; set; }
            public string PathItem { get; set; }
        }

        /// <summary>
        /// Filled by RetrieveConfigurationSectionList from the ResetConfigFilesSection
        /// configuration section, or replaced by the hard-coded list when that yields nothing;
        /// ProcessConfigurationSectionExchange picks the first entry whose path fragment occurs in
        /// the input path.
        /// </summary>
        private static List<SRTConfigurationObject> _listSrtConfigObjects = new List<SRTConfigurationObject>();
        #endregion


        /// <summary>
        /// Opens the log before anything else writes to it and closes it in finally, so the log is
        /// closed even when SRTProcessor throws; such an exception is reduced to its message in the
        /// log.
        /// </summary>
        private static void Main(string[] args)
        {
            try
            {
                // Any() on a string tests for at least one character, so an empty setting falls
                // back just like a missing one.
                if (_logPath == null || _logPath.Any() == false)
                {
                    _logPath = @"C:\TalraTo\Logs\";
                }
                // The file name is appended with no separator, so LogPath ends in a backslash,
                // e.g. "C:\TalraTo\Logs\SRTLog.log".
                Log.TaskLogPath = _logPath + "SRTLog.log";
                Log.OpenLogger();
                Log.LogWrite("Begin log session...");
                SRTProcessor(args);
            }
            catch(Exception e)
            {
                Log.LogWrite(string.Format("Main: Scan and Replace failed... {0}", e.Message));
            }
            finally
            {
                Console.WriteLine("Exit...");
                Log.LogWrite("Exit log session...");
                Log.CloseLogger();
            }
        }
        
        /// <summary>
        /// Chooses the run mode from the command-line switches. backupConfigFiles wins over
        /// restoreConfigFileSections, and both need a non-empty filePath or nothing is done; any
        /// other arguments mean search and replace followed by section restore, with filePath,
        /// searchFor and replaceWith each optional and falling back to the app-settings values.
        /// With no arguments at all, only the text replacement runs over each path in ConfigFiles.
        /// </summary>
        private static void SRTProcessor(string[] args)
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                if (args.Length > 0)
                {
                    // Each switch lookup below is tested for null and for zero length before use,
                    // so an absent switch and an empty one are treated alike.
                    var cl = new Arguments(args);

                    if (cl["backupConfigFiles"] != null && cl["backupConfigFiles"].Length > 0)
                    {
                        Log.LogWrite("Request placed to backup .config files...");
                        if (cl["filePath"] != null && cl["filePath"].Length > 0)
                        {
                            _inputFilePath = cl["filePath"];
                            Console.WriteLine("File: " + _inputFilePath);
                            Log.LogWrite("File: " + _inputFilePath);
                            BackupAndDeleteConfigFile(cl);
                        }

                    }
                    else if (cl["restoreConfigFileSections"] != null && cl["restoreConfigFileSections"].Length > 0)
                    {
                        Log.LogWrite("Request placed to restore .config file sections...");
                        if (cl["filePath"] != null && cl["filePath"].Length > 0)
                        {
                            _inputFilePath = cl["filePath"];
                            Console.WriteLine("File to restore: " + _inputFilePath);
                            Log.LogWrite("File to restore: " + _inputFilePath);
                            ProcessConfigurationSectionExchange();
                        }

                    }
                    else
                    {
                        // Without filePath, _inputFilePath stays empty; ReplaceInFile then returns
                        // at once and ProcessConfigurationSectionExchange logs that the file does
                        // not exist.
                        if (cl["filePath"] != null && cl["filePath"].Length > 0)
                        {
                            _inputFilePath = cl["filePath"];
                            Console.WriteLine("File: " + _inputFilePath);
                            Log.LogWrite("File: " + _inputFilePath);
                        }
                        if (cl["searchFor"] != null && cl["searchFor"].Length > 0)
                        {
                            _searchText = cl["searchFor"];
                            Console.WriteLine("Search For: " + _searchText);
                            Log.LogWrite("Search For: " + _searchText);
                        }
                        // The SQL and URL handling below runs only when replaceWith is given; a
                        // search text taken from app settings alone never sets
                        // _searchValidDefaultSqlInstanceNamesList.
                        if (cl["replaceWith"] != null && cl["replaceWith"].Length > 0)
                        {
                            _replaceText = cl["replaceWith"];
                            // Exact, case-sensitive compare, so sql2008 does not take this path.
                            // The replacement text is passed through
                            // SqlServerConfigHandler.GetInstanceName and its result is used from
                            // here on.
                            if (_searchText.Equals("SQL2008")) 
                            {
                                _searchValidDefaultSqlInstanceNamesList = true;
                                _replaceText = SqlServerConfigHandler.GetInstanceName(_replaceText);
                            }

                            if (_searchText.Equals("SQL2012"))
                            {
                                _searchValidDefaultSqlInstanceNamesList = true;
                                _replaceText = SqlServerConfigHandler.GetInstanceName(_replaceText);
                            }

                            // Scheme scrub: runs only when the search text and the replacement
                            // both start with ':' and the replacement contains a URL.
                            // ExtractValidUrl keeps only the first URL match, dropping the leading
                            // ':' and any text around it; then every occurrence of https (or, if
                            // the URL starts with http only, of http) is removed ignoring case, so
                            // a replacement of ':' plus an https URL ends up starting with '://'.
                            bool searchTextIsTcpPort = _searchText.StartsWith(":");
                            bool replaceTextIsTcpPort = _replaceText.StartsWith(":");
                            bool textIsUrl = IsValidUrl(_replaceText);
                            if(textIsUrl) 
                            {
                                if(searchTextIsTcpPort)
                                {
                                    if(replaceTextIsTcpPort)
                                    {
                                        Console.WriteLine("User supplied unexpected URL scheme - fix now: " + _replaceText);
                                        Log.LogWrite("User supplied unexpected URL scheme - fix now: " + _replaceText);
                                        string extractedReplaceText = ExtractValidUrl(_replaceText);  // extract valid url 
                                        bool httpSecure = extractedReplaceText.ToLower().StartsWith("https");
                                        _replaceText = httpSecure ? CaseInsenstiveReplace(extractedReplaceText, @"https", string.Empty) : CaseInsenstiveReplace(extractedReplaceText, @"http", string.Empty); // scrub scheme
                                    }
                                }
                            }

                            Console.WriteLine("Replace With: " + _replaceText);
                            Log.LogWrite("Replace With: " + _replaceText);
                        }
                        // The exchange runs after the replacement and reloads the file from disk,
                        // so inside each restored section only connection-string keys absent from
                        // the backup survive from the replaced text; the rest of that section
                        // comes from the backup.
                        try
                        {
                            ProcessFileContentReplacement();

                            ProcessConfigurationSectionExchange();
                        }
                            catch(SystemException ex)
                        {
                            Console.WriteLine("Scan and Replace failed...");
                            Log.LogWrite(string.Format("Scan and Replace failed... {0}", ErrorMessageString(ex)));
                        }
                    }
                }
                else
                {
                    // No-argument mode: each path from ConfigFiles gets a plain replacement with
                    // the trimmed app-settings texts; no section restore and no SQL fallback terms
                    // are involved.
                    _inputFilePath = _configFiles;
                    string[] listOfFiles = _inputFilePath.Split(';');
                    foreach (string filePath in listOfFiles)
                    {
                        ReplaceInFile(RemoveSpecialChars(filePath), _searchText.Trim(), _replaceText.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogWrite(ErrorMessageString(ex));
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }
        
        /// <summary>
        /// Replaces _searchText with _replaceText in _inputFilePath. In SQL mode it tries, in
        /// order, the given text, each ValidDefaultSqlInstanceNames term, then each
        /// SqlServerConfigHandler.InstanceNamesInEvidenceList entry, and stops at the first term
        /// found; that term has already been replaced in the file by then, and it is stored in
        /// _searchText.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", 
            Justification="Not every Microsoft.Reliability, CA2000 warning made sense")]
        private static void ProcessFileContentReplacement()
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                if (_searchValidDefaultSqlInstanceNamesList)
                {
                    // ReplaceInFile only ever sets this flag to true, so once any attempt matches
                    // it stays true and each check below stops the search.
                    bool foundSearchPoint = false;
                    ReplaceInFile(RemoveSpecialChars(_inputFilePath), _searchText.Trim(), _replaceText.Trim(), ref foundSearchPoint);
                    if (foundSearchPoint)  // quick - short-circuit
                    {
                        return;
                    }

                    var searchTerms = ValidDefaultSqlInstanceNames.Split(';');
                    foreach (var searchTerm in searchTerms.Where(v => !string.IsNullOrEmpty(v)))
                    {
                        ReplaceInFile(RemoveSpecialChars(_inputFilePath), searchTerm.Trim(), _replaceText.Trim(), ref foundSearchPoint);
                        if (foundSearchPoint)
                        {
                            _searchText = searchTerm;
                            break;
                        }
                    }

                    if(foundSearchPoint)  // second quick short-circuit
                    {
                        return;
                    }

                    // Reached only when neither the given text nor any configured term matched; a
                    // null or empty evidence list ends the search with a log entry.
                    if (SqlServerConfigHandler.InstanceNamesInEvidenceList == null ||
                        SqlServerConfigHandler.InstanceNamesInEvidenceList.Any() == false)
                    {
                        Log.LogWrite("SqlServerConfigHandler.InstanceNamesInEvidenceList has no data...");
                        return;
                    }

                    foreach (var instanceName in SqlServerConfigHandler.InstanceNamesInEvidenceList.Where(i => !string.IsNullOrEmpty(i)))
                    {
                        ReplaceInFile(RemoveSpecialChars(_inputFilePath), instanceName.Trim(), _replaceText.Trim(), ref foundSearchPoint);
                        if (foundSearchPoint)
                        {
                            _searchText = instanceName;
                            break;
                        }
                    }
                }
                else
                {
                    ReplaceInFile(RemoveSpecialChars(_inputFilePath), _searchText.Trim(), _replaceText.Trim());
                }
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// Drops every character that Path.GetInvalidPathChars lists, such as a tab or other
        /// control character, logging each one and then the count; the remaining characters keep
        /// their order. An empty input returns empty and logs a count of 0.
        /// </summary>
        private static string RemoveSpecialChars(string s)
        {
            int specialCharCount = 0;
            var sb = new StringBuilder();
            foreach (char cur in s)
            {
                if (!IsSpecialChar(cur))
                {
                    sb.Append(cur);
                }
                else
                {
                    Log.LogWrite(string.Format("Invalid character: start['{0}']end", cur));
                    specialCharCount++;
                }
            }
            Log.LogWrite(string.Format("Number of invalid characters found in string: {0}", specialCharCount));
            return sb.ToString();
        }

        private static bool IsSpecialChar(char cur)
        {
            var specialChars = Path.GetInvalidPathChars();
            return specialChars.Contains(cur);
        }

        /// <summary>
        /// The pattern is not anchored, so the test passes when an http or https URL appears
        /// anywhere in the text, not only when the whole text is one; case is ignored throughout.
        /// </summary>
        private static bool IsValidUrl(string WebUrl)
        {
            string pattern = @"(http|https)://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            return reg.IsMatch(WebUrl);
        }
        /// <summary>
        /// Returns the first URL match. It is called only after IsValidUrl returned true for the
        /// same text with the same pattern, so index 0 exists.
        /// </summary>
        private static string ExtractValidUrl(string url)
        {
            string pattern = @"(http|https)://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?";
            Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection matchCol = reg.Matches(url);
            return matchCol[0].ToString();
        }

        /// <summary>
        /// oldValue is used as a regular expression, not escaped, so it must be a valid pattern;
        /// the callers pass the plain words https and http. Every match is replaced, not only the
        /// first.
        /// </summary>
        private static string CaseInsenstiveReplace(string originalString, string oldValue, string newValue)
        {
            Regex regEx = new Regex(oldValue,
                        RegexOptions.IgnoreCase | RegexOptions.Multiline);
            return regEx.Replace(originalString, newValue);
        }

        /// <summary>
        /// Restores sections of _inputFilePath from its newest backup: it loads the restore
        /// targets, logs them, picks the first target whose path fragment occurs in the input path,
        /// finds backups of this file in the same folder, and hands the newest to
        /// ConfigurationSectionExchangeWorker. A missing file, an unmatched path or no backup ends
        /// it with at most a log entry.
        /// </summary>
        static void ProcessConfigurationSectionExchange()
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                // check if file exists
                if (!File.Exists(_inputFilePath))
                {
                    Log.LogWrite(string.Format("File does not exist: {0}", _inputFilePath));
                    return;
                }

                RetrieveConfigurationSectionList();

                DumpConfigurationItemList();
            
                if (_listSrtConfigObjects == null)  // short circut
                {
                    return;
                }

                // find the object that contains the pathItem of the file being replaced in the backup dir
                var srtConfigurationObject = _listSrtConfigObjects.FirstOrDefault(fn => _inputFilePath.ToUpper().Contains(fn.PathItem.Split(';')[0].ToUpper()));
          
                // Example: an input path ending in \UX\Web.config contains the hard-coded fragment
                // UX\Web.config once both are upper-cased, so that entry is chosen; matching
                // follows list order, so an earlier entry whose fragment also occurs in the path
                // wins.
                if (srtConfigurationObject == null)
                {
                    Log.LogWrite(string.Format("Unable to find this file in the configuration item list: '{0}'", _inputFilePath));
                    return;
                }

                Log.LogWrite("Prepare to update: " + srtConfigurationObject.PathItem);

                try
                {
                    // Only this file's backups, "<file name>.<stamp>.bak", are candidates; backups of
                    // other config files kept alongside it are not.
                    List<FileInfo> fileBackupItems = new DirectoryInfo(new FileInfo(_inputFilePath).DirectoryName).GetFiles(Path.GetFileName(_inputFilePath) + ".*.bak").ToList();
                    Log.LogWrite(string.Format("Count of backup files: '{0}'", fileBackupItems.Count));

                    // No backup of this file means nothing to restore; only the count of 0 is
                    // logged.
                    if (!fileBackupItems.Any())
                    {
                        return;
                    }

                    // Newest by name, not by file time. This works because backup names embed a
                    // yyyyMMdd-HH.mm.ss.ffff stamp after the same base file name.
                    var backupWebConfigFileLocation = fileBackupItems.OrderByDescending(f => f.Name).First().FullName;
                    ConfigurationSectionExchangeWorker(_inputFilePath, backupWebConfigFileLocation, srtConfigurationObject);

                }
                catch (Exception ex)
                {
                    Log.LogWrite(ErrorMessageString(ex));
                }
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// Fallback restore targets, used only when the configuration section gives none. Each
        /// entry restores a single section: the first eight name connectionStrings under a relative
        /// path fragment, and the last pairs an absolute path with a four-part
        /// Extensions@Extension@Name selector.
        /// </summary>
        private static List<SRTConfigurationObject> GetHardCodedListOfConfigObjects()
        {
            var hardCodedSearchList = new List<SRTConfigurationObject>
                                    {
                                        new SRTConfigurationObject
                                        {
                                        ConfigItemName = "ConfigPortal",
                                        PathItem = @"Configuration Manager\Web.config;connectionStrings"
                                        },
                                        new SRTConfigurationObject
                                        {
                                            ConfigItemName = "UserExperience",
                                            PathItem = @"UX\Web.config;connectionStrings"
                                        },
                                        new SRTConfigurationObject
                                        {
                                            ConfigItemName = "UserPortal",
                                            PathItem = @"UserPortal\Web.config;connectionStrings"
                                        },
                                        new SRTConfigurationObject
                                        {
                                            ConfigItemName = "SRWebServices",
                                            PathItem = @"SRWebServices\Web.config;connectionStrings"
                                        },
                                        new SRTConfigurationObject
                                        {
                                            ConfigItemName = "SyleRixManager",
                                            PathItem = @"SyleRix Manager\EvveNix Event Manager.exe.config;connectionStrings"
                                        },
                                        new SRTConfigurationObject
                                        {
                                            ConfigItemName = "DeleteRecordedCalls",
                                            PathItem = @"SmartRecord Utilities\Delete Recorded Calls\DeleteRecordedCalls.exe.config;connectionStrings"
                                        },
                                        new SRTConfigurationObject
                                        {
                                            ConfigItemName = "EmailNotification",
                                            PathItem = @"SmartRecord Utilities\Email Notification\EmailNotification.exe.config;connectionStrings"
                                        },
                                        new SRTConfigurationObject
                                        {
                                            ConfigItemName = "FTPServer",
                                            PathItem = @"SmartRecord Utilities\FTP Server\SRFTPServer.exe.config;connectionStrings"
                                        },
                                        new SRTConfigurationObject
                                        {
                                            ConfigItemName = "RSEmailConfiguration",
                                            PathItem = @"C:\Program Files\Microsoft SQL Server\MSRS10_50.SQL2008\Reporting Services\ReportServer\rsreportserver.config;Extensions@Extension@Name@Report Server Email"
                                        }
                                    };
            return hardCodedSearchList;
        }

        /// <summary>
        /// Logs each target's path fragment and only its second piece, so further section names in
        /// a PathItem are not shown. Every PathItem needs at least one ';': with none, index 1
        /// throws and the exception leaves through finally to the caller.
        /// </summary>
        private static void DumpConfigurationItemList()
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));

            try
            {
                Action<SRTConfigurationObject> dumpData =
                    (configObject) =>
                    {
                        var message = "[File: {0}] -- [Section(s): {1}]";
                        var fileName = configObject.PathItem.Split(';')[0];
                        Log.LogWrite(string.Format(message, fileName, configObject.PathItem.Split(';')[1]));
                    };

                _listSrtConfigObjects.ForEach(dumpData);
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// For each section named in the target's PathItem, copies that section from the backup
        /// file into the new file, after merging into the backup's connection strings any keys only
        /// the new file has, then saves and carries two appSettings values across. Both files must
        /// exist; the SQL instance checks only decide which notices get logged.
        /// </summary>
        private static void ConfigurationSectionExchangeWorker(string newWebConfigFileLocation, string backupWebConfigFileLocation,
            SRTConfigurationObject srtConfigurationObject)
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                if (!File.Exists(newWebConfigFileLocation))
                {
                    Log.LogWrite(newWebConfigFileLocation + " doesn't exist");
                    return;
                }

                if (!File.Exists(backupWebConfigFileLocation))
                {
                    Log.LogWrite(backupWebConfigFileLocation + " doesn't exist");
                    return;
                }

                // These checks are advisory: every branch here only writes to the log, and the
                // section loop below runs whatever they report.
                if (SqlServerConfigHandler.SQLInstanceNameFoundInRegistry)
                {
                    bool isSafeToContinueConfigurationExchange =
                        SqlServerConfigHandler.IsSafeToContinueConfigurationExchange(backupWebConfigFileLocation,
                            _replaceText);

                    bool instanceNameRegistryFoundInBackupFile =
                        SqlServerConfigHandler.InstanceNameRegistryFoundInBackupFile;

                    bool sqlEvidenceFileIsOlderThanBackupFile =
                        SqlServerConfigHandler.EvidenceFileOlderThanBackupFile;

                    if (!isSafeToContinueConfigurationExchange)
                    {
                        if (!instanceNameRegistryFoundInBackupFile)
                        {
                            Log.LogWrite(
                                string.Format("==== NOTICE * NOTICE * NOTICE * NOTICE ====" +
                                              "{0}The instance name found in the backup file is not the same as " +
                                              "{0}the instance name in the registry - " +
                                              "{0}The installing engineer should review this config file and, if necessary, " +
                                              "{0}manually adjust the connection string content.", Environment.NewLine));

                            Log.LogWrite("==== NOTICE * NOTICE * NOTICE * NOTICE ====");
                        }

                        if (!sqlEvidenceFileIsOlderThanBackupFile)
                        {
                            Log.LogWrite(string.Format("{0}The SQL evidence file was created after the config backup " +
                                                       "{0}but the legacy instance name is the same as the registry instance name" +
                                                       "{0}- continuing with the configuration exchange...",
                                Environment.NewLine));
                        }

                    }
                    else
                    {
                        Log.LogWrite("Safe to continue configuration exchange...");
                    }
                }
                else
                {
                    Log.LogWrite("SQL Server instance name not found in registry.");
                }

                // Pieces that the file path itself contains are dropped, which removes the path
                // fragment. Example: path ...\UX\Web.config with PathItem
                // UX\Web.config;connectionStrings leaves only connectionStrings. A section name
                // that also appears in the path is dropped as well.
                var configElements = srtConfigurationObject.PathItem.Split(';').ToList();

                var fixupConfigElements =
                    configElements.Where(stringNode => !newWebConfigFileLocation.ToUpper().Contains(stringNode.ToUpper()));

                foreach (var configurationFileSection in fixupConfigElements)
                {
                    try
                    {
                        // Both files are loaded again for every section, so each pass starts from
                        // the file as saved by the previous pass.
                        XElement newWebConfigSection = null, backupWebConfigSection = null;
                        Log.LogWrite("New web.config file: " + newWebConfigFileLocation);
                        XElement newWebConfigFileXml = XElement.Load(newWebConfigFileLocation);

                        Log.LogWrite("Backup web.config file: " + backupWebConfigFileLocation);
                        XElement backupWebConfigFileXml = XElement.Load(backupWebConfigFileLocation);

                        RetrieveConfigSectionData(configurationFileSection, newWebConfigFileXml, out newWebConfigSection,
                            backupWebConfigFileXml, out backupWebConfigSection);

                        // If either file lacks the section, or its lookup failed, nothing is
                        // written for it and the appSettings fixes are skipped for this pass.
                        if (newWebConfigSection != null && backupWebConfigSection != null)
                        {
                            Log.LogWrite(string.Format("NEW WEB CONFIG SECTION (pre-fixup):" +
                                                       "{0} =========" +
                                                       "{0}{1}" +
                                                       "{0} =========", Environment.NewLine, newWebConfigSection));

                            Log.LogWrite(string.Format("BACKUP WEB CONFIG SECTION (pre-fixup): " +
                                                       "{0} =========" +
                                                       "{0}{1}" +
                                                       "{0} =========",
                                Environment.NewLine,
                                backupWebConfigSection));

                            // Collects the name attributes of backup child elements whose
                            // serialized text contains CONNECTIONSTRING in any case, such as add
                            // elements carrying a connectionString attribute.
                            var connectionStringNames =
                                backupWebConfigSection.Nodes()
                                                      .OfType<XElement>()
                                                      .Where(x => x.ToString().ToUpper().Contains("CONNECTIONSTRING"))
                                                      .Attributes().Where(a => a.Name.LocalName.ToUpper().Equals("NAME"));

                            // The names are copied into a list first and empty names are skipped;
                            // FixBackupConnectionString then rewrites each named entry's
                            // connectionString in the backup section before that section is copied
                            // into the new file.
                            foreach(var node in connectionStringNames.ToList().Where(i => !string.IsNullOrEmpty(i.Value)))
                            {
                                FixBackupConnectionString(ref newWebConfigSection, ref backupWebConfigSection, node.Value);
                            }

                            Log.LogWrite(string.Format("NEW WEB CONFIG SECTION (post-fixup):" +
                                           "{0} =========" +
                                           "{0}{1}" +
                                           "{0} =========", Environment.NewLine, newWebConfigSection));

                            Log.LogWrite(string.Format("BACKUP WEB CONFIG SECTION (post-fixup):" +
                                                "{0} =========" +
                                                "{0}{1}" +
                                                "{0} =========", Environment.NewLine, backupWebConfigSection));

                            // The merged backup section takes the place of the new file's section
                            // inside newWebConfigFileXml; the backup file on disk is not written.
                            newWebConfigSection.ReplaceWith(backupWebConfigSection);
                            Log.LogWrite(string.Format("Replaced \"{1}\" configuration section element in " +
                                                       "new config file with this element from latest backup config file:" +
                                                       "{0} =========" +
                                                       "{0}{2}" +
                                                       "{0} =========", Environment.NewLine,
                                configurationFileSection.ToUpper(),
                                backupWebConfigSection));

                            var fileInfo = new FileInfo(newWebConfigFileLocation);
                            Log.LogWrite(string.Format("{1} - Pre file attr update: {0}", fileInfo.Attributes, newWebConfigFileLocation));
                            // Attributes such as read-only are cleared so Save can write, and put
                            // back after it.
                            var fileAttributes = fileInfo.Attributes;
                            fileInfo.Attributes = FileAttributes.Normal;
                            Log.LogWrite(string.Format("{1} - Post file attr update: {0}", fileInfo.Attributes, newWebConfigFileLocation));
                            
                            newWebConfigFileXml.Save(newWebConfigFileLocation);
                            Log.LogWrite("Saved updated config file...");
                            
                            fileInfo.Attributes = fileAttributes;
                            Log.LogWrite(string.Format("{1} - Reset file attr: {0}", fileInfo.Attributes, newWebConfigFileLocation));

                            // These run after the save and rewrite the file by text search, so
                            // they see the restored section; they run once for each exchanged
                            // section.
                            FixNewWebConfigAppSettingsElement("EnhancedMfsApiEnabled", backupWebConfigFileLocation, newWebConfigFileLocation);
                            FixNewWebConfigAppSettingsElement("HAValidDBServers", backupWebConfigFileLocation, newWebConfigFileLocation);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The catch is per section, so a failure in one section is logged and the
                        // next section is still attempted.
                        Log.LogWrite(ErrorMessageString(ex));
                        if (ex.Message.ToUpper().Contains("MULTISUBNETFAILOVER"))
                        {
                            Log.LogWrite("THIS ERROR IS RESOLVED BY USING .NET 3.5SP1 or LATER...");
                        }
                    }
                }
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// Merges one named connection string: the backup value keeps all its items, and any
        /// key=value item from the new file's value whose key the backup lacks is appended.
        /// Example: backup 'Data Source=A;Initial Catalog=B' and new 'Data Source=C;Initial
        /// Catalog=B;Connect Timeout=30' give 'Data Source=A;Initial Catalog=B;Connect Timeout=30',
        /// written into the backup section's connectionString attribute. The ref parameters are
        /// never reassigned; only attribute values change.
        /// </summary>
        private static void FixBackupConnectionString(ref XElement newWebConfigSection, ref XElement backupWebConfigSection, string connectionStringName)
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                // Takes the connectionString attribute of the first backup element with this
                // exact, case-sensitive name; ToList()[0] throws if that element carries no
                // connectionString attribute.
                var backupWebConfigSectionsConnectionStringsValue =
                backupWebConfigSection.Nodes()
                                        .OfType<XElement>()
                                        .Where(x => x.ToString().ToUpper().Contains("CONNECTIONSTRING") &&
                                            x.Attributes().Any(a => a.Name.LocalName.ToUpper().Equals("NAME") && a.Value == connectionStringName))
                                        .Attributes()
                                        .Where(a => a.Name.LocalName.ToUpper().Equals("CONNECTIONSTRING")).ToList()[0].Value;

                var newWebConfigSectionsConnectionStringsValue =
                newWebConfigSection.Nodes()
                                        .OfType<XElement>()
                                        .Where(x => x.ToString().ToUpper().Contains("CONNECTIONSTRING") &&
                                            x.Attributes().Any(a => a.Name.LocalName.ToUpper().Equals("NAME") && a.Value == connectionStringName))
                                        .Attributes()
                                        .Where(a => a.Name.LocalName.ToUpper().Equals("CONNECTIONSTRING")).FirstOrDefault()?.Value
                                        ?? backupWebConfigSectionsConnectionStringsValue;  // a name the new file lacks keeps the backup value

                // A list, because new items are appended to it below.
                var backupWebConfigSectionsConnectionStringsValues = backupWebConfigSectionsConnectionStringsValue.Split(';').ToList();
                var newWebConfigSectionsConnectionStringsValues = newWebConfigSectionsConnectionStringsValue.Split(';').ToArray();

                // The returned list holds the backup items followed by the new-only ones, so the
                // loop below re-checks every item and appends only those whose key is still
                // missing. Backup items are therefore never duplicated, and a key repeated in the
                // new value is appended once, because the first copy is already in the list when
                // the second is checked.
                IEnumerable<string> additionalBackupConnectionStringItems =
                    SearchNewConfigSectionForItemsNotInTheBackupConfigSection(
                        backupWebConfigSectionsConnectionStringsValues,
                        newWebConfigSectionsConnectionStringsValues);

                // Each non-empty item must contain '=', or index 1 of the split throws. Only the
                // key before the first '=' is compared and the whole item is appended, so a value
                // that itself contains '=' is kept intact.
                foreach (var connectionStringElementItem in additionalBackupConnectionStringItems.Where(i => string.IsNullOrEmpty(i) == false))
                {
                    var newWebConfigSectionsConnectionStringsValue_HalfValue1 =
                        connectionStringElementItem.Split('=')[0];

                    var newWebConfigSectionsConnectionStringsValue_HalfValue2 =
                        connectionStringElementItem.Split('=')[1];

                    var newConfigSectionsConnectionStringsValue =
                        new KeyValuePair<string, string>(newWebConfigSectionsConnectionStringsValue_HalfValue1,
                                                        newWebConfigSectionsConnectionStringsValue_HalfValue2);

                    // Reset for each item; it ends true only when the inner loop breaks on a
                    // match.
                    bool foundKeyMatch = false;
                    foreach(string existingConnectionStringElementItem in backupWebConfigSectionsConnectionStringsValues.Where(i => string.IsNullOrEmpty(i) == false))
                    {
                        var existingWebConfigSectionsConnectionStringsValue_HalfValue1 =
                            existingConnectionStringElementItem.Split('=')[0];

                        var existingWebConfigSectionsConnectionStringsValue_HalfValue2 =
                            existingConnectionStringElementItem.Split('=')[1];

                        KeyValuePair<string, string> backupConfigSectionConnectionStringsValue =
                            new KeyValuePair<string, string>(existingWebConfigSectionsConnectionStringsValue_HalfValue1,
                                                            existingWebConfigSectionsConnectionStringsValue_HalfValue2);

                        // Keys are compared trimmed and ignoring case, as connection strings read
                        // them. "Data Source" and " data source" count as the same key.
                        foundKeyMatch = newConfigSectionsConnectionStringsValue.Key.Trim().Equals(backupConfigSectionConnectionStringsValue.Key.Trim(), StringComparison.OrdinalIgnoreCase);
                        if(foundKeyMatch)
                        {
                            break;
                        }
                    }

                    if(!foundKeyMatch)  // OK, we didn't find a match
                    {
                        backupWebConfigSectionsConnectionStringsValues.Add(connectionStringElementItem);
                    }
                }

                // Joins with a ';' after each item, then removes the last one. Split always
                // returns at least one item, so LastIndexOf never returns -1, and a trailing ';'
                // in the backup value survives. Example: 'A=1;B=2;' splits to three items, joins
                // to 'A=1;B=2;;' and is trimmed back to 'A=1;B=2;'.
                string newConnectionStringValue = backupWebConfigSectionsConnectionStringsValues.Aggregate(string.Empty,
                                    (seed, connectionStringElementItem) =>
                                        seed + string.Format("{0};", connectionStringElementItem));

                int lastIndexOfSeperator = newConnectionStringValue.LastIndexOf(';');  // remove last ;
                newConnectionStringValue = newConnectionStringValue.Remove(lastIndexOfSeperator, 1);

                var connectionStringAttributes =
                    backupWebConfigSection.Nodes()
                                          .OfType<XElement>()
                                          .Where(x => x.ToString().ToUpper().Contains("CONNECTIONSTRING") &&
                                                      x.Attributes().Any(a => a.Name.LocalName.ToUpper().Equals("NAME") && a.Value == connectionStringName))
                                          .Attributes()
                                          .Where(a => a.Name.LocalName.ToUpper().Equals("CONNECTIONSTRING")).ToList();

                // Writes the merged value onto the first matching attribute in the backup section,
                // which the caller then copies into the new file.
                connectionStringAttributes[0].Value = newConnectionStringValue;
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// Returns a new list holding every backup item followed by each new item whose key matches
        /// no backup item; the caller's list is not changed.
        /// </summary>
        private static IEnumerable<string> SearchNewConfigSectionForItemsNotInTheBackupConfigSection(List<string> backupWebConfigSection, IEnumerable<string> newWebConfigSection)
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            var newConnectionStringItems = new List<string>(backupWebConfigSection);

            try
            {
                foreach (var newItem in newWebConfigSection)
                {
                    try
                    {
                        // Keys are compared trimmed and ignoring case on the text before the first
                        // "=". A backup item whose key is an empty string also counts as "not found".
                        var newItemExists = backupWebConfigSection.FirstOrDefault(oldItem => oldItem.Split('=')[0]
                                                    .Trim()
                                                    .Equals(newItem.Split('=')[0].Trim(), StringComparison.OrdinalIgnoreCase));

                        // Example: new item ' connect timeout=30' matches backup item 'Connect
                        // Timeout=15' after trimming and case folding, so it is not added.
                        if (string.IsNullOrEmpty(newItemExists))
                        {
                            Log.LogWrite(string.Format("\tTo be added to backup config section: {0}", newItem));
                            newConnectionStringItems.Add(newItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one item is logged and the remaining items are still
                        // compared.
                        Log.LogWrite("Error: " + ex.Message);
                    }
                }
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }

            return newConnectionStringItems;
        }

        /// <summary>
        /// Finds the named section in both parsed files. Both outputs start as null and any
        /// exception is caught and logged, so the caller must check each for null; in the four-part
        /// form the new side can already be set when the backup lookup throws.
        /// </summary>
        private static void RetrieveConfigSectionData(string configurationFileSection,
                                                      XElement newWebConfigFileXml,
                                                      out XElement newWebConfigSection,
                                                      XElement backupWebConfigFileXml,
                                                      out XElement backupWebConfigSection)
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            backupWebConfigSection = null;
            newWebConfigSection = null;
            try
            {
                try
                {
                    var configSectionsSearchText = configurationFileSection.Split('@');
                    // Four-part form: Element finds the section only as a direct child of the
                    // root, then First takes the first descendant with the given element name
                    // whose attribute equals the value exactly, and throws when none does.
                    if (configSectionsSearchText.Length == 4) // config file with extended configuration sections
                    {
                        string sectionName = configSectionsSearchText[0];  // ="Extensions"
                        string elementName = configSectionsSearchText[1];  // ="Extension"
                        string attributeName = configSectionsSearchText[2];  // ="Name"
                        string attributeValue = configSectionsSearchText[3];  // ="Report Server Email"

                        var element = newWebConfigFileXml.Element(sectionName);  // target="Extensions"
                        if (element != null)
                        {
                            newWebConfigSection = element.Descendants(elementName)  // target="Extension"
                                .First(m => (string)m.Attribute(attributeName) == attributeValue);  // target="Name" target="Report Server Email"
                        }
                        element = backupWebConfigFileXml.Element(sectionName);  // target="Extensions"
                        if (element != null)
                        {
                            backupWebConfigSection = element.Descendants(elementName)  // target="Extension"
                                .First(m => (string)m.Attribute(attributeName) == attributeValue);  // target="Name" target="Report Server Email"
                        }
                    }
                    else
                    {
                        // Plain form: a direct child of the root with this name, or null; the name
                        // is matched without a namespace.
                        newWebConfigSection = newWebConfigFileXml.Element(configurationFileSection);
                        backupWebConfigSection = backupWebConfigFileXml.Element(configurationFileSection);
                    }

                }
                catch (Exception ex)
                {
                    Log.LogWrite(ErrorMessageString(ex));
                }
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// Appends one target per non-null element of the ResetConfigFilesSection configuration
        /// section, taking Key as the item name and Value as PathItem. When the section is missing
        /// or adds nothing, the list is replaced by GetHardCodedListOfConfigObjects.
        /// </summary>
        private static void RetrieveConfigurationSectionList()
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                var configSectionHandler = (ElneLiaurationSectionHandler)ConfigurationManager.GetSection("ResetConfigFilesSection");

                if (configSectionHandler == null)
                {
                    Log.LogWrite("ConfigurationManager.GetSection(\"ResetConfigFilesSection\") is null");
                }
                else
                {
                    var elneLiaElementList = (from ElneLiaurationSectionHandler.ElneLiaElement element
                                                in configSectionHandler.ConfigKeys
                                                where null != element
                                                select element).ToList();

                    foreach (var elneLiaElement in elneLiaElementList)
                    {
                        _listSrtConfigObjects.Add(new SRTConfigurationObject
                            {
                                ConfigItemName = elneLiaElement.Key,
                                PathItem = elneLiaElement.Value
                            });
                    }
                }

                Log.LogWrite("Config file section count: " + _listSrtConfigObjects.Count);

                if (_listSrtConfigObjects.Any() == false)
                {
                    _listSrtConfigObjects = GetHardCodedListOfConfigObjects();
                    Log.LogWrite("Config file section count (recount): " + _listSrtConfigObjects.Count);
                }
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// Copies _inputFilePath to '&lt;path&gt;.&lt;stamp&gt;.bak' beside it, the name
        /// ProcessConfigurationSectionExchange later searches for, and deletes the original only
        /// after the copy is seen on disk. The step value in the error log tells whether the copy
        /// (1) or the attribute change and delete (2) failed.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands",
            Justification = "A decision was made not to dispose of FileInfo resources as this is a console app that will exit once utility is completed;")]
        private static void BackupAndDeleteConfigFile(Arguments cl)
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                Log.LogWrite("File to backup: " + _inputFilePath);
                if (!File.Exists(_inputFilePath))
                {
                    Log.LogWrite(string.Format("File does not exist: {0}", _inputFilePath));
                    return;
                }

                int step = 0;
                DateTime now = DateTime.Now;
                // Fixed-width fields: four-digit year, two digits each for month, day, hour,
                // minute and second, and milliseconds padded to four, so 7 ms gives 0007.
                // File.Copy below overwrites, so a second backup with the same stamp replaces the
                // first.
                var timeMarkers = string.Format("{3:00}{4:00}{5:00}-{0:00}.{1:00}.{2:00}.{6:0000}",
                    now.TimeOfDay.Hours, now.TimeOfDay.Minutes, now.TimeOfDay.Seconds,
                    now.Year, now.Month, now.Day, now.TimeOfDay.Milliseconds);

                try
                {
                    step = 1;
                    string backup = _inputFilePath + "." + timeMarkers + ".bak";
                    File.Copy(_inputFilePath, backup, true);
                    if (File.Exists(backup))
                    {
                        Log.LogWrite("Backup completed: " + new FileInfo(backup).FullName);
                        step = 2;
                        var fileInfo = new FileInfo(_inputFilePath);
                        Log.LogWrite(string.Format("{1} - Pre file attr update: {0}", fileInfo.Attributes, _inputFilePath));
                        // Cleared so a read-only file can be deleted; the old attributes are not
                        // kept because the file is removed.
                        fileInfo.Attributes = FileAttributes.Normal;
                        Log.LogWrite(string.Format("{1} - Post file attr update: {0}", fileInfo.Attributes, _inputFilePath));
                        File.Delete(_inputFilePath);
                        if (!File.Exists(_inputFilePath))
                        {
                            Log.LogWrite("Deleted successfully: " + _inputFilePath);
                        }
                        else
                        {
                            Log.LogWrite("Deleted failed: " + _inputFilePath);
                        }
                    }
                    else
                    {
                        Log.LogWrite("Backup failed: " + backup);
                    }
                }
                catch (Exception ex)
                {
                    Log.LogWrite(string.Format("Scan and Replace at step {0} error: {1}", step, ErrorMessageString(ex)));
                }
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// The found flag starts true and its result is discarded, so callers of this overload
        /// learn nothing about whether the text was found.
        /// </summary>
        public static void ReplaceInFile(string filePath, string searchForText, string replaceWithText)
        {
            bool foundSearchForText = true;
            ReplaceInFile(filePath, searchForText, replaceWithText, ref foundSearchForText);
        }

        /// <summary>
        /// Replaces every literal occurrence of searchForText with replaceWithText in the file,
        /// writing only when at least one occurrence exists, and sets foundSearchForText to true on
        /// a match; it never sets it to false. An empty path returns silently and a missing file is
        /// only logged.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Code owner doesn't want to dispose of the fileAttributes variable")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Code owner doesn't want to dispose of the fileInfo variable")]
        public static void ReplaceInFile(string filePath, string searchForText, string replaceWithText, ref bool foundSearchForText)
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }

                // A missing file is logged and skipped; the finally block still logs the exit.
                if (!File.Exists(filePath))
                {
                    Log.LogWrite(string.Format("{0}'{1}'{0}DOES NOT EXIST...RUN INSTALL REPAIR TO RETRIEVE THIS FILE", 
                        Environment.NewLine, filePath));
                    return;
                }

                Console.WriteLine("Updating: " + filePath);
                Log.LogWrite("Updating: " + filePath);
                // Attributes are saved and set to Normal so a read-only file can be rewritten, and
                // are restored on both the match and the no-match path.
                var fileInfo = new FileInfo(filePath);
                Log.LogWrite(string.Format("{1} - Pre file attr update: {0}", fileInfo.Attributes, filePath));
                var fileAttributes = fileInfo.Attributes;
                fileInfo.Attributes = FileAttributes.Normal;
                Log.LogWrite(string.Format("{1} - Post file attr update: {0}", fileInfo.Attributes, filePath));

                // Later opens and log lines use the absolute path.
                filePath = fileInfo.FullName;

                using (var sr = new StreamReader(filePath))
                {
                    string strFileContent = sr.ReadToEnd();
                    // The reader is closed before the writer below opens the same file; the
                    // reader's handle shares read access only, so opening for write would fail
                    // while it stayed open.
                    sr.Close();

                    // Escaping makes the search literal. Example: search 'a.b' becomes 'a\.b',
                    // which does not match 'axb'.
                    string strOldString = Regex.Escape(searchForText);

                    Log.LogWrite("Escaped search value: " + strOldString);

                    var strpattern = new Regex(strOldString, RegexOptions.Singleline);

                    // The match only tests presence; Regex.Replace below replaces every
                    // occurrence.
                    Match strresult = strpattern.Match(strFileContent);

                    if (strresult.Success)
                    {
                        foundSearchForText = true;
                        // The search is escaped, and so is each "$" in the replacement, so
                        // replaceWithText is written literally.
                        strFileContent = Regex.Replace(strFileContent,
                                                        strOldString, replaceWithText.Replace("$", "$$"));

                        // StreamWriter(path) truncates the file and writes UTF-8 without a
                        // byte-order mark, whatever encoding the reader detected.
                        using (var sw = new StreamWriter(filePath))
                        {
                            sw.Write(strFileContent);
                            sw.Close();
                        }

                        Console.WriteLine("Updated...");
                        Log.LogWrite(string.Format("Updated successfully from {0} to {1}...",
                            strOldString, replaceWithText));
                    }
                    else
                    {
                        Log.LogWrite(string.Format("**NOTICE** The search value, '{0}', was not found in '{1}'; Verify this file content manually...****",
                            strOldString, filePath));
                    }
                }

                fileInfo.Attributes = fileAttributes;
                Log.LogWrite(string.Format("{1} - Reset file attr: {0}", fileInfo.Attributes, filePath));
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }
        
        /// <summary>
        /// Formatting of exception details is delegated entirely to
        /// ErrorHandler.CreateExceptionDetailMessage.
        /// </summary>
        internal static string ErrorMessageString(Exception ex)
        {
            return ErrorHandler.CreateExceptionDetailMessage(ex);
        }

        /// <summary>
        /// Copies one appSettings entry from the backup into the new file when both files have the
        /// key and their values differ. Entries are found as serialized element text, their value
        /// parts are compared ignoring case, and the new file's text is replaced by the backup's
        /// through ReplaceInFile; that takes effect only where the file text equals the serialized
        /// form exactly, otherwise ReplaceInFile logs that it was not found.
        /// </summary>
        private static void FixNewWebConfigAppSettingsElement(string keyName, string backupWebConfigFileLocation, string newWebConfigFileLocation)
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                string backupAppSettingsFragment = ParseWebConfigAppSettingsElement(keyName, backupWebConfigFileLocation);
                Log.LogWrite(string.Format("AppSettings (Backup): '{0}'", backupAppSettingsFragment));
                // A key missing from the backup leaves the new file untouched.
                if (string.IsNullOrEmpty(backupAppSettingsFragment))
                {
                    return;
                }

                var newWebConfigAppSettingsFragment = ParseWebConfigAppSettingsElement(keyName, newWebConfigFileLocation);

                Log.LogWrite("AppSettings (New): " + newWebConfigAppSettingsFragment);
                if (string.IsNullOrEmpty(newWebConfigAppSettingsFragment))
                {
                    Log.LogWrite(string.Format("The keyName '{0}' was not found in the new config file. The assumption is the key is no longer needed.", keyName));
                    return;
                }

                // if the app settings elements (fragments) are the same, no modifications are required...
                if (backupAppSettingsFragment.Equals(newWebConfigAppSettingsFragment))
                {
                    Log.LogWrite(string.Format("The app setting element, '{0}', is the same in both config files.",
                        backupAppSettingsFragment));
                    return;
                }

                // Takes the text from the last 'value' to the end and keeps what follows the first
                // '='. Example: '<add key="K" value="on" />' gives '"on" />', quotes and tail
                // included; a value containing '=' is cut at it.
                var index = backupAppSettingsFragment.LastIndexOf("value", StringComparison.OrdinalIgnoreCase);
                string backupValueFragment = backupAppSettingsFragment.Substring(index);
                string valueElement1 = GetElementText(backupValueFragment.Split('=')[1]);

                index = newWebConfigAppSettingsFragment.LastIndexOf("value", StringComparison.OrdinalIgnoreCase);
                var newConfigValueFragment = newWebConfigAppSettingsFragment.Substring(index);
                string valueElement2 = GetElementText(newConfigValueFragment.Split('=')[1]);

                // Case is ignored, so on and ON count as the same value and nothing is replaced.
                if (valueElement1.ToUpper().Equals(valueElement2.ToUpper()))
                {
                    Log.LogWrite(string.Format("The '{0}' key value, '{1}', is the same in both config files.", keyName, valueElement1));
                    return;
                }

                Log.LogWrite(string.Format("Replace '{0}' in new config file with value in backup.", keyName));

                ReplaceInFile(newWebConfigFileLocation, newWebConfigAppSettingsFragment, backupAppSettingsFragment);
            }
            catch (Exception ex)
            {
                Log.LogWrite(ErrorMessageString(ex));
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }

        /// <summary>
        /// The pattern matches any run of one or more characters, so for non-empty input the first
        /// match is the whole input and it comes back unchanged; null or empty input is logged and
        /// returns empty.
        /// </summary>
        private static string GetElementText(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                Log.LogWrite("Input string is empty.");
                return string.Empty;
            }

            var regex = new Regex("[\\w\\W]+");  // word & non-word chars
            var match = regex.Matches(input).Cast<Match>().FirstOrDefault();

            if (match != null)
            {
                return match.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the serialized text of the first element under any appSettings element whose key
        /// attribute equals keyName exactly, case included, or empty when the file is missing or
        /// nothing matches; a malformed file throws from XElement.Load to the caller.
        /// </summary>
        private static string ParseWebConfigAppSettingsElement(string keyName, string filePath)
        {
            Log.LogWrite(string.Format("Enter {0}()...", MethodBase.GetCurrentMethod().Name));
            try
            {
                if (!File.Exists(filePath))
                {
                    Log.LogWrite(string.Format("File '{0}' does not exits", filePath));
                    return string.Empty;
                }

                XElement configSection = XElement.Load(filePath);
                string targetAppSettingsElement = string.Empty;
                bool foundTargetElement = false;
                foreach (var appSettingsNode in from element in configSection.Descendants("appSettings")
                                        where null != element
                                        select element)
                {
                    IEnumerable<XElement> appSettingsItems = appSettingsNode.Descendants();
                    if(appSettingsItems != null)
                    {
                        foreach (var appSettingsItem in from e in appSettingsItems where e != null select e)
                        {
                            var keyAttribute = appSettingsItem.Attribute("key");

                            // Assigned on every item, so after the inner loop it is true only if
                            // that loop broke on a match; the outer break then stops at the first
                            // appSettings element that had one.
                            foundTargetElement = keyAttribute != null && keyAttribute.Value.Equals(keyName);
                            if (foundTargetElement)
                            {
                                targetAppSettingsElement = appSettingsItem.ToString();
                                break;
                            }
                        }
                    }

                    if (foundTargetElement)
                    {
                        break;
                    }
                }

                return targetAppSettingsElement;
            }
            finally
            {
                Log.LogWrite(string.Format("Exit {0}()...", MethodBase.GetCurrentMethod().Name));
            }
        }
    }
}
